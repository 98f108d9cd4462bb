// Stand-in for Unity's UnityEngine.GameObject: name, tag, layer, active flags, components, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool activeFlag = true;
		internal bool isPrefab;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			Attach(tr);
			Engine.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = tr; t != null; t = t.parentT)
					if (!t.go.activeFlag)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value)
				return;
			var tree = new List<GameObject>();
			var before = Engine.ActiveStates(this, tree);
			activeFlag = value;
			Engine.ApplyActiveStates(tree, before);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// RequireComponent and DisallowMultipleComponent are not read here, so required components
		/// are not added and duplicates are allowed; the only automatic change is the switch to
		/// RectTransform for UnityEngine.UI types.
		/// </summary>
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) || type.Namespace == "UnityEngine.UI")
				Engine.MakeRectTransform(this);
			if (type == typeof(Transform) || type == typeof(RectTransform))
				return tr;
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			CollectInChildren(this, includeInactive, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
				if (c is T t && !c.destroyed)
					list.Add(t);
			foreach (Transform child in go.tr.children.ToArray())
				CollectInChildren(child.go, includeInactive, list);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t != null; t = t.parentT)
			{
				T c = t.go.GetComponent<T>();
				if (c != null && !(c is Object o && o.destroyed))
					return c;
			}
			return default(T);
		}

		// Active scene objects only; "A/B" walks the hierarchy, a leading "/" means a root object.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			bool rooted = name.StartsWith("/");
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
					continue;
				Transform t = go.tr;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parentT;
					ok = t != null && t.go.name == parts[i];
				}
				if (ok && rooted && t.parentT != null)
					ok = false;
				if (ok)
					return go;
			}
			return null;
		}

		/// <summary>
		/// Any tag string is accepted and an unknown one gives null, while Unity throws a
		/// UnityException for a tag not defined in the Tag Manager.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
	}
}

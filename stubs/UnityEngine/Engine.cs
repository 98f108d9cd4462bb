// Stand-in for Unity's player loop: the host API (load, prefabs, frame step, clear) and the messages, coroutines and invokes it runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FixedStep = 0.02f;
		public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

		static bool loading;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string name;
			public double due;
			public float rate;
			public bool cancelled;
		}

		// ---- host API ----

		public static void BeginLoad() { loading = true; }

		public static void EndLoad()
		{
			loading = false;
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && !mb.go.isPrefab && mb.go.activeInHierarchy)
					WakeAndEnable(mb);
		}

		public static void MakePrefab(GameObject go)
		{
			var tree = new List<GameObject>();
			ActiveStates(go, tree);
			foreach (GameObject g in tree)
				g.isPrefab = true;
		}

		public static void Step()
		{
			Time.frameCount++;
			double step = (double)(decimal)FixedStep;   // 0.02, not 0.0199999996, so timers do not drift
			Time.udt = FixedStep;
			Time.dt = FixedStep * Time.timeScale;
			Time.ut += step;
			Time.t += step * Time.timeScale;
			Input.BeginFrame();

			RunStarts();
			// Exactly one FixedUpdate runs per frame, using the frame's own step, while Unity's
			// player loop can run zero or several FixedUpdates in a frame depending on elapsed
			// time.
			if (Time.dt > 0f)
				SendToAll("FixedUpdate");
			Lean.LeanTouch.Tick();
			RunStarts();
			SendToAll("Update");
			RunCoroutines();
			RunInvokes();
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && !g.isPrefab && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is Animator a && a.enabled && a.Host_EventMethod != null)
							a.Tick(Time.deltaTime);
			DG.Tweening.TweenRunner.Tick(Time.deltaTime);
			SendToAll("LateUpdate");
			Physics.UpdateTriggers();
			// OnGUI is sent once per frame here, while Unity calls it once per GUI event, so
			// usually at least twice a frame (layout and repaint).
			SendToAll("OnGUI");
			RunDestroys();

			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done);
			invokes.RemoveAll(i => i.cancelled);
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / FixedStep - 1e-4);
			for (int i = 0; i < n; i++)
				Step();
		}

		public static void Clear()
		{
			loading = false;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.tr.parentT == null)
					DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			Physics.Reset();
			Time.Reset();
			Input.Reset();
			Lean.LeanTouch.Reset();
			GUI.color = Color.white;
			GUI.depth = 0;
			Random.InitState(0);
			Application.Reset();
			SceneManagement.SceneManager.Host_Loaded.Clear();
			Audio.AudioMixerSnapshot.Host_Current = null;
			DG.Tweening.TweenRunner.Clear();
		}

		// Calls OnApplicationPause(paused) on every awake script of the active scene.
		public static void SendApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.awoken && !mb.go.isPrefab && mb.go.activeInHierarchy)
					Send(mb, "OnApplicationPause", paused);
		}

		// ---- objects ----

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.isPrefab)
					yield return go;
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				behaviours.Add(mb);
				if (!loading && !mb.go.isPrefab && mb.go.activeInHierarchy)
					WakeAndEnable(mb);
			}
		}

		internal static void MakeRectTransform(GameObject go)
		{
			Transform old = go.tr;
			if (old is RectTransform)
				return;
			var rt = new RectTransform();
			rt.go = go;
			rt.lp = old.lp;
			rt.lr = old.lr;
			rt.ls = old.ls;
			rt.parentT = old.parentT;
			if (old.parentT != null)
				old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
			foreach (Transform c in old.children)
			{
				c.parentT = rt;
				rt.children.Add(c);
			}
			go.components[go.components.IndexOf(old)] = rt;
			go.tr = rt;
			old.destroyed = true;
		}

		// The object and its descendants, with whether each is active in the hierarchy now.
		internal static List<bool> ActiveStates(GameObject root, List<GameObject> tree)
		{
			Collect(root, tree);
			var states = new List<bool>();
			foreach (GameObject g in tree)
				states.Add(g.activeInHierarchy);
			return states;
		}

		static void Collect(GameObject g, List<GameObject> tree)
		{
			tree.Add(g);
			foreach (Transform c in g.tr.children)
				Collect(c.go, tree);
		}

		internal static void ApplyActiveStates(List<GameObject> tree, List<bool> before)
		{
			for (int i = 0; i < tree.Count; i++)
			{
				GameObject g = tree[i];
				bool now = g.activeInHierarchy;
				if (now == before[i] || g.destroyed)
					continue;
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed)
						continue;
					if (now)
					{
						if (!loading && !g.isPrefab && g.activeInHierarchy)
							WakeAndEnable(mb);
					}
					else
						Disable(mb);
				}
			}
		}

		internal static void WakeAndEnable(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.go.activeInHierarchy)
				return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.destroyed || !mb.go.activeInHierarchy || !mb.enabledFlag || mb.enabledNotified)
				return;
			mb.enabledNotified = true;
			Send(mb, "OnEnable");
		}

		static void Disable(MonoBehaviour mb)
		{
			StopCoroutines(mb, c => true);
			if (!mb.enabledNotified)
				return;
			mb.enabledNotified = false;
			Send(mb, "OnDisable");
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (loading || mb.go.isPrefab || !mb.awoken || !mb.go.activeInHierarchy)
				return;
			if (mb.enabledFlag)
				WakeAndEnable(mb);
			else if (mb.enabledNotified)
			{
				mb.enabledNotified = false;
				Send(mb, "OnDisable");
			}
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject;
			if (src is null && original is Component comp)
				src = comp.go;
			if (src is null)
				throw new ArgumentException("Instantiate: not a GameObject or Component: " + original);
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneTree(src, map, pairs);
			clone.name = src.name + "(Clone)";
			clone.tr.lp = place ? position : src.tr.position;
			clone.tr.lr = place ? rotation : src.tr.rotation;
			foreach (var p in pairs)
				CopyFields(p.Key, p.Value, map);
			if (!loading && clone.activeSelf)
			{
				var tree = new List<GameObject>();
				Collect(clone, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && g.activeInHierarchy)
							WakeAndEnable(mb);
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var g = new GameObject(src.name);
			g.tag = src.tag;
			g.layer = src.layer;
			g.activeFlag = src.activeFlag;
			if (src.tr is RectTransform srt)
			{
				MakeRectTransform(g);
				((RectTransform)g.tr).sizeDelta = srt.sizeDelta;
			}
			g.tr.lp = src.tr.lp;
			g.tr.lr = src.tr.lr;
			g.tr.ls = src.tr.ls;
			map[src] = g;
			map[src.tr] = g.tr;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(copy);
				if (copy is MonoBehaviour mb)
					behaviours.Add(mb);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.tr.children)
			{
				GameObject cg = CloneTree(child.go, map, pairs);
				cg.tr.parentT = g.tr;
				g.tr.children.Add(cg.tr);
			}
			return g;
		}

		// Copies what Unity serializes (public or [SerializeField] fields of the game's scripts; all fields of the stand-ins),
		// with references into the cloned hierarchy pointed at the clones.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly stubs = typeof(Object).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					if (t.Assembly != stubs && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType)))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			if (from is Behaviour b)
				((Behaviour)to).enabledFlag = b.enabledFlag;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			// An array of arrays or of Lists counts as serializable here because only the outer
			// array's rank is checked, while Unity does not serialize nested arrays or lists.
			if (t.IsArray)
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(Object).Assembly && t.IsValueType)
				return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
		}

		/// <summary>
		/// Values that are not Objects, arrays or Lists come back unchanged, as do the non-Object
		/// elements of copied arrays and Lists, so an instance of a [Serializable] class ends up
		/// shared by the original and the clone, whereas Unity's Instantiate gives the clone its
		/// own copy.
		/// </summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object m) ? m : o;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					for (int i = 0; i < copy.Length; i++)
						copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in list)
					copy.Add(Remap(e, map));
				return copy;
			}
			return value;
		}

		// ---- Destroy ----

		internal static void Destroy(Object obj, float delay)
		{
			if (obj is null || obj.destroyed)
				return;
			pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.t + delay));
		}

		static void RunDestroys()
		{
			var due = new List<Object>();
			pendingDestroys.RemoveAll(p =>
			{
				if (p.Value > Time.t + 1e-6)
					return false;
				due.Add(p.Key);
				return true;
			});
			foreach (Object o in due)
				DestroyNow(o);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed)
				return;
			// A Transform matches none of the branches below and is silently left alone, whereas
			// Unity logs an error that destroying a Transform is not permitted.
			if (obj is GameObject go)
			{
				var tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb)
							Disable(mb);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components.ToArray())
						DestroyComponent(c);
					g.destroyed = true;
				}
				if (go.tr.parentT != null)
					go.tr.parentT.children.Remove(go.tr);
				go.tr.parentT = null;
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb)
					Disable(mb);
				DestroyComponent(c);
				c.go.components.Remove(c);
			}
			else if (!(obj is Component))
				obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.awoken)
					Send(mb, "OnDestroy");
				StopCoroutines(mb, x => true);
				CancelInvokes(mb, null);
			}
			c.destroyed = true;
		}

		// ---- messages ----

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.enabledNotified && !mb.started && !mb.destroyed && !mb.go.isPrefab)
				{
					mb.started = true;
					Send(mb, "Start");
				}
		}

		static void SendToAll(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.enabledNotified || mb.destroyed || mb.go.isPrefab)
					continue;
				if (!mb.started)
				{
					mb.started = true;
					Send(mb, "Start");
					if (!mb.enabledNotified || mb.destroyed)
						continue;
				}
				Send(mb, message);
			}
		}

		internal static void Send(MonoBehaviour mb, string message, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, args.Length == 0 ? Type.EmptyTypes : new[] { args[0] is Collider ? typeof(Collider) : args[0].GetType() });
			if (m == null)
				return;
			try
			{
				m.Invoke(mb, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
			}
		}

		// The most derived method of that name (any access) taking these parameters, or one taking none.
		static MethodInfo FindMethod(Type type, string name, Type[] parameters)
		{
			var key = (type, name, parameters.Length);
			if (methodCache.TryGetValue(key, out MethodInfo cached))
				return cached;
			MethodInfo found = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
			methodCache[key] = found;
			return found;
		}

		/// <summary>
		/// Script exceptions are written straight to standard error and never passed to Debug,
		/// while in Unity they reach the log as exceptions, where Application.logMessageReceived
		/// also sees them.
		/// </summary>
		internal static void Report(Exception e)
		{
			Console.Error.WriteLine("[Exception] " + e);
		}

		// ---- coroutines ----

		internal static IEnumerator CallCoroutineMethod(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = arg == null ? FindMethod(mb.GetType(), name, Type.EmptyTypes) : null;
			if (m == null)
				for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
					foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (c.Name == name && c.GetParameters().Length == 1)
							m = c;
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			try
			{
				return (IEnumerator)m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (owner.destroyed || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)owner && !c.done && match(c))
					c.done = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
					continue;
				if (co.owner.destroyed)
				{
					co.done = true;
					continue;
				}
				if (Ready(co))
					Advance(co);
			}
		}

		static bool Ready(Coroutine co)
		{
			if (co.waitObj is CustomYieldInstruction cy)
				return !cy.keepWaiting;
			if (co.waitObj is Coroutine other)
				return other.done;
			if (Time.frameCount <= co.waitFrame)
				return false;
			if (co.waitTime >= 0)
				return (co.realtime ? Time.ut : Time.t) + 1e-6 >= co.waitTime;
			return true;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					co.done = true;
					return;
				}
				if (co.done)
					return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0)
						co.done = true;
					continue;
				}
				object y = top.Current;
				co.waitObj = null;
				co.waitTime = -1;
				co.realtime = false;
				co.waitFrame = Time.frameCount;
				if (y is CustomYieldInstruction cy)
				{
					if (!cy.keepWaiting)
						continue;
					co.waitObj = cy;
					return;
				}
				if (y is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				if (y is Coroutine other)
				{
					if (other.done)
						continue;
					co.waitObj = other;
					return;
				}
				// Any other yielded value, null included, resumes on the next frame's coroutine
				// pass; Unity treats some yield types differently, such as WaitForFixedUpdate,
				// which resumes after FixedUpdate, and WaitForEndOfFrame, which resumes later in
				// the same frame.
				if (y is WaitForSeconds w)
					co.waitTime = Time.t + w.seconds;
				else if (y is WaitForSecondsRealtime wr)
				{
					co.waitTime = Time.ut + wr.seconds;
					co.realtime = true;
				}
				return;
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeatRate)
		{
			if (FindMethod(owner.GetType(), name, Type.EmptyTypes) == null)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new InvokeEntry { owner = owner, name = name, due = Time.t + time, rate = repeatRate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string name)
		{
			foreach (InvokeEntry i in invokes)
				if (i.owner == (object)owner && (name == null || i.name == name))
					i.cancelled = true;
		}

		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			foreach (InvokeEntry i in invokes)
				if (!i.cancelled && i.owner == (object)owner && (name == null || i.name == name))
					return true;
			return false;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.ToArray())
			{
				if (i.cancelled)
					continue;
				if (i.owner.destroyed)
				{
					i.cancelled = true;
					continue;
				}
				if (Time.t + 1e-6 < i.due)
					continue;
				if (i.rate > 0f)
					i.due += i.rate;
				else
					i.cancelled = true;
				Send(i.owner, i.name);
			}
		}
	}
}

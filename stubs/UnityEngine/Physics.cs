// Stand-in for Unity's physics: colliders as axis-aligned boxes and spheres, Rigidbody flags, trigger enter/exit, Raycast.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		// World centre and half extents (boxes), or radius (spheres, extents.x).
		internal abstract bool IsSphere { get; }
		internal abstract Vector3 Center { get; }
		internal abstract Vector3 Extents { get; }

		internal static Vector3 AbsScale(Transform t)
		{
			Vector3 s = t.lossyScale;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override bool IsSphere { get { return false; } }
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		/// <summary>
		/// The box always stays axis-aligned in world space: scale is applied, but the transform's
		/// rotation is ignored. Unity's BoxCollider rotates with its transform.
		/// </summary>
		internal override Vector3 Extents { get { return Vector3.Scale(size, AbsScale(transform)) * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override bool IsSphere { get { return true; } }
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }

		internal override Vector3 Extents
		{
			get
			{
				Vector3 s = AbsScale(transform);
				float r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
				return new Vector3(r, r, r);
			}
		}
	}

	// Treated as a box around the capsule.
	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override bool IsSphere { get { return false; } }
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }

		internal override Vector3 Extents
		{
			get
			{
				float half = Math.Max(height * 0.5f, radius);
				Vector3 e = new Vector3(direction == 0 ? half : radius, direction == 1 ? half : radius, direction == 2 ? half : radius);
				return Vector3.Scale(e, AbsScale(transform));
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> ActiveColliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components)
					if (c is Collider col && col.enabled && !col.destroyed)
						list.Add(col);
			}
			return list;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca = a.Center, cb = b.Center, ea = a.Extents, eb = b.Extents;
			if (a.IsSphere && b.IsSphere)
				return (ca - cb).magnitude < ea.x + eb.x;
			if (a.IsSphere || b.IsSphere)
			{
				Vector3 sc = a.IsSphere ? ca : cb, bc = a.IsSphere ? cb : ca, be = a.IsSphere ? eb : ea;
				float r = a.IsSphere ? ea.x : eb.x;
				Vector3 closest = new Vector3(Mathf.Clamp(sc.x, bc.x - be.x, bc.x + be.x), Mathf.Clamp(sc.y, bc.y - be.y, bc.y + be.y), Mathf.Clamp(sc.z, bc.z - be.z, bc.z + be.z));
				return (closest - sc).magnitude < r;
			}
			return Math.Abs(ca.x - cb.x) < ea.x + eb.x && Math.Abs(ca.y - cb.y) < ea.y + eb.y && Math.Abs(ca.z - cb.z) < ea.z + eb.z;
		}

		// Called by Engine.Step after LateUpdate: OnTriggerEnter/Exit(Collider other) for pairs that start or stop overlapping,
		// where at least one of the two has a Rigidbody on its object or a parent.
		internal static void UpdateTriggers()
		{
			List<Collider> cols = ActiveColliders();
			var body = new Dictionary<Collider, Rigidbody>();
			foreach (Collider c in cols)
				body[c] = c.attachedRigidbody;
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					// isTrigger is never checked, so two overlapping solid colliders also get
					// OnTriggerEnter and OnTriggerExit here. Unity sends trigger messages only
					// when one of the pair is a trigger, and sends collision messages otherwise.
					if (a.go == b.go || (body[a] == null && body[b] == null) || !Overlap(a, b))
						continue;
					now.Add((a, b));
				}
			var entered = new List<(Collider, Collider)>();
			foreach (var p in now)
				if (!touching.Contains(p))
					entered.Add(p);
			var exited = new List<(Collider, Collider)>();
			foreach (var p in touching)
				if (!now.Contains(p) && body.ContainsKey(p.Item1) && body.ContainsKey(p.Item2))
					exited.Add(p);
			touching.Clear();
			touching.UnionWith(now);
			foreach (var p in entered)
				Pair(p.Item1, p.Item2, "OnTriggerEnter", body);
			foreach (var p in exited)
				Pair(p.Item1, p.Item2, "OnTriggerExit", body);
		}

		static void Pair(Collider a, Collider b, string message, Dictionary<Collider, Rigidbody> body)
		{
			Tell(a, b, message, body[a]);
			Tell(b, a, message, body[b]);
		}

		static void Tell(Collider self, Collider other, string message, Rigidbody rb)
		{
			if (self.destroyed || other.destroyed)
				return;
			var targets = new List<GameObject> { self.go };
			if (rb != null && rb.go != self.go)
				targets.Add(rb.go);
			foreach (GameObject g in targets)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed && g.activeInHierarchy)
						Engine.Send(mb, message, other);
		}

		internal static void Reset() { touching.Clear(); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			float best = float.MaxValue;
			Vector3 d = ray.direction.normalized;
			foreach (Collider c in ActiveColliders())
			{
				// A ray that starts inside a sphere or box hits it at distance 0 here. Unity's
				// Raycast does not report colliders that contain the ray's origin.
				float t = c.IsSphere ? RaySphere(ray.origin, d, c.Center, c.Extents.x) : RayBox(ray.origin, d, c.Center, c.Extents);
				if (t >= 0f && t < best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c, point = ray.origin + d * t, distance = t };
				}
			}
			return best < float.MaxValue;
		}

		static float RaySphere(Vector3 o, Vector3 d, Vector3 c, float r)
		{
			Vector3 m = o - c;
			float b = Vector3.Dot(m, d), k = Vector3.Dot(m, m) - r * r;
			if (k > 0f && b > 0f)
				return -1f;
			float disc = b * b - k;
			if (disc < 0f)
				return -1f;
			return Math.Max(0f, -b - (float)Math.Sqrt(disc));
		}

		static float RayBox(Vector3 o, Vector3 d, Vector3 c, Vector3 e)
		{
			float tmin = 0f, tmax = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { c.x - e.x, c.y - e.y, c.z - e.z }, maxs = { c.x + e.x, c.y + e.y, c.z + e.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i])
						return -1f;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				if (t1 > t2)
				{
					float s = t1;
					t1 = t2;
					t2 = s;
				}
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax)
					return -1f;
			}
			return tmin;
		}
	}
}

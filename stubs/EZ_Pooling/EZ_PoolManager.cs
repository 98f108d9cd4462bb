// Replacement for EZ Pooling (EZ_Pooling): Spawn reuses a despawned instance of the same prefab or instantiates one; Despawn deactivates it for reuse.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EZ_Pooling
{
	public static class EZ_PoolManager
	{
		static readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		static readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();

		public static Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			List<Transform> free;
			if (despawned.TryGetValue(prefab, out free))
			{
				free.RemoveAll(t => t == null);
				if (free.Count > 0)
				{
					Transform reused = free[free.Count - 1];
					free.RemoveAt(free.Count - 1);
					reused.position = pos;
					reused.rotation = rot;
					reused.gameObject.SetActive(true);
					return reused;
				}
			}
			Forget();
			GameObject clone = (GameObject)Object.Instantiate(prefab.gameObject, pos, rot);
			clone.SetActive(true);
			prefabOf[clone.transform] = prefab;
			return clone.transform;
		}

		public static void Despawn(Transform instance)
		{
			instance.gameObject.SetActive(false);
			Transform prefab;
			if (!prefabOf.TryGetValue(instance, out prefab))
				return;
			List<Transform> free;
			if (!despawned.TryGetValue(prefab, out free))
				despawned[prefab] = free = new List<Transform>();
			if (!free.Contains(instance))
				free.Add(instance);
		}

		// Drops destroyed instances and prefabs (e.g. after Engine.Clear) so they are not kept.
		static void Forget()
		{
			foreach (Transform dead in prefabOf.Keys.Where(t => t == null || prefabOf[t] == null).ToList())
				prefabOf.Remove(dead);
			foreach (Transform dead in despawned.Keys.Where(t => t == null).ToList())
				despawned.Remove(dead);
		}
	}
}

// Stand-in helper for the outside services: SDK callbacks arrive on a later frame, as the real SDKs answer asynchronously.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
	public static class Later
	{
		const string RunnerName = "[ServiceCallbacks]";

		class Pending
		{
			public int Frames;
			public Action Call;
		}

		static readonly List<Pending> pending = new List<Pending>();

		// Runs call after the given number of frames (1 = during the next frame).
		public static void Frames(int frames, Action call)
		{
			if (GameObject.Find(RunnerName) == null)
			{
				// A fresh world (or the first call): callbacks of an earlier world are dropped.
				pending.Clear();
				new GameObject(RunnerName).AddComponent<LaterRunner>();
			}
			pending.Add(new Pending { Frames = frames, Call = call });
		}

		internal static void Tick()
		{
			List<Pending> due = new List<Pending>();
			foreach (Pending p in pending.ToArray())
			{
				p.Frames--;
				if (p.Frames <= 0)
				{
					pending.Remove(p);
					due.Add(p);
				}
			}
			foreach (Pending p in due)
			{
				p.Call();
			}
		}
	}

	public class LaterRunner : MonoBehaviour
	{
		void Update()
		{
			Later.Tick();
		}
	}
}

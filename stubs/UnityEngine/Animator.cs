// Stand-in for Unity's Animator: keeps parameter values, the played state and speed, and sends a looping clip's
// animation event; nothing moves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();

		public float speed = 1f;
		public string Host_State;

		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void Play(string stateName) { Host_State = stateName; }

		// Host side, an AnimationEvent of the clip it loops: Host_EventTime into each Host_ClipLength seconds it calls
		// Host_EventMethod on the scripts of its object; Host_EventAt is the Time.time of the last call.
		public float Host_ClipLength, Host_EventTime, Host_EventAt = -1f;
		public string Host_EventMethod;
		[NonSerialized] float clipTime;

		internal void Tick(float dt)
		{
			float before = clipTime;
			clipTime += dt;
			if (before < Host_EventTime && clipTime >= Host_EventTime)
			{
				Host_EventAt = Time.time;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
						Engine.Send(mb, Host_EventMethod);
			}
			if (clipTime >= Host_ClipLength)
				clipTime -= Host_ClipLength;
		}
	}
}

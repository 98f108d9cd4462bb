// Stand-in for Unity's Animator: keeps parameter values, the played state and speed; nothing animates.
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
	}
}

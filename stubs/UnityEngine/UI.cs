// Stand-in for Unity's UnityEngine.UI: Text, Image, Button, InputField keep their values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		/// <summary>
		/// Null here unless the transform is a RectTransform; Unity's Graphic always has one.
		/// </summary>
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action call) { listeners.Add(call); }
			public void RemoveAllListeners() { listeners.Clear(); }

			public void Invoke()
			{
				foreach (Action a in listeners.ToArray())
					a();
			}
		}

		public bool interactable = true;
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class InputField : Behaviour
	{
		public string text { get; set; } = "";
	}
}

// Stand-in for Unity's Camera: screen/world conversion (orthographic by default, perspective if orthographic is false).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		/// <summary>
		/// Read-only here and always Screen.width over Screen.height, while Unity's Camera.aspect
		/// can also be set.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The camera of the active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				// Unity returns the first enabled Camera tagged MainCamera; this takes the first
				// active tagged object's Camera, enabled or not.
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		// z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
			Vector3 local;
			if (orthographic)
				local = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, p.z);
			else
			{
				float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
				local = new Vector3(nx * h * aspect, ny * h, p.z);
			}
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float hx, hy;
			if (orthographic)
			{
				hy = orthographicSize;
				hx = orthographicSize * aspect;
			}
			else
			{
				hy = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
				hx = hy * aspect;
			}
			return new Vector3((local.x / hx + 1f) * 0.5f * Screen.width, (local.y / hy + 1f) * 0.5f * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			if (orthographic)
				return new Ray(origin, transform.forward);
			return new Ray(origin, origin - transform.position);
		}
	}
}

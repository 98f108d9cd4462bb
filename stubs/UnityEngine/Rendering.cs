// Stand-in for Unity's rendering types (nothing is drawn; values are kept): Renderer, Material, Shader, Texture, Sprite, TextMesh, GUI.
namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader, never null. Unity's Shader.Find returns null for an unknown
		/// shader.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;

		public Material sharedMaterial { get { return shared; } set { shared = value; } }

		/// <summary>
		/// This returns the shared material itself, so changes reach every user of it. Unity's
		/// Renderer.material gives a per-renderer copy.
		/// </summary>
		public Material material
		{
			get
			{
				if (shared == null)
					shared = new Material((Shader)null);
				return shared;
			}
			set { shared = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot };
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
	}

	// OnGUI drawing is recorded only: color and depth keep their values, nothing is drawn.
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }

		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
	}
}

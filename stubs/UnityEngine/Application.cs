// Stand-in for Unity's Application, Screen, Time, Debug, Resources/TextAsset, the attributes and small enums.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static string dataPath;

		/// <summary>
		/// These are fixed values; Unity reports the running device's platform and language and the
		/// app's own version.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string version { get { return "1.0"; } }
		public static int targetFrameRate { get; set; } = -1;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
					dataPath = Path.Combine(Path.GetTempPath(), "ExitHero");
				// The folder sits under the temp directory and is created on every read; Unity
				// gives a per-app path and has no setter.
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static bool Host_Quit;
		public static readonly List<string> Host_OpenedUrls = new List<string>();

		/// <summary>
		/// The URL is only recorded and printed; Unity would open it in the browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Host_OpenedUrls.Add(url);
			Console.WriteLine("[Application.OpenURL] " + url);
		}

		/// <summary>
		/// Only a flag is set; Unity would quit the player, whereas here code after Quit keeps
		/// running.
		/// </summary>
		public static void Quit() { Host_Quit = true; }

		internal static void Reset()
		{
			Host_Quit = false;
			Host_OpenedUrls.Clear();
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			targetFrameRate = -1;
		}
	}

	// A fixed landscape screen.
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	// Advanced by Engine.Step: deltaTime = Engine.FixedStep * timeScale.
	public static class Time
	{
		internal static double t, ut;
		internal static float dt, udt;

		public static float deltaTime { get { return dt; } }
		public static float time { get { return (float)t; } }
		public static float timeScale { get; set; } = 1f;
		public static float unscaledDeltaTime { get { return udt; } }
		public static float unscaledTime { get { return (float)ut; } }
		public static float realtimeSinceStartup { get { return (float)ut; } }
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			t = ut = 0;
			dt = udt = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	// Quiet unless the environment variable EXITHERO_LOG is 1.
	public static class Debug
	{
		static readonly bool on = Environment.GetEnvironmentVariable("EXITHERO_LOG") == "1";

		public static void Log(object message) { if (on) Console.WriteLine(message); }
		public static void LogWarning(object message) { if (on) Console.WriteLine("[Warning] " + message); }
		public static void LogError(object message) { if (on) Console.WriteLine("[Error] " + message); }
	}

	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset(string text) { content = text; }

		public string text { get { return content; } }
	}

	public static class Resources
	{
		// Reads <Engine.ResourcesFolder>/<path>.json or .txt as a TextAsset; anything else is null.
		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".json", ".txt" })
			{
				string file = Path.Combine(Engine.ResourcesFolder, path + ext);
				if (File.Exists(file))
					return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}

// Stand-in for Unity's SceneManager: LoadScene records and prints the scene asked for; the world is not reloaded.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static readonly List<string> Host_Loaded = new List<string>();

		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex.ToString()); }

		public static void LoadScene(string sceneName)
		{
			Host_Loaded.Add(sceneName);
			Console.WriteLine("[SceneManager.LoadScene] " + sceneName);
		}
	}
}

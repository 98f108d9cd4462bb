// The start: settings (the save folder, the resources beside the build), the scene, then commands from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int i = Array.IndexOf(args, "--save");
		string save = i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable("EXITHERO_SAVE");
		Application.persistentDataPath = string.IsNullOrEmpty(save) ? Path.Combine(Path.GetTempPath(), "ExitHero") : Path.GetFullPath(save);
		Scene.Build();
		Host.Run(Console.In, Console.Out);
	}
}

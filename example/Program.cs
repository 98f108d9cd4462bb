// The start: the save folder (--save DIR or EXITHERO_SAVE; else one under the temp folder), the random sequence (from the
// clock, as on a device, or --seed N to repeat a run), the scene, then commands from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int i = Array.IndexOf(args, "--save");
		string save = i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable("EXITHERO_SAVE");
		if (!string.IsNullOrEmpty(save))
			Application.persistentDataPath = Path.GetFullPath(save);
		int s = Array.IndexOf(args, "--seed"), seed;
		UnityEngine.Random.InitState(s >= 0 && s + 1 < args.Length && int.TryParse(args[s + 1], out seed) ? seed : Environment.TickCount);
		Scene.Build();
		Host.Run(Console.In, Console.Out);
	}
}

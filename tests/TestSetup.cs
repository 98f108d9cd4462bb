// What the job tests share: the game's state as the start built it, and the host's commands.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Scene and save state are global (Engine, GameManager.Instance, persistentDataPath), so tests
/// must run one at a time.
/// </summary>
static class Drive
{
	public static UIManagerGameScene UI { get { return GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>(); } }
	public static GameManager Game { get { return GameManager.Instance; } }
	public static int State { get { return GameObject.Find("GameStateManager").GetComponent<GameStateManager>().GetGameState(); } }

	public static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Host.Do(c, TextWriter.Null);
	}

	// Waits in steps of 0.1 s until the condition holds, at most that long.
	public static bool WaitFor(Func<bool> condition, float seconds = 20f)
	{
		// Takes at most about 200 steps for 20 s. The condition is checked again at the end, so a
		// last-step success still counts.
		for (float t = 0; t < seconds && !condition(); t += 0.1f)
			Do("wait 0.1");
		return condition();
	}

	public static bool OnScreen(GameObject go)
	{
		Vector3 p = go.transform.position;
		return go.activeInHierarchy && p.y >= 0 && p.y <= Screen.height;
	}
}

// The start's commands, one a line: what a player does (touch, buttons, text, keys, leaving the app, the network),
// waiting, and a look at the game's state. Each command is followed by a short settle of the frame loop.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Taken once, when Host is first used, from integer halves of the screen size in pixels: 1080
	/// by 1920 gives (540, 960).
	/// </summary>
	static readonly Vector3 Centre = new Vector3(Screen.width / 2, Screen.height / 2, 0);

	public static void Run(TextReader input, TextWriter output)
	{
		Engine.Run(1f);   // the first second: the title slides in
		string line;
		// Stops at app quit, at the end of input, or at a line reading "quit" once trimmed; that
		// line is not echoed.
		while (!Application.Host_Quit && (line = input.ReadLine()) != null && line.Trim() != "quit")
		{
			output.WriteLine("> " + line);
			Do(line, output);
		}
	}

	public static void Do(string command, TextWriter output)
	{
		// Split into at most two parts: the first word picks the command and the rest stays one
		// argument. A blank line gives one empty word, which case "" handles.
		string[] w = command.Trim().Split(new[] { ' ' }, 2);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		float number;
		// Parsed with the invariant culture so "0.5" reads the same under any device locale; only
		// drag, offer and wait use the number.
		bool isNumber = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		switch (w[0])
		{
			case "tap":
				// With no argument the tap lands at Centre; with exactly two numbers it lands at
				// that screen point. Anything else is reported as unknown.
				string[] xy = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				float x, y;
				if (xy.Length == 0)
					Touch(Vector3.zero, 2);
				else if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
					Touch(Vector3.zero, 2, new Vector3(x, y, 0));
				else
					goto default;
				break;
			case "swipe":
				// A swipe is a 300 pixel move over 10 frames; any word other than the four
				// directions is reported as unknown.
				Vector3 move = arg == "up" ? new Vector3(0, 300) : arg == "down" ? new Vector3(0, -300) : arg == "right" ? new Vector3(300, 0) : arg == "left" ? new Vector3(-300, 0) : Vector3.zero;
				if (move == Vector3.zero)
					goto default;
				Touch(move, 10);
				break;
			case "drag":
				if (!isNumber)
					goto default;
				// A drag moves only along x, by the given pixels, over 50 frames.
				Touch(new Vector3(number, 0), 50);
				break;
			case "press":
				Press(arg.Split(' '), output);
				break;
			case "type":
				InputField field = Scene.UIRoot.gameObject.GetComponentsInChildren<InputField>().FirstOrDefault();
				if (field == null)
					output.WriteLine("no text field is shown");
				else
					field.text = arg;
				break;
			case "key":
				if (arg != "escape")
					goto default;
				if (!UniWebView.Host_Close())   // a shown web page takes the back key and closes
					Input.Host_PressKey(KeyCode.Escape);
				break;
			case "pause":
			case "resume":
				Engine.SendApplicationPause(w[0] == "pause");
				break;
			case "offer":   // the player completes offers of the offerwall worth that much of its currency
				if (!isNumber)
					goto default;
				// Truncated to an int: 12.9 becomes 12.
				TapjoyUnity.Tapjoy.Host_Balance = (int)number;
				break;
			case "offline":
			case "online":
				Application.internetReachability = w[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
				break;
			case "wait":
				if (!isNumber)
					goto default;
				Engine.Run(number);
				break;
			case "show":
				Show(output);
				// show, a blank line and unknown commands return before the settle, so they never
				// advance the frame loop.
				return;
			case "":
				return;
			default:
				output.WriteLine("unknown command: " + command);
				return;
		}
		Engine.Run(0.1f);
	}

	// A finger down at the screen centre (or that point), moved by that many pixels over the given frames, then lifted.
	static void Touch(Vector3 move, int frames, Vector3? at = null)
	{
		Vector3 from = at ?? Centre;
		// Runs frames + 1 times, so the finger starts exactly at from and ends at from + move:
		// with 2 frames it visits 0, half and all of move.
		for (int i = 0; i <= frames; i++)
		{
			Input.Host_SetMouse(true, from + move * ((float)i / frames));
			Engine.Step();
		}
		Input.Host_SetMouse(false, from + move);
		Engine.Step();
	}

	// What a UI Button's onClick does: calls the UI script's public method, with the button's argument if it takes one.
	static void Press(string[] p, TextWriter output)
	{
		// The overload is chosen by name and parameter count: none with no argument, one with any
		// argument. Words after the second are ignored.
		MethodInfo m = typeof(UIManagerGameScene).GetMethods().FirstOrDefault(x => x.Name == p[0] && x.GetParameters().Length == Math.Min(p.Length - 1, 1));
		if (m == null)
		{
			output.WriteLine("no button calls " + string.Join(" ", p));
			return;
		}
		object ui = GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>();
		try
		{
			// The word is converted to the parameter's type with the invariant culture; a failed
			// conversion lands in the same catch.
			m.Invoke(ui, p.Length < 2 ? null : new[] { Convert.ChangeType(p[1], m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
		}
		catch (Exception e)
		{
			// Exceptions thrown inside the invoked method arrive wrapped, so the inner one is
			// printed when there is one.
			output.WriteLine("[Exception] " + (e.InnerException ?? e));
		}
	}

	// The game state, progress, the floor info, and what the UI shows: each active panel with the objects in it that
	// are on screen and its texts, then the buttons and texts on screen outside the panels.
	static void Show(TextWriter o)
	{
		GameManager gm = GameManager.Instance;
		int state = GameObject.Find("GameStateManager").GetComponent<GameStateManager>().GetGameState();
		// The state is named by the first literal GAME_STATE_ constant found on _ConstData with
		// that value; if none matches, "?" is printed.
		FieldInfo name = typeof(_ConstData).GetFields().FirstOrDefault(f => f.IsLiteral && f.Name.StartsWith("GAME_STATE_") && state.Equals(f.GetRawConstantValue()));
		o.WriteLine("state " + state + " " + (name == null ? "?" : name.Name));
		o.WriteLine("keys " + gm.N_keyCount + ", floor selected " + gm.N_Selected_Floor + " unlocked " + gm.N_UnLockedFloorNum + " cleared " + gm.N_ClearedFloorNum +
			", nickname \"" + gm.SaveData.SaveData_NickName + "\"");
		StageManager sm = GameObject.Find("StageManager").GetComponent<StageManager>();
		int info = Array.FindIndex(sm.obj_Floor_State, s => s.activeSelf);
		// The labels follow the order of obj_Floor_State: locked, current, cleared, no more
		// floors. Only the first active entry counts.
		if (sm.obj_Floor_Info.activeInHierarchy && info >= 0)
			o.WriteLine("floor info: " + new[] { "locked, " + sm.t_Need_Key_Count.text + " keys to unlock", "current", "cleared", "no more floors" }[info]);
		float x = sm.MainCamera.WorldToScreenPoint(sm.obj_SelectCharacterPanel.transform.position).x;
		o.WriteLine("hero preview: " + (sm.obj_SelectCharacterPanel.activeInHierarchy && x >= 0 && x <= Screen.width ? "shown" : "hidden"));
		// In a stage: the hero's cell (row from the bottom, column), its state, the trail, the weapon, victims left, kills.
		MinionArrayManager mam = GameObject.Find("MinionArrayManager").GetComponent<MinionArrayManager>();
		// The head is read only in the states from GAME_STATE_TUTORIAL to GAME_STATE_OVER, which
		// relies on their numeric order.
		MinionController head = state >= _ConstData.GAME_STATE_TUTORIAL && state <= _ConstData.GAME_STATE_OVER && mam.arraySnakeMinions != null ? mam.arraySnakeMinions[0] : null;
		// The trail leaves out the head, hence the count minus one; n_VictimCount is private and
		// is read by reflection.
		if (head != null)
			o.WriteLine("hero: cell " + head.GetCurYPos() + "," + head.GetCurXPos() + " " + head.GetMinionState() + ", trail " + (mam.GetSnakeTailCount() - 1) +
				(mam.GetIsHadWeapon() ? ", weapon" : "") + ", victims left " + typeof(UIManagerGameScene).GetField("n_VictimCount", BindingFlags.NonPublic | BindingFlags.Instance)
				.GetValue(GameObject.Find("UI_Manager_Script").GetComponent<UIManagerGameScene>()) + ", zombies killed " + gm.SaveData.SaveData_Kill_Zombie_Count);
		// Skip(1) drops the panel's own Transform, which GetComponentsInChildren returns first.
		foreach (Transform panel in Scene.UIRoot)
			if (panel.childCount > 0 && Shown(panel))
				o.WriteLine(panel.name + ": " + string.Join(" ", panel.gameObject.GetComponentsInChildren<Transform>().Skip(1).Where(Shown).Select(Label)));
		// Childless items directly under the UI root are listed only if their name holds "_Btn_"
		// or they show a text, field value or partial bar.
		o.WriteLine("on screen: " + string.Join(" ", Scene.UIRoot.Cast<Transform>().Where(t => t.childCount == 0 && Shown(t) &&
			(t.name.Contains("_Btn_") || Label(t).Contains('"'))).Select(Label)));
	}

	static bool Shown(Transform t)
	{
		Vector3 p = t.position;
		Text text = t.GetComponent<Text>();
		return t.gameObject.activeInHierarchy && (text == null || text.enabled) && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	static string Label(Transform t)
	{
		Text text = t.GetComponent<Text>();
		InputField field = t.GetComponent<InputField>();
		Image bar = t.GetComponent<Image>();
		// A bar is shown as a percent only when not full, truncated: 0.456 gives "45%".
		string s = text != null ? text.text : field != null ? field.text : bar != null && bar.fillAmount < 1 ? (int)(bar.fillAmount * 100) + "%" : null;
		return string.IsNullOrEmpty(s) ? t.name : t.name + "=\"" + s + "\"";
	}
}

// The start: it does the engine's part for the game's scripts and no more. It builds each level the
// scripts load as a plain level (scenes and art are not part of this project: textures are blank,
// clips silent), then runs one frame per line of standard input and prints the screen's text
// whenever it changes.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Registers the level names in build order, installs Build as the host's level builder and builds
/// the menu, then turns each line of standard input into one host action followed by frames. Build
/// makes the menu's objects for "main_menu" and, for any other name, the same ground, player,
/// menus, box and ID objects. Screen text is printed only when its joined form differs from what
/// was last printed.
/// </summary>
static class Program {
	static GameObject Make(string name, Vector3 position, params Type[] components) {
		var g = new GameObject(name);
		g.transform.position = position;
		foreach (Type t in components)
			g.AddComponent(t);
		return g;
	}

	/// <summary>
	/// Main calls this once for the first level, and the host calls it again on each level change
	/// after clearing the scene.
	/// </summary>
	static void Build(string level) {
		if (level == "main_menu") {
			Make("Title", Vector3.zero, typeof(Title));
			// The fade is given a blank 16 by 16 texture in its black field.
			Make("Fade", Vector3.zero, typeof(FadeInOut)).GetComponent<FadeInOut>().black = new Texture2D(16, 16);
			GameObject menu = Make("Menu", Vector3.zero, typeof(Menu), typeof(NewGame), typeof(Controls), typeof(EnterCode), typeof(Quit));
			menu.GetComponent<NewGame>().text = "New Game";
			menu.GetComponent<Controls>().text = "Controls";
			menu.GetComponent<EnterCode>().text = "Enter Code";
			menu.GetComponent<Quit>().text = "Quit";
			return;
		}
		Make("Ground", Vector3.zero, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(40, 1, 40);
		GameObject player = Make("FPS", new Vector3(0, 1.5f, 0), typeof(Rigidbody), typeof(CapsuleCollider), typeof(AudioSource),
			typeof(RigidController), typeof(Health), typeof(Pickup), typeof(MouseLook), typeof(SavableCharacter));
		player.tag = "Player";
		// The camera starts 0.8 above the player's 1.5 and is then parented to the player.
		Make("Main Camera", new Vector3(0, 2.3f, 0), typeof(Camera), typeof(MouseLook)).transform.parent = player.transform;
		foreach (string name in new[] { "HeartBeat", "Impact", "Crack" })
			Make(name, player.transform.position, typeof(AudioSource)).transform.parent = player.transform;
		Make("Menus", Vector3.zero, typeof(MainMenu), typeof(debugGUI));
		Make("Box", new Vector3(0, 2.3f, 2), typeof(Rigidbody), typeof(BoxCollider), typeof(SavableObject));
		Make("IDs", Vector3.zero, typeof(MaintainUniqueIDs));
	}

	static void Main() {
		// The order fixes each level's index: main_menu is 0, journal_1 is 1, chasm_1 to chasm_9
		// are 2 to 10, and journal_10_memo is 11.
		Host.Levels.Add("main_menu");
		Host.Levels.Add("journal_1");
		for (int i = 1; i <= 9; i++)
			Host.Levels.Add("chasm_" + i);
		Host.Levels.Add("journal_10_memo");
		Host.BuildLevel = Build;
		Build("main_menu");

		// The printed text starts as null, so the first frame's text is always printed, even when
		// it is empty.
		string printed = null, line;
		while (!Host.Quitted && (line = Console.ReadLine()) != null) {
			// "axis Mouse X 0.5" splits into the command "axis" and the rest "Mouse X 0.5"; the
			// rest's last space then divides the name "Mouse X" from the value 0.5.
			string[] words = line.Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : "";
			int last = rest.LastIndexOf(' ');
			if (words[0] == "press")
				Host.Press(rest);
			else if (words[0] == "axis")
				Host.Axis(rest.Substring(0, last), float.Parse(rest.Substring(last + 1), CultureInfo.InvariantCulture));
			else if (words[0] == "click")
				Host.Click(rest);
			else if (words[0] == "type")
				Host.Type(rest);
			else if (words[0] == "slide")
				Host.Slide(int.Parse(rest.Substring(0, last)), float.Parse(rest.Substring(last + 1), CultureInfo.InvariantCulture));
			// Each line runs one frame, so its action takes effect in that frame; "frames N" runs
			// N frames instead, and any unknown command still runs one.
			Host.Frame(words[0] == "frames" ? int.Parse(rest) : 1);
			string shown = string.Join(" | ", Host.Shown);
			if (shown != printed)
				Console.WriteLine(printed = shown);
		}
	}
}

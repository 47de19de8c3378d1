// The host: plays the engine's part that the player and the scene files would. It registers the
// scenes and prefabs, loads `init`, then runs frames from commands typed one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Host
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		string line;
		while ((line = Console.ReadLine()) != null && Command(line)) { }
	}

	// A new start: the engine's state is cleared and PlayerPrefs read from the given file.
	public static void Start(string prefsFile)
	{
		Runtime.Reset();
		PlayerPrefs.Open(prefsFile);
		Scenes.Register();
		Runtime.pendingLevel = "init";
		Runtime.Load();
	}

	// Runs one command; false once the game has quit.
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "wait":
				for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 50); i > 0 && !Runtime.quit; i--) Runtime.Frame();
				break;
			case "click":
				GUI.Record label = GUI.records.Find(r => r.kind == "label" && r.text == arg);
				if (label == null) { Console.WriteLine("no label \"" + arg + "\" on the screen"); break; }
				Runtime.click = new Vector2(label.rect.x + label.rect.width / 2, label.rect.y + label.rect.height / 2);
				Runtime.Frame();
				break;
			case "tap":
				Runtime.tap = true;
				Runtime.Frame();
				break;
			case "key":
				Runtime.key = arg;
				Runtime.Frame();
				break;
			case "screen":
				foreach (GUI.Record r in GUI.records)
					Console.WriteLine(r.kind + " \"" + r.text + "\" " + r.rect + (r.color.a < 1 ? " alpha " + r.color.a.ToString("0.00", CultureInfo.InvariantCulture) : ""));
				break;
			case "objects":
				foreach (GameObject go in Runtime.objects)
					if (go.transform.parent == null && go.activeSelf) Console.WriteLine(go.name + " [" + go.tag + "] " + go.transform.position);
				break;
			case "":
				break;
			default:
				Console.WriteLine("commands: wait S, click TEXT, tap, key NAME, screen, objects");
				break;
		}
		if (Runtime.quit) Console.WriteLine("quit");
		return !Runtime.quit;
	}
}

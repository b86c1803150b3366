/*
 * Main sets up the host, then dispatches each input line by its first word until quit or the end
 * of input. wait drives the frames, and screen prints the active scene's texts and buttons, naming
 * buttons as path does.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part for the game's scripts. Loads the first scene, then reads one
/// command a line from standard input and runs frames at a fixed step, in real time.
/// </summary>
public static class Program
{
	const float Step = 0.02f;

	public static void Main()
	{
		// The game reads its content (Assets/text) from the working folder.
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		Console.WriteLine("[host] persistent folder " + Application.persistentDataPath);
		EditorHost.initializeOnLoad(typeof(GalneNia.SelectParent.AlwaysSelectMyParent).Assembly);
		Scenes.registerAll();
		Host.start(Scenes.First);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A line splits into at most two parts: "click Wave10" gives the command "click" and
			// the argument "Wave10". A blank line gives an empty command, which does nothing.
			string[] parts = line.Trim().Split(' ', 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			Console.WriteLine("> " + line.Trim());
			switch (parts[0])
			{
				case "":
					break;
				case "wait":
					// Numbers are read with a dot as the decimal separator whatever the system
					// culture, for example "wait 1.5".
					wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "click":
					if (!Host.click(arg)) Console.WriteLine("[host] no active button " + arg);
					break;
				case "axis":
					Host.setAxis("Horizontal", float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "select":
					Selection.activeGameObject = Host.live().FirstOrDefault(g => g.name == arg);
					// The selection is read back instead of using the found object, so the line
					// shows what the selection holds after the assignment.
					Console.WriteLine("[editor] selected " + (Selection.activeGameObject == null ? "nothing" : Selection.activeGameObject.name));
					break;
				case "screen":
					screen();
					break;
				case "quit":
					return;
				default:
					Console.WriteLine("[host] commands: wait SECONDS, click BUTTON, axis VALUE, select OBJECT, screen, quit");
					break;
			}
		}
	}

	static void wait(float seconds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		// Runs round(seconds / Step) frames: 1.5 seconds gives 75 frames of 0.02. A wait of 0.01
		// gives 0.5, which Math.Round takes to 0, so no frame runs.
		for (int i = 1; i <= Math.Round(seconds / Step); i++)
		{
			Host.frame(Step);
			// Frame i should end at i * 20 ms of real time. The loop sleeps only when it is ahead,
			// so a slow frame is not followed by a sleep.
			int ahead = (int)(i * Step * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0) Thread.Sleep(ahead);
		}
	}

	static void screen()
	{
		Console.WriteLine("[screen] scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		foreach (GameObject go in Host.live().Where(g => g.activeInHierarchy))
		{
			Text t = go.GetComponent<Text>();
			if (t != null && go.transform.parent?.GetComponent<Button>() == null) Console.WriteLine("[screen] text " + go.name + ": " + t.text);
			Button b = go.GetComponent<Button>();
			if (b != null) Console.WriteLine("[screen] button " + path(go) + ": " + go.GetComponentInChildren<Text>()?.text + (go.GetComponent<Image>().color.r < 1 ? " (greyed)" : string.Empty));
		}
	}

	static string path(GameObject go)
	{
		Transform p = go.transform.parent;
		// An object named "Button" under a non-button parent gets that parent's name in front, for
		// example "FirePower/Button".
		return p != null && p.GetComponent<Button>() == null && go.name == "Button" ? p.name + "/" + go.name : go.name;
	}
}

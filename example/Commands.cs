/*
 * Turns typed lines into actions on the scene. run splits a line into words and hands them to
 * click, slide, hold or show, or to wait, which steps Engine.runFrame in a sleeping loop. click
 * and slide use active to find a named component on an active object, then act on it as a user
 * would. hold sets keys in Input, runs frames for the given time and then releases the keys, so
 * scripts see them down across those frames. show builds a text report from objects it looks up by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for the engine's window and input: runs the frames and carries out typed commands.
/// </summary>
public static class Commands {
	public const string usage = "commands: click NAME, slide NAME VALUE, hold KEYS SECONDS (e.g. hold A,W 0.5), press KEY, wait SECONDS, show, quit";

	/// <summary>
	/// Carries out one command and returns what it prints.
	/// </summary>
	public static string run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			// A blank or all-space line has no words and gives an empty reply, not the usage text.
			switch (words.Length == 0 ? "" : words[0]) {
			case "":
				return "";
			case "click":
				return click(words[1]);
			case "slide":
				return slide(words[1], number(words[2]));
			case "hold":
				return hold(words[1].Split(','), number(words[2]));
			case "press":
				// A press is a hold of zero seconds: wait(0) still runs one frame, so the key is
				// down for exactly that frame and GetKeyDown sees it once.
				return hold(new[] { words[1] }, 0);
			case "wait":
				wait(number(words[1]));
				return "";
			case "show":
				return show();
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
		}
		// Reached for an unknown command word and for each caught error: too few words, a number
		// float.Parse rejects, or a key name Enum.Parse<KeyCode> does not know.
		return usage;
	}

	static float number(string word) {
		// The invariant culture makes "0.5" parse with a dot, whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Runs frames, about 60 a second, for the given time; at least one.
	/// </summary>
	public static void wait(double seconds) {
		// The loop is do-while, so zero or a negative time still runs one frame; with a 16 ms
		// sleep, 0.5 seconds gives about 30 frames.
		DateTime end = DateTime.Now.AddSeconds(seconds);
		do {
			Engine.runFrame();
			Thread.Sleep(16);
		} while (DateTime.Now < end);
	}

	/// <summary>
	/// Returns the first active object that has this name and a T; a same-named object without a T
	/// is skipped, so a later one can still match.
	/// </summary>
	static T active<T>(string name) where T : Behaviour {
		foreach (GameObject g in Engine.activeObjects()) {
			T found = g.GetComponent<T>();
			if (g.name == name && found != null) {
				return found;
			}
		}
		return null;
	}

	static string click(string name) {
		Button button = active<Button>(name);
		// A button that is not interactable counts as absent, as the locked level buttons are at
		// start.
		if (button == null || !button.interactable) {
			return "no clickable button " + name;
		}
		button.onClick.Invoke();
		return "";
	}

	static string slide(string name, float value) {
		Slider slider = active<Slider>(name);
		if (slider == null) {
			return "no slider " + name;
		}
		slider.value = value;
		return "";
	}

	static string hold(string[] names, float seconds) {
		List<KeyCode> keys = new List<KeyCode>();
		foreach (string name in names) {
			// The parse ignores case, so "a" and "A" both give KeyCode.A.
			keys.Add(Enum.Parse<KeyCode>(name, true));
		}
		// Keys go down before the frames run and come up after them, so each frame of the wait
		// sees them held.
		keys.ForEach(key => Input.setKey(key, true));
		wait(seconds);
		keys.ForEach(key => Input.setKey(key, false));
		return "";
	}

	/// <summary>
	/// What the screen shows.
	/// </summary>
	public static string show() {
		StringBuilder s = new StringBuilder();
		Camera camera = GameObject.Find("Main Camera").GetComponent<Camera>();
		s.AppendLine("window " + Screen.width + "x" + Screen.height + ", background " + camera.backgroundColor);
		List<string> screens = new List<string>();
		// Lists the Menu children that are active themselves, which are the screens now shown.
		foreach (Transform t in GameObject.Find("Menu").transform) {
			if (t.gameObject.activeSelf) {
				screens.Add(t.name);
			}
		}
		s.AppendLine("screens: " + string.Join(", ", screens));
		List<GameObject> objects = Engine.activeObjects();
		foreach (GameObject g in objects) {
			Text text = g.GetComponent<Text>();
			Button button = g.GetComponent<Button>();
			Slider slider = g.GetComponent<Slider>();
			if (text != null) {
				s.AppendLine("text " + g.name + ": " + text.text);
			}
			if (button != null) {
				s.AppendLine("button " + g.name + (button.interactable ? "" : " (not clickable)"));
			}
			if (slider != null) {
				s.AppendLine("slider " + g.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
			}
		}
		GameObject chumtoad = GameObject.Find("chumtoad");
		if (chumtoad != null) {
			s.AppendLine("chumtoad at " + chumtoad.transform.position + ", hp " + chumtoad.GetComponent<Chumtoad>().hp);
		}
		// The counts line appears only while a level object sits under LevelsParent.
		if (GameObject.Find("LevelsParent").transform.childCount > 0) {
			s.AppendLine("enemies " + count("EnemiesParent") + ", coins " + count("MoneyParent") + ", items " + count("ItemsParent")
				+ ", bullets " + count("BulletsParent") + ", walls " + count("WallsParent") + " (" + solidWalls() + " solid)");
		}
		List<string> warnings = new List<string>();
		foreach (GameObject g in objects) {
			Boss boss = g.GetComponent<Boss>();
			if (boss != null) {
				s.AppendLine("boss " + boss.name + ", hp " + boss.hp + " at " + boss.transform.position + ", sprite " + boss.GetComponent<SpriteRenderer>().sprite.name);
			}
			// Warnings are matched by name prefix, and only active ones are listed, because
			// objects holds active objects only.
			if (g.name.StartsWith("warning")) {
				warnings.Add(g.name);
			}
		}
		if (warnings.Count > 0) {
			s.AppendLine("warnings up: " + string.Join(", ", warnings));
		}
		AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
		// The clip name is printed only while the source is playing; otherwise "none".
		s.Append("music " + (music.isPlaying ? music.clip.name : "none") + ", volume " + music.volume.ToString("0.00", CultureInfo.InvariantCulture));
		return s.ToString();
	}

	static int count(string parent) {
		return GameObject.Find(parent).transform.childCount;
	}

	static int solidWalls() {
		int solid = 0;
		foreach (Transform wall in GameObject.Find("WallsParent").transform) {
			// Walls whose collider is turned off are counted but not as solid; for example, five
			// walls with two colliders off give "5 (3 solid)".
			if (wall.GetComponent<BoxCollider2D>().enabled) {
				solid++;
			}
		}
		return solid;
	}
}

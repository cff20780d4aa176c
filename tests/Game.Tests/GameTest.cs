/*
 * Base class holding the helpers the game's tests share. The constructor points PLAYERPREFS_FILE
 * at a new temporary file, and Dispose deletes that file and puts back the error writer, so saved
 * values and captured output stay with one test. A test calls start first. It then drives the
 * scene with typed commands through run, reads objects found by name, and moves objects by world
 * position with spawn and place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test plays on a fresh scene built by example/'s GameScene, with its own saved preferences.
/// </summary>
public abstract class GameTest : IDisposable {
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own empty temporary file.
	/// </summary>
	readonly string prefsFile = Path.GetTempFileName();
	readonly TextWriter stderr = Console.Error;

	protected GameTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
	}

	public void Dispose() {
		File.Delete(prefsFile);
		Console.SetError(stderr);
	}

	protected static void start() {
		GameScene.build();
		run("wait 0.05");
	}

	protected static string run(string command) {
		return Commands.run(command);
	}

	/// <summary>
	/// The condition is checked before each step, so one that is already true returns at once; the
	/// deadline is wall-clock time, and missing it fails the test with "timed out".
	/// </summary>
	protected static void waitUntil(Func<bool> condition, double seconds) {
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!condition()) {
			Assert.True(DateTime.Now < end, "timed out");
			Commands.wait(0);
		}
	}

	/// <summary>
	/// Stores a score for every level before the given one, so its button is clickable.
	/// </summary>
	protected static void unlockTo(int level) {
		// Keys are level indices as strings: unlockTo(4) writes keys "0" to "3", which opens
		// levels 1 to 4.
		for (int i = 0; i < level; i++) {
			PlayerPrefs.SetInt(i.ToString(), 1);
		}
	}

	protected static void playLevel(int which) {
		// An empty reply means the click went through; a refused click answers with a message
		// instead.
		Assert.Equal("", run("click levelsButton"));
		Assert.Equal("", run("click level" + which + "Button"));
		run("wait 0.05");
	}

	protected static GameObject find(string name) {
		return GameObject.Find(name);
	}

	protected static string text(string name) {
		return find(name).GetComponent<Text>().text;
	}

	protected static bool clickable(string name) {
		return find(name).GetComponent<Button>().interactable;
	}

	protected static bool shown(string screen) {
		return find("Menu").GetComponent<Menu>().findMenu(screen).activeSelf;
	}

	protected static Chumtoad chumtoad() {
		return find("chumtoad").GetComponent<Chumtoad>();
	}

	protected static List<GameObject> children(string parent) {
		List<GameObject> found = new List<GameObject>();
		foreach (Transform t in find(parent).transform) {
			found.Add(t.gameObject);
		}
		return found;
	}

	protected static GameObject spawn(string path, float x, float y) {
		GameObject g = UnityEngine.Object.Instantiate(Resources.Load(path)) as GameObject;
		place(g, x, y);
		return g;
	}

	protected static void place(GameObject g, float x, float y) {
		g.transform.position = new Vector3(x, y, 0);
	}

	/// <summary>
	/// Sends every enemy below the field, where it removes itself.
	/// </summary>
	protected static void clearEnemies() {
		foreach (GameObject enemy in children("EnemiesParent")) {
			place(enemy, 5, -6);
		}
	}

	/// <summary>
	/// Brings the level's boss down fast.
	/// </summary>
	protected static Boss bossInBattle(string path) {
		// The speed is set on the loaded prefab, so the boss the level later spawns from it comes
		// down fast.
		Resources.Load<GameObject>(path).GetComponent<Boss>().speed = 10;
		clearEnemies();
		// The sixth child of BossParent (index 5) is taken to be the boss, and the second wait is
		// for that boss to have two children of its own.
		waitUntil(() => find("BossParent").transform.childCount > 5, 3);
		Boss boss = find("BossParent").transform.GetChild(5).GetComponent<Boss>();
		waitUntil(() => boss.transform.childCount == 2, 2);
		run("wait 0.05");
		return boss;
	}
}

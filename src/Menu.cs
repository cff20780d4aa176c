/*
 * Drives the screen flow: each named panel is a child object, and goToMenu hides all of them
 * before showing one and recolouring the camera background. startLevel builds a level prefab,
 * initialises it and parents it under LevelsParent before showing the in-game UI, and Escape
 * toggles the Pause panel while a level exists. The level-select panel reads ScoreTracker's saved
 * scores to fill its score texts and to unlock each level once the one before it scores above
 * zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class Menu : MonoBehaviour {

	private GameObject menu;
	private GameObject currentLevel;
	private SimpleTimer timer;
	private Camera camera; 

	private string[] motivationalQuotes = new string[] {"remember that only the cockpit of the ship can be hit!", "don't get too greedy for points", "did you know you can use both WASD and the arrow keys to move?", 
		"your progress is automatically saved to your computer upon completing a level", "if your ship hits an enemy, you take as much damage as the enemy had health left", "opening the menu with ESC while playing does NOT pause the game", "who is chumtoad?", "what is chumtoad doing in space?", "what is a chumtoad?!",
		"why does chumtoad have a space ship?", "what is chumtoad fighting?", "that wasn't supposed to happen", "it's not the end of the world", "keep calm", "whoops", "it's all about having fun anyway", "nice try, fam",
		"getting there", "bad luck", "you'll get it next time", "practice makes perfect", "can't cook an omelette without cracking a few eggs", "try again, friend", "I still believe in you", "never give up",
		"you win some, you lose some", "sad!", "read all about your victory in tomorrow's CNN", "RIP", "nooooooooo"}; 

	/// <summary>
	/// Fixes the player window at 400 by 400 pixels, not fullscreen.
	/// </summary>
	void Awake() {
		Screen.SetResolution (400, 400, false);
	}

	// Use this for initialization
	void Start () {
		timer = new SimpleTimer ();
		camera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		menu = GameObject.Find ("Menu");
		goToMenu ("Main");
	}

	// Update is called once per frame
	void Update () {
		keyboardInputs ();
	}

	/// <summary>
	/// Non-game panels get a light random background and the in-game UI a near-black one; Levels
	/// and GameOver are filled after being activated, since their lookups use GameObject.Find,
	/// which sees only active objects.
	/// </summary>
	public void goToMenu(string whichMenu) {
		clearMenu ();
		findMenu (whichMenu).SetActive (true);
		if (whichMenu != "GameUI") {
			makeRandomBackgroundColour ();
		} else {
			makeLevelBackground ();
		}
		if (whichMenu == "Levels") {
			writeScores ();
		}
		if (whichMenu == "GameOver") {
			giveMotivationalQuote ();
		}
	}

	/// <summary>
	/// Deactivates every child of the Menu object and returns the name of the last one that was
	/// active, or null if none was.
	/// </summary>
	private string clearMenu() {
		Transform transform = menu.transform;
		List<GameObject> gameObjectsList = new List<GameObject> ();
		foreach(Transform t in transform) {
			gameObjectsList.Add (t.gameObject);
		}
		string name = null;
		foreach (GameObject g in gameObjectsList) {
			if (g.activeSelf) {
				name = g.name;
			}
			g.SetActive (false);
		}
		return name;
	}

	private void keyboardInputs() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// A destroyed level compares equal to null under Unity's object equality, so Escape
			// does nothing once the level has removed itself.
			if (currentLevel != null) {
				toggleEnd ();
			}
		}
	}

	public void toggleEnd() {
		GameObject endMenu = findMenu ("Pause");
		if (endMenu.activeSelf) {
			endMenu.SetActive (false);
		} else {
			endMenu.SetActive (true);
		}
	}

	/// <summary>
	/// goToMenu("GameUI") clears the panels again and sets the dark background after the level
	/// exists.
	/// </summary>
	public void startLevel(int which) {
		clearMenu ();
		makeLevel (which);
		goToMenu ("GameUI");
	}

	public void endLevel() {
		GameObject.Find ("LevelsParent").transform.GetChild (0).GetComponent<Level> ().gameOver();
	}


	private void giveMotivationalQuote () {
		// Random.value can be 1, so the index wraps to stay inside the array.
		GameObject.Find ("motivationalQuote").GetComponent<UnityEngine.UI.Text> ().text = motivationalQuotes [(int)Mathf.Floor (Random.value * motivationalQuotes.Length) % motivationalQuotes.Length];
	}

	/// <summary>
	/// initialize runs immediately after Instantiate, before Unity calls the level's Start, so the
	/// wave tables exist when spawning begins.
	/// </summary>
	private void makeLevel(int which) {
		currentLevel = Instantiate (Resources.Load ("Prefabs/level")) as GameObject;
		currentLevel.name = "level" + which;
		currentLevel.GetComponent<Level>().initialize(which);
		GameObject levelsParent = GameObject.Find ("LevelsParent");
		currentLevel.transform.parent = levelsParent.transform;
	}

	private void writeScores() {
		Dictionary<int, int> scores = GameObject.Find ("ScoreTracker").GetComponent<ScoreTracker> ().scores;
		// Example: with scores 0 → 120 and 1 → 0, level 1's button is enabled and level 2's is
		// disabled.
		for (int i = 0; i < scores.Count; i++) {
			UnityEngine.UI.Text score = GameObject.Find ("level"+i+"Score").GetComponent<UnityEngine.UI.Text> ();
			score.text = scores [i].ToString ();
			enableLevelButtons (i);
		}
	}

	private void enableLevelButtons (int i) {
		Dictionary<int, int> scores = GameObject.Find ("ScoreTracker").GetComponent<ScoreTracker> ().scores;
		// Level 0 is skipped, so its button keeps the state the scene gives it.
		if (i > 0) {
			if (scores [i - 1] > 0) {
				UnityEngine.UI.Button b = GameObject.Find ("level" + i + "Button").GetComponent<UnityEngine.UI.Button> ();
				b.interactable = true;
			} else {
				UnityEngine.UI.Button b = GameObject.Find ("level" + i + "Button").GetComponent<UnityEngine.UI.Button> ();
				b.interactable = false;
			}
		}
	}

	public void deleteGameProgress() {
		GameObject.Find ("ScoreTracker").GetComponent<ScoreTracker> ().deleteAllProgress ();
		goToMenu ("Main");
	}

	public void quit() {
		Application.Quit ();
	}

	private void makeRandomBackgroundColour() {
		Color c = new Color ();
		// Each channel lies in [0.6, 1.0].
		c.b = (float)(0.6+Random.value*0.4);
		c.g = (float)(0.6+Random.value*0.4);
		c.r = (float)(0.6+Random.value*0.4);
		c.a = 1f;
		camera.backgroundColor = c;

	}
	private void makeLevelBackground() {
		Color c = new Color ();
		// Each channel lies in [0, 0.02], close to black.
		c.b = (float)(0+Random.value*0.02);
		c.g = (float)(0+Random.value*0.02);
		c.r = (float)(0+Random.value*0.02);
		c.a = 1f;
		camera.backgroundColor = c;
	}
	/// <summary>
	/// Searches only direct children of this object by exact name and returns null if none matches;
	/// goToMenu calls SetActive on the result unchecked, so the name must exist.
	/// </summary>
	public GameObject findMenu(string whichMenu) {
		List<GameObject> gameObjectsList = new List<GameObject> ();
		foreach(Transform t in this.transform) {
			gameObjectsList.Add (t.gameObject);
		}
		foreach (GameObject g in gameObjectsList) {
			if(g.name == whichMenu) {
				return g;
			}
		}
		return null;
	}

	private void discoButtons() {
	}
}

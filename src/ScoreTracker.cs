/*
 * Holds the best score for each of 20 levels, loaded from PlayerPrefs in Start under keys "0" to
 * "19", with 0 where no key exists. save writes the scores field for every level, and
 * deleteAllProgress zeroes both stored values and the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;


public class ScoreTracker : MonoBehaviour {

	public Dictionary<int,int> scores;

	public int levels {get; private set;}
	// Use this for initialization
	void Start () {
		levels = 20;
		scores = new Dictionary<int, int>();
		for (int i = 0; i < levels; i++) {
			scores [i] = 0;
		}
		scores = load ();
	}

	/// <summary>
	/// Strictly greater, so matching the stored best does not count.
	/// </summary>
	public bool isHigher(int level, int score) {
		return (score > scores [level]);
	}

	public void putScore(int level, int score) {
		scores [level] = score;
	}

	public void save(Dictionary<int,int> highscores) {
		for (int level = 0; level < levels; level++) {
			PlayerPrefs.SetInt (level.ToString(), scores [level]);
		}
	}

	public Dictionary<int,int> load() {
		for (int level = 0; level < levels; level++) {
			scores [level] = PlayerPrefs.GetInt(level.ToString(), 0); 
		}
		return scores;
	}

	public void deleteAllProgress() {
		for (int i = 0; i < levels; i++) {
			PlayerPrefs.SetInt (i.ToString(), 0);
			scores [i] = 0;
		}
	}
}

/*
 * Keeps one level's point total and the counters shown on the result panel. Rewards come from two
 * lookup tables keyed by enemy kind and money type, and remaining hp is added once at the end.
 * Example: one type-3 kill, one type-2 money pickup and 40 hp left give 45 + 30 + 40 = 115.
 */
using System.Collections.Generic;
using UnityEngine;

public class Score {
	public int score {get;set;}
	private int kills; 
	private int moneys;
	private int hpLeft;
	private int healthpacks;

	/// <summary>
	/// Keys 0 to 4 only; a type outside that range throws KeyNotFoundException.
	/// </summary>
	private Dictionary<int,int> enemyRewards;
	private Dictionary<int,int> moneyRewards;
public Score() {
		score = 0;
		kills = 0;
		moneys = 0;
		hpLeft = 0;
		healthpacks = 0;

		enemyRewards = new Dictionary<int,int>();
		enemyRewards.Add (0, 15);
		enemyRewards.Add (1, 10);
		enemyRewards.Add (2, 15);
		enemyRewards.Add (3, 45);
		enemyRewards.Add (4, 80);

		moneyRewards = new Dictionary<int,int>();
		moneyRewards.Add (0, 5);
		moneyRewards.Add (1, 15);
		moneyRewards.Add (2, 30);
		moneyRewards.Add (3, 60);
		moneyRewards.Add (4, 130);
	} 

	public void money(int type) {
		moneys++;
		score += moneyRewards [type];
	}

	public void kill(int type) {
		kills++;
		score += enemyRewards [type];
	}

	public void setHpLeft(int hp) {
		hpLeft = hp;
		score += hpLeft;
	}

	/// <summary>
	/// Needs the four result Text objects to be active, since GameObject.Find skips inactive ones.
	/// </summary>
	public void writeScore() {
		UnityEngine.UI.Text levelScore = GameObject.Find ("levelScore").GetComponent<UnityEngine.UI.Text> ();
		levelScore.text = score.ToString ();

		UnityEngine.UI.Text levelMoneys = GameObject.Find ("levelMoneys").GetComponent<UnityEngine.UI.Text> ();
		levelMoneys.text = moneys.ToString ();

		UnityEngine.UI.Text levelKills = GameObject.Find ("levelKills").GetComponent<UnityEngine.UI.Text> ();
		levelKills.text = kills.ToString ();

		UnityEngine.UI.Text levelHpLeft = GameObject.Find ("levelHpLeft").GetComponent<UnityEngine.UI.Text> ();
		levelHpLeft.text = hpLeft.ToString ();
	}

}

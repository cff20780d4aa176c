/*
 * Scales an enemy's health bar horizontally by the parent Enemy's current hp over the hp it had at
 * Start; with 30 of 60 hp left, the bar is half its starting width.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {

	int max_hp;
	float fullLength;

	void Start () {
		max_hp = getHP ();
		fullLength = transform.localScale.x;
	}
	
	void Update () {
	
	}

	public void updateHealthBar(){
		Vector3 vec = new Vector3 (fullLength * getRemainingHpPercentage(), transform.localScale.y, transform.localScale.z);
		transform.localScale = vec;
	}

	int getHP(){
		return transform.parent.GetComponent<Enemy> ().hp;
	}

	float getRemainingHpPercentage(){
		float perc = ((float)getHP ()) / ((float)max_hp);
		return perc;
	}
}

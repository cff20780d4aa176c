/*
 * Animates a menu image that spins and travels in a loop, and switches to the level-success menu
 * and writes the score.
 */
using UnityEngine;

public class LastLevelMenu : MonoBehaviour{

	public Score score;

	GameObject menu;

	RectTransform chum;
	int chumGoesWhereY;
	int chumGoesWhereX;
	void Start () {
		chumGoesWhereY = 50;
		chumGoesWhereX = 0;
		chum = GameObject.Find ("chumImage").GetComponent<RectTransform> ();
	}
	
	void Update() {
		move ();
		checkWhereToGo ();
	}
	
	void move(){
		chum.eulerAngles -= new Vector3(0,0,90)*Time.deltaTime;
		chum.localPosition += new Vector3(chumGoesWhereX, chumGoesWhereY, 0) * Time.deltaTime*2; //there's a *2 because it should move faster
	}
	
	/// <summary>
	/// The loop has three phases, set by the direction values. The image rises at 100 units/s until
	/// y reaches 150, then moves sideways toward the opposite side of x=0 until |x| reaches 150
	/// there, then falls until y reaches -150, after which it rises again.
	/// </summary>
	void checkWhereToGo(){
		if (chumGoesWhereY == 50) {
			if (chum.localPosition.y >= 150) {
				chumGoesWhereY = 0;
				if (chum.localPosition.x > 0)
					chumGoesWhereX = -50;
				else
					chumGoesWhereX = 50;
			}
		}
		
		if (chumGoesWhereX != 0) {
			if (Mathf.Abs (chum.localPosition.x) >= 150)
				if ((chumGoesWhereX > 0 && chum.localPosition.x > 0)
				    || (chumGoesWhereX < 0 && chum.localPosition.x < 0)) {
					chumGoesWhereY = -50;
					chumGoesWhereX = 0;
				}
			
		}
		
		if (chumGoesWhereY < 0) {
			if (chum.localPosition.y <= -150) {
				chumGoesWhereY = 50;
				chumGoesWhereX = 0;
			}
		}
	}
	
	public void goToLevelSuccessful(){
		GameObject.Find("Menu").GetComponent<Menu>().goToMenu("LevelSuccessful");
		score.writeScore ();
	}
}

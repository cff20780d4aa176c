/*
 * Moves an enemy straight down and destroys it below y -5; enemies of any type above 0 also fire a
 * type-specific projectile each time their timer reaches shootingFrequency. Start attaches a
 * backing and a health bar above the enemy, and takeDamage shrinks that bar and, at zero hp,
 * credits the kill to the level's score by type. Touching the player costs the player this enemy's
 * remaining hp and removes the enemy.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	//type determines how the enemy moves and attacks
	public int type;

	/*enemy stats*/
	public int hp;
	public float speed;
	public int shootingFrequency;
	public int damage;

	/*utility vars*/
	SimpleTimer shootingTimer;
	GameObject healthBar;

	void Start(){
		shootingTimer = new SimpleTimer ();
		// The timer starts at spawn, so the first shot waits a full shootingFrequency after the
		// enemy appears.
		shootingTimer.start ();

		GameObject holder = Instantiate (Resources.Load ("Prefabs/Enemies/behindHealthbar")) as GameObject;
		holder.transform.position = transform.position;
		holder.transform.SetParent (transform);

		healthBar = Instantiate (Resources.Load ("Prefabs/Enemies/healthbar")) as GameObject;
		healthBar.transform.position = transform.position;
		healthBar.transform.SetParent (transform);

		// Both pieces are placed after parenting, so they sit 0.41 units above the enemy's centre
		// and then follow it.
		holder.transform.position += new Vector3 (0f, 0.41f, 0f);
		healthBar.transform.position += new Vector3 (0f, 0.41f, 0f);
	}
	
	void Update () {
		move ();
		stopTheEnemy ();

		if (type > 0) {
			keepshooting ();
		}
	}

	void move(){
		transform.position += new Vector3 (0, -speed, 0) * Time.deltaTime;
	}

	void stopTheEnemy(){
		if (transform.position.y < -5)
			Destroy (gameObject);
	}

	void keepshooting(){
		// Holds fire until the enemy has come below y 10.
		if (transform.position.y < 10 && shootingTimer.isRunning() 
			&& shootingTimer.ElapsedTime >= shootingFrequency) {

			shoot ();
		}
	}

	/*just to make the shooting more clear, everything is in other functions*/
	void shoot(){
		if (type == 3) {	//special shooting, which homes in on the chumtoad
			shootHoming ();
		} else if (type == 2){
			shootSideWays ();
		}else {
			// Types 1 and 4 fire a single straight bullet from the enemy's lower edge; the type 4
			// bullet is twice as large.
			GameObject eb = Instantiate (Resources.Load ("Prefabs/Enemies/enemybullet")) as GameObject;
			eb.transform.position = transform.position - new Vector3 (0f, transform.localScale.y/2, 0);
			eb.transform.parent = GameObject.Find ("BulletsParent").transform;
			eb.name = "enemyBullet";
			eb.GetComponent<EnemyBullet> ().damage = damage;

			if (type == 4){
				eb.transform.localScale *= 2f;
			}
		}

		// Restarting after every branch gives the same interval between shots for every type.
		shootingTimer.restart ();
	}

	void shootSideWays(){
		GameObject eb = Instantiate (Resources.Load ("Prefabs/Enemies/enemySideWaysBullet")) as GameObject;
		// Each volley fires two bullets a fifth of the enemy's scale below its centre, one offset
		// to the left and flagged to travel left, the other offset right and flagged right.
		eb.transform.position = transform.position - new Vector3 (transform.localScale.x/5, transform.localScale.y/5, 0);
		eb.transform.parent = GameObject.Find ("BulletsParent").transform;
		eb.name = "enemyBulletSideways";
		eb.GetComponent<SideWaysBullet> ().damage = damage;
		eb.GetComponent<SideWaysBullet> ().left = true;

		eb = Instantiate (Resources.Load ("Prefabs/Enemies/enemySideWaysBullet")) as GameObject;
		eb.transform.position = transform.position + 
			new Vector3 (transform.localScale.x / 5, 0 - (transform.localScale.y / 5), 0);
		eb.transform.parent = GameObject.Find ("BulletsParent").transform;
		eb.name = "enemyBulletSideways";
		eb.GetComponent<SideWaysBullet> ().damage = damage;
		eb.GetComponent<SideWaysBullet> ().left = false;

	}

	void shootHoming(){
		GameObject eb = Instantiate (Resources.Load ("Prefabs/Enemies/enemyHomingBullet")) as GameObject;
		eb.transform.position = transform.position - new Vector3 (0f, transform.localScale.y / 2, 0);
		eb.transform.parent = GameObject.Find ("BulletsParent").transform;
		eb.name = "enemyHomingBullet";
		eb.GetComponent<HomingBullet> ().damage = damage;
	}

	public void setPosition(Vector2 vector){
		transform.position = vector;
	}

	public void takeDamage(int damage){
		hp -= damage;
		// The bar is updated before die runs, so it reads the reduced hp.
		healthBar.GetComponent<HealthBar> ().updateHealthBar ();
		if (hp <= 0)
			die ();

	}

	void die(){
		GameObject levelGameObject = GameObject.Find ("LevelsParent").transform.GetChild (0).gameObject;
		// The level under LevelsParent's first child receives the kill type for scoring, then its
		// UI is refreshed.
		levelGameObject.GetComponent<Level> ().score.kill (type);
		levelGameObject.GetComponent<Level> ().updateUI();
		Destroy (gameObject);
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.transform.name.Equals ("chumtoad")) {
			other.GetComponent<Chumtoad> ().takeDamage (hp);
			Destroy (gameObject);
		}
	}

}

/*
 * Drives the player character: each frame it reads arrow or WASD keys to move, fires a bullet
 * whenever the shot cooldown allows, keeps itself inside a 10-by-10 area, and ends any boost or
 * cooldown whose timer has run out. Pickups call the boost methods, which change speed or the
 * cooldown until a timer expires. Enemy projectiles call takeDamage, which refreshes the hp text
 * or, at zero hp, tells the current level the game is over and destroys the player.
 */
using UnityEngine;

public class Chumtoad : MonoBehaviour {
	private Transform bulletParent;

	SpriteRenderer spr;
	BoxCollider2D boxCollider;
	Sprite sprite;
	public float speed;

	//Miscellaneous Variables
	private SimpleTimer rofBoostTimer;
     private SimpleTimer speedBoostTimer;
	public SimpleTimer shootingTimer;
	public int hp { get; set; }
	public int max_hp { get; set; }
	private bool canShoot;
	public int damage;
	
	private float speedBoostMultiplier = 2.0f;
	private float rofBoostMultiplier = 3f;
	/// <summary>
	/// Compared with shootingTimer.ElapsedTime; a fire-rate boost divides it by 3, so 300 becomes
	/// 100 while the boost lasts.
	/// </summary>
	private float shootingFrequency = 300;	//in ms

	private void Start(){
		hp = 100;
		max_hp = hp;

		bulletParent = GameObject.Find("BulletsParent").transform;
		rofBoostTimer = new SimpleTimer();
		speedBoostTimer = new SimpleTimer();
		shootingTimer = new SimpleTimer();
		canShoot=true;

		spr = GetComponent<SpriteRenderer>();

		boxCollider = GetComponent<BoxCollider2D> ();
		boxCollider.size = new Vector2 (0.6196f, 0.6954f);
		boxCollider.offset = new Vector2 (0, -0.2582f);

		updateUI ();
	}

	void Update(){
		
		keyboardInputs ();
		// Shooting needs no key: a new bullet is fired as soon as the previous cooldown has ended.
		if (canShoot)
			shoot ();

		stayInsideOfScreen ();

		if (rofBoostTimer.isRunning () && rofBoostTimer.ElapsedTime >= 5000)
			endRofBoost ();
		if (speedBoostTimer.isRunning () && speedBoostTimer.ElapsedTime >= 8000)
			endSpeedBoost ();
		if (shootingTimer.isRunning () && shootingTimer.ElapsedTime >= shootingFrequency)
			enableShootingAgain ();

	}

	void keyboardInputs(){
		// Each key is checked independently, so holding W and D moves on both axes in the same
		// frame, and opposite keys cancel out.
		if (Input.GetKey (KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
			move (0, 1);
		if (Input.GetKey (KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
			move (-1, 0);
		if (Input.GetKey (KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
			move (0, -1);
		if (Input.GetKey (KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
			move (1, 0);

	}

	void move(int x, int y){
		transform.position += new Vector3 (x, y, 0) * speed * Time.deltaTime;
	}

	void shoot(){
		GameObject b = Instantiate (Resources.Load ("Prefabs/bullet")) as GameObject;
		b.GetComponent<Bullet>().damage=damage;
		b.name = "bullet";
		b.transform.SetParent(bulletParent);
		b.GetComponent<Bullet> ().setPosition (transform.position.x, transform.position.y);
		canShoot=false;
		shootingTimer.start ();
	}

	void enableShootingAgain(){

		shootingTimer.makeInactive ();
		canShoot = true;
	}
	/*
		takes 8 seconds to finish

		if boost is being used, it will just restart the timer for more use time
	*/
	public void speedBoost(){
		//start the countdown
		if (speedBoostTimer.isRunning ())
			speedBoostTimer.restart ();
		else {
			// Only the first pickup applies the multiplier; another pickup while the boost is
			// running just restarts the 8000 ms window, so speed is doubled once and halved once.
			speedBoostTimer.start ();
			speed *= speedBoostMultiplier;
		}
	}

	void endSpeedBoost(){
		speedBoostTimer.makeInactive ();
		speed /= speedBoostMultiplier;
	}

	public void rofBoost(){
		//start the countdown
		if (rofBoostTimer.isRunning ())
			rofBoostTimer.restart ();
		else {
			rofBoostTimer.start ();
			// Same pattern as the speed boost: dividing here and multiplying in endRofBoost undoes
			// the change when the 5000 ms window ends.
			shootingFrequency /= rofBoostMultiplier;
		}
			
	}

	void endRofBoost(){
		rofBoostTimer.makeInactive ();
		shootingFrequency *= rofBoostMultiplier;
	}

	
	void stayInsideOfScreen(){
		// Keeps the sprite inside 0..10 on each axis, inset by half its size; crossing an edge
		// moves it back by one frame's worth of speed, which offsets a key held toward that edge.
		if (transform.position.x >= 10 - spr.sprite.bounds.size.x / 2)
			move (-1, 0);
		if (transform.position.x <= 0 + spr.sprite.bounds.size.x / 2)
			move (1, 0);
		if (transform.position.y >= 10 - spr.sprite.bounds.size.y / 2)
			move (0, -1);
		if (transform.position.y <= 0 + spr.sprite.bounds.size.y / 2)
			move (0, 1);
	}

	public void takeDamage(int damage){
		hp -= damage;
		if (hp <= 0)
			die ();
		else
			updateUI ();
	}

	void die(){
		GameObject.Find("LevelsParent").transform.GetChild(0).GetComponent<Level>().gameOver();
		Destroy (gameObject);
	}

	public void updateUI(){
		//hp UI
		Transform gameUI = GameObject.Find("GameUI").transform;

		for (int i = 0; i < gameUI.childCount; i++) {
			if (gameUI.GetChild (i).name.Equals ("hp")) {
				UnityEngine.UI.Text hpText = gameUI.GetChild (i).GetComponent<UnityEngine.UI.Text> ();
				hpText.text = GameObject.Find("chumtoad").GetComponent<Chumtoad>().hp.ToString ();
			}
		}
	}
}

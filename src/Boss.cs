using UnityEngine;

public class Boss : MonoBehaviour {
	GameObject healthBar;
	public int which;
	public string bossName;
	public float speed; //vertical only
	public int hp;

	public int damage; //the damage is the same for all bullets from the same boss

	private bool started; // when it enters the game it does not start the clock or any activities

	private SimpleTimer phaseTimer; // make and restart

	private SimpleTimer shootTimer;
	private SimpleTimer spawnTimer;
	private SimpleTimer endTimer;

	private int bulletAngle;
	private int notBullets;

	private int phaseNumber;
	private WallFactory wallfactory;
	private int whereOk;

	private Transform enemiesParent; //for boss two to add enemies to it

	private int horizontalDirection; //if it is even then define which diagonal direction to shoot at
	private int whereHeWillGo; //boss 5, where the bosshead can go

	private bool startsFromRight;

	// Use this for initialization
	void Start () {
		endTimer = new SimpleTimer();
		name = bossName;
		transform.SetParent(GameObject.Find("BossParent").transform);
		transform.position = new Vector3(5, 11, 0); //top center of the field
	}
	
	// Update is called once per frame
	void Update () {
		if (!started) {
			move();
			checkIfItShouldBegin();
		} else {
			// The hp > 0 guard stops all attack patterns from the frame hp reaches zero, so no new
			// bullets come out during the death phase.
			if (which == 0 && hp > 0) {
				firstBossActions();
			} else if (which == 1 && hp > 0) {
				secondBossActions();
			} else if (which == 2 && hp > 0) {
				thirdBossActions();
			} else if (which == 3 && hp > 0) {
				fourthBossActions();
			} else if (which == 4 && hp > 0) {
				lastBossActions();
			} 


			// Death runs once: deathAnimation sets hp to -6000, which falls outside this range, so
			// later frames skip it. Taking more damage while dying keeps hp far below -1000.
			if (hp < 1 && hp > -1000) { // -1000 because I need this variable to become negative to indicate that it is no longer taking damage when dying so the hp is stuck at health
				deathAnimation();
			}

			// 7000 ms after death starts, the dead sprite is replaced by the level end. Boss 3
			// never starts endTimer, so it never reaches die() and hands over to the last boss.
			if (endTimer.isRunning() && endTimer.ElapsedTime > 7000) {
				die();
			}
		}
	}

	void checkIfItShouldBegin () { //called on update if the boss has not started yet
		// The boss spawns at y = 11 and moves down at speed until it passes y = 8. Only then do
		// setup, the health bar and damage begin.
		if (transform.position.y < 8) { //half of target 4
			beginBattle();
		}
	}

	void beginBattle () {
		if (which == 0) {
			firstBossSetup();
		} else if (which == 1) {
			secondBossSetup();
		} else if (which == 2) {
			thirdBossSetup();
		} else if (which == 3) {
			fourthBossSetup();
		} else {		
			lastBossSetup();
		}

		// This must run after the per-boss setup and before started is set. takeDamage reads child
		// 0 as the health bar once started is true.
		makeHealthBar();
		makeInvisibleWall();
		moveChumtoadToMiddle();
		started = true;
	}

	void move () {
		transform.position += new Vector3(0, -speed,0 ) * Time.deltaTime; //movement down
	}

	void OnTriggerEnter2D(Collider2D other) {
		
	}
	
	public void takeDamage (int damage) {
		if (started) { //do not take damage until it has reached appropriate position
			hp -= damage;
			transform.GetChild(0).GetComponent<bossHealthBar>().updateHealthBar();
		}
	}

	void makeHealthBar () { //only called when it finishes coming down
		healthBar = Instantiate(Resources.Load("Prefabs/Enemies/Bosses/bossHealthBar")) as GameObject;
		healthBar.transform.SetParent(this.transform);
	}

	/// <summary>
	/// This swaps to the sprite named bossName + "DEAD" from Resources. Boss 3 instead spawns the
	/// last boss and clears its own walls and warnings without being destroyed here.
	/// </summary>
	void deathAnimation () { // NOT CALLED IN UPDATE EVERY TIME
		hp = -6000;
		deleteWarnings();
		print("animate death, boss " + which);
		healthBar.GetComponent<bossHealthBar>().deathAnimation();
		if (which != 3) {
			endTimer.start();
			Sprite deadSprite = Resources.Load<Sprite>("Prefabs/Enemies/Bosses/Sprites/" + name + "DEAD");
			GetComponent<SpriteRenderer>().sprite = deadSprite;
		} else {
			spawnLastBoss();
			despawnThisBoss();
		}
	}

	void die () {
		if (which == 4) { //lastboss death = lastLevel
			GameObject.Find("LevelsParent").transform.GetChild(0).GetComponent<Level>().lastLevelEnd();
		} else {
			GameObject.Find("LevelsParent").transform.GetChild(0).GetComponent<Level>().end();
		}
		healthBar.GetComponent<bossHealthBar>().removeName();
		Destroy(this.gameObject); //die animation is over
	}

	void makeInvisibleWall () { //if boss goes back there is still something that can hit the chumtoad
		GameObject invisibleWall = Instantiate(Resources.Load("Prefabs/Enemies/Bosses/invisibleWall")) as GameObject;
		invisibleWall.transform.SetParent(this.transform);
		//bosses are different sizes...
		if (which == 0) {
			invisibleWall.transform.position = transform.position - new Vector3(0, 4, 0);
		} else {
			invisibleWall.transform.position = transform.position - new Vector3(0, 2, 0);
		}
	}

	void moveChumtoadToMiddle () { //called when the battle begins
		GameObject chumtoad = GameObject.Find("chumtoad");
		Vector3 position = chumtoad.transform.position;
		if (position.y > 3.5) { //target 4, might need to change if the fields are different
			chumtoad.transform.position -= new Vector3(0,chumtoad.transform.position.y - 3.5f, 0);
		}
	}

	void spawnLastBoss () {
		GameObject lastBoss = Instantiate(Resources.Load("Prefabs/Enemies/Bosses/bossLast")) as GameObject;
	}

	void despawnThisBoss () {
		wallfactory.destroyAllWalls ();
		deleteWarnings ();

		// Child index 5 under BossParent is assumed to be the extra object a boss brought along.
		// If the child order under BossParent changes, this destroys the wrong object.
		if (transform.parent.childCount > 5) { //some bosses have childs, I want to get rid of them as well in the beginning. Wallfactory or warning.
			Destroy(transform.parent.GetChild(5).gameObject); //last child is always the one I need to remove
		}
	}

	// ======================================================================== FIRST BOSS
	
	void firstBossSetup () {
		shootTimer = new SimpleTimer();
		phaseNumber = 0;
		shootTimer.start();
		bulletAngle = 45;
		//to always have an option for not shooting to at least one direction :)
		notBullets = (int) (System.Math.Floor(Random.value * 20) * 2 - 20); //from -20 to 18
	}

	void firstBossActions () {
		if (phaseNumber < 3) {
			keepShooting();
		} else {
			keepShootingSides();
		}
	}

	void keepShooting () {
		if (shootTimer.isRunning() && shootTimer.ElapsedTime >= 100) {
			bulletAngle -= 2;
			// bulletAngle drops by 2 every 100 ms from 45. With notBullets = 0, the angles 6..-6
			// are skipped, leaving a 7-shot gap.
			if (bulletAngle > notBullets + 6 || bulletAngle < notBullets - 6) { //6 is a decent arc, not too big for a test
				shoot(bulletAngle);
			}
			// A sweep ends below -50. After three sweeps phaseNumber reaches 3 and
			// firstBossActions switches to the side volleys.
			if (bulletAngle < -50) { 
				phaseNumber++;
				bulletAngle = 50; //magic
				//to always have an option for not shooting to at least one direction :)
				notBullets = (int) (System.Math.Floor(Random.value * 40) * 2 - 40); //from -40 to 38
			}
		}
	}

	void keepShootingSides () {
		if (shootTimer.isRunning() && shootTimer.ElapsedTime >= 1000) {
			if (phaseNumber % 2 == 0) { //alternating
				shootLeft();
			} else {
				shootRight();
			}
			phaseNumber++;
			// Side volleys alternate left and right every 1000 ms. After 8 volleys phaseNumber is
			// reset to 0, so the fan sweeps return.
			if (phaseNumber > 7) { //8 iterations, left to right and upside down :O
				phaseNumber = 0; //back to the start
			}
		}
	}


	void shoot (float angle) {
		GameObject enemyBullet = Instantiate(Resources.Load("Prefabs/Enemies/enemyDirectionBullet")) as GameObject;
		enemyBullet.transform.position = transform.position - new Vector3(0, transform.localScale.y/2, 0);
		enemyBullet.transform.parent = GameObject.Find("BulletsParent").transform;
		enemyBullet.name = "enemyBulletSideways";
		enemyBullet.GetComponent<DirectionBullet>().damage = damage;
		enemyBullet.GetComponent<DirectionBullet>().giveAngle(angle);
		shootTimer.restart();
	}

	void shootLeft () {
		for (int i = 0; i < 12; i++) { //right to left
			GameObject enemyBullet = Instantiate(Resources.Load("Prefabs/Enemies/enemyBullet")) as GameObject;
			// Subtracting the boss x anchors the row at field x = 0. This places 12 bullets half a
			// unit apart, from 0 to 5.5.
			enemyBullet.transform.position = transform.position - new Vector3(transform.position.x, transform.localScale.y/2, 0);
			enemyBullet.transform.position += new Vector3(i/2f, 0, 0);
			enemyBullet.transform.parent = GameObject.Find("BulletsParent").transform;
			enemyBullet.name = "enemyBulletSideways";
			enemyBullet.GetComponent<EnemyBullet>().damage = damage;
			shootTimer.restart();
		}
	}

	void shootRight () { 
		for (int i = -2; i < 10; i++) { //right to left
			GameObject enemyBullet = Instantiate(Resources.Load("Prefabs/Enemies/enemyBullet")) as GameObject;
			enemyBullet.transform.position = transform.position - new Vector3(transform.position.x, transform.localScale.y/2, 0);
			// i runs -2..9, so x = 5 + i/2 spans 4 to 9.5. This overlaps the left volley at
			// 4..5.5.
			enemyBullet.transform.position += new Vector3(5 + i/2f, 0, 0);
			enemyBullet.transform.parent = GameObject.Find("BulletsParent").transform;
			enemyBullet.name = "enemyBulletSideways";
			enemyBullet.GetComponent<EnemyBullet>().damage = damage;
			shootTimer.restart();
		}
	}

	// ======================================================================== SECOND BOSS

	void secondBossSetup () {
		enemiesParent = GameObject.Find("EnemiesParent").transform;
		whereOk = 0;
		phaseNumber = 0;
		// For boss 2, bulletAngle is not an angle but a round counter. Its parity picks the side
		// of the horizontal streams.
		bulletAngle = 0; // used as counters too

		phaseTimer = new SimpleTimer();
		phaseTimer.start();

		GameObject wallFactory = Instantiate(Resources.Load("Prefabs/WallFactory")) as GameObject;
		wallFactory.transform.name = "WallFactory";
		wallfactory = wallFactory.GetComponent<WallFactory>();
		wallfactory.trigger = true;
	}

	void secondBossActions () {
		//vertical
		if (phaseNumber < 10) {
			if (phaseTimer.ElapsedTime > 800) {
				verticalBulletHell(phaseNumber % 2 == 0);
				phaseTimer.restart();
				phaseNumber++;
			}

			//horizontal
		} else if (phaseNumber < 20) {
			if (phaseTimer.ElapsedTime > 800) {
				// Rounds alternate by parity: even rounds send streams from the left edge, odd
				// rounds from the right.
				if (bulletAngle % 2 == 0) {
					horizontalBulletHellFromLeft(phaseNumber % 2 == 0);
				} else {
					horizontalBulletHellFromRight(phaseNumber % 2 == 0);
				}
				phaseTimer.restart();
				phaseNumber++;
			}

			//next round
		} else if (phaseNumber == 20) {
			if (phaseTimer.ElapsedTime > 1000) {
				// whereOk is 0..3 and marks the one quarter of the field that gets no warning and
				// no bullets. It must stay the same from the warning step to the shootExceptFor
				// step.
				whereOk = (int) System.Math.Floor (Random.value * 4) % 4;
				showWarnings(whereOk);
				wallfactory.makeRandomWalls();
				phaseTimer.restart();
				phaseNumber++;
			}
		} else if (phaseNumber == 21) {
			// The player gets 3000 ms of warnings before the walls turn solid and three quarters
			// are shot.
			if (phaseTimer.ElapsedTime > 3000) {
				deleteWarnings();
				wallfactory.makeSolid();
				shootExceptFor(whereOk);
				phaseTimer.restart();
				phaseNumber ++;
			}

		} else if (phaseNumber == 22) {
			if (phaseTimer.ElapsedTime > 5000) {
				//walls get destroyed, bullets carry on
				wallfactory.destroyAllWalls();
				phaseTimer.restart();
				phaseNumber ++;
			}

		//spawn enemies
		} else if (phaseNumber < 30) {
			if (phaseTimer.ElapsedTime > 500) {
				// This local which shadows the field and picks prefab enemy0..enemy4. Seven spawns
				// run, phaseNumber 23..29, at 500 ms intervals.
				int which = (int) System.Math.Floor (Random.value * 5) % 5;
				spawnEnemy(which);
				phaseNumber ++;
				phaseTimer.restart();
			}
		//end
		} else {
			if (phaseTimer.ElapsedTime > 1000) {
				phaseNumber = 0;
				bulletAngle++;
				phaseTimer.restart();
			}

		}
	}

	/// <summary>
	/// This activates existing BossParent children named warning0..warning3, except the one at
	/// notHere. It creates nothing, so those objects must already exist.
	/// </summary>
	void showWarnings (int notHere) {
		Transform parent = GameObject.Find("BossParent").transform;
		for (int i = 0; i < parent.childCount; i++) {
			for (int j = 0; j < 4; j ++) {
				if (j != notHere && parent.GetChild(i).name.Equals("warning" + j) ) {
					parent.GetChild(i).gameObject.SetActive(true);
				} 
			}
		}
	}

	void deleteWarnings () {
		Transform parent = GameObject.Find("BossParent").transform;
		for (int i = 0; i < parent.childCount; i++) {
			for (int j = 0; j < 4; j ++) {
				if (parent.GetChild(i).name.Equals("warning" + j) ) {
					parent.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
	}

	void shootExceptFor (int here) {
		for (int i = 0; i < 4; i++) {
			if (i != here) {
				shootQuarter(i);
			}
		}
	}

	void shootQuarter (int quarter) {
		for (int i = 1; i < 5; i++) { //less bullets go in shorter openings
			GameObject enemyBullet = Instantiate(Resources.Load("Prefabs/Enemies/enemyBullet")) as GameObject;
			enemyBullet.transform.position = transform.position - new Vector3(transform.position.x, transform.localScale.y/2, 0);
			// Quarter q covers x from q*2.5 + 0.5 to q*2.5 + 2, with four bullets 0.5 apart.
			enemyBullet.transform.position += new Vector3(quarter * 2.5f + i/2f, 0, 0);
			enemyBullet.transform.parent = GameObject.Find("BulletsParent").transform;
			enemyBullet.name = "enemyBulletSideways";
			enemyBullet.GetComponent<EnemyBullet>().damage = damage;
		}
	}

	void spawnEnemy (int which) {
		GameObject enemy = Instantiate(Resources.Load("Prefabs/Enemies/enemy" + which)) as GameObject;
		enemy.transform.position = transform.position - new Vector3(transform.position.x, transform.localScale.y/2, 0);
		float random = 1f + Random.value * 8f; //random position
		enemy.transform.position += new Vector3(random, 0, 0);
		enemy.transform.SetParent(enemiesParent);
	}
	
	void verticalBulletHell (bool even) { //an array cannot have alternating elements
		//shoot everything except?
		for (int i = 0; i < 6 ; i++) {
			// even selects lanes 0, 2, 4 and odd selects lanes 1, 3, 5. Each lane starts 5/3 apart
			// and holds 5 bullets 1/3 apart, so a lane fills almost its whole slot.
			if (i % 2 == 0 == even) {
				for (int j = 0; j < 5; j++) {
					GameObject enemyBullet = Instantiate(Resources.Load("Prefabs/Enemies/enemyBullet")) as GameObject;
					enemyBullet.transform.position = transform.position - new Vector3(transform.position.x, transform.localScale.y/2, 0);
					enemyBullet.transform.position += new Vector3(i * (50/30f) + j * (1/3f), 0, 0);
					enemyBullet.transform.parent = GameObject.Find("BulletsParent").transform;
					enemyBullet.name = "enemyBullet";
					enemyBullet.GetComponent<EnemyBullet>().damage = damage;
					}
				}
			}
	}	

	void horizontalBulletHellFromLeft (bool even) {
		//shoot everything except?
		for (int i = 0; i < 6 ; i++) {
			if (i % 2 == 0 == even) {
				for (int j = 0; j < 5; j++) {
					GameObject enemyBullet = Instantiate(Resources.Load("Prefabs/Enemies/enemyDirectionBullet")) as GameObject;
					enemyBullet.transform.position = new Vector3(0, i * (50/30f) + j * (1/3f), 0);
					enemyBullet.transform.parent = GameObject.Find("BulletsParent").transform;
					enemyBullet.name = "enemyDirectionBullet";
					enemyBullet.GetComponent<DirectionBullet>().damage = damage;
					enemyBullet.GetComponent<DirectionBullet>().giveAngle(90);
				}
			}
		}
	}

	void horizontalBulletHellFromRight (bool even) {
		//shoot everything except?
		for (int i = 0; i < 6 ; i++) {
			if (i % 2 == 0 == even) {
				for (int j = 0; j < 5; j++) {
					GameObject enemyBullet = Instantiate(Resources.Load("Prefabs/Enemies/enemyDirectionBullet")) as GameObject;
					enemyBullet.transform.position = new Vector3(10, i * (50/30f) + j * (1/3f), 0);
					enemyBullet.transform.parent = GameObject.Find("BulletsParent").transform;
					enemyBullet.name = "enemyDirectionBullet";
					enemyBullet.GetComponent<DirectionBullet>().damage = damage;
					enemyBullet.GetComponent<DirectionBullet>().giveAngle(-90);
				}
			}
		}
	}

	// ======================================================================== THIRD BOSS

	void thirdBossSetup () {
		phaseTimer = new SimpleTimer();
		phaseTimer.start();
		phaseNumber = 0;
		horizontalDirection = 0;
		bulletAngle = 0;
		//to always have an option for not shooting to at least one direction :)
		notBullets = (int) (System.Math.Floor(Random.value * 10) * 2 + 36); //+36 to +54
		shootTimer = new SimpleTimer();
		shootTimer.start();
	}

	void thirdBossActions () {
		//combinations, 45 degrees and 10. From left and right 45 degrees. Straight 90 degress horizontally
		if (phaseNumber < 5) { //horizontal bullet stream
			if (phaseTimer.ElapsedTime > 1000) {
				if (horizontalDirection % 2 == 0) {
					horizontalBulletHellFromLeft(phaseNumber % 2 == 0);
				} else {
					horizontalBulletHellFromRight(phaseNumber % 2 == 0);
				}
				verticalBulletHell(phaseNumber % 2 == 0);
				phaseNumber++;
				phaseTimer.restart();
			}
		} else if (phaseNumber < 10) { //diagonal bullet stream
			if (phaseTimer.ElapsedTime > 800) {
				if (horizontalDirection % 2 == 0) {
					diagonalBulletHellFromRight(phaseNumber % 2 == 0);
				} else {
					diagonalBulletHellFromLeft(phaseNumber % 2 == 0);
				}
				phaseNumber++;
				phaseTimer.restart();
			}
		} else if (phaseNumber < 12) { //keep shooting diagonal straight
			// This phase waits 3000 ms once. After that the timer is restarted only when a sweep
			// ends, so the sweep keeps firing every 100 ms until bulletAngle passes 72.
			if (phaseTimer.ElapsedTime > 3000) {
				keepShootingFromLeftAndRight ();
			}

		} else {
			if (phaseTimer.ElapsedTime > 2000) {
				horizontalDirection++;
				phaseNumber = 0;
				phaseTimer.restart();
			}
		}
	}

	void keepShootingFromLeftAndRight () {
		if (shootTimer.isRunning() && shootTimer.ElapsedTime >= 100) {
			bulletAngle += 2;
			if (bulletAngle > notBullets + 4 || bulletAngle < notBullets - 4) { //4 is a decent arc
				shootFromLeft (bulletAngle);
				shootFromRight(-bulletAngle);
			}
			// Each sweep goes from 0 to 74 in steps of 2. Two sweeps take phaseNumber 10 to 12,
			// which is the pause before the direction flips.
			if (bulletAngle > 72) { //left to right
				bulletAngle = 0;
				notBullets = (int) (System.Math.Floor(Random.value * 10) * 2 + 36); //+36 to +54
				phaseNumber++;
				phaseTimer.restart();
			}
		}
	}

	void shootFromLeft (float angle) {
		GameObject enemyBullet = Instantiate(Resources.Load("Prefabs/Enemies/enemyDirectionBullet")) as GameObject;
		enemyBullet.transform.position = transform.position - new Vector3(5, transform.localScale.y/2, 0);
		enemyBullet.transform.parent = GameObject.Find("BulletsParent").transform;
		enemyBullet.name = "enemyBulletFromTheLeft";
		enemyBullet.GetComponent<DirectionBullet>().damage = damage;
		enemyBullet.GetComponent<DirectionBullet>().giveAngle(angle);
		shootTimer.restart();
	}

	void shootFromRight (float angle) {
		GameObject enemyBullet = Instantiate(Resources.Load("Prefabs/Enemies/enemyDirectionBullet")) as GameObject;
		enemyBullet.transform.position = transform.position - new Vector3(-5, transform.localScale.y/2, 0);
		enemyBullet.transform.parent = GameObject.Find("BulletsParent").transform;
		enemyBullet.name = "enemyBulletFromTheRight";
		enemyBullet.GetComponent<DirectionBullet>().damage = damage;
		enemyBullet.GetComponent<DirectionBullet>().giveAngle(angle);
		shootTimer.restart();
	}
	
	
	void diagonalBulletHellFromLeft (bool even) {
		//shoot everything except?
		for (int i = 0; i < 6 ; i++) {
			if (i % 2 == 0 == even) {
				for (int j = 0; j < 5; j++) {
					GameObject enemyBullet = Instantiate(Resources.Load("Prefabs/Enemies/enemyDirectionBullet")) as GameObject;
					// Bullets start to the upper right of the field, beyond x = 10, along a
					// descending line. They fly at -45.
					enemyBullet.transform.position = new Vector3(10 + i * (50/30f) + j * (1/3f), 20 - i * (50/30f) - j * (1/3f), 0);
					enemyBullet.transform.parent = GameObject.Find("BulletsParent").transform;
					enemyBullet.name = "enemyDiagonalBulletFromTheLeft";
					enemyBullet.GetComponent<DirectionBullet>().damage = damage;
					enemyBullet.GetComponent<DirectionBullet>().giveAngle(-45);
					shootTimer.restart();
				}
			}
		}
	}

	void diagonalBulletHellFromRight (bool even) {
		//shoot everything except?
		for (int i = 0; i < 6 ; i++) {
			if (i % 2 == 0 == even) {
				for (int j = 0; j < 5; j++) {
					GameObject enemyBullet = Instantiate(Resources.Load("Prefabs/Enemies/enemyDirectionBullet")) as GameObject;
					enemyBullet.transform.position = new Vector3(-(i * (50/30f)) - j * (1/3f), 20 - i * (50/30f) - j * (1/3f), 0);
					enemyBullet.transform.parent = GameObject.Find("BulletsParent").transform;
					enemyBullet.name = "enemyDiagonalBulletFromTheLeft";
					enemyBullet.GetComponent<DirectionBullet>().damage = damage;
					enemyBullet.GetComponent<DirectionBullet>().giveAngle(45);
					shootTimer.restart();
				}
			}
		}
	}






	// ======================================================================== FOURTH BOSS

	void fourthBossSetup () {
		//setting timers and clocks
		phaseTimer = new SimpleTimer();
		phaseTimer.start();
		phaseNumber = 0;
		horizontalDirection = 0;
		bulletAngle = 0;
		shootTimer = new SimpleTimer();
		shootTimer.start();

		GameObject wallFactory = Instantiate(Resources.Load("Prefabs/WallFactory")) as GameObject;
		wallFactory.transform.name = "WallFactory";
		wallfactory = wallFactory.GetComponent<WallFactory>();
		wallfactory.trigger = true;
	}
	
	void fourthBossActions () {
		//diagonals two
		//3 barriers with two possible exits, bosses move, barriers go a
		//combinotions 

		if (phaseNumber < 5) {
			if (phaseTimer.ElapsedTime > 800) {
				diagonalBulletHellFromLeft (phaseNumber % 2 == 0);
				diagonalBulletHellFromRight(phaseNumber % 2 == 0);

				phaseNumber++;
				phaseTimer.restart();
			}
		} else if (phaseNumber < 6) { // makes walls for the first time
			// The first walls wait 5800 ms, which gives the five diagonal waves time to clear.
			if (phaseTimer.ElapsedTime > 5800) { 
				whereOk = (int) System.Math.Floor (Random.value * 4) % 4;
				showWarnings(whereOk);
				wallfactory.makeRandomWalls();
				phaseTimer.restart();
				phaseNumber++;
			}
		} else if (phaseNumber < 7) {
			if (phaseTimer.ElapsedTime > 1500) {
				deleteWarnings();
				wallfactory.makeSolid();
				shootExceptFor(whereOk);

				phaseTimer.restart();
				phaseNumber ++;
			}
		} else if (phaseNumber < 8) {
			if (phaseTimer.ElapsedTime > 3500) {
				wallfactory.destroyAllWalls();
				phaseTimer.restart();
				phaseNumber ++;
			}
		} else if (phaseNumber < 12) { //diagonal bullet stream
			if (phaseTimer.ElapsedTime > 800) {
				if (horizontalDirection % 2 == 0) {
					diagonalBulletHellFromRight(phaseNumber % 2 == 0);
				} else {
					diagonalBulletHellFromLeft(phaseNumber % 2 == 0);
				}
				phaseNumber++;
				phaseTimer.restart();
			}
		} else if (phaseNumber < 18) { //horizontal bullet stream
			if (phaseTimer.ElapsedTime > 800) {
				if (horizontalDirection % 2 == 0) {
					horizontalBulletHellFromRight(phaseNumber % 2 == 0);
				} else {
					horizontalBulletHellFromLeft(phaseNumber % 2 == 0);
				}
				phaseNumber++;
				phaseTimer.restart();
			}
		} else {
			if (phaseTimer.ElapsedTime > 2000) {
				horizontalDirection++;
				phaseNumber = 0;
				phaseTimer.restart();
			}
		}
	}

	// ======================================================================== LAST BOSS

	void lastBossSetup () {
		//setting timers and clocks
		phaseTimer = new SimpleTimer();
		phaseTimer.start();
		shootTimer = new SimpleTimer();
		shootTimer.start();

		phaseNumber = 0;
		notBullets = (int) (System.Math.Floor(Random.value * 61) - 30); //-30 to 30
		horizontalDirection = 0;
		bulletAngle = 88;
		// Floor(0..6.99) + 2 gives an integer target x from 2 to 8.
		whereHeWillGo = (int) (System.Math.Floor(Random.value * 7) + 2); //2 to 8 random
	}

	void lastBossActions () {
		if (phaseNumber < 1) { //comes to the middle right left
			float distance = whereHeWillGo - transform.position.x;
			if (Mathf.Abs(distance) > 0.1) { //close enough to middle
				transform.position += new Vector3(distance, 0, 0).normalized * Time.deltaTime;
				// Children 0 and 1 move opposite to the parent, so they stay in place in world
				// space while the boss slides.
				transform.GetChild(0).position -= new Vector3(distance, 0, 0).normalized * Time.deltaTime;
				transform.GetChild(1).position -= new Vector3(distance, 0, 0).normalized * Time.deltaTime;
			} else {
				phaseNumber++;
			}
		} else if (phaseNumber < 2) {
			if (phaseTimer.ElapsedTime > 1000) {
				verticalBulletHell(phaseNumber % 2 == 0);
				phaseNumber++;
				phaseTimer.restart();
			}
		} else if (phaseNumber < 6) { //spiral shooting, left and right alternating
			spiralShooting(phaseNumber % 2 == 0);
		} else if (phaseNumber < 12) { //diagonal bullets closing in with sides open
			if (phaseTimer.ElapsedTime > 800) {
				sunShoot (phaseNumber % 2 == 0);
				phaseTimer.restart();
				phaseNumber ++;
			}
		} else { //half head goes back left right, then the sides
			if (phaseTimer.ElapsedTime > 1000) {
				// This rerolls until the new target differs from the current x, so the next round
				// always moves.
				while (Mathf.Abs(whereHeWillGo - transform.position.x) < 0.1) {
					whereHeWillGo = (int) (System.Math.Floor(Random.value * 7) + 2); //2 to 8 random
				}

				phaseNumber = 0;
				phaseTimer.restart();
			}
		}
	}

	void spiralShooting (bool fromLeft) { // spirals that are not straight. 90 to -90 with + and minus it goes inside out
		if (shootTimer.isRunning() && shootTimer.ElapsedTime >= 40) {
			bulletAngle -= 4;
			// The angle drops by 4 every 40 ms from 88 to below -86, with about 6 degrees left
			// empty around notBullets. Four sweeps fill phaseNumber 2..5, with sides alternating
			// by parity.
			if (bulletAngle - 6 > notBullets || bulletAngle + 6 < notBullets) { //6 is a decent arc, not too big for a test
				if (fromLeft) {
					shoot(bulletAngle);
				} else {
					shoot(-bulletAngle);
				}
			}
			if (bulletAngle <	 -86) { 
				phaseNumber++;
				phaseTimer.restart();
				bulletAngle = 88; //magic
				//to always have an option for not shooting to at least one direction :)
				notBullets = (int) (System.Math.Floor(Random.value * 61) - 30); //-30 to 30
			}
		}
	}

	void sunShoot (bool even) {
		if (even) {
			// Each call fires one bullet per listed angle, i * 2 degrees. Even and odd volleys
			// leave complementary gaps that the player has to switch between.
			for (int i = -40; i < -15; i++) {//left holder
				shoot(i * 2);
			}
			for (int i = 0; i < 15; i++) {//right holder
				shoot (i*2);
			}
			for (int i = 30; i < 40; i++) {//middle
				shoot (i*2);
			}
		} else {
			for (int i = -40; i < -30; i++) {//left
				shoot(i * 2);
			}
			for (int i = -15; i < 0; i++) {//left holder
				shoot (i*2);
			}
			for (int i = 15; i < 40; i++) {//right
				shoot (i*2);
			}
		}
	}
}

/*
 * Runs one level: it loads a wave table for the level number, spawns the player ship, enemies,
 * money and items at start, and watches each frame for the enemy container to empty.
 * Menu.makeLevel calls initialize right after instantiating the prefab, so the tables and timer
 * exist before Unity calls Start. Once no enemies remain, a two-second wall-clock timer starts.
 * When it passes, the level either finishes through end or, on boss levels, spawns a boss and
 * stops watching. end, lastLevelEnd and gameOver each clear the scene, switch the menu panel and
 * destroy this level object.
 */
using UnityEngine;

public class Level : MonoBehaviour {


	/// <summary>
	/// Enemy counts per enemy kind; the index i selects the prefab Prefabs/Enemies/enemy followed
	/// by i.
	/// </summary>
	private int[] enemies {get;set;}
	/// <summary>
	/// Money pickup counts per money type; the index is passed to Money.init and later to
	/// Score.money, whose reward table has keys 0 to 4.
	/// </summary>
	private int[] money {get;set;}
	/// <summary>
	/// Every table sets three counts, read by position in spawnItems: health packs, speed boosts,
	/// rate-of-fire boosts.
	/// </summary>
	private int[] items {get;set;}

	/// <summary>
	/// Height in world units of the vertical band over which getRandomSpawnPlace scatters spawns.
	/// </summary>
	private int duration {get;set;}
	/// <summary>
	/// Started only once the enemies container is empty; whether it is running is what Update
	/// branches on.
	/// </summary>
	private SimpleTimer endtimer;

	private Transform enemiesParent;
	private Transform moneyParent;
	private Transform itemsParent;
	private Transform bossParent;

	/// <summary>
	/// Level number set by initialize; it selects the tables, the boss prefab and the high-score
	/// slot.
	/// </summary>
	private int which;

	private bool boss;
	/// <summary>
	/// Set by spawnBoss; once true, both branches of Update are skipped.
	/// </summary>
	private bool bossHasSpawned;

	/// <summary>
	/// Created fresh in Start; Money and updateUI reach it through the first child of LevelsParent.
	/// </summary>
	public Score score;


	// Use this for initialization
	void Start () {
		enemiesParent = GameObject.Find ("EnemiesParent").transform;
		moneyParent = GameObject.Find ("MoneyParent").transform;
		itemsParent = GameObject.Find ("ItemsParent").transform;
		bossParent = GameObject.Find ("BossParent").transform;
		score = new Score ();
		// which % 5 == 4 marks levels 4, 9, 14 and 19 as boss levels.
		if (which % 5 == 4) {
			boss = true;
		}
		spawnChumtoad ();
		spawnEnemies ();
		spawnMoney ();
		spawnItems ();
		updateUI ();
	}
	
	// Update is called once per frame
	void Update () {
		// Until the enemy container empties, checkIfItHasEnded is polled; the timer is not read
		// here because getElapsedTime throws while the timer is stopped.
		if (!endtimer.isRunning() && !bossHasSpawned) {
			checkIfItHasEnded ();
		} else if (!bossHasSpawned && endtimer.ElapsedTime > 2000){
			if (!boss) {
				end ();
			} else {
				spawnBoss ();
			}
		}
	}

	/// <summary>
	/// Precondition: which in 0 to 19; any other value leaves the tables null and the spawn loops
	/// in Start throw. Example: level 2 spawns 4 enemy0, 12 enemy1 and 4 enemy2, five money pickups
	/// each of types 0 and 1, one health pack, one speed boost and two rate-of-fire boosts over a
	/// 24-unit band.
	/// </summary>
	public void initialize(int which) {
		this.which = which;
		if (which == 0) {
			enemies = new int[]{4, 4};
			money = new int[]{1, 0, 0, 0, 0};
			items = new int[]{1, 0, 2};

			duration = 15;
		} else if (which == 1) {
			enemies = new int[]{3, 9};
			money = new int[]{3, 2};
			items = new int[]{1, 1, 2};

			duration = 18;
		} else if (which == 2) {
			enemies = new int[]{4, 12, 4};
			money = new int[]{5, 5};
			items = new int[]{1, 1, 2};

			duration = 24;
		} else if (which == 3) {
			enemies = new int[]{4, 10, 10};
			money = new int[]{5, 3, 1};
			items = new int[]{0, 2, 3};

			duration = 27;
		} else if (which == 4) {
			enemies = new int[]{5, 5, 16};
			money = new int[]{2, 5, 3};
			items = new int[]{2, 0, 3};

			duration = 30;
		} else if (which == 5) {
			enemies = new int[]{2, 10, 10, 3};
			money = new int[]{5, 5, 5};
			items = new int[]{1, 1, 2};

			duration = 34;
		} else if (which == 6) {
			enemies = new int[]{5, 4, 5, 6};
			money = new int[]{4, 5, 3, 1};
			items = new int[]{2, 1, 2};

			duration = 34;
		} else if (which == 7) {
			enemies = new int[]{3, 2, 2, 13};
			money = new int[]{2, 3, 5, 2};
			items = new int[]{1, 1, 2};

			duration = 36;
		} else if (which == 8) {
			enemies = new int[]{6, 6, 6, 6};
			money = new int[]{3, 3, 5, 3};
			items = new int[]{1, 1, 4};

			duration = 38;
		} else if (which == 9) {
			enemies = new int[]{5, 5, 9, 9};
			money = new int[]{1, 4, 2, 4};
			items = new int[]{0, 0, 3};

			duration = 35;
		} else if (which == 10) {
			// Only enemy kind 4 appears, and the empty money array makes spawnMoney's loop run
			// zero times.
			enemies = new int[]{0,0,0,0,10};
			money = new int[]{};
			items = new int[]{2,2,2};

			duration = 10;
		} else if (which == 11) {
			enemies = new int[]{4,6,5,12,1};
			money = new int[]{4,6,2,7};
			items = new int[]{0,4,0};

			duration = 35;
		} else if (which == 12) {
			enemies = new int[]{10,10,10,10};
			money = new int[]{3,5,6,4};
			items = new int[]{3,3,3};

			duration = 37;
		} else if (which == 13) {
			enemies = new int[]{7,14,22,5};
			money = new int[]{3,6,5,6};
			items = new int[]{2,2,3};

			duration = 37;
		} else if (which == 14) {
			enemies = new int[]{4,8,2,1};
			money = new int[]{2,5,1,4};
			items = new int[]{1,2,1};

			duration = 25;
		} else if (which == 15) {
			enemies = new int[]{4,4,6,6,6};
			money = new int[]{4,5,6,2,3};
			items = new int[]{2,1,2};

			duration = 37;
		} else if (which == 16) {
			enemies = new int[]{60};
			money = new int[]{4,4,4};
			items = new int[]{3,1,3};

			duration = 10;
		} else if (which == 17) {
			enemies = new int[]{5,20,5,8,10};
			money = new int[]{4,4,4,6,6};
			items = new int[]{3,1,5};

			duration = 37;
		} else if (which == 18) {
			enemies = new int[]{10,20,17,14,10};
			money = new int[]{3,6,10,10,10};
			items = new int[]{7,7,6};

			duration = 50;
		} else if (which == 19) {
			enemies = new int[]{5,2,4,2,5};
			money = new int[]{2,2,4,4,4};
			items = new int[]{1,1,1};

			duration = 20;
		} 

		// A new timer starts stopped, so the first Update goes to checkIfItHasEnded.
		endtimer = new SimpleTimer ();
	}

	private void checkIfItHasEnded() {
		if (enemiesParent.childCount == 0 && !bossHasSpawned) {
			endtimer.start ();
		}
	}

	/// <summary>
	/// despawnEverything runs first, but Unity's Destroy takes effect at the end of the frame, so
	/// the chumtoad is still found for its hp.
	/// </summary>
	public void end() {
		despawnEverything ();
		score.setHpLeft (GameObject.Find ("chumtoad").GetComponent<Chumtoad> ().hp);
		// Menu.enableLevelButtons unlocks the next level only when this level's stored score is
		// above 0, so a result of 0 points and 0 hp is stored as 1.
		if (score.score == 0) {
			score.score = 1;
		}

		ScoreTracker st = GameObject.Find ("ScoreTracker").GetComponent<ScoreTracker> ();
		// Only a strictly higher score replaces the stored best; save then writes every level to
		// PlayerPrefs.
		if (st.isHigher(which, score.score)) {
			st.putScore (which, score.score);
		}
		st.save (st.scores);

		// The result panel is activated before writeScore because GameObject.Find only finds
		// active objects.
		GameObject.Find("Menu").GetComponent<Menu>().goToMenu ("LevelSuccessful");

		score.writeScore ();
		print ("ending level " + which + ", boss level: " + boss);
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Same close-out as end, but instead of writeScore the Score object is handed to the
	/// LastLevelSuccessful panel once that panel is active.
	/// </summary>
	public void lastLevelEnd() {
		despawnEverything ();
		score.setHpLeft (GameObject.Find ("chumtoad").GetComponent<Chumtoad> ().hp);
		if (score.score == 0) {
			score.score = 1;
		}

		ScoreTracker st = GameObject.Find ("ScoreTracker").GetComponent<ScoreTracker> ();
		if (st.isHigher (which, score.score)) {
			st.putScore (which, score.score);
		}

		st.save (st.scores);

		GameObject.Find ("Menu").GetComponent<Menu> ().goToMenu("LastLevelSuccessful");
		GameObject.Find ("LastLevelSuccessful").GetComponent<LastLevelMenu> ().score = this.score;
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Loss path: no score is recorded or saved.
	/// </summary>
	public void gameOver() {
		despawnEverything ();
		GameObject.Find("Menu").GetComponent<Menu>().goToMenu ("GameOver");
		print ("ending level " + which);
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Finds the child named score under GameUI and shows the score read through the first child of
	/// LevelsParent.
	/// </summary>
	public void updateUI() {
		Transform trans = GameObject.Find("GameUI").transform;
		for (int i = 0; i < trans.childCount; i++) {
			if (trans.GetChild (i).name.Equals ("score")) {
				UnityEngine.UI.Text text = trans.GetChild (i).GetComponent<UnityEngine.UI.Text> ();
				text.text = GameObject.Find ("LevelsParent").transform.GetChild(0).GetComponent<Level>().score.score.ToString ();
			}
		}
	}

	/// <summary>
	/// Loads Prefabs/Enemies/Bosses/boss followed by the level number, e.g. boss4, and stops the
	/// end timer.
	/// </summary>
	private void spawnBoss() {
		GameObject g = Instantiate(Resources.Load ("Prefabs/Enemies/Bosses/boss" + which)) as GameObject;
		bossHasSpawned = true;
		endtimer.makeInactive ();
	}

	/// <summary>
	/// Names follow enemy{kind}nr{index}, e.g. enemy1nr3, and parenting under enemiesParent lets
	/// its child count track the enemies left.
	/// </summary>
	private void spawnEnemies() {
		for (int i = 0; i < enemies.Length; i++) {
			for (int j = 0; j < enemies [i]; j++) {
				GameObject enemy = Instantiate (Resources.Load ("Prefabs/Enemies/enemy" + i)) as GameObject;
				enemy.name = "enemy" + i + "nr" + j;
				enemy.transform.position = getRandomSpawnPlace ();
				enemy.transform.SetParent (enemiesParent);
			}
		}
	}

	/// <summary>
	/// One Money prefab serves all types; init(i) sets the sprite and reward type. Example: {3, 2}
	/// gives three type-0 and two type-1 pickups.
	/// </summary>
	private void spawnMoney() {
		for (int i = 0; i < money.Length; i++) {
			for (int j = 0; j < money [i]; j++) {
				GameObject money = Instantiate (Resources.Load ("Prefabs/Money/Money")) as GameObject;
				money.GetComponent<Money>().init(i);
				money.name = "money" + i + "nr" + j;
				money.transform.position = getRandomSpawnPlace ();
				money.transform.SetParent (moneyParent);
			}
		}
	}

	/// <summary>
	/// items[0], items[1] and items[2] are read by position, so each table needs at least three
	/// entries.
	/// </summary>
	private void spawnItems() {
		for (int i = 0; i < items[0]; i++) {
			GameObject hp = Instantiate(Resources.Load("Prefabs/Items/healthPack")) as GameObject;
			hp.name = "healthPack"+i;
			hp.transform.SetParent (itemsParent);
			hp.transform.position = getRandomSpawnPlace ();
		}
		for (int i = 0; i < items[1]; i++) {
			GameObject boost = Instantiate(Resources.Load("Prefabs/Items/speedBoost")) as GameObject;
			boost.name = "speedboost"+i;
			boost.transform.SetParent (itemsParent);
			boost.transform.position = getRandomSpawnPlace ();
		}
		for (int i = 0; i < items[2]; i++) {
			GameObject boost = Instantiate(Resources.Load("Prefabs/Items/rateOfFireBoost")) as GameObject;
			boost.name = "rateOfFireBoost"+i;
			boost.transform.SetParent (itemsParent);
			boost.transform.position = getRandomSpawnPlace ();
		}
	}

	/// <summary>
	/// x lies in [1, 9] and y in [15, 15 + duration]; with duration 15, y falls between 15 and 30.
	/// </summary>
	private Vector3 getRandomSpawnPlace () {
		Vector3 v = new Vector3 (1f+8*Random.value, 15f + duration*Random.value, 0);
		return v;
	}

	/// <summary>
	/// Each helper destroys the children of a named container; Destroy is deferred to the end of
	/// the frame, so childCount stays fixed while each loop walks it.
	/// </summary>
	private void despawnEverything() {
		despawnBullets ();
		despawnChumtoad ();
		despawnEnemies ();
		despawnWalls ();
		despawnMoney ();
		despawnItems (); 
		despawnBoss ();
	}

	private void spawnChumtoad() {
		GameObject chumtoad = Instantiate (Resources.Load ("Prefabs/chumtoad")) as GameObject;
		chumtoad.name = "chumtoad";
		chumtoad.transform.position = new Vector3 (5f, 5f, 0);
	}

	private void spawnWallfactory() {
		GameObject wallFactory = Instantiate (Resources.Load ("Prefabs/WallFactory")) as GameObject;
		wallFactory.name = "WallFactory";
	}

	private void despawnChumtoad() {
		GameObject chumtoad = GameObject.Find ("chumtoad");
		Destroy (chumtoad);
	}

	/// <summary>
	/// Removes the WallFactory object and every child of WallsParent.
	/// </summary>
	private void despawnWalls() {
		GameObject wallFactory = GameObject.Find ("WallFactory");
		Destroy (wallFactory);

		Transform wallsParent = GameObject.Find ("WallsParent").transform;
		for (int i = 0; i < wallsParent.childCount; i++) {
			Destroy (wallsParent.GetChild(i).gameObject);
		}
	}

	private void despawnBullets() {
		Transform bullets = GameObject.Find ("BulletsParent").transform;
		for (int i = 0; i < bullets.childCount; i++) {
			Destroy (bullets.GetChild(i).gameObject);
		}
	}

	private void despawnMoney() {
		Transform money = GameObject.Find ("MoneyParent").transform;
		for (int i = 0; i < money.childCount; i++) {
			Destroy (money.GetChild(i).gameObject);
		}
	}

	private void despawnEnemies() {
		for (int i = 0; i < enemiesParent.childCount; i++) {
			Destroy (enemiesParent.GetChild(i).gameObject);
		}
	}

	private void despawnItems() {
		for (int i = 0; i < itemsParent.childCount; i++) {
			Destroy (itemsParent.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Destroys BossParent's sixth child if it has one, then hides the first child of its first
	/// child; BossParent needs at least one child with a child of its own, or GetChild throws.
	/// </summary>
	private void despawnBoss() {
		if (bossParent.childCount > 5) {
			Destroy (bossParent.GetChild (5).gameObject);
		}
		bossParent.GetChild (0).GetChild (0).gameObject.SetActive (false);
	}
}

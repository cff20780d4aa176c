/*
 * Builds the scene the example runs. It resets the engine, registers prefabs and blank placeholder
 * sprites under the resource paths the scripts load, and then creates the named root objects.
 * These are the camera, the parents for level objects, the boss name and warning objects, the
 * score tracker, the music object and the Menu with its screens. Each button's onClick is wired to
 * a menu, music or screen action. The helpers child, screen, button, prefab, sprite and box keep
 * each of these steps to a line.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for the engine's scene and prefab assets: builds the objects the scripts find by
/// name and registers the prefabs and blank placeholder art they load.
/// </summary>
public static class GameScene {
	/// <summary>
	/// Indexed by a boss's which, 0 to 4; these names give the boss sprite, its DEAD sprite and
	/// bossName.
	/// </summary>
	static readonly string[] bossNames = { "Brute", "Warden", "Tempest", "Hydra", "Overlord" };

	public static void build() {
		// The reset has to come first: it clears the resource registry, so prefabs registered
		// before it would be lost.
		Engine.reset();
		registerPrefabs();

		new GameObject("Main Camera").AddComponent<Camera>();
		foreach (string parent in new[] { "LevelsParent", "EnemiesParent", "MoneyParent", "ItemsParent", "BulletsParent", "WallsParent" }) {
			new GameObject(parent);
		}
		Transform bossParent = new GameObject("BossParent").transform;
		// The boss name text sits under bossNameHolder and starts inactive, so GameObject.Find
		// misses it until it is activated.
		child(child(bossParent, "bossNameHolder").transform, "bossName").AddComponent<Text>().gameObject.SetActive(false);
		for (int i = 0; i < 4; i++) {
			// Four warnings, warning0 to warning3, start hidden; Commands.show lists those that
			// are active.
			child(bossParent, "warning" + i).SetActive(false);
		}
		new GameObject("ScoreTracker").AddComponent<ScoreTracker>();

		GameObject musicObject = new GameObject("Music");
		musicObject.AddComponent<AudioSource>();
		musicObject.AddComponent<AudioListener>();
		MusicManager music = musicObject.AddComponent<MusicManager>();
		// The clips are blank and named, so the report can show which song is playing.
		music.menuSong = new AudioClip { name = "menuSong" };
		music.levelSong = new AudioClip { name = "levelSong" };

		Menu menu = new GameObject("Menu").AddComponent<Menu>();
		buildScreens(menu, music);
	}

	static void buildScreens(Menu menu, MusicManager music) {
		Transform main = screen(menu, "Main");
		button(main, "levelsButton", () => menu.goToMenu("Levels"));
		button(main, "tutorialButton", () => menu.goToMenu("Tutorial"));
		button(main, "optionsButton", () => {
			menu.goToMenu("Options");
			// The slider is updated after the Options screen is activated.
			music.setVolumeSlider();
		});
		button(main, "deleteButton", menu.deleteGameProgress);
		button(main, "quitButton", menu.quit);

		Transform levels = screen(menu, "Levels");
		for (int i = 0; i < 20; i++) {
			// Copied because the for variable is one variable that every lambda shares; without
			// the copy, each button would call startLevel(20).
			int which = i;
			child(levels, "level" + i + "Score").AddComponent<Text>();
			button(levels, "level" + i + "Button", () => {
				menu.startLevel(which);
				music.playLevelSong();
			}).interactable = i == 0;
		}
		button(levels, "levelsBackButton", () => menu.goToMenu("Main"));

		Transform gameUI = screen(menu, "GameUI");
		child(gameUI, "score").AddComponent<Text>();
		child(gameUI, "hp").AddComponent<Text>();

		Transform pause = screen(menu, "Pause");
		button(pause, "resumeButton", menu.toggleEnd);
		button(pause, "endLevelButton", menu.endLevel);

		// This action is shared by the game-over and level-success buttons: back to Levels with
		// the menu song.
		Action backToLevels = () => {
			menu.goToMenu("Levels");
			music.playMenuSong();
		};
		Transform gameOver = screen(menu, "GameOver");
		child(gameOver, "motivationalQuote").AddComponent<Text>();
		button(gameOver, "gameOverButton", backToLevels);

		Transform levelSuccessful = screen(menu, "LevelSuccessful");
		foreach (string label in new[] { "levelScore", "levelMoneys", "levelKills", "levelHpLeft" }) {
			child(levelSuccessful, label).AddComponent<Text>();
		}
		button(levelSuccessful, "levelSuccessfulButton", backToLevels);

		Transform lastLevel = screen(menu, "LastLevelSuccessful");
		LastLevelMenu lastLevelMenu = lastLevel.gameObject.AddComponent<LastLevelMenu>();
		GameObject chumImage = new GameObject("chumImage");
		// The RectTransform replaces the object's Transform, so it must be added before SetParent;
		// otherwise the parent link would stay on the discarded Transform.
		chumImage.AddComponent<RectTransform>();
		chumImage.transform.SetParent(lastLevel);
		button(lastLevel, "lastLevelButton", lastLevelMenu.goToLevelSuccessful);

		Transform options = screen(menu, "Options");
		// The slider's new value is dropped; changeVolume is called with no argument.
		child(options, "volumeSlider").AddComponent<Slider>().onValueChanged.AddListener(value => music.changeVolume());
		button(options, "optionsBackButton", () => menu.goToMenu("Main"));

		Transform tutorial = screen(menu, "Tutorial");
		TutorialMenu tutorialMenu = tutorial.gameObject.AddComponent<TutorialMenu>();
		Transform pages = child(tutorial, "pages").transform;
		for (int i = 1; i <= 3; i++) {
			// Each page shows its own number, for example "page 2 of 3", so show reveals which
			// page is up.
			child(pages, "page" + i).AddComponent<Text>().text = "page " + i + " of 3";
		}
		button(tutorial, "nextPageButton", tutorialMenu.goToNextPage);
		button(tutorial, "previousPageButton", tutorialMenu.goToPreviousPage);
		button(tutorial, "tutorialBackButton", () => menu.goToMenu("Main"));
	}

	static GameObject child(Transform parent, string name) {
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent);
		return g;
	}

	static Transform screen(Menu menu, string name) {
		GameObject g = child(menu.transform, name);
		// Screens start inactive, so GameObject.Find and Commands.show skip them until one is
		// activated.
		g.SetActive(false);
		return g.transform;
	}

	static Button button(Transform parent, string name, Action onClick) {
		Button b = child(parent, name).AddComponent<Button>();
		// Returns the Button so a caller can set interactable, as the level loop does.
		b.onClick.AddListener(onClick);
		return b;
	}

	static void registerPrefabs() {
		prefab("Prefabs/level").AddComponent<Level>();

		GameObject chumtoad = prefab("Prefabs/chumtoad");
		chumtoad.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "chumtoad" };
		chumtoad.AddComponent<BoxCollider2D>();
		Chumtoad c = chumtoad.AddComponent<Chumtoad>();
		c.speed = 5;
		c.damage = 10;

		GameObject bullet = prefab("Prefabs/bullet");
		box(bullet, 0.2f, 0.4f);
		bullet.AddComponent<Bullet>().speed = 8;

		// The arrays are indexed by enemy type 0 to 4. For example, type 2 gets hp 30, speed 1.5,
		// shootingFrequency 2000, damage 10 and 11 animation frames.
		int[] hp = { 20, 20, 30, 30, 100 };
		float[] speed = { 2, 2, 1.5f, 1.5f, 1 };
		int[] shootingFrequency = { 1500, 1500, 2000, 2500, 2000 };
		int[] damage = { 10, 10, 10, 10, 20 };
		int[] frames = { 1, 6, 11, 1, 1 };
		for (int type = 0; type < 5; type++) {
			// Registers frames[type] sprites; for type 1 these are enemy1sprite0 to enemy1sprite5.
			for (int frame = 0; frame < frames[type]; frame++) {
				sprite("Prefabs/Enemies/Sprites/enemy" + type + "sprite" + frame);
			}
			GameObject enemy = prefab("Prefabs/Enemies/enemy" + type);
			// Relies on the loop above: sprite0 must already be registered for Resources.Load to
			// find it.
			enemy.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Prefabs/Enemies/Sprites/enemy" + type + "sprite0");
			box(enemy, 0.8f, 0.8f);
			Enemy e = enemy.AddComponent<Enemy>();
			e.type = type;
			e.hp = hp[type];
			e.speed = speed[type];
			e.shootingFrequency = shootingFrequency[type];
			e.damage = damage[type];
			EnemyAnimation animation = enemy.AddComponent<EnemyAnimation>();
			animation.type = type;
			animation.timeBetweenFrames = 0.1f;
		}
		for (int i = 0; i < 3; i++) {
			sprite("Prefabs/Enemies/Sprites/tank" + i);
		}
		prefab("Prefabs/Enemies/behindHealthbar").AddComponent<SpriteRenderer>().transform.localScale = new Vector3(0.8f, 0.1f, 1);
		GameObject healthbar = prefab("Prefabs/Enemies/healthbar");
		healthbar.AddComponent<SpriteRenderer>();
		healthbar.AddComponent<HealthBar>();
		healthbar.transform.localScale = new Vector3(0.8f, 0.1f, 1);

		// box returns the collider, so .gameObject reaches the object to add the bullet script.
		box(prefab("Prefabs/Enemies/enemyBullet"), 0.2f, 0.2f).gameObject.AddComponent<EnemyBullet>().speed = 4;
		box(prefab("Prefabs/Enemies/enemySideWaysBullet"), 0.2f, 0.2f).gameObject.AddComponent<SideWaysBullet>().speed = 4;
		box(prefab("Prefabs/Enemies/enemyHomingBullet"), 0.2f, 0.2f).gameObject.AddComponent<HomingBullet>().speed = 3;
		box(prefab("Prefabs/Enemies/enemyDirectionBullet"), 0.2f, 0.2f).gameObject.AddComponent<DirectionBullet>().speed = 4;

		for (int i = 0; i < 5; i++) {
			sprite("Prefabs/Money/money" + i);
		}
		GameObject money = prefab("Prefabs/Money/Money");
		money.AddComponent<SpriteRenderer>();
		box(money, 0.25f, 0.25f);
		money.AddComponent<Money>().speed = 2;

		string[] items = { "healthPack", "speedBoost", "rateOfFireBoost" };
		for (int type = 0; type < 3; type++) {
			GameObject item = prefab("Prefabs/Items/" + items[type]);
			item.AddComponent<SpriteRenderer>().sprite = new Sprite { name = items[type] };
			box(item, 0.5f, 0.5f);
			Item it = item.AddComponent<Item>();
			it.type = type;
			it.speed = 2;
		}

		// Paired with bossNames by which: boss4 is Brute, and so on up to bossLast for Overlord.
		// All five get the same speed, hp and damage.
		string[] bossPaths = { "boss4", "boss9", "boss14", "boss19", "bossLast" };
		for (int which = 0; which < 5; which++) {
			sprite("Prefabs/Enemies/Bosses/Sprites/" + bossNames[which] + "DEAD");
			GameObject boss = prefab("Prefabs/Enemies/Bosses/" + bossPaths[which]);
			boss.AddComponent<SpriteRenderer>().sprite = new Sprite { name = bossNames[which] };
			box(boss, 3, 1.5f);
			Boss b = boss.AddComponent<Boss>();
			b.which = which;
			b.bossName = bossNames[which];
			b.speed = 1;
			b.hp = 300;
			b.damage = 5;
		}
		GameObject bossHealthBar = prefab("Prefabs/Enemies/Bosses/bossHealthBar");
		bossHealthBar.AddComponent<SpriteRenderer>();
		bossHealthBar.AddComponent<bossHealthBar>();
		bossHealthBar.transform.localScale = new Vector3(5, 0.2f, 1);
		box(prefab("Prefabs/Enemies/Bosses/invisibleWall"), 10, 0.5f);

		prefab("Prefabs/WallFactory").AddComponent<WallFactory>();
		GameObject wall = prefab("Prefabs/wall");
		box(wall, 1, 1);
		wall.AddComponent<MeshRenderer>();
		wall.AddComponent<Wall>();
		// The wall material is registered on its own, at prefabs/wall1.
		Resources.register("prefabs/wall1", new Material { name = "wall1" });
	}

	static GameObject prefab(string path) {
		// The name is the part after the last slash, so "Prefabs/Enemies/enemy3" gives "enemy3"; a
		// path with no slash gives -1 + 1 = 0, which keeps the whole path.
		GameObject g = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		Resources.register(path, g);
		return g;
	}

	static void sprite(string path) {
		// Sprites are named the same way as prefabs, from the last path segment.
		Resources.register(path, new Sprite { name = path.Substring(path.LastIndexOf('/') + 1) });
	}

	static BoxCollider2D box(GameObject g, float width, float height) {
		BoxCollider2D b = g.AddComponent<BoxCollider2D>();
		// The size is in local units; the engine's overlap test scales it by the object's
		// lossyScale.
		b.size = new Vector2(width, height);
		return b;
	}
}

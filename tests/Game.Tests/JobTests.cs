/*
 * Plays each job end to end on the built scene. A test seeds preferences where needed and calls
 * start. It then drives the game with typed commands such as click, hold, press, slide and wait.
 * Finally it checks the reply of show, the texts and buttons found by name, and the saved
 * preferences. Enemies, coins, items and bullets are placed or spawned by hand at known points to
 * force hits, and waitUntil covers events whose timing depends on play.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job in the jobs list, played through typed commands on the example's scene.
/// </summary>
public class JobTests : GameTest {
	[Fact]
	public void startShowsMainWithMenuSongAtSavedVolume() {
		PlayerPrefs.SetFloat("musicVolume", 0.3f);
		// The 0.3 saved before start must come back in show as volume 0.30, and the camera only
		// needs a light background, with each channel at least 0.6.
		start();
		string screen = run("show");
		Assert.StartsWith("window 400x400", screen);
		Assert.Contains("screens: Main\n", screen);
		Assert.Contains("music menuSong, volume 0.30", screen);
		Color c = find("Main Camera").GetComponent<Camera>().backgroundColor;
		Assert.True(c.r >= 0.6f && c.g >= 0.6f && c.b >= 0.6f);
	}

	[Fact]
	public void levelSelectShowsBestScoresAndUnlocksTheNextLevel() {
		// A best of 50 under key "0" shows on level 0 and opens level 1 only, and a click on
		// locked level 2 gets the refusal text instead of an empty reply.
		PlayerPrefs.SetInt("0", 50);
		start();
		run("click levelsButton");
		Assert.Equal("50", text("level0Score"));
		Assert.True(clickable("level1Button"));
		Assert.False(clickable("level2Button"));
		Assert.Equal("no clickable button level2Button", run("click level2Button"));
	}

	[Fact]
	public void startingALevelSpawnsItsTableOnTheGameUI() {
		start();
		playLevel(0);
		string screen = run("show");
		Assert.Contains("screens: GameUI\n", screen);
		Assert.Contains("text score: 0\n", screen);
		Assert.Contains("text hp: 100\n", screen);
		Assert.Contains("chumtoad at (5.00, 5.00), hp 100", screen);
		Assert.Contains("enemies 8, coins 1, items 3", screen);
		Assert.Contains("music levelSong", screen);
		Color c = find("Main Camera").GetComponent<Camera>().backgroundColor;
		Assert.True(c.r <= 0.02f && c.g <= 0.02f && c.b <= 0.02f);
		// Children are listed in the order they were attached, so this also checks the spawn
		// order: four enemies of type 0, then four of type 1.
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 1, 1, 1 }, children("EnemiesParent").Select(e => e.GetComponent<Enemy>().type));
		Assert.Equal(new[] { "healthPack0", "rateOfFireBoost0", "rateOfFireBoost1" }, children("ItemsParent").Select(i => i.name));
	}

	[Fact]
	public void flyingMovesTheChumtoadAndKeepsItInTheField() {
		start();
		playLevel(0);
		run("hold D 0.4");
		// From x 5, holding D for 0.4 seconds must add 1.5 to 2.5 units; 2.5 seconds left and down
		// at that pace would go well past 0, so ending between 0 and 1 shows the field's edge
		// stops the chumtoad.
		Assert.InRange(chumtoad().transform.position.x, 6.5f, 7.5f);
		run("hold LeftArrow,S 2.5");
		Assert.InRange(chumtoad().transform.position.x, 0f, 1f);
		Assert.InRange(chumtoad().transform.position.y, 0f, 1f);
	}

	[Fact]
	public void bulletsShrinkTheHealthBarAndAKillScores() {
		start();
		playLevel(0);
		Enemy enemy = children("EnemiesParent")[0].GetComponent<Enemy>();
		// Placed straight above the chumtoad at (5, 5), the enemy is where the chumtoad's shots
		// reach it; from 20 hp, one hit leaves exactly 10.
		place(enemy.gameObject, 5, 8.5f);
		waitUntil(() => enemy.hp < 20, 2);
		Assert.Equal(10, enemy.hp);
		// At half health the bar, which is the enemy's second child, must be 0.4 wide.
		Assert.Equal(0.4f, enemy.transform.GetChild(1).localScale.x, 3);
		// Waits for the enemy to compare equal to null, that is, to be destroyed; a type 0 kill is
		// worth 15.
		waitUntil(() => enemy == null, 2);
		Assert.Equal("15", text("score"));
	}

	[Fact]
	public void enemiesShootHitAndRam() {
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		start();
		playLevel(0);
		// Spawned half a unit below the chumtoad, the shot hits within the wait: 100 less 10 gives
		// 90.
		GameObject shot = spawn("Prefabs/Enemies/enemyBullet", 5, 4.5f);
		shot.GetComponent<EnemyBullet>().damage = 10;
		run("wait 0.05");
		Assert.Equal("90", text("hp"));

		GameObject rammer = children("EnemiesParent")[0];
		// A ram costs 20 hp, from 90 to 70, scores nothing and destroys the enemy.
		place(rammer, 5, 4.2f);
		run("wait 0.05");
		Assert.Equal("70", text("hp"));
		Assert.Equal("0", text("score"));
		Assert.True(rammer == null);

		// Arrays are indexed by type, so xs[0] and shooters[0] stay unused; types 1 to 4 start at
		// y 9.5 across the field.
		float[] xs = { 0, 1, 2.5f, 7.5f, 9 };
		GameObject[] shooters = new GameObject[5];
		for (int type = 1; type <= 4; type++) {
			shooters[type] = spawn("Prefabs/Enemies/enemy" + type, xs[type], 9.5f);
			shooters[type].transform.SetParent(find("EnemiesParent").transform);
		}
		// Waits for enemy bullets at scale 1 and at scale 2, at least two sideways ones, a homing
		// one, and a changed sprite on the type 1 enemy.
		waitUntil(() => {
			var bullets = children("BulletsParent");
			return bullets.Any(b => b.name == "enemyBullet" && b.transform.localScale.x == 1)
				&& bullets.Any(b => b.name == "enemyBullet" && b.transform.localScale.x == 2)
				&& bullets.Count(b => b.name == "enemyBulletSideways") >= 2
				&& bullets.Any(b => b.name == "enemyHomingBullet")
				&& shooters[1].GetComponent<SpriteRenderer>().sprite.name != "enemy1sprite0";
		}, 3.5);
		Assert.StartsWith("tank", shooters[4].GetComponent<SpriteRenderer>().sprite.name);
		// Nothing may have been written to the error stream captured at the start.
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void aCoinAddsItsReward() {
		start();
		playLevel(0);
		// Touching the level's only coin adds 5 to the score and removes the coin.
		place(children("MoneyParent")[0], 5, 4.5f);
		run("wait 0.05");
		Assert.Equal("5", text("score"));
		Assert.Empty(children("MoneyParent"));
	}

	[Fact]
	public void itemsHealAndBoost() {
		start();
		playLevel(0);
		// The chumtoad drops from 100 to 60 hp, and the health pack must bring it back to 100.
		chumtoad().takeDamage(40);
		place(find("healthPack0"), 5, 4.5f);
		run("wait 0.05");
		Assert.Equal("100", text("hp"));

		spawn("Prefabs/Items/speedBoost", 5, 4.5f);
		run("wait 0.05");
		// The speed boost raises the speed from its usual 5 to 10.
		Assert.Equal(10, chumtoad().speed);

		run("wait 0.8");
		int before = children("BulletsParent").Count;
		place(find("rateOfFireBoost0"), 5, 4.5f);
		run("wait 0.8");
		Assert.InRange(before, 2, 3);
		// Without the boost, 0.8 seconds leaves 2 or 3 bullets in the air; with it, the same time
		// must leave 5 to 8.
		Assert.InRange(children("BulletsParent").Count, 5, 8);
	}

	[Fact]
	public void clearingALevelScoresHpSavesAndUnlocks() {
		start();
		playLevel(0);
		// Twenty damage kills this type 0 enemy for 15, while the rest leave below the field and
		// score nothing. So the level scores 15 plus the 100 hp left, 115, with no coins and one
		// kill.
		children("EnemiesParent")[0].GetComponent<Enemy>().takeDamage(20);
		clearEnemies();
		waitUntil(() => shown("LevelSuccessful"), 3.5);
		Assert.Equal("115", text("levelScore"));
		Assert.Equal("0", text("levelMoneys"));
		Assert.Equal("1", text("levelKills"));
		Assert.Equal("100", text("levelHpLeft"));
		// The best is saved under key "0"; after the rebuild below it still shows and keeps level
		// 1 open.
		Assert.Equal(115, PlayerPrefs.GetInt("0", 0));

		run("click levelSuccessfulButton");
		Assert.Contains("music menuSong", run("show"));
		Assert.True(clickable("level1Button"));

		start();
		run("click levelsButton");
		Assert.Equal("115", text("level0Score"));
		Assert.True(clickable("level1Button"));
	}

	[Fact]
	public void gameOverClearsEverythingAndGivesAQuote() {
		start();
		playLevel(0);
		// A hit of 100 takes all of the chumtoad's starting hp.
		chumtoad().takeDamage(100);
		run("wait 0.05");
		Assert.True(shown("GameOver"));
		Assert.NotEmpty(text("motivationalQuote"));
		Assert.Null(find("chumtoad"));
		foreach (string parent in new[] { "LevelsParent", "EnemiesParent", "MoneyParent", "ItemsParent", "BulletsParent" }) {
			Assert.Empty(children(parent));
		}
	}

	[Fact]
	public void escapeTogglesPauseWhileTheLevelRunsAndEndLevelEndsIt() {
		start();
		// On the main screen Escape does nothing; only a running level pauses.
		run("press Escape");
		Assert.False(shown("Pause"));

		playLevel(0);
		run("press Escape");
		// The pause screen shows over the game UI, not instead of it.
		Assert.True(shown("Pause") && shown("GameUI"));
		GameObject enemy = children("EnemiesParent")[0];
		float y = enemy.transform.position.y;
		run("wait 0.3");
		Assert.True(enemy.transform.position.y < y);
		run("click resumeButton");
		Assert.False(shown("Pause"));

		run("press Escape");
		// Ending the level from the pause screen leads to game over, where Escape no longer
		// pauses.
		run("click endLevelButton");
		run("wait 0.05");
		Assert.True(shown("GameOver"));
		run("press Escape");
		Assert.False(shown("Pause"));
	}

	[Fact]
	public void aBossComesDownFightsAndEndsTheLevelAfterItsDeath() {
		// unlockTo(4) writes scores for levels 0 to 3, so level 4's button is clickable.
		unlockTo(4);
		start();
		playLevel(4);
		Boss boss = bossInBattle("Prefabs/Enemies/Bosses/boss4");
		Assert.Equal("Brute", text("bossName"));
		Assert.True(chumtoad().transform.position.y <= 3.5f);
		waitUntil(() => children("BulletsParent").Any(b => b.GetComponent<DirectionBullet>() != null), 1);

		place(find("chumtoad"), 5, 3.5f);
		waitUntil(() => boss.hp < 300, 2);
		// The boss bar is 5 wide at the full 300 hp and shrinks in step with hp, for example 2.5
		// at 150.
		Assert.Equal(5f * boss.hp / 300, boss.transform.GetChild(0).localScale.x, 3);
		boss.takeDamage(boss.hp + 100);
		// Damage beyond the remaining hp leaves the bar at 0, not negative.
		Assert.Equal(0f, boss.transform.GetChild(0).localScale.x);
		run("wait 0.05");
		// Death marks the name with daggers and swaps the sprite; the level ends later, within 7.5
		// seconds, and removes the boss.
		Assert.Equal("† Brute †", text("bossName"));
		Assert.Equal("BruteDEAD", boss.GetComponent<SpriteRenderer>().sprite.name);
		waitUntil(() => shown("LevelSuccessful"), 7.5);
		Assert.True(boss == null);
	}

	[Fact]
	public void theFinalLevelHandsOverToTheLastBossAndEndsTheGame() {
		unlockTo(19);
		start();
		// The last boss is spawned later from this prefab, so its speed is raised before the level
		// starts.
		Resources.Load<GameObject>("Prefabs/Enemies/Bosses/bossLast").GetComponent<Boss>().speed = 10;
		playLevel(19);
		Boss boss = bossInBattle("Prefabs/Enemies/Bosses/boss19");
		Assert.Equal("Hydra", boss.name);
		// Killing Hydra with 300 damage hands the fight to Overlord; the wait is for that name on
		// the UI and for two children under Overlord.
		boss.takeDamage(300);
		waitUntil(() => text("bossName") == "Overlord" && find("Overlord").transform.childCount == 2, 3);
		Boss last = find("Overlord").GetComponent<Boss>();
		Assert.True(boss == null);
		waitUntil(() => children("BulletsParent").Any(b => b.GetComponent<EnemyBullet>() != null), 3);

		last.takeDamage(300);
		waitUntil(() => shown("LastLevelSuccessful"), 7.5);
		Transform chum = find("chumImage").transform;
		run("wait 0.2");
		// Within 0.2 seconds the chum image must have moved to a positive local y.
		Assert.True(chum.localPosition.y > 0);
		run("click lastLevelButton");
		Assert.True(shown("LevelSuccessful"));
		// The score shown is the one saved for level 19.
		Assert.Equal(PlayerPrefs.GetInt("19", 0).ToString(), text("levelScore"));
	}

	[Fact]
	public void wallsAreLaidMadeSolidAndRemoved() {
		start();
		WallFactory factory = spawn("Prefabs/WallFactory", 0, 0).GetComponent<WallFactory>();
		factory.trigger = true;
		run("wait 0.05");
		factory.makeRandomWalls();
		// Resources matches paths ignoring case, so the lower-case path finds the same material.
		Material loaded = Resources.Load<Material>("prefabs/wall1");
		Assert.Equal(3, children("WallsParent").Count);
		foreach (GameObject wall in children("WallsParent")) {
			Assert.False(wall.GetComponent<BoxCollider2D>().enabled);
			Assert.Equal(0.5f, wall.GetComponent<MeshRenderer>().material.color.a);
		}
		// The walls are at half alpha while the loaded material stays opaque, so fading the walls
		// does not touch that material.
		Assert.Equal(1f, loaded.color.a);
		factory.makeSolid();
		foreach (GameObject wall in children("WallsParent")) {
			Assert.True(wall.GetComponent<BoxCollider2D>().enabled);
			Assert.Equal(1f, wall.GetComponent<MeshRenderer>().material.color.a);
		}
		factory.destroyAllWalls();
		run("wait 0.05");
		Assert.Empty(children("WallsParent"));
	}

	[Fact]
	public void deletingProgressLocksTheLevelsAgain() {
		PlayerPrefs.SetInt("0", 50);
		start();
		run("click deleteButton");
		Assert.True(shown("Main"));
		// Deleting leaves the key at 0: if the key were gone, the read would give the default of
		// -1.
		Assert.Equal(0, PlayerPrefs.GetInt("0", -1));
		run("click levelsButton");
		Assert.Equal("0", text("level0Score"));
		Assert.False(clickable("level1Button"));
	}

	[Fact]
	public void theVolumeSliderSetsAndSavesTheVolume() {
		start();
		run("click optionsButton");
		Assert.Contains("slider volumeSlider: 1.00", run("show"));
		run("slide volumeSlider 0.4");
		// Sliding to 0.4 sets the Music source's volume at once, and the rebuilt scene reads it
		// back as 0.40 for both the slider and the song.
		Assert.Equal(0.4f, find("Music").GetComponent<AudioSource>().volume);
		start();
		run("click optionsButton");
		Assert.Contains("slider volumeSlider: 0.40", run("show"));
		Assert.Contains("music menuSong, volume 0.40", run("show"));
	}

	[Fact]
	public void theTutorialPagesThroughThreePages() {
		start();
		run("click tutorialButton");
		run("wait 0.05");
		Assert.Equal("page 1 of 3", text("page1"));
		// On page 1 the previous button is disabled; two next clicks reach page 3 and hide page 1,
		// so find no longer returns it.
		Assert.False(clickable("previousPageButton"));
		run("click nextPageButton");
		run("click nextPageButton");
		Assert.Null(find("page1"));
		Assert.Equal("page 3 of 3", text("page3"));
		Assert.False(clickable("nextPageButton"));
		run("click previousPageButton");
		Assert.NotNull(find("page2"));
		Assert.True(clickable("nextPageButton") && clickable("previousPageButton"));
	}

	[Fact]
	public void quitAsksTheHostToStop() {
		start();
		run("click quitButton");
		// Quitting raises Application.quitRequested for the host to read.
		Assert.True(Application.quitRequested);
	}
}

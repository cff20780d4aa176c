/*
 * Checks the rules under the jobs one at a time: the score sums, which levels unlock, the level
 * tables, the bosses' bullet streams, SimpleTimer, direction bullets, boost timing and the
 * tutorial's limits. Score and SimpleTimer are built directly. The rest use the built scene and
 * GameTest's helpers, sometimes calling Menu or TutorialMenu methods instead of clicking.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on.
/// </summary>
public class RuleTests : GameTest {
	[Fact]
	public void killsCoinsAndHpLeftAddTheirRewards() {
		Score score = new Score();
		for (int type = 0; type < 5; type++) {
			score.kill(type);
		}
		Assert.Equal(15 + 10 + 15 + 45 + 80, score.score);
		for (int type = 0; type < 5; type++) {
			score.money(type);
		}
		Assert.Equal(165 + 5 + 15 + 30 + 60 + 130, score.score);
		score.setHpLeft(30);
		// Hp left adds one point per hp: the 165 from kills plus 240 from coins gives 405, and 30
		// hp more gives 435.
		Assert.Equal(435, score.score);
	}

	[Fact]
	public void aLowerScoreKeepsTheBestAndALevelUnlocksOnlyAfterTheOneBefore() {
		PlayerPrefs.SetInt("0", 500);
		PlayerPrefs.SetInt("3", 10);
		start();
		run("click levelsButton");
		Assert.True(clickable("level1Button"));
		Assert.False(clickable("level2Button"));
		Assert.False(clickable("level3Button"));
		// A level opens when the one before it has a saved score: key "3" opens level 4, while
		// levels 2 and 3 stay locked.
		Assert.True(clickable("level4Button"));

		run("click level0Button");
		run("wait 0.05");
		clearEnemies();
		waitUntil(() => shown("LevelSuccessful"), 3.5);
		// With no kills and no coins the run scores only its 100 hp left, and this lower score
		// does not replace the saved 500.
		Assert.Equal("100", text("levelScore"));
		Assert.Equal(500, PlayerPrefs.GetInt("0", 0));
		run("click levelSuccessfulButton");
		Assert.Equal("500", text("level0Score"));
	}

	[Fact]
	public void levelTablesSetTheEnemyTypesCoinsAndItems() {
		start();
		Menu menu = find("Menu").GetComponent<Menu>();
		menu.startLevel(10);
		run("wait 0.05");
		// Level 10's table gives ten enemies, all of type 4, no coins and six items.
		Assert.Equal(10, children("EnemiesParent").Count(e => e.GetComponent<Enemy>().type == 4));
		Assert.Equal(10, children("EnemiesParent").Count);
		Assert.Empty(children("MoneyParent"));
		Assert.Equal(6, children("ItemsParent").Count);
		// Ending the level clears the field before level 16 starts, so the counts below belong to
		// level 16 alone.
		menu.endLevel();
		run("wait 0.05");

		menu.startLevel(16);
		run("wait 0.05");
		Assert.Equal(60, children("EnemiesParent").Count(e => e.GetComponent<Enemy>().type == 0));
		Assert.Equal(12, children("MoneyParent").Count);
		Assert.Equal(7, children("ItemsParent").Count);
	}

	[Fact]
	public void theSecondAndThirdBossesRunTheirStreams() {
		unlockTo(14);
		start();
		playLevel(9);
		Assert.Equal("Warden", bossInBattle("Prefabs/Enemies/Bosses/boss9").name);
		// Warden's fight brings a WallFactory, and ending the level removes it along with the
		// boss.
		Assert.NotNull(find("WallFactory"));
		waitUntil(() => children("BulletsParent").Count(b => b.name == "enemyBullet") >= 15, 1.5);
		run("press Escape");
		Assert.Equal("", run("click endLevelButton"));
		run("wait 0.05");
		Assert.Null(find("WallFactory"));
		Assert.Null(find("Warden"));

		run("click gameOverButton");
		Assert.Equal("", run("click level14Button"));
		run("wait 0.05");
		Assert.Equal("Tempest", bossInBattle("Prefabs/Enemies/Bosses/boss14").name);
		waitUntil(() => children("BulletsParent").Any(b => b.name == "enemyDirectionBullet")
			&& children("BulletsParent").Any(b => b.name == "enemyBullet"), 1.5);
	}

	[Fact]
	public void simpleTimerThrowsUnlessRunningAndStopsWhilePaused() {
		SimpleTimer timer = new SimpleTimer();
		// Reading ElapsedTime throws before start, and again after makeInactive.
		Assert.Throws<Exception>(() => timer.ElapsedTime);
		timer.start();
		Thread.Sleep(30);
		timer.pause();
		double paused = timer.ElapsedTime;
		Thread.Sleep(30);
		// While paused, the reading stays the same across a 30 ms sleep.
		Assert.Equal(paused, timer.ElapsedTime);
		timer.resume();
		Assert.True(timer.ElapsedTime >= paused + 30);
		timer.makeInactive();
		Assert.Throws<Exception>(() => timer.ElapsedTime);
	}

	[Fact]
	public void directionBulletsFlyDownAtTheirAngleAndSidewaysPast180() {
		start();
		DirectionBullet diagonal = spawn("Prefabs/Enemies/enemyDirectionBullet", 5, 8).GetComponent<DirectionBullet>();
		DirectionBullet sideways = spawn("Prefabs/Enemies/enemyDirectionBullet", 5, 5).GetComponent<DirectionBullet>();
		diagonal.giveAngle(45);
		sideways.giveAngle(270);
		run("wait 0.3");
		Vector3 d = diagonal.transform.position - new Vector3(5, 8, 0);
		Vector3 s = sideways.transform.position - new Vector3(5, 5, 0);
		// At 45 degrees the bullet moves down and right at equal rates, so dx and dy cancel out.
		// At 270 it moves straight left with no change in y and keeps its z rotation.
		Assert.True(d.x > 0.5f && Math.Abs(d.x + d.y) < 0.01f);
		Assert.True(s.x < -0.5f && s.y == 0);
		Assert.Equal(270, sideways.transform.eulerAngles.z);
	}

	[Fact]
	public void aSecondBoostRestartsTheTimerInsteadOfStacking() {
		start();
		playLevel(0);
		// The enemies are moved up to y 100, out of reach of the chumtoad during the long waits.
		foreach (GameObject enemy in children("EnemiesParent")) {
			place(enemy, 5, 100);
		}
		spawn("Prefabs/Items/speedBoost", 5, 4.5f);
		// The first boost is taken at 0 s and the second at about 5 s; the speed is still 10 near
		// 9 s and must fall back to 5 by about 13.5 s.
		run("wait 5");
		Assert.Equal(10, chumtoad().speed);
		spawn("Prefabs/Items/speedBoost", 5, 4.5f);
		run("wait 4");
		Assert.Equal(10, chumtoad().speed);
		waitUntil(() => chumtoad().speed == 5, 4.5);
	}

	[Fact]
	public void tutorialPagesStopAtTheFirstAndLast() {
		start();
		run("click tutorialButton");
		run("wait 0.05");
		TutorialMenu tutorial = find("Tutorial").GetComponent<TutorialMenu>();
		// Going back from page 1 stays on page 1, and three steps forward stop at page 3.
		tutorial.goToPreviousPage();
		Assert.NotNull(find("page1"));
		for (int i = 0; i < 3; i++) {
			tutorial.goToNextPage();
		}
		Assert.NotNull(find("page3"));
		Assert.Null(find("page2"));
	}
}

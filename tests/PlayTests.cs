using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayTests
{
	static GameObject Spawned(string name) { return GameObject.Find(name + "(Clone)"); }

	[Fact]
	public void PlayGrowsTheLevelWithItsSpawnsAndScoresTheCameraDistance()
	{
		using var game = new Game();
		Assert.Contains("scene: Ingame", game.Play());
		string objects = game.Do("wait 0.04", "objects");
		Assert.Equal(3, Regex.Matches(objects, @"platform\d\d\(Clone\) \[Untagged\] \(\d?0\.00, 0\.00").Count);
		Assert.Matches(@"FlyingEnemy_A\(Clone\) \[Untagged\] \(\d5\.00, 1\.50", objects);
		Assert.Matches(@"Collectible_blue\(Clone\) \[Gold\] \(\d?(4|7)\.00, 0\.50", objects);

		string shown = game.Do("wait 3", "screen");
		Assert.Matches(@"Collectible_red\(Clone\) \[Gem\] \(\d9\.00, 0\.50", game.Do("objects"));
		int score = (int)(Camera.main.transform.position.x / 8);
		Assert.True(score > 2);
		Assert.Equal(score, game.Init.statScore);
		Assert.Contains("label \"" + score + "\"", shown);
		Assert.Contains("label \"" + game.Init.golds + "  x   \"", shown);
	}

	[Fact]
	public void ATapJumpsAndDoubleJumpJumpsOnceMoreInTheAir()
	{
		using var game = new Game();
		game.Play();
		Rigidbody2D body = game.Ninja.rigidbody2D;
		game.Do("tap");
		Assert.Equal(12f, body.velocity.y, 1);
		game.Do("wait 0.2", "tap");
		Assert.True(body.velocity.y < 10f);

		game.Init.doubleJumpEnabled = 1;
		game.Do("wait 2", "key escape", "click Restart", "wait 1.04", "tap", "wait 0.2", "tap");
		Assert.Equal(12f, game.Ninja.rigidbody2D.velocity.y, 1);
		game.Do("wait 0.1", "tap");
		Assert.True(game.Ninja.rigidbody2D.velocity.y < 10f);
	}

	[Fact]
	public void RunningIntoGoldOrAGemCountsItAndTakesThePickup()
	{
		using var game = new Game();
		game.Play();
		game.Do("wait 2.5");
		GameObject gem = Spawned("Collectible_red");
		game.Ninja.transform.position = gem.transform.position + new Vector3(-1, 0, 0);
		game.Do("wait 0.2");
		Assert.True(gem == null);
		Assert.Equal(1, game.Init.gems);
		Assert.Equal(1, game.Init.statGemCollected);
		Assert.Equal(1, game.Init.dailyGemCollected);
		Assert.Equal(1, game.Events.gemCollected);

		int golds = game.Init.golds;
		GameObject gold = Spawned("Collectible_blue");
		game.Ninja.transform.position = gold.transform.position + new Vector3(-1, 0, 0);
		game.Do("wait 0.2");
		Assert.True(gold == null);
		Assert.Equal(golds + 1, game.Init.golds);
		Assert.Equal(golds + 1, game.Init.statGoldCollected);
	}

	[Fact]
	public void AnEnemyWakesNearTheNinjaAndKillsItOnTouch()
	{
		using var game = new Game();
		game.Play();
		game.Ninja.RunSpeed = 0;
		GameObject enemy = Spawned("FlyingEnemy_A");
		enemy.transform.position = new Vector3(13, 1.5f, 0);
		game.Do("wait 1");
		Assert.Equal(13f, enemy.transform.position.x);

		enemy.transform.position = new Vector3(11, 1.5f, 0);
		game.Do("wait 1");
		Assert.True(enemy.transform.position.x < 10.5f);
		Assert.Contains("log: Player died", game.Do("wait 3"));
		Assert.Equal(1, game.Init.statKilledBySpirits);
		Assert.Equal(0, game.Init.statSpiritsKilled);
		Assert.True(game.Events.gameIsOver);
	}

	[Fact]
	public void LandingOnAnEnemyKillsItAndTheNinjaBounces()
	{
		using var game = new Game();
		game.Play();
		game.Ninja.RunSpeed = 0;
		GameObject enemy = Spawned("FlyingEnemy_A");
		enemy.transform.position = new Vector3(3, 0.5f, 0);
		game.Ninja.transform.position = new Vector3(3, 2, 0);
		Assert.Contains("log: Monster died", game.Do("wait 0.2"));
		Assert.True(game.Ninja.rigidbody2D.velocity.y > 5f);
		Assert.Equal(1, game.Init.statSpiritsKilled);
		Assert.Equal(1, game.Init.dailySpiritsKilled);
		Assert.False(game.Events.gameIsOver);
		Assert.True(enemy != null);
		game.Do("wait 0.16");
		Assert.True(enemy == null);
	}

	[Fact]
	public void AFallCountsAndShowsTheGameOverScreen()
	{
		using var game = new Game();
		game.Play();
		game.Do("wait 1");
		game.Ninja.transform.position = new Vector3(10, -3, 0);
		string shown = game.Do("wait 1", "screen");
		Assert.Equal(1, game.Init.statFall);
		Assert.Equal(1, game.Init.dailyFall);
		Assert.Contains("\"Game Over\"", shown);
		Assert.Contains("\"Total score: 1   (Highscore: 1)\"", shown);
		Assert.Contains("\"Gold: +1 (1)\"", shown);
		Assert.Contains("\"Gem: +0 (0)\"", shown);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("statHighscore"));

		// Only a ninja in play dies.
		game.Ninja.NinjaDies(2);
		Assert.Equal(0, game.Init.statKilledBySpirits);
		Assert.Contains("LEADERBOARD_ID_PLACEHOLDER: 1", game.Do("click Menu", "wait 1.1", "click leaderboards"));
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("menuPressed"));
	}

	[Fact]
	public void ContinueSpendsAGemAndPutsTheNinjaBackAtTheLastCheckpoint()
	{
		using var game = new Game();
		game.Play();
		game.Ninja.transform.position = new Vector3(21, 0.5f, 0);
		game.Do("wait 0.04");
		game.Ninja.transform.position = new Vector3(25, -3, 0);
		string shown = game.Do("wait 1", "screen");
		Assert.Contains("\"Continue (1 gem)\" (600, 625, 400, 100) alpha 0.25", shown);
		game.Do("click Continue (1 gem)");
		Assert.True(game.Events.gameIsOver);

		game.Init.AddGems(1);
		game.Do("wait 0.02", "click Continue (1 gem)");
		Assert.Equal(0, game.Init.gems);
		Assert.Equal(1, game.Init.statResurrections);
		Assert.True(game.Ninja.ingame);
		Assert.Equal(new Vector3(21, 1, 0), game.Ninja.transform.position);
		game.Do("wait 0.1");
		Assert.Equal(game.Ninja.transform.position.x, Camera.main.transform.position.x);

		game.Ninja.transform.position = new Vector3(25, -3, 0);
		Assert.Contains("scene: Ingame", game.Do("wait 1", "click Restart", "wait 1.1"));
	}

	[Fact]
	public void EscapePausesAndSavesAndContinueResumes()
	{
		using var game = new Game();
		game.Play();
		game.Init.statGoldCollected = 5;
		string shown = game.Do("key escape", "wait 0.5", "screen");
		Assert.Equal(5, EncryptedPlayerPrefs.GetInt("statGoldCollected"));
		foreach (string label in new[] { "Paused", "Menu", "Restart", "Continue" })
			Assert.Contains("\"" + label + "\"", shown);
		float x = game.Ninja.transform.position.x;
		Assert.True(game.Ninja.rigidbody2D.isKinematic);
		game.Do("wait 0.5");
		Assert.Equal(x, game.Ninja.transform.position.x);

		game.Do("click Continue", "wait 0.2");
		Assert.True(game.Ninja.transform.position.x > x + 1);
	}

	[Fact]
	public void AMovingPlatformTravelsBetweenItsPointsAndHoldsWhilePaused()
	{
		using var game = new Game();
		game.Do("wait 0.1");
		game.Init.platforms = new System.Collections.Generic.List<GameObject> { game.Init.platforms[10] };
		game.Play();
		game.Ninja.RunSpeed = 0;
		Transform mover = GameObject.Find("movingplatform").transform;
		game.Do("wait 1", "key escape");
		float x = mover.position.x;
		Assert.True(x > 7.5f);
		game.Do("wait 1");
		Assert.Equal(x, mover.position.x);

		game.Do("click Continue");
		float highest = 0, lowest = 99;
		for (int i = 0; i < 350; i++)
		{
			game.Do("wait 0.02");
			highest = System.Math.Max(highest, mover.position.x);
			if (highest == 14) lowest = System.Math.Min(lowest, mover.position.x);
		}
		Assert.Equal(14f, highest);
		Assert.Equal(6f, lowest);
	}

	[Fact]
	public void TheTrailsTakeTheEquippedBeltsColour()
	{
		using var game = new Game();
		game.Do("wait 0.1");
		game.Init.belt = 3;
		game.Play();
		Assert.Equal(Color.red, game.Events.trail1.renderer.material.GetColor("_TintColor"));
		Assert.Equal(Color.red, game.Events.trail2.renderer.material.GetColor("_TintColor"));
	}
}

using System;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void AFirstStartWritesTheDefaultsAndASecondStartReadsBackWhatWasSaved()
	{
		using var game = new Game();
		game.Do("wait 0.1");
		Assert.Equal(100, EncryptedPlayerPrefs.GetInt("soundState"));
		foreach (string key in new[] { "statHighscore", "statFall", "dailyScore", "doubleJumpEnabled", "belt", "menuPressed", "beltOwn6", "dailyTask6" })
			Assert.True(EncryptedPlayerPrefs.HasKey(key) && EncryptedPlayerPrefs.GetInt(key) == 0, key);
		Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), EncryptedPlayerPrefs.GetString("dailyTaskGenerated2"));
		Assert.NotEqual(0, game.Init.dailyTask[1] + game.Init.dailyTask[2] + game.Init.dailyTask[3] + game.Init.dailyTask[4] + game.Init.dailyTask[5] + game.Init.dailyTask[6] + game.Init.dailyTask[0]);

		game.Init.statScore = 42;
		game.Init.CheckSendables();
		game.Init.belt = 3;
		game.Init.SaveAll();
		game.Init.AddGolds(1500);
		game.Init.AddGems(20);
		game.Start();
		game.Do("wait 0.1");
		Assert.Equal(42, game.Init.statHighscore);
		Assert.Equal(3, game.Init.belt);
		Assert.Equal(1500, game.Init.golds);
		Assert.Equal(20, game.Init.gems);
	}

	[Fact]
	public void TheDojoPacksAskTheMarketAndOnlyAPaidAnswerAddsToTheBalances()
	{
		using var game = new Game();
		string shown = game.Do("wait 0.1", "click Dojo", "wait 1", "screen");
		Assert.Contains("\"Gold: 0 x\"", shown);
		Assert.Contains("\"Gem: 0 x\"", shown);
		Assert.Contains("market: purchase of gem_pack_10 was not paid", game.Do("click Buy 10 gem"));
		Assert.Equal(0, game.Init.gems);

		Market.Paid = true;
		try { shown = game.Do("click Buy 100 gold", "click Buy 50 gem", "wait 0.02", "screen"); }
		finally { Market.Paid = false; }
		Assert.Contains("\"Gold: 100 x\"", shown);
		Assert.Contains("\"Gem: 50 x\"", shown);
		Assert.Contains("\"Achieve DOUBLE JUMP (100 gem)\" (100, 400, 800, 100) alpha 0.50", shown);

		game.Init.AddGems(50);
		shown = game.Do("wait 0.02", "click Buy DOUBLE JUMP (100 gem)", "wait 0.02", "screen");
		Assert.Contains("\"DOUBLE JUMP Activated\"", shown);
		Assert.Equal(0, game.Init.gems);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("doubleJumpEnabled"));
	}

	[Fact]
	public void TheDojoBrowsesTheBeltsSellsThemAndEquipsAnOwnedOne()
	{
		using var game = new Game();
		game.Do("wait 0.1");
		game.Init.AddGolds(1000);
		game.Do("click Dojo", "wait 1");
		Assert.DoesNotContain("Buy Belt", game.Do("screen"));
		game.Do("click Prev", "wait 0.02", "click Buy Belt (1000 gold)");
		Assert.Equal(1, game.Init.beltOwn[6]);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("beltOwn6"));
		Assert.Equal(0, game.Init.golds);
		Assert.Contains("\"Buy Belt (1000 gold)\" (100, 500, 800, 100) alpha 0.50", game.Do("click Next", "click Next", "wait 0.02", "screen"));

		game.Do("click Prev", "click Prev", "click Back");
		Assert.Equal(6, game.Init.belt);
		Assert.Equal(6, EncryptedPlayerPrefs.GetInt("belt"));
	}

	[Fact]
	public void TheDailyTaskPageStrikesDoneTasksPaysOnceAndANewDayBringsNewTasks()
	{
		using var game = new Game();
		game.Do("wait 0.1");
		game.Init.dailyTask = new[] { 0, 2, 0, 3, 0, 0, 0 };
		game.Init.dailySpiritsKilled = 2;
		string shown = game.Do("click Daily Task", "wait 1", "screen");
		Assert.Contains("\"Kill 2 spirits (2)\" (400, 300, 800, 100)\nlabel \"-----------------\" (400, 300, 800, 100)", shown);
		Assert.Contains("\"Fall 3 times (0)\" (400, 400, 800, 100)\nlabel \"Get Reward (5 Gems)\" (400, 650, 800, 100) alpha 0.50", shown);

		game.Init.dailyFall = 3;
		game.Do("wait 0.02", "click Get Reward (5 Gems)");
		Assert.Equal(5, game.Init.gems);
		Assert.Contains("\"Come back tomorrow\"", game.Do("wait 0.02", "screen"));

		EncryptedPlayerPrefs.SetString("dailyTaskGenerated2", DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd"));
		game.Start();
		game.Do("wait 0.1");
		Assert.Equal(0, game.Init.dailyTaskDone);
		Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), game.Init.dailyTaskGenerated);
	}

	[Fact]
	public void OptionsSwitchTheSoundAndSignOutWhileSignInSignsBackIn()
	{
		using var game = new Game();
		game.Do("wait 0.1", "click Options", "wait 1", "click Turn Sound OFF");
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("soundState"));
		Assert.Equal(0f, AudioListener.volume);
		game.Do("wait 0.02", "click Turn Sound ON");
		Assert.Equal(100, EncryptedPlayerPrefs.GetInt("soundState"));
		Assert.Equal(1f, AudioListener.volume);

		string shown = game.Do("click Sign out", "click Back", "wait 1", "screen");
		Assert.Contains("\"Sign In\"", shown);
		Assert.DoesNotContain("\"leaderboards\"", shown);
		game.Do("click Sign In");
		Assert.True(Social.localUser.authenticated);
	}

	[Fact]
	public void LeaderboardsAndAchievementsPrintWhatWasReported()
	{
		using var game = new Game();
		game.Do("wait 0.1");
		game.Init.statScore = 7;
		game.Init.statFall = 10;
		game.Init.CheckSendables();
		Assert.Contains("LEADERBOARD_ID_PLACEHOLDER: 7", game.Do("click leaderboards"));
		Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER_3: 100%", game.Do("click achievements"));
	}

	[Fact]
	public void EveryFourthMenuPressShowsAnAdWhenTheMenuOpens()
	{
		using var game = new Game();
		game.Play();
		game.Init.menuPressed = 2;
		Assert.DoesNotContain("ad:", game.Do("key escape", "click Menu", "wait 1.1"));
		game.Play();
		Assert.Contains("ad: interstitial shown", game.Do("key escape", "click Menu", "wait 1.1"));
		Assert.Equal(4, EncryptedPlayerPrefs.GetInt("menuPressed"));
	}
}

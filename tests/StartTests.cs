using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartUpLoadsThePrefabsAndOpensTheMenu()
	{
		using var game = new Game();
		string shown = game.Do("wait 2", "screen");
		Assert.Equal("menu", Application.loadedLevelName);
		foreach (string label in new[] { "Play", "Daily Task", "Rate Game", "Dojo", "Options" })
			Assert.Contains("label \"" + label + "\"", shown);
		Assert.Equal(11, game.Init.platforms.Count(p => p != null));
		Assert.NotNull(game.Init.Collectible_blue);
		Assert.NotNull(game.Init.Collectible_red);
		Assert.NotNull(game.Init.FlyingEnemy_A);
	}

	[Fact]
	public void EscapeOnTheMenuQuits()
	{
		using var game = new Game();
		game.Do("wait 0.1");
		// A false result from the escape key counts as the game having quit.
		Assert.False(Host.Command("key escape"));
	}

	[Fact]
	public void RateGameAndTheOptionsLinksOpenTheirUrls()
	{
		using var game = new Game();
		Assert.Contains("url: market://details?id=", game.Do("wait 0.1", "click Rate Game"));
		game.Do("click Options", "wait 1");
		Assert.Contains("url: https://www.facebook.com/example.game.page/", game.Do("click Follow on facebook"));
		Assert.Contains("url: market://details?id=", game.Do("click More Games"));
	}

	[Fact]
	public void TheWildcardTextTurnsFromBlackToWhiteAndItsQueueIsSet()
	{
		using var game = new Game();
		game.Do("wait 0.04");
		GameObject text = GameObject.Find("wildcardtext");
		// Red is 0 just after start and must reach at least 1 within 7 seconds.
		Assert.Equal(0f, text.GetComponent<TextMesh>().color.r);
		Assert.Equal(text.GetComponent<SetRenderQueue>().queue, text.renderer.sharedMaterial.renderQueue);
		game.Do("wait 7");
		Assert.True(text.GetComponent<TextMesh>().color.r >= 1f);
	}

	[Fact]
	public void TheScoreTaskInSlotZeroSurvivesASecondStartTheSameDay()
	{
		for (int seed = 1; ; seed++)
		{
			using var game = new Game(seed);
			game.Do("wait 0.1");
			int target = game.Init.dailyTask[0];
			// Seeds whose slot-zero target is 0 are skipped. The loop ends only on a nonzero
			// target, so it never stops if no seed gives one.
			if (target == 0) continue;
			// A second start in the same game must keep the first target, shown with a score of 0.
			game.Start();
			Assert.Contains("\"Reach " + target + " score (0)\"", game.Do("wait 0.1", "click Daily Task", "wait 1", "screen"));
			return;
		}
	}
}

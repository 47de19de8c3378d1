// Stand-in for the Play Games SDK (the sign-in service is not rebuilt; no network): a local user
// whose Authenticate signs in and answers true, and a platform that keeps what was reported and
// prints it on the two Show calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class LocalUser : ILocalUser
		{
			internal bool signedIn;
			public bool authenticated { get { return signedIn; } }
			public void Authenticate(Action<bool> callback) { signedIn = true; callback(true); }
		}

		static PlayGamesPlatform instance;
		readonly LocalUser user = new LocalUser();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = instance;
			return instance;
		}

		public void SignOut() { user.signedIn = false; }

		public ILocalUser localUser { get { return user; } }

		// A leaderboard keeps each board's best score.
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = scores.TryGetValue(board, out long best) ? Math.Max(best, score) : score;
			callback(true);
		}

		public void ReportProgress(string achievementID, double value, Action<bool> callback)
		{
			progress[achievementID] = value;
			callback(true);
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine("play games: leaderboards");
			foreach (var s in scores) Console.WriteLine("  " + s.Key + ": " + s.Value);
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("play games: achievements");
			foreach (var p in progress) Console.WriteLine("  " + p.Key + ": " + p.Value + "%");
		}
	}
}

// Stand-in for the games sign-in and leaderboard plug-in (GooglePlayGames.PlayGamesPlatform):
// sign-in always succeeds, each board keeps its best score, the leaderboard UI prints the board.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private readonly LocalUser user = new LocalUser();
		private readonly SortedDictionary<string, long> best = new SortedDictionary<string, long>();

		public ILocalUser localUser
		{
			get { return user; }
		}

		// Each activation is a fresh platform: signed out, no scores.
		public static PlayGamesPlatform Activate()
		{
			var platform = new PlayGamesPlatform();
			Social.Active = platform;
			return platform;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!user.authenticated)
			{
				Console.Out.WriteLine("[leaderboard] score " + score + " not sent: signed out");
				callback?.Invoke(false);
				return;
			}
			long old;
			if (!best.TryGetValue(board, out old) || score > old)
			{
				best[board] = score;
			}
			Console.Out.WriteLine("[leaderboard] " + board + ": score " + score + " reported, best " + best[board]);
			callback?.Invoke(true);
		}

		public void ShowLeaderboardUI()
		{
			if (best.Count == 0)
			{
				Console.Out.WriteLine("[leaderboard] no scores");
			}
			foreach (var entry in best)
			{
				ShowLeaderboardUI(entry.Key);
			}
		}

		public void ShowLeaderboardUI(string board)
		{
			long score;
			Console.Out.WriteLine("[leaderboard] " + board + ": " + (best.TryGetValue(board, out score) ? "best " + score : "no scores"));
		}

		public void SignOut()
		{
			user.authenticated = false;
			Console.Out.WriteLine("[signin] signed out");
		}

		private class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback)
			{
				// Sign-in succeeds at once with no sign-in screen, unlike the real plug-in, where
				// sign-in can fail or be cancelled.
				authenticated = true;
				Console.Out.WriteLine("[signin] signed in");
				callback?.Invoke(true);
			}
		}
	}
}

// Stand-in for the engine's social API (UnityEngine.Social and UnityEngine.SocialPlatforms):
// every call goes to the active platform, which PlayGamesPlatform.Activate() sets.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}
	}
}

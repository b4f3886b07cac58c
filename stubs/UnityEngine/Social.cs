// A stand-in for the Unity engine (not Unity): Social (Game Center, never signed in) and SocialPlatforms.ILeaderboard.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILeaderboard
	{
		string id { get; set; }
	}
}

namespace UnityEngine
{
	public sealed class Social
	{
		sealed class Leaderboard : ILeaderboard { public string id { get; set; } }

		public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (callback != null) callback(false);
		}
	}
}

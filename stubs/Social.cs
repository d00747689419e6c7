// Stand-in for UnityEngine.Social with UnityEngine.SocialPlatforms, and for the Google Play Games
// plug-in (GooglePlayGames.PlayGamesPlatform): sign-in signs in one local player, reported scores
// are kept for the run and printed, and the leaderboard UI prints its board.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string userName { get; }
		string id { get; }
		bool underage { get; }
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}

	/// <summary>The platform of this machine: one local player and the scores of this run.</summary>
	internal class LocalPlatform : ISocialPlatform, ILocalUser
	{
		internal readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();
		public ILocalUser localUser { get { return this; } }
		public string userName { get { return "LocalPlayer"; } }
		public string id { get { return "local-1"; } }
		public bool underage { get { return false; } }
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Engine.Print("Social: " + userName + " signed in");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!boards.ContainsKey(board)) boards[board] = new List<long>();
			boards[board].Add(score);
			Engine.Print("Social: score " + score + " reported to " + board);
			callback(true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		internal static ISocialPlatform Active = new LocalPlatform();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		readonly LocalPlatform local = new LocalPlatform();
		/// <summary>
		/// Nothing here reads this flag, while in the Google Play Games plug-in it turns on the
		/// plug-in's debug logging.
		/// </summary>
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public static PlayGamesPlatform Activate() { UnityEngine.Social.Active = Instance; return Instance; }
		public ILocalUser localUser { get { return local; } }
		public void ReportScore(long score, string board, Action<bool> callback) { local.ReportScore(score, board, callback); }
		public bool IsAuthenticated() { return local.authenticated; }

		/// <summary>
		/// Prints this run's scores for the board, highest first, where the plug-in opens the
		/// Google Play Games leaderboard screen.
		/// </summary>
		public void ShowLeaderboardUI(string leaderboardId)
		{
			List<long> scores;
			local.boards.TryGetValue(leaderboardId, out scores);
			UnityEngine.Engine.Print("Leaderboard " + leaderboardId + ": " + (scores == null || scores.Count == 0 ? "no scores" : string.Join(", ", scores.OrderByDescending(s => s))));
		}
	}
}

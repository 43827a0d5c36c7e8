// Stand-in for Google Play Games services: a local player; achievement progress and scores
// reported are kept in memory, and showing the achievements or leaderboards UI writes a line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;
		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		/// <summary>Steps reported per achievement id, added up.</summary>
		public readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
		/// <summary>Every report, in order: id and steps.</summary>
		public readonly List<KeyValuePair<string, int>> reports = new List<KeyValuePair<string, int>>();
		/// <summary>The best score posted per leaderboard.</summary>
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		static PlayGamesPlatform() { EngineHost.OnReset += () => instance = null; }

		public static PlayGamesPlatform Activate() { return Instance; }

		public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
		{
			achievementSteps.TryGetValue(achievementId, out int had);
			achievementSteps[achievementId] = had + steps;
			reports.Add(new KeyValuePair<string, int>(achievementId, steps));
			callback?.Invoke(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!scores.TryGetValue(board, out long best) || score > best) scores[board] = score;
			callback?.Invoke(true);
		}

		public void ShowAchievementsUI() { Debug.Log("Google Play Games: achievements UI"); }

		public void ShowLeaderboardUI(string leaderboardId) { Debug.Log("Google Play Games: leaderboard UI " + leaderboardId); }
	}
}

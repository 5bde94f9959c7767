// Stand-in for the Google Play Games plug-in's phone client and the sign-in service behind it: it
// signs in one local player, keeps the best score reported to each leaderboard in memory, loads them,
// and its leaderboard "UI" prints them.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.Android
{
	public class AndroidClient : IPlayGamesClient
	{
		const string Player = "LocalPlayer";
		readonly Dictionary<string, Score> best = new Dictionary<string, Score>();
		bool signedIn;

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			callback(true);
		}

		public bool IsAuthenticated() { return signedIn; }
		public string GetUserDisplayName() { return signedIn ? Player : ""; }

		public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
		{
			if (!signedIn)
			{
				callback(false);
				return;
			}
			Score old;
			if (!best.TryGetValue(leaderboardId, out old) || old.value < score)
				best[leaderboardId] = new Score { value = score, date = DateTime.Now };
			callback(true);
		}

		public void LoadScores(string leaderboardId, Action<IScore[]> callback)
		{
			Score score;
			callback(signedIn && best.TryGetValue(leaderboardId, out score) ? new IScore[] { score } : new IScore[0]);
		}

		public void ShowLeaderboardUI()
		{
			if (!signedIn)
			{
				Debug.Log("Leaderboard: not signed in");
				return;
			}
			if (best.Count == 0) Debug.Log("Leaderboard: no scores yet");
			foreach (var entry in best)
				Debug.Log("Leaderboard " + entry.Key + ": " + entry.Value.userID + " " + entry.Value.formattedValue);
		}

		class Score : IScore
		{
			public string userID { get { return Player; } }
			public long value { get; set; }
			public string formattedValue { get { return value.ToString(); } }
			public DateTime date { get; set; }
		}
	}
}

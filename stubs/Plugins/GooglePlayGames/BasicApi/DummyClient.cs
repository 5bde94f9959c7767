// Stand-in for the Google Play Games plug-in's editor client: there is no sign-in service in the
// editor, so sign-in always fails and nothing is kept.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class DummyClient : IPlayGamesClient
	{
		public void Authenticate(Action<bool> callback)
		{
			Debug.Log("DummyClient: sign-in is not available in the editor");
			callback(false);
		}

		public bool IsAuthenticated() { return false; }
		public string GetUserDisplayName() { return ""; }
		public void SubmitScore(string leaderboardId, long score, Action<bool> callback) { callback(false); }
		public void LoadScores(string leaderboardId, Action<IScore[]> callback) { callback(new IScore[0]); }
		public void ShowLeaderboardUI() { Debug.Log("DummyClient: no leaderboard in the editor"); }
	}
}

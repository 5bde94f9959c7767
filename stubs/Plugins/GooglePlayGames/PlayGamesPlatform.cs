// Stand-in for the Google Play Games plug-in's platform: once activated it is Social.Active and hands
// every call to the client that PlayGamesClientFactory picks.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;
		readonly IPlayGamesClient client;
		readonly LocalUser user;

		public static bool DebugLogEnabled { get; set; }

		PlayGamesPlatform(IPlayGamesClient client)
		{
			this.client = client;
			user = new LocalUser(client);
		}

		public static PlayGamesPlatform Activate()
		{
			if (instance == null) instance = new PlayGamesPlatform(PlayGamesClientFactory.GetPlatformPlayGamesClient());
			Social.Active = instance;
			if (DebugLogEnabled) Debug.Log("Activated PlayGamesPlatform " + PluginVersion.VersionString);
			return instance;
		}

		public ILocalUser localUser { get { return user; } }
		public void ReportScore(long score, string board, Action<bool> callback) { client.SubmitScore(board, score, callback); }
		public void LoadScores(string leaderboardID, Action<IScore[]> callback) { client.LoadScores(leaderboardID, callback); }
		public void ShowLeaderboardUI() { client.ShowLeaderboardUI(); }

		class LocalUser : ILocalUser
		{
			readonly IPlayGamesClient client;
			public LocalUser(IPlayGamesClient client) { this.client = client; }
			public void Authenticate(Action<bool> callback) { client.Authenticate(callback); }
			public bool authenticated { get { return client.IsAuthenticated(); } }
			public string userName { get { return client.GetUserDisplayName(); } }
		}
	}
}

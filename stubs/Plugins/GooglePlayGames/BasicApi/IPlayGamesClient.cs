// Stand-in for the Google Play Games plug-in's client interface: the calls that PlayGamesPlatform makes.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient
	{
		void Authenticate(Action<bool> callback);
		bool IsAuthenticated();
		string GetUserDisplayName();
		void SubmitScore(string leaderboardId, long score, Action<bool> callback);
		void LoadScores(string leaderboardId, Action<IScore[]> callback);
		void ShowLeaderboardUI();
	}
}

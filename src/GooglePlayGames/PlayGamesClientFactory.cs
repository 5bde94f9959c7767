#if UNITY_ANDROID
using GooglePlayGames.Android;
#endif
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    internal class PlayGamesClientFactory
    {
        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {
            if (UnityEngine.Application.isEditor)
            {
                return new DummyClient();
            }
            else
            {
#if UNITY_ANDROID
                return new AndroidClient();
#else
                return new DummyClient();
#endif
            }
        }
    }
}

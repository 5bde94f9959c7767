/*
 * Plugin version constants, as a number and a string, plus a minimum required services version
 * code.
 */
namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;


    public class PluginVersion
    {
        public const int VersionInt = 2306;
        public const string VersionString = "0.9.02";

        public const long MinGmsCoreVersionCode = 4452000L;
    }
}

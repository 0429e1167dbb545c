/*
 * Store, developer-page and social link strings, with separate iOS and Android entries so the
 * caller picks one for its platform.
 */
namespace ELNOVO.Global
{
    public class URLs
    {
        public static string RATE_IOS = "https://itunes.apple.com/us/app/스피너-키우기/id1244653900?l=ko&ls=1&mt=8";
        public static string RATE_AND = "https://play.google.com/store/apps/details?id=com.valvobex.muscleking";
        public static string MORE_GAME_IOS = "https://itunes.apple.com/us/app/snake-vs-blocks-3d/id1248732701?l=ko&ls=1&mt=8";
        public static string MORE_GAME_AND = "https://play.google.com/store/apps/dev?id=0000000000000000000";
        public static string CROSS_GAME_AND = "https://play.google.com/store/apps/details?id=com.valvobex.ballblock";
        public static string FACEBOOK = "https://www.facebook.com/valvobexgames";
    }
}

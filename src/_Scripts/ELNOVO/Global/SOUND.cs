/*
 * Audio clip names passed to sound playback; BackKeyMgr, for example, plays SFX_BTN0. The fields
 * are static but not readonly, so they can be reassigned at runtime.
 */
namespace ELNOVO.Global
{
    public class SOUND
    {
        public static string BGM_GAME = "MK_BGM";
        public static string BGM_GAME_FEVER = "MKFevver_BGM_03";

        public static string SFX_INTRO = "IntroEndCut";
        public static string SFX_BTN0 = "BTNClick";
        public static string SFX_POPUP0 = "popupin";
        public static string SFX_POPUP1 = string.Empty;
        public static string SFX_SLIDE0 = "slidein";
        public static string SFX_SLIDE1 = "slideout";
        public static string SFX_LEVELUP1 = "MuscleUP_1";
        public static string SFX_LEVELUP2 = "MuscleUP_4";
        public static string SFX_LEVELUP3 = "MuscleUP_3";
        public static string SFX_LEVELUP4 = "MuscleUP_3";
        public static string SFX_COIN = "coin";
        public static string SFX_TOUCH = "Touch";
    }
}

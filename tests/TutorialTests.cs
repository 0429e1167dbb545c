/*
 * Drives the first-run tutorial and popup queue through the Play driver, reading shared GLOBAL
 * state after each scripted action. The first test walks tutoIdx from 0 to 12, checking at each
 * step which tutorial overlay art is on screen. It then restarts from the save taken before the
 * run and confirms no overlay returns. The second test checks that setup opens no popup while the
 * opening overlay is up, and that queued popups then show one at a time in request order.
 */
using ELNOVO.Global;
using Example;
using Xunit;

namespace MuscleKing.Tests
{
    public class TutorialTests
    {
        /// <summary>
        /// A null overlay means no "Tuto_" art may be on screen; otherwise the screen must list
        /// "art: " followed by that overlay name.
        /// </summary>
        static void Step(int done, string overlay)
        {
            Assert.Equal(done, GLOBAL.tutoIdx);
            if (overlay == null) Assert.DoesNotContain("Tuto_", Play.Screen());
            else Assert.Contains("art: " + overlay, Play.Screen());
        }

        [Fact]
        public void TheTwelveStepsOfAFirstRunEachAdvanceByTheirOwnAction()
        {
            string save = Play.Game();
            Step(0, "Tuto_0_0");
            Play.Do("wait 2");
            Step(1, "Tuto_0_1");
            Play.Do("wait 2");
            // The index reaches 2 with no overlay shown; the next tap brings up Tuto_1_0 without
            // moving the index.
            Step(2, null);
            Play.Do("tap 15");
            Step(2, "Tuto_1_0");
            Play.Press("tab.mental");
            Step(3, "Tuto_1_1");
            Play.Press("mental.up");
            Step(4, "Tuto_1_2");
            Play.Press("skill.meditation");
            Step(5, null);
            Play.Do("wait 11", "tap 5");
            Step(5, "Tuto_2_0");
            Play.Press("tab.muscle");
            Step(6, "Tuto_2_1");
            Play.Press("muscle.chest.up");
            Play.Do("tap 1");
            Step(7, "Tuto_3_0");
            Play.Press("tab.job");
            Step(8, "Tuto_3_1");
            Play.Press("job.delivery");
            Step(9, null);
            Play.Do("wait 1");
            Play.Press("newjob.close");
            // The index stays at 9 through closing the job popup and 101 seconds of waiting; only
            // the overlay changes.
            Play.Do("wait 101");
            Step(9, "Tuto_4_0");
            Play.Press("tab.home");
            Step(10, "Tuto_4_1");
            Play.Press("home.1.buy");
            Step(11, "Tuto_4_2");
            Play.Press("tab.shop");
            Step(12, null);
            Assert.True(GLOBAL.bTutoCompleted);
            Assert.All(GLOBAL.bTutoProcess, Assert.True);

            // Restarting from the save captured at the start must not bring any tutorial overlay
            // back, even after taps and waiting.
            Play.Restart(save);
            Play.Do("tap 100", "wait 3");
            Assert.DoesNotContain("Tuto_", Play.Screen());
        }

        [Fact]
        public void PopupsWaitWhileATutorialStepIsShown()
        {
            Play.Game();
            Play.Press("setup");
            Assert.False(GLOBAL.bPopupShow);
            Play.Do("wait 4");
            Play.Press("setup");
            Assert.True(GLOBAL.bPopupShow);

            // Both popups are requested together: share shows once config closes, and achievement
            // only after share closes, while bPopupShow stays true.
            Prj.Popup.PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_SHARE);
            Prj.Popup.PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_ACHIVEMENT);
            Play.Do("wait 0.5");
            Play.Press("config.close");
            Play.Do("wait 0.5");
            Assert.Equal(DEFINE.POPUP.POPUP_SHARE, Prj.Popup.PopupMgr.Inst.curIdx);
            Play.Press("share.close");
            Play.Do("wait 0.5");
            Assert.Equal(DEFINE.POPUP.POPUP_ACHIVEMENT, Prj.Popup.PopupMgr.Inst.curIdx);
            Assert.True(GLOBAL.bPopupShow);
        }
    }
}

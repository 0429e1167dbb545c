/*
 * Follows the scene sequence at boot. ScenesUntilGame runs up to 400 frames and records each scene
 * name once when it changes. A new save passes Logo, Intro and Game and opens with the tutorial at
 * zero energy; a second run on the same save skips Intro and keeps the 12 tapped energy.
 */
using System.Collections.Generic;
using ELNOVO.Global;
using Example;
using UnityEngine;
using Xunit;

namespace MuscleKing.Tests
{
    public class StartTests
    {
        static List<string> ScenesUntilGame()
        {
            var scenes = new List<string> { Engine.sceneName };
            for (int i = 0; i < 400 && Engine.sceneName != "Game"; i++)
            {
                Engine.Frame();
                if (scenes[scenes.Count - 1] != Engine.sceneName) scenes.Add(Engine.sceneName);
            }
            return scenes;
        }

        [Fact]
        public void FirstRunGoesThroughTheIntroToTheGameWithTheTutorial()
        {
            Play.Start(Play.NewSave());
            Assert.Equal(new[] { "Logo", "Intro", "Game" }, ScenesUntilGame());
            Play.Do("wait 1");
            string screen = Play.Screen();
            Assert.Contains("Tuto_0_0", screen);
            Assert.Contains("hud.energy: 0", screen);
            Assert.Contains("tab.mental", screen);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void SecondRunSkipsTheIntroAndKeepsTheProgress()
        {
            string save = Play.Game();
            Play.Do("tap 12", "quit");
            Host.Quit();

            Play.Start(save);
            Assert.Equal(new[] { "Logo", "Game" }, ScenesUntilGame());
            Assert.Equal(12, (int)GLOBAL.fEnergy);
            Play.Do("tap 1");
            Assert.Contains("hud.energy: 13", Play.Screen());
        }
    }
}

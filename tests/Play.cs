using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ELNOVO.Global;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MuscleKing.Tests
{
    /// <summary>
    /// Drives the game as the host does, from a fresh state: a new process is a fresh player and fresh statics.
    /// </summary>
    public static class Play
    {
        /// <summary>
        /// Values of every writable static field in the game assembly, taken once on the first
        /// start.
        /// </summary>
        static Dictionary<FieldInfo, object> initial;

        public static string NewSave()
        {
            // A unique temp folder per call, so saves never mix between tests.
            string dir = Path.Combine(Path.GetTempPath(), "mk-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// A fresh start of the app on this save folder, as a new process would be.
        public static void Start(string save)
        {
            // Generic type definitions are left out because their static fields can't be read
            // without type arguments. Names with '<' are skipped too, and const and readonly
            // fields are not reset.
            if (initial == null)
                initial = typeof(GLOBAL).Assembly.GetTypes().Where(t => !t.Name.Contains('<') && !t.IsGenericTypeDefinition)
                    .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.Name.Contains('<')).ToDictionary(f => f, f => f.GetValue(null));
            // Putting the first values back makes each start act like a new process.
            foreach (var field in initial) field.Key.SetValue(null, field.Value);
            Host.Boot(save);
            Engine.bEcho = false;
        }

        /// A fresh start that waits until the Game scene runs (through Intro on a first run).
        public static string Game(string save = null)
        {
            save = save ?? NewSave();
            Start(save);
            // Up to 400 frames to reach Game, which takes longer on a first run through Intro;
            // then half a second so the scene settles.
            for (int i = 0; i < 400 && Engine.sceneName != "Game"; i++) Engine.Frame();
            Engine.Run(0.5);
            return save;
        }

        /// A game whose player finished the tutorial before and whose save holds what setup puts in.
        public static string GameWith(Action setup = null)
        {
            string save = Game();
            // Set before the restart so that quitting saves it along with setup.
            GLOBAL.bTutoCompleted = true;
            setup?.Invoke();
            return Restart(save);
        }

        /// Quits the app (it saves) and starts it again on the same save.
        public static string Restart(string save)
        {
            Host.Quit();
            return Game(save);
        }

        public static void Do(params string[] lines)
        {
            foreach (string line in lines) Host.Run(line);
        }

        public static bool Press(string button) { return Host.Press(button); }

        public static bool OnScreen(string button) { return Host.Buttons().Any(b => b.sName == button); }

        public static string Screen() { return Host.Screen(); }

        /// The text of the Text on screen under this name (null when none is on screen).
        public static string Text(string name)
        {
            // Only active objects that hold a Text count; null when there is none.
            GameObject go = Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name && g.GetComponent<UnityEngine.UI.Text>() != null);
            return go?.GetComponent<UnityEngine.UI.Text>().text;
        }

        public static int Count(string name) { return Engine.SceneObjects().Count(g => g.activeInHierarchy && g.name == name); }

        /// <summary>
        /// "(Clone)" is stripped so instantiated prefabs match their prefab name.
        /// </summary>
        public static bool Shown(string name) { return Engine.SceneObjects().Any(g => g.activeInHierarchy && g.name.Replace("(Clone)", "") == name); }
    }
}

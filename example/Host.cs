/*
 * Drives the app from text commands in place of a device. Boot registers everything and loads the
 * first scene. Run parses one command and steps frames, and Screen renders the current state as
 * text. Buttons is the one filter behind both Press and the list of buttons in Screen, so any
 * button that Screen lists can be pressed by that name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ELNOVO.Global;
using ELNOVO.Manager;
using HedgehogTeam.EasyTouch;
using Prj.Game;
using Prj.Popup;
using Prj.Slide;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Does Unity's part: starts the player on the Logo scene, hands it taps, button presses and the back key,
    /// runs its frames and shows its screen as text.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Reset comes first. The save folder is set before the first scene loads, so that scene's
        /// scripts see the chosen folder. Assets and scenes are registered before LoadScene,
        /// because the scene builders and scripts look both up.
        /// </summary>
        public static void Boot(string saveFolder)
        {
            Engine.Reset();
            Application.persistentDataPath = saveFolder;
            Assets.Register();
            Scenes.Register();
            Engine.LoadScene(DEFINE.SCENE_NAME[(int)DEFINE.SCENE.FIRST]);
        }

        /// Runs one command line; false once the app has closed.
        public static bool Run(string line)
        {
            // RemoveEmptyEntries keeps repeated spaces from producing empty words. A blank line
            // does nothing but report whether the app still runs. Only the second word is read,
            // and any later words are ignored.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return !Engine.bQuit;
            string arg = words.Length > 1 ? words[1] : null;
            switch (words[0])
            {
                case "tap":
                    // Each tap is one touch followed by one frame. The loop stops once the app has
                    // quit, so "tap 5" that quits on the third frame runs three. int.Parse throws
                    // on a count that is not a number.
                    for (int i = 0, n = arg == null ? 1 : int.Parse(arg); i < n && !Engine.bQuit; i++)
                    {
                        EasyTouch.Touch();
                        Engine.Frame();
                    }
                    break;
                case "press": Press(arg); break;
                case "back":
                    Engine.PressKey(KeyCode.Escape);
                    Engine.Frame();
                    break;
                // Waits 1 second when no argument is given. The invariant culture makes "0.5"
                // parse the same under any locale.
                case "wait": Engine.Run(double.Parse(arg ?? "1", CultureInfo.InvariantCulture)); break;
                case "screen": Console.Write(Screen()); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("commands: tap [n], press <button>, back, wait <seconds>, screen, quit"); break;
            }
            return !Engine.bQuit;
        }

        /// The app closes: its scene unloads (GameMgr saves).
        public static void Quit()
        {
            Engine.Shutdown();
        }

        /// The buttons that can be pressed now: active ones, none under a skill slot's MAX mark, and only the popup's
        /// while the popup blocker covers the screen.
        public static IEnumerable<Btn> Buttons()
        {
            // This is a lazy query, so each enumeration reads the scene again. A skill slot's
            // gBtnAble is its MAX text (see Scenes.Mental), so while that text shows, the slot's
            // buttons drop out.
            var buttons = Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Btn>())
                .Where(b => !(b.target is SldObjectSkill slot && slot.gBtnAble.activeInHierarchy));
            if (PopupMgr.Inst != null && PopupMgr.Inst.gBlocker.activeInHierarchy)
                buttons = buttons.Where(b => Under(b.transform, PopupMgr.Inst.goParent.transform));
            return buttons;
        }

        /// <summary>
        /// Walks up from t itself, so a button on the parent object counts as being under it.
        /// </summary>
        static bool Under(Transform t, Transform parent)
        {
            for (; t != null; t = t.parent)
                if (t == parent) return true;
            return false;
        }

        public static bool Press(string name)
        {
            Btn btn = Buttons().FirstOrDefault(b => b.sName == name);
            if (btn == null)
            {
                // Tells a known button that is hidden or blocked apart from a name that no button
                // in the scene carries.
                bool exists = Engine.SceneObjects().Any(g => g.GetComponents<Btn>().Any(b => b.sName == name));
                Console.WriteLine(exists ? "'" + name + "' is not on screen" : "no button '" + name + "'");
                return false;
            }
            btn.Press();
            Engine.Frame();
            return true;
        }

        public static string Screen()
        {
            var sb = new StringBuilder();
            sb.AppendLine("== " + Engine.sceneName + "  t=" + Time.time.ToString("F1", CultureInfo.InvariantCulture) + "s");
            if (Engine.sceneName == DEFINE.SCENE_NAME[(int)DEFINE.SCENE.GAME] && SlideMgr.Inst != null)
            {
                sb.AppendLine("slide: " + (GLOBAL.bSlideShow ? SlideMgr.Inst.curIdx.ToString() : "none")
                    + "   popup: " + (GLOBAL.bPopupShow ? PopupMgr.Inst.curIdx.ToString() : "none")
                    + "   fever: " + (GLOBAL.bFever ? "ON" : "off"));
                GameObject[] m = CharacterMgr.Inst.gMuscleList;
                // Each entry is an index into gMuscleList and is labelled with the MUSCLE_UP value
                // at the same position. The fourth entry (i == 3) prints sprite alpha, and the
                // others print x scale. Entry 0 reads muscle object 2, which prints as something
                // like "x1.00".
                int[] shown = { 2, 12, 14, 18, 10, 8, 16, 30, 28 };
                sb.AppendLine("body: " + string.Join(" ", shown.Select((p, i) => ((DEFINE.MUSCLE_UP)i).ToString().ToLower() + " "
                    + (i == 3 ? "a" + m[p].GetComponent<SpriteRenderer>().color.a.ToString("F2", CultureInfo.InvariantCulture)
                              : "x" + m[p].transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture)))));
            }
            if (SoundMgr.Inst != null && SoundMgr.Inst.bgmAudio != null && SoundMgr.Inst.bgmAudio.isPlaying)
                sb.AppendLine("music: " + SoundMgr.Inst.bgmAudio.clip.name);

            var active = Engine.SceneObjects().Where(g => g.activeInHierarchy).ToList();
            // Drops "(Clone)" so that copies show the same name as their prefab.
            var art = active.Where(g => g.GetComponent<Art>() != null).Select(g => g.name.Replace("(Clone)", "")).ToList();
            if (art.Count > 0) sb.AppendLine("art: " + string.Join(", ", art));

            var lines = new List<(string, string)>();
            foreach (GameObject g in active)
            {
                Text t = g.GetComponent<Text>();
                Image img = g.GetComponent<Image>();
                // Text wins over an image on the same object. Texts that follow one another with
                // the same object name merge into one line, so five star texts become "* * * * *".
                // An image shows its fill rounded to a percent, so 0.456 gives 46%. Empty fills
                // and images named "float." are skipped.
                if (t != null && t.enabled && t.text.Length > 0)
                {
                    if (lines.Count > 0 && lines[lines.Count - 1].Item1 == g.name)
                        lines[lines.Count - 1] = (g.name, lines[lines.Count - 1].Item2 + " " + t.text);
                    else
                        lines.Add((g.name, t.text));
                }
                else if (img != null && img.enabled && img.fillAmount > 0f && !g.name.StartsWith("float."))
                    lines.Add((g.name, (int)Math.Round(img.fillAmount * 100) + "%"));
            }
            foreach (var (name, text) in lines) sb.AppendLine(name + ": " + text);
            // Distinct lists a name once even if several pressable objects carry it.
            sb.AppendLine("buttons: " + string.Join(", ", Buttons().Select(b => b.sName).Distinct()));
            return sb.ToString();
        }
    }
}

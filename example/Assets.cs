/*
 * Registers by path, before any scene is built, every asset the scripts load. These are audio
 * clips made from the string fields of SOUND, two objects that carry an AudioSource, marked
 * placeholder objects for backgrounds, vehicles, job images, costume parts and tutorial steps, and
 * one prefab per popup with its texts and buttons. Placeholder and Popup both go through Prefab,
 * so each object they create is registered under its path. Buttons are wired through Make.Button
 * with a target component and a handler name, and Btn.Press looks that name up at press time. Make
 * also builds every object that Scenes creates.
 */
using System.Reflection;
using ELNOVO.Global;
using Prj.Popup;
using Prj.UI;
using UnityEngine;
using UnityEngine.UI;
using static Example.Make;

namespace Example
{
    /// <summary>
    /// The Resources assets the scripts load: popup prefabs, sound objects and clips, blank art placeholders.
    /// </summary>
    public static class Assets
    {
        public static void Register()
        {
            // Reads each public field of SOUND through reflection, so every such field must be a
            // static string. A field whose value is empty registers no clip. A field whose name
            // starts with BGM and whose value is v registers Sound/BGM/v with 60f. Any other field
            // registers Sound/SFX/v with 1f.
            foreach (FieldInfo f in typeof(SOUND).GetFields())
            {
                string clip = (string)f.GetValue(null);
                if (clip.Length > 0)
                    Resources.Register((f.Name.StartsWith("BGM") ? "Sound/BGM/" : "Sound/SFX/") + clip, new AudioClip(clip, f.Name.StartsWith("BGM") ? 60f : 1f));
            }
            // Each of these two objects carries one AudioSource and is registered under its own
            // path, next to the clips.
            Prefab("Sound/BGM/BGM_Object", Go("BGM_Object")).AddComponent<AudioSource>();
            Prefab("Sound/SFX/SFX_Object", Go("SFX_Object")).AddComponent<AudioSource>();

            // Makes one background for each home index, with the index padded to four digits, so
            // index 3 gives BG/Background_0003. Its BgObject keeps its Sky, Building and Floor
            // children in that order.
            for (int i = 0; i < DEFINE.MAX_HOME; i++)
            {
                GameObject bg = Placeholder("BG/Background_" + Four(i));
                bg.AddComponent<BgObject>().gBg = new[] { Go("Sky", bg), Go("Building", bg), Go("Floor", bg) };
            }
            for (int i = 0; i < DEFINE.MAX_VEHICLE; i++)
                Placeholder("Vehicles/Vehicles_" + Four(i));
            // Loops over 20 jobs and 36 parts, so JOB_MUSCLE must have at least that many rows and
            // columns. A costume is made only where JOB_MUSCLE[job][part] is true. It is renamed
            // because its path would name it after the part alone: job 2, part 5 has the path
            // Job/Job_0002/0005 and would be named 0005, but becomes Costume_0002_0005.
            for (int job = 0; job < 20; job++)
            {
                Placeholder("JobImg/JobImg_" + Four(job));
                for (int part = 0; part < 36; part++)
                    if (DEFINE.JOB_MUSCLE[job][part])
                        Placeholder("Job/Job_" + Four(job) + "/" + Four(part)).name = "Costume_" + Four(job) + "_" + Four(part);
            }
            // Both bounds are inclusive, so TUTO_MAX_SUB needs TUTO_MAX + 1 entries. These names
            // are not padded, so stage 1, sub 0 gives Tuto/Tuto_1_0.
            for (int stage = 0; stage <= DEFINE.TUTO_MAX; stage++)
                for (int sub = 0; sub <= DEFINE.TUTO_MAX_SUB[stage]; sub++)
                    Placeholder("Tuto/Tuto_" + stage + "_" + sub);

            Popups();
        }

        /// <summary>
        /// "D4" pads to at least four digits: 7 gives 0007, and 12345 stays 12345.
        /// </summary>
        static string Four(int i) { return i.ToString("D4"); }

        /// <summary>
        /// Returns the same object it registered, so callers can chain AddComponent onto the
        /// result.
        /// </summary>
        static GameObject Prefab(string path, GameObject go)
        {
            Resources.Register(path, go);
            return go;
        }

        /// <summary>
        /// Names the object after the text that follows the last '/'. If the path has no '/',
        /// LastIndexOf gives -1, and the whole path becomes the name. The Art marker is what
        /// Host.Screen lists under "art".
        /// </summary>
        static GameObject Placeholder(string path)
        {
            GameObject go = Prefab(path, Go(path.Substring(path.LastIndexOf('/') + 1)));
            go.AddComponent<Art>();
            return go;
        }

        /// <summary>
        /// Registers the popup at Popup/ plus its class name. Its type is that name's index in
        /// POPUP_NAME, cast to POPUP. A class name missing from that array gives -1.
        /// </summary>
        static T Popup<T>() where T : BasePopup
        {
            string name = typeof(T).Name;
            T popup = Prefab("Popup/" + name, Go(name)).AddComponent<T>();
            popup.type = (DEFINE.POPUP)System.Array.IndexOf(DEFINE.POPUP_NAME, name);
            return popup;
        }

        /// <summary>
        /// Button names set here are the names the "press" command matches. The handler strings
        /// must name public methods on the popup classes, because Btn.Press finds them through
        /// GetMethod.
        /// </summary>
        static void Popups()
        {
            PopupQuit quit = Popup<PopupQuit>();
            Txt("quit.title", quit.gameObject, "Do you want to quit?");
            Button("quit.quit", Go("Quit", quit.gameObject), quit, "TouchQuit");
            Button("quit.close", Go("Close", quit.gameObject), quit, "TouchClose");

            PopupConfig config = Popup<PopupConfig>();
            // Index 0 of each pair is the "off" text and index 1 the "on" text. Both texts in a
            // pair share one name, so Host.Screen joins them onto one line when they sit next to
            // each other.
            config.gBgm = new GameObject[] { Txt("config.music", config.gameObject, "off").gameObject, Txt("config.music", config.gameObject, "on").gameObject };
            config.gSfx = new GameObject[] { Txt("config.sound", config.gameObject, "off").gameObject, Txt("config.sound", config.gameObject, "on").gameObject };
            Button("config.bgm", Go("Bgm", config.gameObject), config, "TouchBgm");
            Button("config.sfx", Go("Sfx", config.gameObject), config, "TouchSfx");
            Button("config.rate", Go("Rate", config.gameObject), config, "TouchRate");
            Button("config.moregame", Go("MoreGame", config.gameObject), config, "TouchMoregame");
            Button("config.close", Go("Close", config.gameObject), config, "TouchClose");

            PopupAchivement achive = Popup<PopupAchivement>();
            // The 22 achievements are cast from index i to ACHIVEMENT and lowercased to make
            // names. The five star texts share one name, so Screen shows the active ones as one
            // line of stars. gBtns[0] is the state text, and gBtns[1] is the Claim object that
            // carries the button.
            achive.achiveList = new AchiveObj[22];
            for (int i = 0; i < 22; i++)
            {
                string name = "achieve." + ((DEFINE.ACHIVEMENT)i).ToString().ToLower();
                AchiveObj obj = achive.achiveList[i] = Go(name, achive.gameObject).AddComponent<AchiveObj>();
                obj.type = (DEFINE.ACHIVEMENT)i;
                obj.tAchive = Txt(name, obj.gameObject);
                obj.gStar = new GameObject[5];
                for (int s = 0; s < 5; s++)
                    obj.gStar[s] = Txt(name + ".stars", obj.gameObject, "*").gameObject;
                obj.gBtns = new GameObject[] { Txt(name + ".state", obj.gameObject, "in progress").gameObject, Go("Claim", obj.gameObject) };
                Button(name + ".claim", obj.gBtns[1], obj, "TouchGetJewel");
            }
            Button("achieve.close", Go("Close", achive.gameObject), achive, "TouchClose");

            PopupAd ad = Popup<PopupAd>();
            Txt("ad.title", ad.gameObject, "A box! Watch an ad to open it.");
            Button("ad.reward", Go("Reward", ad.gameObject), ad, "TouchReward");
            Button("ad.close", Go("Close", ad.gameObject), ad, "TouchClose");

            PopupAdReward reward = Popup<PopupAdReward>();
            // gReward and tReward line up by index: 0 is energy and 1 is money.
            reward.gReward = new[] { Go("Energy", reward.gameObject), Go("Money", reward.gameObject) };
            reward.tReward = new[] { Txt("reward.energy", reward.gReward[0]), Txt("reward.money", reward.gReward[1]) };
            Button("reward.close", Go("Close", reward.gameObject), reward, "TouchClose");

            PopupJobunlock job = Popup<PopupJobunlock>();
            job.tJobName = Txt("newjob.name", job.gameObject);
            job.tJobDescription = Txt("newjob.description", job.gameObject);
            job.gImgParent = Go("Img", job.gameObject);
            // The share panel starts inactive. Its three buttons pass 0, 1 and 2 to TouchShare,
            // and Host.Buttons leaves them out until the panel is active in the hierarchy.
            job.gShare = Go("SharePanel", job.gameObject, false);
            Button("newjob.share.facebook", Go("Facebook", job.gShare), job, "TouchShare", 0);
            Button("newjob.share.twitter", Go("Twitter", job.gShare), job, "TouchShare", 1);
            Button("newjob.share.other", Go("Other", job.gShare), job, "TouchShare", 2);
            Button("newjob.share", Go("Share", job.gameObject), job, "TouchShareActive");
            Button("newjob.close", Go("Close", job.gameObject), job, "TouchClose");

            PopupLogin login = Popup<PopupLogin>();
            Txt("login.title", login.gameObject, "While you were away");
            login.tEnergy = Txt("login.energy", login.gameObject);
            login.tMoney = Txt("login.money", login.gameObject);
            // Collect is wired to TouchClose, while Double calls its own handler.
            Button("login.collect", Go("Collect", login.gameObject), login, "TouchClose");
            Button("login.double", Go("Double", login.gameObject), login, "TouchDoubleReward");

            PopupShare share = Popup<PopupShare>();
            Txt("share.title", share.gameObject, "Share Muscle King");
            Button("share.facebook", Go("Facebook", share.gameObject), share, "TouchShare", 0);
            Button("share.twitter", Go("Twitter", share.gameObject), share, "TouchShare", 1);
            Button("share.other", Go("Other", share.gameObject), share, "TouchShare", 2);
            Button("share.close", Go("Close", share.gameObject), share, "TouchClose");
        }
    }

    /// <summary>
    /// Scene-building helpers.
    /// </summary>
    public static class Make
    {
        /// <summary>
        /// Sets the parent before the active state, so passing false creates an object that is
        /// inactive from the start. A null parent leaves the object at the root.
        /// </summary>
        public static GameObject Go(string name, GameObject parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform);
            go.SetActive(active);
            return go;
        }

        public static Text Txt(string name, GameObject parent, string text = "", bool active = true)
        {
            Text t = Go(name, parent, active).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image Img(string name, GameObject parent)
        {
            return Go(name, parent).AddComponent<Image>();
        }

        /// <summary>
        /// When arg is left at -1, Btn.Press calls the handler with no arguments. An arg of 0 or
        /// more is passed as the handler's single int argument.
        /// </summary>
        public static Btn Button(string name, GameObject go, Component target, string method, int arg = -1)
        {
            Btn b = go.AddComponent<Btn>();
            b.sName = name;
            b.target = target;
            b.sMethod = method;
            b.iArg = arg;
            return b;
        }
    }
}

/*
 * Builds the object tree of each of the three scenes in code and fills the inspector fields that
 * their scripts read. The Logo scene puts every manager component on one MainMgr object next to a
 * timed logo. Intro holds five cut objects. Game assembles the character, HUD, touch handling,
 * skills, slides, GameMgr, popups, share card and tutorial. Button names given here are the names
 * the "press" command takes, and placeholder parts carry Art so Host.Screen can list them.
 */
using System.Linq;
using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.Platform;
using ELNOVO.util;
using Prj.Game;
using Prj.Intro;
using Prj.Popup;
using Prj.Skill;
using Prj.Slide;
using Prj.Tuto;
using Prj.UI;
using Prj.Util;
using UnityEngine;
using UnityEngine.UI;
using static Example.Make;

namespace Example
{
    /// <summary>
    /// What each scene holds, with the inspector values the scripts need.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Only passes each builder in, keyed by its SCENE_NAME entry. No builder is called here.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene(DEFINE.SCENE_NAME[(int)DEFINE.SCENE.FIRST], Logo);
            Engine.RegisterScene(DEFINE.SCENE_NAME[(int)DEFINE.SCENE.INTRO], Intro);
            Engine.RegisterScene(DEFINE.SCENE_NAME[(int)DEFINE.SCENE.GAME], Game);
        }

        static void Logo()
        {
            // All the managers of the Logo scene share the single MainMgr object.
            GameObject main = Go("MainMgr");
            main.AddComponent<MainMgr>();
            main.AddComponent<SoundMgr>();
            main.AddComponent<DataMgr>();
            main.AddComponent<SceneMgr>();
            main.AddComponent<AnalyticsMgr>();
            main.AddComponent<Analytics>();
            AdsMgr ads = main.AddComponent<AdsMgr>();
            // These ad, ad-unit and leaderboard/achievement identifiers fill the inspector fields
            // of their managers.
            ads.AND_ID = "android-game-id";
            ads.IOS_ID = "ios-game-id";
            Platform.AdmobMgr admob = main.AddComponent<Platform.AdmobMgr>();
            admob.bannerAdUnitEditor = "ca-app-pub-3940256099942544/6300978111";
            admob.interstitialAdUnitEditor = "ca-app-pub-3940256099942544/1033173712";
            admob.rewardAdUnitEditor = "ca-app-pub-3940256099942544/5224354917";
            main.AddComponent<IapManager>();
            main.AddComponent<CloudSaveMgr>();
            GameCenterMgr gc = main.AddComponent<GameCenterMgr>();
            gc.leaderBoardsId = new[] { LeaderboardNames.HIGH_SCORE };
            gc.achievementsId = new[] { AchievementNames.I_like_it, AchievementNames.Sharing_is_caring, AchievementNames.Video_miner };

            GameObject logo = Go("Logo");
            // The logo component gets a scene-change time of 2f.
            logo.AddComponent<ELNOVO.Logo.Logo>().fSceneChangeTime = 2f;
            Txt("logo", logo, "VALVOBEX GAMES");
        }

        static void Intro()
        {
            GameObject intro = Go("Intro");
            IntroMgr mgr = intro.AddComponent<IntroMgr>();
            mgr.gCut = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                // Only the first cut starts active. Cuts 0 and 1 sit at x -750, cut 3 sits at y
                // -300, and the rest sit at the origin, so i = 3 gives (0, -300, 0).
                mgr.gCut[i] = Go("IntroCut" + (i + 1), intro, i == 0);
                mgr.gCut[i].AddComponent<Art>();
                mgr.gCut[i].transform.localPosition = new Vector3(i < 2 ? -750f : 0f, i == 3 ? -300f : 0f, 0f);
            }
        }

        static void Game()
        {
            GameObject ui = Go("UI");

            // character
            GameObject cha = Go("Character");
            CharacterMgr chaMgr = cha.AddComponent<CharacterMgr>();
            chaMgr.ani = cha.AddComponent<Animator>();
            // Makes one child per MUSCLE name, in enum order, and each child gets a
            // SpriteRenderer. Host.Screen reads this array by position, so reordering the enum
            // changes what it shows. The 36 costume parents match the 36 parts that Assets loops
            // over.
            chaMgr.gMuscleList = System.Enum.GetNames(typeof(DEFINE.MUSCLE)).Select(n => Go(n, cha)).ToArray();
            foreach (GameObject m in chaMgr.gMuscleList) m.AddComponent<SpriteRenderer>();
            chaMgr.gBoneList = Enumerable.Range(0, 8).Select(i => Go("Bone" + i, cha)).ToArray();
            chaMgr.gJobMuscleParent = Enumerable.Range(0, 36).Select(i => Go("Costume" + i, cha)).ToArray();
            chaMgr.gFeverFace = Go("FeverFace", cha, false);
            chaMgr.gFeverFace.AddComponent<Art>();
            cha.transform.localPosition = new Vector3(0f, 0.5f, 0f);

            GameObject bg = Go("Bg");
            bg.AddComponent<BgMgr>();
            Go("Eff").AddComponent<EffMgr>();

            // HUD
            UiMgr uiMgr = Go("Hud", ui).AddComponent<UiMgr>();
            GameObject hud = uiMgr.gameObject;
            uiMgr.tMusclePoint = Txt("hud.energy", hud);
            uiMgr.tWaitEnergy = Txt("hud.energyPerMin", hud);
            uiMgr.tTouchEnergy = Txt("hud.touchEnergy", hud);
            uiMgr.tMoney = Txt("hud.money", hud);
            uiMgr.tWaitMoney = Txt("hud.moneyPerMin", hud);
            uiMgr.tMuscleLevel = Txt("hud.musclePoints", hud);
            uiMgr.tJewel = Txt("hud.jewel", hud);
            uiMgr.gFever = Go("Fever", hud);
            // Index 0 is the fever gauge and index 1 is the fever time, both under gFever.
            uiMgr.imgFever = new[] { Img("fever.gauge", uiMgr.gFever), Img("fever.time", uiMgr.gFever) };
            uiMgr.gFever.transform.localPosition = new Vector3(0f, 470f, 0f);
            uiMgr.gFeverEff = Go("FeverEffect", hud);
            uiMgr.gFeverEff.AddComponent<Art>();
            uiMgr.gFeverMuli = Txt("fever.multiplier", hud, "x1.2").gameObject;
            uiMgr.gAchiveUp = Txt("hud.achieveNotice", hud, "!").gameObject;
            Button("share", Go("Share", hud), uiMgr, "TouchShare");
            Button("like", Go("Like", hud), uiMgr, "TouchLike");
            Button("achieve", Go("Achieve", hud), uiMgr, "TouchAchieve");
            Button("setup", Go("Setup", hud), uiMgr, "TouchSetup");

            // touch
            GameObject gm = Go("GameMgr");
            // TouchMgr shares the GameMgr object. gTextPrefab is an inactive template, and its
            // "float.icon" image has the prefix that Host.Screen skips.
            TouchMgr touch = gm.AddComponent<TouchMgr>();
            touch.effTouch = Go("TouchEffect", ui).AddComponent<ParticleSystem>();
            touch.gTextParent = Go("FloatTexts", ui);
            touch.gTextPrefab = Go("FloatText", ui, false);
            Txt("float.energy", touch.gTextPrefab);
            Img("float.icon", touch.gTextPrefab);

            // skills
            SkillMgr skillMgr = Go("Skills", ui).AddComponent<SkillMgr>();
            // Skills are kept in the order MEDITATION, PROTEIN, STEROID, RECHARGE.
            skillMgr.skills = new BaseSkill[]
            {
                Skill<MeditationSkill>(skillMgr.gameObject, DEFINE.SKILL.MEDITATION),
                Skill<ProteinSkill>(skillMgr.gameObject, DEFINE.SKILL.PROTEIN),
                Skill<SteroidSkill>(skillMgr.gameObject, DEFINE.SKILL.STEROID),
                Skill<RechargeSkill>(skillMgr.gameObject, DEFINE.SKILL.RECHARGE),
            };

            // slides
            SlideMgr sldMgr = Slides(ui);

            // GameMgr is added only after the character, touch manager and slides it refers to
            // exist. The drone starts inactive, so its "dron" button is not pressable until the
            // drone is shown.
            GameMgr game = gm.AddComponent<GameMgr>();
            game.chaMgr = chaMgr;
            game.levMgr = gm.AddComponent<LevelMgr>();
            game.touchMgr = touch;
            game.sldMgr = sldMgr;
            game.gDron = Go("Dron", ui, false);
            game.gDron.AddComponent<Art>();
            Button("dron", game.gDron, game, "TouchDron");

            // popups
            PopupMgr popupMgr = Go("PopupMgr", ui).AddComponent<PopupMgr>();
            // goParent is the subtree that Host.Buttons allows while gBlocker is active in the
            // hierarchy. The blocker is created active.
            popupMgr.goParent = Go("Popup", popupMgr.gameObject);
            popupMgr.gBlocker = Go("Blocker", popupMgr.gameObject);

            // share card
            GameObject card = Go("ShareCard");
            ShareManager share = card.AddComponent<ShareManager>();
            share.captureTargetCamera = new[] { Go("ShareCamera", card).AddComponent<Camera>() };
            share.gImgParent = Go("ShareImg", card);
            share.tJobName = Txt("card.jobName", card);
            share.tJobDescription = Txt("card.jobDescription", card);
            Go("Capture").AddComponent<ScreenCapture>();

            Go("Tuto", ui).AddComponent<TutoMgr>();
            Go("BackKey").AddComponent<BackKeyMgr>();
        }

        /// <summary>
        /// Names the skill "skill." plus its lowercased type, such as skill.meditation. Both gauges
        /// start at fill 0, so Screen does not list them until they fill. Only Meditation and
        /// Protein get an inactive effect object with a timer text.
        /// </summary>
        static T Skill<T>(GameObject parent, DEFINE.SKILL type) where T : BaseSkill
        {
            string name = "skill." + type.ToString().ToLower();
            GameObject go = Go(name, parent);
            T skill = go.AddComponent<T>();
            skill.type = type;
            skill.tTime = Txt(name + ".time", go);
            skill.gBgTimer = Go("TimerBg", go);
            skill.gLock = Txt(name + ".lock", go, "locked").gameObject;
            skill.gCooltime = Go("Cooltime", go, false);
            skill.imgGuage = Img(name + ".cooldown", skill.gCooltime);
            skill.imgGuageActive = Img(name + ".active", go);
            skill.imgGuage.fillAmount = skill.imgGuageActive.fillAmount = 0f;
            if (skill is MeditationSkill med)
            {
                med.gSkillObj = Go("MeditationEffect", go, false);
                med.tTimer = Txt(name + ".timer", med.gSkillObj);
            }
            if (skill is ProteinSkill pro)
            {
                pro.gSkillObj = Go("ProteinEffect", go, false);
                pro.tTimer = Txt(name + ".timer", pro.gSkillObj);
            }
            Button(name, go, skill, "InvokeSkill");
            return skill;
        }

        /// <summary>
        /// The tabs and handlers arrays line up by index, and each tab gets an inactive Selected
        /// face and an active NotSelected face. All five slides start inactive, and the close
        /// button starts hidden. gUpAni and gUpAniSelected are set to empty arrays rather than left
        /// null.
        /// </summary>
        static SlideMgr Slides(GameObject ui)
        {
            GameObject root = Go("Slides", ui);
            SlideMgr mgr = root.AddComponent<SlideMgr>();
            mgr.rect = (RectTransform)root.transform;
            mgr.rect.localPosition = new Vector3(0f, -463f, 0f);
            mgr.gCloseBtn = Go("SlideClose", ui, false);
            Button("close", mgr.gCloseBtn, mgr, "TouchClose");
            mgr.gUpAni = new GameObject[0];
            mgr.gUpAniSelected = new GameObject[0];

            string[] tabs = { "mental", "muscle", "job", "home", "shop" };
            string[] handlers = { "TouchMental", "TouchMuscle", "TouchJob", "TouchHome", "TouchShop" };
            mgr.gSlideList = new GameObject[5];
            mgr.SlideList = new BaseSlide[5];
            mgr.gSelected = new GameObject[5];
            mgr.gNoneSelected = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject tab = Go("Tab" + i, ui);
                Button("tab." + tabs[i], tab, mgr, handlers[i]);
                mgr.gSelected[i] = Go("Selected", tab, false);
                mgr.gNoneSelected[i] = Go("NotSelected", tab);
                mgr.gSlideList[i] = Go("Slide" + i, root, false);
            }

            mgr.SlideList[0] = Mental(mgr.gSlideList[0]);
            mgr.SlideList[1] = Muscle(mgr.gSlideList[1]);
            mgr.SlideList[2] = Job(mgr.gSlideList[2]);
            mgr.SlideList[3] = Home(mgr.gSlideList[3]);
            mgr.SlideList[4] = Shop(mgr.gSlideList[4]);
            for (int i = 0; i < 5; i++)
            {
                // Slide i gets the type (SLIDE)i, so the order mental, muscle, job, home, shop
                // must match the SLIDE enum. Both "new" marks of a tab share one name and start
                // hidden.
                mgr.SlideList[i].type = (DEFINE.SLIDE)i;
                mgr.SlideList[i].gUpIcon = Txt("tab." + tabs[i] + ".new", mgr.gNoneSelected[i], "!", false).gameObject;
                mgr.SlideList[i].gUpIconSelected = Txt("tab." + tabs[i] + ".new", mgr.gSelected[i], "!", false).gameObject;
            }
            return mgr;
        }

        /// Level, value and the two faces of the level-up button (greyed, and gBtnAble when it can be pressed).
        static T Slot<T>(GameObject parent, string name, DEFINE.SLIDE slide, bool bUp = true) where T : SldObject
        {
            // With bUp set to false, no level-up button is made, and gBtnAble, tBtnUp and
            // tBtnEnergy are left for the caller. When bUp is true, index 0 of tBtnUp and
            // tBtnEnergy is the greyed text on the slot, and index 1 is the text under gBtnAble.
            GameObject go = Go(name, parent);
            T slot = go.AddComponent<T>();
            slot.type = slide;
            slot.tLv = Txt(name + ".level", go);
            slot.tEnergy = Txt(name + ".value", go);
            slot.tSec = Txt(name + ".sec", go);
            slot.gDataType = new GameObject[0];
            if (bUp)
            {
                slot.gBtnAble = Go(name + ".up", go, false);
                Button(name + ".up", slot.gBtnAble, slot, "TouchUpgrade");
                slot.tBtnUp = new[] { Txt(name + ".plus", go), Txt(name + ".up.plus", slot.gBtnAble) };
                slot.tBtnEnergy = new[] { Txt(name + ".cost", go), Txt(name + ".up.cost", slot.gBtnAble) };
            }
            return slot;
        }

        static MentalSld Mental(GameObject go)
        {
            MentalSld sld = go.AddComponent<MentalSld>();
            // The MAX mark starts hidden.
            sld.slot = Slot<SldObjectMental>(go, "mental", DEFINE.SLIDE.SLIDE_MENTAL);
            sld.slot.gMaxBtn = Txt("mental.max", sld.slot.gameObject, "MAX", false).gameObject;
            sld.skillSlot = new SldObjectSkill[3];
            // Builds upgrade slots only for SKILL 0 to 2, so the skill at index 3 has none. Here
            // gBtnAble is the MAX text, not a button, which is why Host.Buttons hides a skill
            // slot's buttons while it shows. tBtnUp holds price, up price and unlock text, in that
            // order.
            for (int i = 0; i < 3; i++)
            {
                string name = "upgrade." + ((DEFINE.SKILL)i).ToString().ToLower();
                SldObjectSkill slot = Slot<SldObjectSkill>(go, name, DEFINE.SLIDE.SLIDE_MENTAL, false);
                slot.skillType = (DEFINE.SKILL)i;
                slot.gBtnAble = Txt(name + ".max", slot.gameObject, "MAX", false).gameObject;
                slot.gBtns = new[] { Go(name + ".up", slot.gameObject, false), Go(name + ".locked", slot.gameObject, false) };
                Button(name + ".up", slot.gBtns[0], slot, "TouchUpgrade");
                slot.tBtnUp = new[] { Txt(name + ".price", slot.gameObject), Txt(name + ".up.price", slot.gBtns[0]), Txt(name + ".unlock", slot.gBtns[1]) };
                sld.skillSlot[i] = slot;
            }
            return sld;
        }

        static MuscleSld Muscle(GameObject go)
        {
            MuscleSld sld = go.AddComponent<MuscleSld>();
            sld.SldObjList = new SldObjectMuscle[9];
            for (int i = 0; i < 9; i++)
            {
                // slot.name is the object name from Slot, so the MAX text becomes, for example,
                // "muscle.<type>.max".
                SldObjectMuscle slot = Slot<SldObjectMuscle>(go, "muscle." + ((DEFINE.MUSCLE_UP)i).ToString().ToLower(), DEFINE.SLIDE.SLIDE_MUSCLE);
                slot.muscleType = (DEFINE.MUSCLE_UP)i;
                slot.gMaxBtn = Txt(slot.name + ".max", slot.gameObject, "MAX", false).gameObject;
                sld.SldObjList[i] = slot;
            }
            return sld;
        }

        static JobSld Job(GameObject go)
        {
            JobSld sld = go.AddComponent<JobSld>();
            sld.SldObjList = new SldObjectJob[20];
            for (int i = 0; i < 20; i++)
            {
                // The label comes from JOB_NAME[i]. gBtns[0] is the upgrade button, with the same
                // name as the slot, and gBtns[1] is the "my job" text. Both start hidden.
                string name = "job." + ((DEFINE.JOB)i).ToString().ToLower();
                SldObjectJob slot = Slot<SldObjectJob>(go, name, DEFINE.SLIDE.SLIDE_JOB, false);
                Txt(name + ".name", slot.gameObject, DEFINE.JOB_NAME[i]);
                slot.jobType = (DEFINE.JOB)i;
                slot.jobSld = sld;
                slot.tNeedPoint = Txt(name + ".need", slot.gameObject);
                slot.gBtns = new[] { Go(name, slot.gameObject, false), Txt(name + ".current", slot.gameObject, "my job", false).gameObject };
                Button(name, slot.gBtns[0], slot, "TouchUpgrade");
                sld.SldObjList[i] = slot;
            }
            return sld;
        }

        static HomeSld Home(GameObject go)
        {
            HomeSld sld = go.AddComponent<HomeSld>();
            // The Homes view starts shown. Its own tab button is hidden while its "homes" label
            // shows, so only the vehicles tab can be pressed. TouchSelect gets 0 for homes and 1
            // for vehicles.
            sld.gView = new[] { Go("Homes", go), Go("Vehicles", go, false) };
            sld.gHome = new[] { Go("HomesTab", go, false), Txt("view", go, "homes").gameObject };
            sld.gVehicle = new[] { Go("VehiclesTab", go), Txt("view", go, "vehicles", false).gameObject };
            Button("view.homes", sld.gHome[0], sld, "TouchSelect", 0);
            Button("view.vehicles", sld.gVehicle[0], sld, "TouchSelect", 1);
            sld.SldHomeObjList = Enumerable.Range(0, DEFINE.MAX_HOME).Select(i => HomeSlot(sld.gView[0], "home." + i, 0, i)).ToArray();
            sld.SldVehicleObjList = Enumerable.Range(0, DEFINE.MAX_VEHICLE).Select(i => HomeSlot(sld.gView[1], "vehicle." + i, 1, i)).ToArray();
            return sld;
        }

        /// <summary>
        /// gBtn holds buy, the selected text and select, in that order. Buy and select both call
        /// TouchUpgrade. The two price texts share one name: one sits under buy and the other on
        /// the slot.
        /// </summary>
        static SldObjectHome HomeSlot(GameObject parent, string name, int iType, int iIdx)
        {
            SldObjectHome slot = Slot<SldObjectHome>(parent, name, DEFINE.SLIDE.SLIDE_HOME, false);
            slot.iType = iType;
            slot.iIdx = iIdx;
            slot.gBtn = new[] { Go(name + ".buy", slot.gameObject), Txt(name + ".selected", slot.gameObject, "selected").gameObject, Go(name + ".select", slot.gameObject) };
            Button(name + ".buy", slot.gBtn[0], slot, "TouchUpgrade");
            Button(name + ".select", slot.gBtn[2], slot, "TouchUpgrade");
            slot.tPrice = new[] { Txt(name + ".price", slot.gBtn[0]), Txt(name + ".price", slot.gameObject) };
            return slot;
        }

        static ShopSld Shop(GameObject go)
        {
            ShopSld sld = go.AddComponent<ShopSld>();
            sld.SldObjList = new SldObjectShop[7];
            for (int i = 0; i < 7; i++)
            {
                DEFINE.SHOP type = (DEFINE.SHOP)i;
                string name = "shop." + type.ToString().ToLower();
                SldObjectShop slot = Slot<SldObjectShop>(go, name, DEFINE.SLIDE.SLIDE_SHOP, false);
                slot._type = type;
                // The first two items show a fixed "100 jewels" and use a separate hidden gBtnAble
                // as their button. The rest use the slot itself as the button and show
                // JewelAmount[i - 2], so JewelAmount needs at least five entries. For example, i =
                // 4 reads JewelAmount[2].
                if (i < 2)
                {
                    Txt(name + ".price", slot.gameObject, "100 jewels");
                    slot.gBtnAble = Go(name, slot.gameObject, false);
                    Button(name, slot.gBtnAble, slot, "TouchUpgrade");
                }
                else
                {
                    slot.tEnergy.text = DEFINE.JewelAmount[i - 2] + " jewels";
                    Button(name, slot.gameObject, slot, "TouchUpgrade");
                }
                sld.SldObjList[i] = slot;
            }
            return sld;
        }
    }
}

/*
 * A slide-panel entry for one skill, chosen by skillType, that shows the skill's level, value and
 * upgrade price and toggles its buttons from global skill, mental-level and money state.
 * TouchUpgrade raises the level through LevelMgr, then SetUpgrade recomputes button states and
 * ends by calling SetData. This order lets the text refresh read the button states just set.
 * gBtns[0] is shown when money covers the price, and gBtns[1] while the skill is below its unlock
 * level.
 */
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;

using ELNOVO.Global;
using ELNOVO.util;
using Prj.Game;

namespace Prj.Slide
{
    public class SldObjectSkill : SldObject
    {
        public DEFINE.SKILL skillType;
        public GameObject[] gBtns;

        public override void TouchUpgrade()
        {
            LevelMgr.Inst.LevelUpSkill(skillType);
            SetNeedAmount();
            SetUpgrade();
        }

        void SetNeedAmount()
        {
           
        }

        public override void SetUpgrade()
        {
            // Level 0 means the skill is not yet unlocked; it unlocks once the mental stat level
            // reaches this skill's threshold in iSkillUnlockLevel.
            if (GLOBAL.skills[(int) skillType].iLevel < 1)
            {
                if (GLOBAL.MentalStat.iLevel >= DEFINE.iSkillUnlockLevel[(int) skillType])
                {
                    GLOBAL.skills[(int) type].iLevel = 1;
                    gBtns[1].SetActive(false);
                    
                    // Prices are indexed by level minus one, so at level 1 the price read is
                    // SkillPrice[0].
                    if (GLOBAL.fMoney >= DEFINE.SkillPrice[GLOBAL.skills[(int) skillType].iLevel - 1])
                        gBtns[0].SetActive(true);
                    else
                        gBtns[0].SetActive(false);
                }
                else
                {
                    gBtns[0].SetActive(false);
                    gBtns[1].SetActive(true);
                }
            }
            else
            {
                // At SKILL_MAX only gBtnAble is switched on, and the other buttons keep whatever
                // state they had.
                if (GLOBAL.skills[(int) skillType].iLevel >= DEFINE.SKILL_MAX)
                {
                    gBtnAble.SetActive(true);
                }
                else
                {
                    gBtns[1].SetActive(false);
                    if (GLOBAL.fMoney >= DEFINE.SkillPrice[GLOBAL.skills[(int) skillType].iLevel - 1])
                        gBtns[0].SetActive(true);
                    else
                        gBtns[0].SetActive(false);
                }
            }

            SetData();
        }

        public override void SetData()
        {
            tLv.text = "lv. " + GLOBAL.skills[(int) skillType].iLevel;

            // Skipped at level 0, because the value table, like the price table, is indexed by
            // level minus one and would otherwise read index -1.
            if(GLOBAL.skills[(int) skillType].iLevel != 0)
                tEnergy.text = DEFINE.iSkillVal[(int) skillType][GLOBAL.skills[(int) skillType].iLevel - 1].ToString();

            if (GLOBAL.skills[(int) skillType].iLevel >= DEFINE.SKILL_MAX)
            {
                gBtnAble.SetActive(true);
            }
            else
            {
                if(GLOBAL.skills[(int) skillType].iLevel != 0)
                {
                tBtnUp[0].text = Utils.formatNumberBI(DEFINE.SkillPrice[GLOBAL.skills[(int) skillType].iLevel - 1]);
                // tBtnUp[1] is filled only while the buy button is visible, which is why
                // SetUpgrade sets the buttons before calling this.
                if(this.gBtns[0].activeSelf == true)
                    tBtnUp[1].text = Utils.formatNumberBI(DEFINE.SkillPrice[GLOBAL.skills[(int) skillType].iLevel - 1]);
                }
                // tBtnUp[2] labels the locked state with the mental level needed to unlock the
                // skill.
                if(this.gBtns[1].activeSelf == true)
                    tBtnUp[2].text = "lv. " + DEFINE.iSkillUnlockLevel[(int) skillType];
            }
        }
    }
}

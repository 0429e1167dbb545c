/*
 * Runs one shop entry whose _type picks its behavior: ENERGY and MONEY trade 100 jewels for a
 * reward scaled by the pending GLOBAL.WaitEnergy or GLOBAL.WaitMoney, and JEWEL1 to JEWEL5 start
 * an in-app consumable purchase. SetData refreshes the shown reward and decides whether the buy
 * button is active. TouchUpgrade applies the chosen action, then refreshes the muscle point UI and
 * asks the shop slide held by SlideMgr to redisplay.
 */
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;

using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.Platform;
using ELNOVO.util;

namespace Prj.Slide
{
    public class SldObjectShop : SldObject
    {
        /// <summary>
        /// Selects the branch in both TouchUpgrade and SetData; for jewel types SetData changes
        /// nothing.
        /// </summary>
        public DEFINE.SHOP _type;

        public SldObjectShop()
        {

        }

        public override void TouchUpgrade()
        {
            switch (_type)
            {
                case DEFINE.SHOP.ENERGY:
                {
                    GLOBAL.iJewel -= 100;

                    // The reward scales with the pending amount, e.g. WaitEnergy 2 gives 600
                    // energy for 100 jewels; the multiplier must match the figure SetData shows.
                    GLOBAL.fEnergy += GLOBAL.WaitEnergy * 300;
                    SoundMgr.Inst.PlaySFX(SOUND.SFX_LEVELUP4);
                }
                    break;
                case DEFINE.SHOP.MONEY:
                {
                    GLOBAL.iJewel -= 100;

                    // For example WaitMoney 3 adds 54000 money; keep this multiplier in step with
                    // the one used for the display in SetData.
                    GLOBAL.fMoney += GLOBAL.WaitMoney * 18000;
                    SoundMgr.Inst.PlaySFX(SOUND.SFX_LEVELUP4);
                }
                    break;
                case DEFINE.SHOP.JEWEL1:
                {
                    // JEWEL1 to JEWEL5 map in order to consumable indices 0 to 4; no jewels are
                    // spent here and the purchase outcome is left to IapManager.
                    IapManager.Inst.BuyConsumable(0);
                }
                    break;
                case DEFINE.SHOP.JEWEL2:
                {
                    IapManager.Inst.BuyConsumable(1);
                }
                    break;
                case DEFINE.SHOP.JEWEL3:
                {
                    IapManager.Inst.BuyConsumable(2);
                }
                    break;
                case DEFINE.SHOP.JEWEL4:
                {
                    IapManager.Inst.BuyConsumable(3);
                }
                    break;
                case DEFINE.SHOP.JEWEL5:
                {
                    IapManager.Inst.BuyConsumable(4);
                }
                    break;
            }
            // Runs after every branch, including the jewel purchases, so the UI and the shop slide
            // refresh whatever was chosen.
            Prj.UI.UiMgr.Inst.SetMusclePoint();

            SlideMgr.Inst.SlideList[(int)DEFINE.SLIDE.SLIDE_SHOP].GetComponent<BaseSlide>().SetDisplay();
        }

        public override void SetUpgrade()
        {
            SetData();
        }

        public override void SetData()
        {
            switch (_type)
            {
                case DEFINE.SHOP.ENERGY:
                {
                    tEnergy.text = Utils.formatNumberBI(GLOBAL.WaitEnergy * 300);
                    // With nothing pending the button stays hidden whatever the jewel count;
                    // otherwise it is shown only with at least 100 jewels, the cost TouchUpgrade
                    // deducts.
                    if (GLOBAL.WaitEnergy == 0)
                    {
                        gBtnAble.SetActive(false);
                    }
                    else
                    {
                        if (GLOBAL.iJewel >= 100)
                        {
                            gBtnAble.SetActive(true);
                            // Flags the shop slide as having an available upgrade; this code only
                            // ever sets the flag, never clears it.
                            GLOBAL.bUpgrade[(int)DEFINE.SLIDE.SLIDE_SHOP] = true;
                        }
                        else
                            gBtnAble.SetActive(false);
                    }
                }
                    break;
                case DEFINE.SHOP.MONEY:
                {
                    // The money reward is also written to tEnergy, which serves as the amount
                    // label for both types.
                    tEnergy.text = Utils.formatNumberBI(GLOBAL.WaitMoney * 18000);
                    if (GLOBAL.WaitMoney == 0)
                    {
                        gBtnAble.SetActive(false);
                    }
                    else
                    {
                        if (GLOBAL.iJewel >= 100)
                        {
                            GLOBAL.bUpgrade[(int)DEFINE.SLIDE.SLIDE_SHOP] = true;
                            gBtnAble.SetActive(true);
                        }
                        else
                            gBtnAble.SetActive(false);
                    }
                }
                    break;
            }
        }
    }
}

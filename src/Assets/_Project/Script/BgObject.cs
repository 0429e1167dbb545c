/*
 * Animates the three child layers in gBg between two fixed layouts. The raised layout puts the
 * layers at local Y 1.5, 3.1 and -0.5 and squashes the middle one to 0.75 height. The lowered
 * layout puts them at 1, 2.6 and -2 at full height. Moves use DOTween over DEFINE.SLIDE_IN_TIME,
 * while MoveUpBgNow reaches the raised layout in 0.01 seconds.
 */
using UnityEngine;

using DG.Tweening;
using ELNOVO.Global;

using Debug = UnityEngine.Debug;

namespace Prj.UI
{
    public class BgObject : MonoBehaviour
    {

        /// <summary>
        /// Must hold at least three entries, because every method indexes 0 to 2.
        /// </summary>
        public GameObject[] gBg;

        public void MoveUpBg()
        {
            gBg[0].transform.DOLocalMoveY(1.5f, DEFINE.SLIDE_IN_TIME);
            gBg[1].transform.DOLocalMoveY(3.1f, DEFINE.SLIDE_IN_TIME);
            gBg[1].transform.DOScaleY(0.75f, DEFINE.SLIDE_IN_TIME);
            gBg[2].transform.DOLocalMoveY(-0.5f, DEFINE.SLIDE_IN_TIME);
        }

        public void MoveDownBg()
        {
            gBg[0].transform.DOLocalMoveY(1f, DEFINE.SLIDE_IN_TIME);
            gBg[1].transform.DOLocalMoveY(2.6f, DEFINE.SLIDE_IN_TIME);
            gBg[1].transform.DOScaleY(1f, DEFINE.SLIDE_IN_TIME);
            gBg[2].transform.DOLocalMoveY(-2f, DEFINE.SLIDE_IN_TIME);
        }

        public void MoveUpBgNow()
        {
            // Same targets as MoveUpBg but nearly instant; BgMgr calls it when a background is
            // created while in slideshow mode.
            gBg[0].transform.DOLocalMoveY(1.5f, 0.01f);
            gBg[1].transform.DOLocalMoveY(3.1f, 0.01f);
            gBg[1].transform.DOScaleY(0.75f, 0.01f);
            gBg[2].transform.DOLocalMoveY(-0.5f, 0.01f);
        }
    }
}

/*
 * Shows a rewarded video through Unity Ads and falls back to the AdMob manager's reward ad when
 * the "rewardedVideo" placement is not ready. TouchShowVideo stores the requested ad type in
 * iType, reports the request to analytics, then tries to show an ad. The Unity result callback
 * reads iType to decide the reward. AdmobMgr's reward handler reads AdsMgr.Inst.iType too, so
 * iType must be set before either network shows an ad.
 */
using ELNOVO.Global;
using ELNOVO.Manager;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 광고 관리자, 유니티 수익화
/// </summary>
public class AdsMgr : MonoBehaviour
{
    public static AdsMgr Inst = null;
    /// <summary>
    /// Ad type of the latest request, read only when a completion callback arrives; a new request
    /// before then changes what the pending ad rewards.
    /// </summary>
    public DEFINE.AD iType = new DEFINE.AD();
    public string IOS_ID;
    public string AND_ID;

    string ID_UNITY = "YOUR_UNITY_GAME_ID";

    void Awake()
    {
        Inst = this;
        Init();
    }

    public void Init()
    {
        // iPhone players get the iOS ID; every other platform, the editor included, gets the
        // Android ID; false turns test mode off.
        Advertisement.Initialize(Application.platform == RuntimePlatform.IPhonePlayer ? IOS_ID : AND_ID, false);
    }
    void adPlayableEvent(bool playable)
    {
        Debug.Log("adPlayableEvent: " + playable);
    }
    /// <summary>
    /// 보상받을 수 있는 영상광고
    /// iType : 광고타입
    /// </summary>
    public void TouchShowVideo(DEFINE.AD _iType)
    {
        iType = _iType;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["AD_Type"] = _iType;
        ELNOVO.Platform.Analytics.Inst.onAdRequested(dic);
        ShowRewardedAd();
    }
    public void VideoReadyCheck()
    {

    }
    void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
            // The watch is counted when the show starts, whatever result arrives later.
            GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.AD_WATCH]++;
        }
        else
        {
            Debug.Log(string.Format("Ads not ready for placement '{0}'", "rewardedVideo"));
            // Counted only if AdmobMgr reports it actually showed; otherwise AdmobMgr may start a
            // load and nothing plays this time.
            if (Platform.AdmobMgr.Inst.showRewardAd())
                GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.AD_WATCH]++;
        }
    }

    /// <summary>
    /// Only Finished grants a reward; Skipped and Failed just log.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Popups are located through the scene object named "Popup"; AD_MONEY grants
                // nothing here.
                switch (iType)
                {
                    case DEFINE.AD.AD_SKILL:
                        ((Prj.Skill.RechargeSkill)Prj.Skill.SkillMgr.Inst.skills[(int)DEFINE.SKILL.RECHARGE]).CompletedAd();
                        break;
                    case DEFINE.AD.AD_MONEY:
                        break;
                    case DEFINE.AD.AD_LOGIN:
                        GameObject.Find("Popup").GetComponentInChildren<Prj.Popup.PopupLogin>().GetReward();
                        break;
                    case DEFINE.AD.AD_BOX:
                        GameObject.Find("Popup").GetComponentInChildren<Prj.Popup.PopupAd>().GetReward();
                        break;
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}

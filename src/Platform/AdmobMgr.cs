/*
 * Wraps Google Mobile Ads interstitial, banner and rewarded video ads. Start picks the ad unit IDs
 * for iOS, Android or anything else (editor values), then loads every format whose ID is
 * non-empty. A new interstitial object is built after each close or failed load. The reward ad is
 * the library's shared instance; its handlers are attached once, it reloads after each close or
 * reward, and it retries with growing delays after a failed load. The static wrappers guard
 * against a missing instance, and showReward attaches a one-shot callback that the end or reward
 * handler fires and then clears.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ELNOVO.Global;
using ELNOVO.Manager;
using Prj.Skill;
using Prj.Popup;

namespace Platform
{
    public class AdmobMgr : MonoBehaviour
    {
        /// <summary>
        /// Null until Start runs; the static wrappers return false in that case.
        /// </summary>
        public static AdmobMgr Inst;

        public string bannerAdUnitIOS;
        public string interstitialAdUnitIOS;
        public string rewardAdUnitIOS;

        public string bannerAdUnitAndroid;
        public string interstitialAdUnitAndroid;
        public string rewardAdUnitAndroid;

        /// <summary>
        /// Used on any platform that is neither iPhone nor Android.
        /// </summary>
        public string bannerAdUnitEditor = "unused";
        public string interstitialAdUnitEditor = "unused";
        public string rewardAdUnitEditor = "unused";


        /// <summary>
        /// Every ID in testDevices is added to each ad request, along with the simulator entry.
        /// </summary>
        [Tooltip("Search for \"AdRequest.Builder\" in device logs to find device ID")]

        public List<string> testDevices;


        /// <summary>
        /// Chosen once in Start; a null or empty ID makes the matching prepare method do nothing.
        /// </summary>
        private string _currentBannerAdUnitID;
        private string _currentInterstitialAdUnitID;
        private string _currentRewardAdUnitID;

        private GoogleMobileAds.Api.InterstitialAd _interstitialAd;
        private GoogleMobileAds.Api.RewardBasedVideoAd _rewardAd;
        private GoogleMobileAds.Api.BannerView _bannerAd;

        /// <summary>
        /// RewardBasedVideoAd.Instance is shared, so without this flag each prepareRewardVideo call
        /// would stack another set of handlers and every callback would fire repeatedly.
        /// </summary>
        private bool _rewardAdEventListening;
        /// <summary>
        /// True from a load request until it loads or fails; showRewardAd uses it so it does not
        /// start a second load while one is pending.
        /// </summary>
        private bool _rewardAdLoadStarted;
        /// <summary>
        /// Consecutive failed reward loads; reset on a successful load and used to scale the retry
        /// delay.
        /// </summary>
        private int _rewardAdReloadAttempts;
        /// <summary>
        /// Read only in initialize, so it has to be set before Start runs to skip the banner.
        /// </summary>
        public bool bannedEnabled = true;

        //for RewardVideoAd
        public delegate void RewardVideoEvent(bool _succeed, float _rewardAmount, string _rewardType);
        /// <summary>
        /// Subscribers are one-shot: the handler that fires them sets the event to null right
        /// after.
        /// </summary>
        public event RewardVideoEvent rewardVideoEnded;
        public event RewardVideoEvent feverRewardVideoEnded;


        //for reload
        public float rewardReloadDelayIncrement = 5f;
        /// <summary>
        /// The n-th failure waits n × rewardReloadDelayIncrement seconds; with 5 and 10, the 3rd
        /// waits 15s and the 10th waits 50s. After the 11th failure the coroutine still waits 55s
        /// but does not reload.
        /// </summary>
        public int rewardReloadMaxAttempts = 10;

        void Start()
        {
            Inst = this;
            // Keeps the ad objects and their handlers alive across scene changes.
            DontDestroyOnLoad(this.gameObject);
            bool bIOS = Application.platform == RuntimePlatform.IPhonePlayer, bAndroid = Application.platform == RuntimePlatform.Android;
            _currentInterstitialAdUnitID = bIOS ? interstitialAdUnitIOS : bAndroid ? interstitialAdUnitAndroid : interstitialAdUnitEditor;
            _currentBannerAdUnitID = bIOS ? bannerAdUnitIOS : bAndroid ? bannerAdUnitAndroid : bannerAdUnitEditor;
            _currentRewardAdUnitID = bIOS ? rewardAdUnitIOS : bAndroid ? rewardAdUnitAndroid : rewardAdUnitEditor;
            initialize();
        }

        /// <summary>
        /// 광고 초기화
        /// </summary>
        public void initialize()
        {
            prepareInterstitial();
            prepareRewardVideo();

            if(bannedEnabled)
                prepareBanner();
        }

        /// <summary>
        /// 전면광고
        /// </summary>
        public void prepareInterstitial()
        {
            if ((_currentInterstitialAdUnitID != null) && (_currentInterstitialAdUnitID.Length > 0))
            {
                Debug.Log("Preparing interstitial ad... ");
                // Each load gets a fresh object; the close and failure handlers destroy the
                // previous one before calling here again.
                _interstitialAd = new GoogleMobileAds.Api.InterstitialAd(_currentInterstitialAdUnitID);
                _interstitialAd.OnAdLoaded += onInterstitialAdLoaded;
                _interstitialAd.OnAdFailedToLoad += onInterstitialAdLoadFailed;

                GoogleMobileAds.Api.AdRequest req;
                req = new GoogleMobileAds.Api.AdRequest.Builder().Build();
                registerTestDevices(req);
                _interstitialAd.LoadAd(req);

                Debug.Log("Interstitial ad load requested");
            }
        }
        /// <summary>
        /// 배너광고
        /// </summary>
        public void prepareBanner()
        {
            Debug.Log("prepareBanner");
            if ((_currentBannerAdUnitID != null) && (_currentBannerAdUnitID.Length > 0))
            {
                Debug.Log("Preparing banner ad... ");
                // Standard-size banner anchored at the bottom, loaded once during initialize.
                _bannerAd = new GoogleMobileAds.Api.BannerView(_currentBannerAdUnitID, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);

                GoogleMobileAds.Api.AdRequest req;
                req = new GoogleMobileAds.Api.AdRequest.Builder().Build();
                registerTestDevices(req);
                _bannerAd.LoadAd(req);

                Debug.Log("banner ad load requested");
            }
        }

        /// <summary>
        /// 보상형 동영상 광고
        /// </summary>
        public void prepareRewardVideo()
        {
            if ((_currentRewardAdUnitID != null) && (_currentRewardAdUnitID.Length > 0))
            {
                Debug.Log("Preparing reward ad... ");
                // The shared singleton, so the same object serves every reload.
                _rewardAd = GoogleMobileAds.Api.RewardBasedVideoAd.Instance;
                if (!_rewardAdEventListening)
                {
                    _rewardAd.OnAdLoaded += onRewardAdLoaded;
                    _rewardAd.OnAdFailedToLoad += onRewardAdLoadFailed;
                    _rewardAd.OnAdStarted += onRewardAdStarted;
                    _rewardAd.OnAdClosed += onRewardAdEnded;
                    _rewardAd.OnAdRewarded += onRewardAdRewarded;
                    _rewardAdEventListening = true;
                }

                GoogleMobileAds.Api.AdRequest req;
                req = new GoogleMobileAds.Api.AdRequest.Builder().Build();
                registerTestDevices(req);
                _rewardAd.LoadAd(req, _currentRewardAdUnitID);
                _rewardAdLoadStarted = true;

                Debug.Log("Reward ad load requested");
            }
        }

        /// <summary>
        /// 테스트 기기 등록
        /// </summary>
        void registerTestDevices(GoogleMobileAds.Api.AdRequest _req)
        {
            // The simulator entry is added on every request; the configured devices follow it.
            _req.TestDevices.Add("SIMULATOR");
            if (testDevices != null)
            {
                foreach (string deviceID in testDevices)
                {
                    _req.TestDevices.Add(deviceID);
                }
            }
        }

        public bool showInterstitialAd()
        {
            Debug.Log("Want to show an interstitial ad here");
            // The close handler is attached at show time and removed in destroyInterstitialAd, so
            // each shown ad triggers a single reload.
            if (_interstitialAd != null && _interstitialAd.IsLoaded())
            {
                _interstitialAd.OnAdClosed += onInterstitialAdEnded;
                Debug.Log("Interstitial ad is about to shown");
                _interstitialAd.Show();
                return true;
            }
            Debug.Log("Interstitial ad is not ready");
            return false;
        }

        void onInterstitialAdEnded(object _sender, EventArgs _args)
        {
            Debug.Log("An interstitial ad is ended");
            destroyInterstitialAd();
            prepareInterstitial();
        }

        void onInterstitialAdLoaded(object _sender, EventArgs _args)
        {
            Debug.Log("An interstitial ad is loaded");
        }

        void onInterstitialAdLoadFailed(object _sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs _args)
        {
            Debug.Log("An interstitial ad is failed to load");
            Debug.Log(_args.Message);
            // A failed load is retried at once, with no delay.
            destroyInterstitialAd();
            prepareInterstitial();
        }

        void destroyInterstitialAd()
        {
            _interstitialAd.OnAdClosed -= onInterstitialAdEnded;
            _interstitialAd.OnAdFailedToLoad -= onInterstitialAdLoadFailed;
            _interstitialAd.Destroy();
            Debug.Log("Interstitial ad is destroyed");
        }

        public bool showRewardAd()
        {
            Debug.Log("Want to show an reward ad here");
            // Returns true only when an ad actually starts. Otherwise it starts a load unless one
            // is already pending, and returns false.
            if (_rewardAd != null && _rewardAd.IsLoaded())
            {
                Debug.Log("reward ad is about to shown");
                _rewardAd.Show();
                return true;
            }
            else
            {
                Debug.Log("reward ad is not ready");
                if (!_rewardAdLoadStarted)
                {
                    prepareRewardVideo();
                }
                return false;
            }
        }

        public bool canShowRewardAd()
        {
            return _rewardAd != null && _rewardAd.IsLoaded();
        }

        void onRewardAdLoaded(object _sender, EventArgs _args)
        {
            // Clearing both lets the next failure start again from the shortest delay.
            _rewardAdLoadStarted = false;
            _rewardAdReloadAttempts = 0;
            Debug.Log("A reward ad is loaded");
        }

        void onRewardAdStarted(object _sender, EventArgs _args)
        {
            Debug.Log("A reward ad is started");
        }

        /// <summary>
        /// If onRewardAdRewarded already ran for this ad, it has cleared the subscribers, so they
        /// get no failure report. Otherwise they receive (false, 0, empty) and are cleared.
        /// </summary>
        void onRewardAdEnded(object _sender, EventArgs _args)
        {
            Debug.Log("An reward ad is ended");
            if (rewardVideoEnded != null)
            {
                rewardVideoEnded(false, 0.0f, string.Empty);//광고 보이다가 종료됐을때
                rewardVideoEnded = null;
            }
            prepareRewardVideo();
        }

        void onRewardAdLoadFailed(object _sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs _args)
        {
            _rewardAdLoadStarted = false;
            Debug.Log("An reward ad is failed to load");
            Debug.Log(_args.Message);
            // Retried through the delayed coroutine rather than immediately, unlike interstitials.
            StartCoroutine(reloadRewardAd());
        }

        void onRewardAdRewarded(object _sender, GoogleMobileAds.Api.Reward _args)
        {
            Debug.Log("An reward ad is rewarded");
            // Same dispatch as the Unity callback in AdsMgr, keyed on its iType, so rewards from
            // either network go through one switch.
            switch (AdsMgr.Inst.iType)
            {
                case DEFINE.AD.AD_SKILL:
                    ((RechargeSkill)SkillMgr.Inst.skills[(int)DEFINE.SKILL.RECHARGE]).CompletedAd();
                    break;
                case DEFINE.AD.AD_MONEY:
                    break;
                case DEFINE.AD.AD_LOGIN:
                    GameObject.Find("Popup").GetComponentInChildren<PopupLogin>().GetReward();
                    break;
                case DEFINE.AD.AD_BOX:
                    GameObject.Find("Popup").GetComponentInChildren<PopupAd>().GetReward();
                    break;
            }

            if (rewardVideoEnded != null)
            {
                //광고 끝까지 봤을 때
                rewardVideoEnded(true, (float)_args.Amount, _args.Type);
                rewardVideoEnded = null;
            }
            prepareRewardVideo();
        }

        IEnumerator reloadRewardAd()
        {
            _rewardAdReloadAttempts++;
            // Realtime wait, so it is not slowed or paused by Time.timeScale.
            yield return new WaitForSecondsRealtime(_rewardAdReloadAttempts * rewardReloadDelayIncrement);
            // Once the limit is passed, the ad reloads only when showRewardAd finds no pending
            // load and calls prepareRewardVideo itself.
            if (_rewardAdReloadAttempts <= rewardReloadMaxAttempts)
            {
                prepareRewardVideo();
            }
        }

        /// <summary>
        /// 전면 광고를 보여준다. (번외형 광고)
        /// </summary>
        public static bool showInterstitial()
        {
            if (Inst != null)
            {
                return Inst.showInterstitialAd();
            }
            return false;
        }
        /// <summary>
        /// 보상형 광고를 보여준다.
        /// </summary>
        public static bool showReward(RewardVideoEvent _callback)
        {
            if (Inst != null)
            {
                // Subscribes before showing so the end or reward events can reach the callback. If
                // nothing shows, the callback is removed again, so a failed call leaves no
                // subscriber behind.
                Inst.rewardVideoEnded += _callback;
                if (Inst.showRewardAd())
                    return true;
                Inst.rewardVideoEnded -= _callback;
            }
            return false;
        }

        public static bool canShowReward()
        {
            if (Inst != null)
            {
                return Inst.canShowRewardAd();
            }
            return false;
        }
    }
}

using System.Collections.Generic;
using UnityEngine;
using ELNOVO.Global;
using UnityEngine.Analytics;

#pragma warning disable 612, 618

namespace ELNOVO.Manager
{
    public class AnalyticsMgr : MonoBehaviour
    {
        public static AnalyticsMgr Inst = null;

        void Start()
        {
            Inst = this;
        }

        public void SendAnalyticsEvt(string _name, Dictionary<string, object> _dic)
        {
#if UNITY_ANDROID
            string version = DEFINE.APP_VERSION_ANDROID.ToString();
#else
            string version = DEFINE.APP_VERSION_IOS.ToString();
#endif
            _dic["ClientVersion"] = version;
            _dic["ClientGroup"] = GLOBAL.iClientGroup.ToString();
            _dic["ElapsedTime"] = Time.unscaledTime.ToString();
            Analytics.CustomEvent(_name, _dic);
        }
    }
}

using UnityEngine;
using ELNOVO.Global;
using Prj.Data;
using Prj.Skill;
using Prj.Popup;


namespace ELNOVO.Manager
{
    /// <summary>
    /// Singleton set in Awake. Init runs its body only once, because Awake clears bInit and the
    /// first Init call sets it.
    /// </summary>
    public class CloudSaveMgr : MonoBehaviour
    {
        public static CloudSaveMgr Inst;
        bool bInit;

        void Awake()
        {
            Inst = this;
            bInit = false;

        }

        public void Init()
        {
            if (bInit == true) return;
            bInit = true;
        }

        public void SaveData()
        {
        }

        public void LoadData()
        {
        }
    }
}

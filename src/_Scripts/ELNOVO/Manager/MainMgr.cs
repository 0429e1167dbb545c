/*
 * Keeps its object alive across scene loads, sets a 60 fps target and registers itself as Inst in
 * Start.
 */
using UnityEngine;

using ELNOVO.Global;
using ELNOVO.Manager;

namespace ELNOVO.Manager
{
    public class MainMgr : MonoBehaviour
    {

        public static MainMgr Inst;
        // Use this for initialization
        void Start()
        {
            DontDestroyOnLoad(gameObject);
            Application.targetFrameRate = 60;
            Inst = this;
        }
    }
}

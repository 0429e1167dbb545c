/*
 * Unity component that holds UI references for one slide entry, with three virtual hooks that by
 * default only write their own names to the Unity log.
 */
using UnityEngine;
using UnityEngine.UI;

using Prj.Game;
using Prj.UI;
using Prj.Slide;

using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;

namespace Prj.Slide {
	public class SldObject : MonoBehaviour {	
		public GameObject gBtnAble;
		public Text tLv;
		public Text tEnergy;
		public Text tSec;
		public GameObject[] gDataType;
		public Text[] tBtnUp;
		public Text[] tBtnEnergy;
		public DEFINE.SLIDE type;

		void Awake()
		{

		}

		/// <summary>
		/// Subclasses can override these hooks; without an override, a call just logs its name.
		/// </summary>
		public virtual void TouchUpgrade ()
		{
			Debug.Log ("TouchUpgrade");
		}

		public virtual void SetUpgrade ()
		{
			Debug.Log ("SetUpgrade");
		}

		public virtual void SetData ()
		{
			Debug.Log ("SetData");
		}
	}
}

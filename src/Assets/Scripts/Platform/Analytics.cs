/*
 * Defines the string constants used as analytics event names and parameter keys, and a
 * MonoBehaviour that builds a parameter dictionary for each game event and passes it to
 * AnalyticsMgr.Inst.SendAnalyticsEvt. On Start it registers itself as Inst, loads saved data
 * through DataMgr, and then sends either the install event or the app-launch event. The level-up
 * and job handlers send an "_F" event name while GLOBAL.bFirst is true and the plain name
 * otherwise. Every value these methods put into a dictionary is a string, with numbers converted
 * through ToString.
 */
using UnityEngine;
using System.Collections.Generic;
using ELNOVO.Manager;
using ELNOVO.Global;

namespace ELNOVO.Platform
{
	/// <summary>
	/// Event names. The string values, not the constant names, are what reach AnalyticsMgr.
	/// </summary>
	public class AnalyticsEventName
	{
		public const string GAME_INSTALL = "GAME_INSTALL";

		public const string F_GAME_START = "F_GAME_START";
		public const string F_GAME_FINISH = "F_GAME_FINISH";
		public const string F_GAME_RETRY = "F_GAME_RETRY";
		public const string F_LEVEL_UP = "F_LEVEL_UP";

		/// <summary>
		/// Holds the same string as F_LEVEL_UP, which is the event onTutoCompleted sends.
		/// </summary>
		public const string TUTO_COMPLETED = "F_LEVEL_UP";

		public const string MENTAL_LEVELUP = "Mental_LevelUp";
		public const string SKILL_LEVELUP = "Skill_LevelUp";
		public const string MUSCLE_LEVELUP = "Muscle_LevelUp";
		public const string SELECT_JOB = "Select_Job";
		public const string HOME_LEVELUP = "Home_LevelUp";
		public const string VEHICLES_LEVELUP = "Vehicles_LevelUp";

		/// <summary>
		/// Names with the "_F" suffix are chosen by the matching handlers below whenever
		/// GLOBAL.bFirst is true.
		/// </summary>
		public const string MENTAL_LEVELUP_FIRST = "Mental_LevelUp_F";
		public const string SKILL_LEVELUP_FIRST = "Skill_LevelUp_F";
		public const string MUSCLE_LEVELUP_FIRST = "Muscle_LevelUp_F";
		public const string SELECT_JOB_FIRST = "Select_Job_F";
		public const string HOME_LEVELUP_FIRST = "Home_LevelUp_F";
		public const string VEHICLES_LEVELUP_FIRST = "Vehicles_LevelUp_F";

		public const string GAME_RANK = "GAME_RANK";
		public const string GAME_CONFIG = "GAME_CONFIG";
		
		public const string APP_LAUNCHED = "App_Launched";
		public const string STARTED_PLAY = "Started_Play";
		public const string FINISHED_PLAY = "Finished_Play";
		public const string ACTIVATED_AD = "Activated_AD";
		public const string ACCESSED_PAGE_LIKE = "Accessed_Page_Like";
		public const string ACCESSED_APP_RATING = "Accessed_App_Rating";
		public const string ACCESSED_MORE_GAME = "Accessed_More_Game";
		public const string ACCESSED_LEADERBOARDS = "Accessed_Leaderboards";
		public const string ATTEMPTED_SHARE = "Attempted_Share";
		public const string ATTEMPTED_CONTINUE = "Attempted_Continue";
		public const string ATTEMPTED_RETRY = "Attempted_Retry";
		public const string ATTEMPTED_SOCIAL_AUTH = "Attempted_Social_Auth";

		public const string IAP_COMPLETED = "Iap_Ccompleted";

	}

	/// <summary>
	/// Keys for the parameter dictionaries built by the Analytics handlers.
	/// </summary>
	public class AnalyticsPropName
	{	
		public const string TUTO_IDX = "TUTO_IDX";  
		public const string AD_TYPE = "AD_Type";     
		public const string GAME_SKIN = "GAME_SKIN"; 
		public const string MUSCLE_TYPE = "MUSCLE_TYPE"; 
		public const string SKILL_TYPE = "SKILL_TYPE"; 
		public const string GAME_LEVEL = "GAME_LEVEL"; 
		public const string GAME_SCORE = "GAME_SCORE";
		public const string BEST_SCORE = "BEST_SCORE"; 
		public const string TOTAL_EXP = "TOTAL_EXP";     
		public const string HIGHEST_SHOT_SCORE = "Highest_Shot_Score";
		public const string REVIVES_USED = "Revives_Used";
		public const string SWAP_SHOT_USED = "Swap_Shot_Used";
		public const string REMAINING_STARS = "Remaining_Stars";

		public const string DAYS_SINCE_INSTALL = "Days_Since_Install";

		public const string TOTAL_EXECUTE_COUNT = "Total_Execute_Count";
		public const string TOTAL_PLAY_COUNT = "Total_Play_Count";
		
		public const string FROM_THEME_ID = "FROM_THEME_ID";
		public const string TO_THEME_ID = "TO_THEME_ID";

		public const string PLATFORM_NAME = "Platform_Name";
		public const string SOCIAL_AUTH_SUCCEED = "Social_Auth_Succeed";
		public const string AVAILABILITY_TWITTER = "Availability_Twitter";
		public const string SHARE_TYPE = "ShareType";
		public const string SHARE_PLATFORM = "SharePlatform";
		
	}	

	/// <summary>
	/// Scene component that turns game events into AnalyticsMgr calls. Other scripts reach it
	/// through the static Inst.
	/// </summary>
	public class Analytics : MonoBehaviour {
		
		/// <summary>
		/// Assigned in Start rather than Awake, so it stays null for any caller that runs before
		/// this component's first Start.
		/// </summary>
		public static Analytics Inst;
		/// <summary>
		/// Instance field that is never saved, so onFirstGameStart can send its event once for each
		/// lifetime of this component.
		/// </summary>
		private bool bFirstStart = false;

		/// <summary>
		/// Sent as the platform name with social-auth events.
		/// </summary>
		private string _platform = "Unknown";

		private void Start()
		{
			Inst = this;
			// Runs before the GLOBAL.bFirst test below, so that test reads whatever state the load
			// leaves.
			DataMgr.Inst.LoadData(false);

			// Each Start sends exactly one of the two events: GAME_INSTALL on a first run,
			// App_Launched otherwise.
			if(!GLOBAL.bFirst){
				onAppLaunch();
			}else{
				onGameInstall();
			}
		}

		// event call function ==============================

		public void onSocialAuth( bool _success )
		{
			Dictionary<string, object> _params = new Dictionary<string, object>();
			_params [AnalyticsPropName.PLATFORM_NAME] = _platform;
			// The bool is sent as the string "1" or "0", not as a bool object.
			_params [AnalyticsPropName.SOCIAL_AUTH_SUCCEED] = _success ? "1" : "0"; 
			AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.ATTEMPTED_SOCIAL_AUTH, _params );
		}

		/// <summary>
		/// Sends GAME_LEVEL as a string and picks the event name from GLOBAL.bFirst. For example,
		/// level 3 on a first run sends Mental_LevelUp_F with GAME_LEVEL "3".
		/// </summary>
		public void onMentalLevelUp(int _iLevel)
		{
			Debug.Log("onMentalLevelUp");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			_params [AnalyticsPropName.GAME_LEVEL] = _iLevel.ToString();
			if(GLOBAL.bFirst)
				AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.MENTAL_LEVELUP_FIRST, _params );
			else
				AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.MENTAL_LEVELUP, _params );
		}

		/// <summary>
		/// Same pattern as onMentalLevelUp, with SKILL_TYPE also sent as a string.
		/// </summary>
		public void onSkillLevelUp(int _type, int _iLevel)
		{
			Debug.Log("onSkillLevelUp");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			_params [AnalyticsPropName.SKILL_TYPE] = _type.ToString();
			_params [AnalyticsPropName.GAME_LEVEL] = _iLevel.ToString();
			if(GLOBAL.bFirst)
				AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.SKILL_LEVELUP_FIRST, _params );
			else
				AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.SKILL_LEVELUP, _params );
		}

		/// <summary>
		/// Same pattern, with MUSCLE_TYPE sent alongside GAME_LEVEL.
		/// </summary>
		public void onMuscleLevelUp(int _type, int _iLevel)
		{
			Debug.Log("onMuscleLevelUp");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			_params [AnalyticsPropName.MUSCLE_TYPE] = _type.ToString();
			_params [AnalyticsPropName.GAME_LEVEL] = _iLevel.ToString();
			if(GLOBAL.bFirst)
				AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.MUSCLE_LEVELUP_FIRST, _params );
			else
				AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.MUSCLE_LEVELUP, _params );
		}

		/// <summary>
		/// Sends Select_Job_F or Select_Job, depending on GLOBAL.bFirst, with GAME_LEVEL as the
		/// only parameter.
		/// </summary>
		public void onJobSelect(int _iLevel)
		{
			Debug.Log("onJobSelect");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			_params [AnalyticsPropName.GAME_LEVEL] = _iLevel.ToString();
			if(GLOBAL.bFirst)
				AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.SELECT_JOB_FIRST, _params );
			else
				AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.SELECT_JOB, _params );
		}

		/// <summary>
		/// Same first-run choice, between Home_LevelUp_F and Home_LevelUp.
		/// </summary>
		public void onHomeLevelUp(int _iLevel)
		{
			Debug.Log("onHomeLevelUp");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			_params [AnalyticsPropName.GAME_LEVEL] = _iLevel.ToString();
			if(GLOBAL.bFirst)
				AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.HOME_LEVELUP_FIRST, _params );
			else
				AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.HOME_LEVELUP, _params );
		}

		/// <summary>
		/// Same first-run choice, between Vehicles_LevelUp_F and Vehicles_LevelUp.
		/// </summary>
		public void onVehiclesLevelUp(int _iLevel)
		{
			Debug.Log("onVehiclesLevelUp");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			_params [AnalyticsPropName.GAME_LEVEL] = _iLevel.ToString();
			if(GLOBAL.bFirst)
				AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.VEHICLES_LEVELUP_FIRST, _params );
			else
				AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.VEHICLES_LEVELUP, _params );
		}

		public void onAppLaunch(){
			Debug.Log("onAppLaunch");
			// An empty dictionary, not null, is passed when the event has no parameters.
			Dictionary<string, object> _params = new Dictionary<string, object>();

			AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.APP_LAUNCHED, _params );
		}
		
		/// <summary>
		/// Forwards the caller's dictionary unchanged, so the caller decides which keys are sent.
		/// </summary>
		public void onGameStart(Dictionary<string, object> _params){
			Debug.Log("onGameStart");
			AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.STARTED_PLAY, _params );
		}

		public void onGameRank()
		{
			Debug.Log("onGameRank");
			Dictionary<string, object> _params = new Dictionary<string, object>();

			AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.GAME_RANK, _params );
		}

		public void onGameConfig()
		{
			Debug.Log("onGameConfig");
			Dictionary<string, object> _params = new Dictionary<string, object>();

			AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.GAME_CONFIG, _params );
		}

		/// <summary>
		/// Like onGameStart, this passes the caller's dictionary straight through under
		/// Activated_AD.
		/// </summary>
		public void onAdRequested(Dictionary<string, object> _params)
		{
			Debug.Log("onAdRequested");
			AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.ACTIVATED_AD, _params );
		}
		
		public void onAppRatingAccessed()
		{
			Debug.Log("onAppRatingAccessed");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ACCESSED_APP_RATING, _params);
		}
		
		public void onMoregameAccessed()
		{
			Debug.Log("onMoregameAccessed");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ACCESSED_MORE_GAME, _params);
		}
			
		public void onAppLikeAccessed()
		{
			Debug.Log("onAppLikeAccessed");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ACCESSED_PAGE_LIKE, _params);
		}
		
		public void onLeaderboardsAccessed()
		{
			Debug.Log("onLeaderboardsAccessed");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ACCESSED_LEADERBOARDS, _params);
		}
		
		/// <summary>
		/// The three share methods send the same event name. SHARE_PLATFORM tells them apart: "0"
		/// here, "1" for Twitter and "2" for native.
		/// </summary>
		public void onShareToFacebook()
		{
			Debug.Log("onShareToFacebook");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			
			_params.Add(AnalyticsPropName.SHARE_PLATFORM, "0");			
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ATTEMPTED_SHARE, _params);
		}
		
		public void onShareToTwitter()
		{
			Debug.Log("onShareToTwitter");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			
			_params.Add(AnalyticsPropName.SHARE_PLATFORM, "1");			
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ATTEMPTED_SHARE, _params);
		}
		public void onShareToNative()
		{
			Debug.Log("onShareToNative");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			
			_params.Add(AnalyticsPropName.SHARE_PLATFORM, "2");			
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ATTEMPTED_SHARE, _params);
		}		
		
		/// <summary>
		/// ProcessPurchase calls this after crediting jewels. The event is sent with an empty
		/// dictionary.
		/// </summary>
		public void onIapCompleted(int _type)
		{
			Debug.Log("onIapCompleted");
			Dictionary<string, object> _params = new Dictionary<string, object>();

			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.IAP_COMPLETED, _params);
		}

		/// <summary>
		/// Start calls this instead of onAppLaunch when GLOBAL.bFirst is true.
		/// </summary>
		public void onGameInstall(){
			Debug.Log("onGameInstall");
			Dictionary<string, object> _params = new Dictionary<string, object>();
			AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.GAME_INSTALL, _params );
		}

		public void onFirstGameStart()
		{
			Debug.Log("onFirstGameStart");
			// After the first call, every later call returns here without sending anything.
			if(bFirstStart) return;
			bFirstStart = true;
			Dictionary<string, object> _params = new Dictionary<string, object>();
			AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.F_GAME_START, _params );
		}

		/// <summary>
		/// A tutorial step is reported under the F_LEVEL_UP event name, with the step index as
		/// TUTO_IDX.
		/// </summary>
		public void onTutoCompleted( int _idx )
		{
			Debug.Log("onTutoCompleted : " + _idx);
			
			Dictionary<string, object> _params = new Dictionary<string, object>();
			_params[AnalyticsPropName.TUTO_IDX] = _idx.ToString();    
			AnalyticsMgr.Inst.SendAnalyticsEvt( AnalyticsEventName.F_LEVEL_UP, _params );
		}

	}
}

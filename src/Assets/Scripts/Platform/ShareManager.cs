/*
 * Builds a shareable image and opens a native share view with it. Each public share entry point
 * picks a target, falling back to the generic sheet (type 2) when the chosen service is
 * unavailable. It then starts a coroutine that waits 0.1 seconds, renders the capture area into
 * _tex and opens the composer for that target. iType carries the chosen target from the entry call
 * to the coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using ELNOVO.util;
using ELNOVO.Global;

namespace ELNOVO.Platform
{
public class ShareManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so the last instance to wake is the one other code reaches.
	/// </summary>
	public static ShareManager Inst;

	public Camera[] captureTargetCamera = null;
	public GameObject gImgParent = null;
	
	public Text tJobName = null;
	public Text tJobDescription = null;

	private GameObject gJobImg = null;
	public Texture2D _tex;

	private int iType; // 0 : facebook, 1 : twitter, 2 : native

	public float referenceWidth = 750; 
	public float referenceHeight = 1136;

	/// <summary>
	/// Half-size of the capture rectangle in reference pixels, scaled to the screen in
	/// makePostImage.
	/// </summary>
	private Vector2 _baseCaptureExtent = new Vector2(250, 350);   
	
	public static bool isFBAvailable()
	{
		return NPBinding.Sharing.IsFBShareServiceAvailable();
	}

	public static bool isTwitterAvailable()
	{
		return NPBinding.Sharing.IsTwitterShareServiceAvailable();
	}

	void Awake()
	{
		Inst = this;
	}

	void Start () {
	
	}

	/// <summary>
	/// Capture must run before ShareSC so the composer attaches the freshly rendered _tex.
	/// </summary>
	private System.Collections.IEnumerator delay()
	{
		yield return new WaitForSeconds(0.1f);
		makePostImage();
		ShareSC();
	}

	private void ShareSC()
	{
		switch(iType){

			case 0:
				Debug.Log("doing FB share...");
			FBShareComposer _socialShareComposer = new FBShareComposer();

			_socialShareComposer.AttachImage(_tex);
			_socialShareComposer.Text = "#Man in the hole";
			
			NPBinding.Sharing.ShowView(_socialShareComposer, onSharingCompleted);
 
			
			Analytics.Inst.onShareToFacebook();
				break;
			case 1:
				Debug.Log("doing Twitter share...");
			TwitterShareComposer _twitterShareComposer = new TwitterShareComposer();

			_twitterShareComposer.AttachImage(_tex);
			_twitterShareComposer.Text = "#Man in the hole";
			_twitterShareComposer.URL = "https://www.facebook.com/examplestudiogames";
			NPBinding.Sharing.ShowView(_twitterShareComposer, onSharingCompleted);

	
			Analytics.Inst.onShareToTwitter();
				break;
			case 2:
			ShareSheet _shareSheet = new ShareSheet();
			_shareSheet.AttachImage(_tex);
			_shareSheet.Text = "#Man in the hole";
			_shareSheet.URL = "https://www.facebook.com/examplestudiogames";
 
			NPBinding.UI.SetPopoverPointAtLastTouchPosition();


			NPBinding.Sharing.ShowView(_shareSheet, onSharingCompleted);

			
			Analytics.Inst.onShareToNative();
				break;
		}
	}

	public void shareToFacebook()
	{
		if (NPBinding.Sharing.IsFBShareServiceAvailable()) {
			iType = 0;
		}
		else {
			iType = 2;
		}
		startShare();
	}

	public void shareToTwitter()
	{
		if (NPBinding.Sharing.IsTwitterShareServiceAvailable()) {
			iType = 1;
		}
		else {
			iType = 2;
		}
		startShare();
	}

	
	public void shareGeneric()
	{
	
		iType = 2;
		startShare();
	}


	private void onSharingCompleted (eShareResult _res)
	{
		Debug.Log("Share completed");
		Debug.Log(_res);
	}

	private void startShare()
	{
		StartCoroutine(delay());
	}

	public void makePostImage()
	{
		float _ratioX = Screen.width / referenceWidth;
		float _ratioY = Screen.height / referenceHeight;
		
		Vector2 _targetPos = new Vector2(Screen.width / 2f, Screen.height * 0.42f);   
		// Width scales by the smaller of the two ratios and height by the vertical ratio only; on
		// 1500x2272 both ratios are 2, giving an extent of 500x700 and a 1000x1400 rectangle
		// centred at (750, 954.24).
		Vector2 _ratioExtent = new Vector2(_baseCaptureExtent.x * Mathf.Min(_ratioX, _ratioY), _baseCaptureExtent.y * _ratioY);
		Rect rect = new Rect(_targetPos.x - _ratioExtent.x, _targetPos.y - _ratioExtent.y, _ratioExtent.x * 2, _ratioExtent.y * 2);

		Debug.Log("makePostImage:" + (rect));

		// The previous job image is destroyed before a new one is loaded, so repeated shares don't
		// stack images under gImgParent.
		if (gJobImg != null)
		{
			DestroyObject(gJobImg);
			gJobImg = null;
		}
		gJobImg = Utils.LoadPrefabJobImg(gImgParent, (int)GLOBAL.MyJob);
		
		tJobName.text = DEFINE.JOB_NAME[(int)GLOBAL.MyJob];
		tJobDescription.text = DEFINE.JOB_DISCRIPTION[(int)GLOBAL.MyJob];
		
		// Renders the rectangle from the listed cameras synchronously; the result is kept globally
		// and in _tex, which ShareSC attaches.
		GLOBAL.ScreenShot = ELNOVO.util.ScreenCapture.Inst.GetPartialScreenshot(CaptureMethod.RenderToTex_Synch, rect, captureTargetCamera);
		_tex = GLOBAL.ScreenShot;
	}
}
}

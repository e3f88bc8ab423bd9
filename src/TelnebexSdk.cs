/*
 * Connects a Unity scene's buttons and context-menu entries to static calls on TelnebexSdkFacade
 * for ads, social links, screenshots, leaderboards and video recording. The SDK is started in
 * Awake, before any button can fire, and that step also subscribes to the Everyplay
 * recording-ready event. TelnebexSdkConsts holds shared codes: screen positions, payment results,
 * promotion event names, product ids and capture file names.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

 public class Demo : MonoBehaviour
 {
	private string capturePath=string.Empty;
	
	/// <summary>
	/// Static, so one value is shared by every Demo instance and keeps its value across scene loads
	/// within the same process.
	/// </summary>
	private static int score=100; 
	
	void Awake()
	{
		// Awake runs before Start and before any UI callback, so the facade is initialised before
		// the first ad or recording call.
		this.InitSdk();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy()
	{
		this.DestroySdk();
	}
	
	public void ShowFullAds()
	{
		TelnebexSdkFacade.ShowFullAd(string.Empty);
	}
	
	public void ShowReward()
	{ 
		TelnebexSdkFacade.ShowRewardAd(string.Empty);
	}
		
	public void ShowBanner()
	{			
		// 0 is the LEFT_TOP value in TelnebexSdkConsts.
		TelnebexSdkFacade.ShowBannerAd(0);
	}
 	
	public void ManualRefresh()
	{
	
	}
		
	public void HideBanner()
	{		
		TelnebexSdkFacade.HideBannerAd();
	}	

	public void FollowTwitter()
	{	
		TelnebexSdkFacade.like("twitter");
	}
	
	public void FollowFB()
	{	
		TelnebexSdkFacade.like("facebook");
	}
	
	public void SubcribeYoutube()
	{
		TelnebexSdkFacade.like("youtube");
	}
	
	public void CaptureScreen()
	{
		this.StartCoroutine(this.CaptureScreenshotJPG());
	} 
	
	IEnumerator CaptureScreenshotJPG()
	{
		// Waiting for the end of the frame lets rendering finish, so the capture holds a complete
		// frame.
		yield return new WaitForEndOfFrame();
		TelnebexSdkFacade.CaptureScreen();
	}

	public void ExitApp()
	{

	} 
	
	public void CommitHightScore()
	{
		// Doubles the score on each call: 100 becomes 200, then 400. Plain int arithmetic wraps to
		// a negative value once the doubled value passes int.MaxValue.
		score += score;
	}
	
	public void ShowAchievement()
	{
		TelnebexSdkFacade.ShowAchievementOL();
	}
	
	public void ShowHightScore()
	{
		TelnebexSdkFacade.ShowHightScoreOL();
	}	

	public void BuyGold0dot99()
	{
	}
	
	public void BuyGift2dot99()
	{
	}
	
	private void InitSdk()
	{
		TelnebexSdkFacade.InitSdk();
		// The handler stays attached to the static event.
		Everyplay.ReadyForRecording += OnReadyForRecording;
	}

	public void OnReadyForRecording(bool enabled){
		if (enabled) {
		}
	}
	
	private void DestroySdk()
	{
		
	}

	#region ui 
	
	public void ShowVideoAd()
	{
		// Makes the same call as ShowReward.
		TelnebexSdkFacade.ShowRewardAd(string.Empty);
	}
		
	[ ContextMenu("CheckRecordingSupport")]
	public void CheckRecordingSupport()
	{
	}

	// Call to start video recording
	[ ContextMenu("StartRecording")]
	public void StartRecording()
	{
		TelnebexSdkFacade.StartRecording();
	}
	
	// Call to stop video recording
	[ ContextMenu("StopRecording")]
	public void StopRecording()
	{
		TelnebexSdkFacade.StopRecording();
	}
	
	// Call to play the last video recorded
	[ ContextMenu("PlayRecording")]
	public void PlayRecording()
	{
		TelnebexSdkFacade.PlayLastRecording();
	}

	#endregion
	 
 }
 
 /*
  * telnebex sdk constants
  */
 
 public class TelnebexSdkConsts
 {		
	 //位置常量
	 public static int LEFT_TOP 	= 0;
	 /// <summary>
	 /// Positions form a 3x3 grid numbered row by row, so BOTTOM_MID is 7, the middle cell of the
	 /// last row.
	 /// </summary>
	 public static int MID_TOP 		= 1;
	 public static int RIGHT_TOP 	= 2;
	 
	 public static int LEFT_MID 	= 3;
	 public static int MID_MID 		= 4;
	 public static int RIGHT_MID 	= 5;
	 
	 public static int BOTTOM_LEFT 	= 6;
	 public static int BOTTOM_MID 	= 7;
	 public static int BOTTOM_RIGHT = 8;
	 
	 /// <summary>
	 /// Result codes for a purchase: 1 means success, 0 means cancelled and -1 means failed.
	 /// </summary>
	 public static int PAYMENT_SUCCESS = 1;
	 public static int PAYMENT_CANCELED = 0;
	 public static int PAYMENT_FAILED = -1;
	 
	 //构建版本号
	 public static string SDK_VERSION 		= "1.1.1";
	 
	 //开屏弹窗服务事件
	 public static string PROMOTE_ON_START 	= "start";
	 public static string PROMOTE_ON_EXIT 	= "exit";
	 public static string PROMOTE_ON_PAUSE 	= "pause";
	
	 //支付商品Id服务端定制 
 	 //金币
	 public static string IAB_GOLD_0_DOT_99 = "buy_0_dot_99";
	 /// <summary>
	 /// Product ids must match the ids set up on the store side.
	 /// </summary>
	 public static string IAB_GOLD_2_DOT_99 = "buy_2_dot_99";
	 public static string IAB_GOLD_4_DOT_99 = "buy_4_dot_99";
	 public static string IAB_GOLD_9_DOT_99 = "buy_9_dot_99";
	 public static string IAB_GOLD_1_DOT_99 = "buy_19_dot_99";
	 public static string IAB_GOLD_29_DOT_99 = "buy_29_dot_99";
	
	 //礼包
	 public static string IAB_GIFT_2_DOT_99 = "but_gift_2_dot_99";
	 public static string IAB_GIFT_4_DOT_99 = "buy_gift_4_dot_99";
	 public static string IAB_GIFT_9_DOT_99 = "buy_gift_9_dot_99";
	 public static string IAB_GIFT_19_DOT_99 = "buy_gift_19_dot_99";
	 public static string IAB_GIFT_29_DOT_99 = "buy_gift_29_dot_99";
	
	 public static string IAB_VIP = "buy_vip";

	 public static string CAPTURE_FILE 			= "capture.png";
	 public static string SHARE_APP_FILE 		= "share.png";	
	 
	 /// <summary>
	 /// This value is read once, when the class is first accessed.
	 /// </summary>
	 public static string CAPTURE_PATH 			= Application.persistentDataPath;
	 //end content
 };

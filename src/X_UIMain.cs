/*
 * Runs the main menu, where every button shares one click handler that sends an analytics event
 * and then opens a window or calls the SDK facade. While the SDK is not marked initialised, the
 * child buttons stay disabled, a waiting panel shows and Update cycles a three-dot animation.
 * StartPrepare(true) re-enables the buttons and hides that panel. A youtube like adds 1000 coins
 * and sets share flag 2, which UpdateWindow reads to hide the YouTube button.
 */
using UnityEngine;
using System.Collections;

public class X_UIMain : UIBaseWindow {

	public GameObject BtnPlay;
	public GameObject BtnSetting, BtnYoutube, BtnMinigame, BtnShare, BtnRate, BtnLead, BtnAch, BtnReplay;

	public GameObject erweimaObj;

	public GameObject RoomRoot;
	public UISprite[] dots;
	private float starttime=0;
	private bool CanPlayAnimation=false;
	private int dotIndex=0;
	public override void initWindowAwake ()
	{
		base.initWindowAwake ();
		foreach (GameObject btn in new GameObject[] { BtnPlay, BtnSetting, BtnYoutube, BtnMinigame, BtnShare, BtnRate, BtnLead, BtnAch, BtnReplay })
			AddBtnDelegateEvent (btn, Event_Button);
	}

	public override void InitWindowData ()
	{
		base.InitWindowData ();
		windowData.IsStartWindow = true;
		windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.HideOther;
	}

	public override void ShowWindow ()
	{
		NGUITools.SetActive (gameObject, true);
		UpdateWindow();
	}

	void UpdateWindow(){
		if (X_GameData.ReadIsShare (2)) BtnYoutube.SetActive(false);
		else BtnYoutube.SetActive(true);
	}
	void Start(){
		StartPrepare(true);
		Debug.Log("XUIMAIN_Start");

	}
	//if sdk init failed, you cannot touch
	void StartPrepare(bool state){
		// GetComponentsInChildren without arguments finds only active children, so buttons under
		// inactive objects keep their state.
		UIButton[] buttons=gameObject.GetComponentsInChildren<UIButton>();
		foreach (UIButton button in buttons)
		{
			button.isEnabled=state;
		}
		if(state){
			X_GameManager.SDKInitSuccess=true;
			RoomRoot.gameObject.SetActive(false);
		}
		else{
			RoomRoot.gameObject.SetActive(true);
			// Starting the clock here makes the first dot step wait 0.1 seconds in Update.
			starttime=Time.time;
		}

	}
	IEnumerator CircleSecond(float time)
	{
		yield return new WaitForSeconds(time);
		StartPrepare(true);
	}

	void playAnimation(){
		if(!CanPlayAnimation)return;
		for (int i=0;i<dots.Length;i++){
			if(i==dotIndex)dots[i].color=Color.white;
			else dots[i].color=Color.gray;
		}
		// Wraps after three steps, 0 → 1 → 2 → 0, so the white dot moves along and then returns to
		// the first.
		dotIndex=(dotIndex+1)%3;
		// Resetting the stamp makes Update wait another 0.1 seconds before the next step, so the
		// dots advance about ten times a second.
		starttime=Time.time;
	}

	IEnumerator CaptureScreenshotJPG()
	{
		// Waiting for the end of the frame lets the capture include the frame in which the share
		// click swapped BtnPlay for erweimaObj.
		yield return new WaitForEndOfFrame();
		TelnebexSdkFacade.CaptureScreen();
	}
	
	IEnumerator Wait()
	{
		// This resumes no earlier than the next frame, after the end-of-frame capture started by
		// the same click, so the swap is undone only once the shot is taken.
		yield return new WaitForSeconds(.05f);
		BtnPlay.SetActive(true);
		erweimaObj.SetActive(false);
	}
	void Update(){
		if(!X_GameManager.SDKInitSuccess){
			if(Time.time-starttime<0.1f)CanPlayAnimation=false;
			else{
				CanPlayAnimation=true;
				playAnimation();
			}
		}
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
	void OnEnable()
	{
		// Subscribed on each enable and removed in OnDisable, so toggling the menu does not stack
		// duplicate handlers.
		TelnebexSdkListener.onCreateSuccessEvent += SdkInitsuccess;
		TelnebexSdkListener.onLikeEvent+=OnlikeSuccess;
		Debug.Log("XUIMAIN_ONENABLE");
		TelnebexSdkFacade.ShowMore("XX");
	}
	void OnDisable(){
		TelnebexSdkListener.onCreateSuccessEvent -= SdkInitsuccess;
		TelnebexSdkListener.onLikeEvent-=OnlikeSuccess;
	}
	private void OnlikeSuccess(string name){
		// Only the youtube like pays out; any other name just refreshes the button.
		if (name.Equals ("youtube")) {
			X_GameData.PlayerCoins+=1000;
			X_GameData.SaveCoins(X_GameData.PlayerCoins);
			X_GameData.SaveData();
			X_GameData.SaveIsShare(2, true);
			UIManager.GetInstance().ShowMessageBox("1000", false);
			
		}
		UpdateWindow ();
	}

	void SdkInitsuccess(string packName){
			StartPrepare (true);

			TelnebexSdkFacade.ShowMessage ("SDK init success!");
	}
	
	void Event_Button (GameObject btn)
	{
		AudioController.playSound (AUDIO_NAME.ButtonPress);
		
		if (btn == BtnPlay) {
			TelnebexSdkFacade.SendAnalytics("click","play");
			UIManager.GetInstance ().ShowWindow (UIResourceDefine.WindowID.WindowID_SelectCar);
			UIManager.GetInstance ().ShowWindow (UIResourceDefine.WindowID.WindowID_TopBar);
		}
		if(btn==BtnSetting){
			TelnebexSdkFacade.SendAnalytics("click","setting");
			UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.windowID_Setting);
		}
		if (btn == BtnYoutube) {
			TelnebexSdkFacade.SendAnalytics("click","youtube");
			TelnebexSdkFacade.like("youtube");
		}
		if(btn==BtnMinigame){
			TelnebexSdkFacade.SendAnalytics("click","spin");
			UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_Minigame);
		}
		if(btn==BtnShare){
			TelnebexSdkFacade.SendAnalytics("click","share");
			BtnPlay.SetActive(false);
			erweimaObj.SetActive(true);

			StartCoroutine (CaptureScreenshotJPG());
			
			StartCoroutine (Wait());
		}
		if(btn==BtnRate){
			TelnebexSdkFacade.SendAnalytics("click","rate");
			TelnebexSdkFacade.RateApp();
		}
		if(btn==BtnLead){
			TelnebexSdkFacade.SendAnalytics("click","leadbolt");
			TelnebexSdkFacade.ShowHightScoreOL();
		}
		if(btn==BtnAch){
			TelnebexSdkFacade.SendAnalytics("click","achievement");
			TelnebexSdkFacade.ShowAchievementOL();
		}
		if(btn==BtnReplay){
			TelnebexSdkFacade.SendAnalytics("click","replay");
			TelnebexSdkFacade.PlayLastRecording();
		}
	}
}

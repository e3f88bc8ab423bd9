/*
 * Shows a photo screen with a share button and a close button, hiding the top bar and stopping
 * both auto-rotators while it is open. Sharing hides the buttons, shows App, captures the screen
 * at the end of the frame and restores the buttons 0.1 seconds later. Closing or pressing Escape
 * brings the top bar back before returning to the previous window.
 */
using UnityEngine;
using System.Collections;

public class X_UIPhotoShare : UIBaseWindow
{
	public X_UITopBar topbar;
	public X_AutoRotate autoroate1,autoroate2;
	public GameObject btnShare,btnClose;
	public GameObject btnParent,App;

	public override void initWindowAwake (){
		InitWindowData ();
		base.initWindowAwake ();
		AddBtnDelegateEvent (btnShare, ButtonEvent);
		AddBtnDelegateEvent (btnClose, ButtonEvent);
	}
	public override void InitWindowData ()
	{
		base.InitWindowData ();
		windowData.uiwindowtype = UIResourceDefine.UIWindowType.Normal;
		windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.HideOther;
		windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.None;
	}
	void OnEnable(){

	}
	void OnDisable(){
	}
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){
			// Escape is ignored while a message box is open.
			if(!UIManager.GetInstance().IsBoxMessengeShow){
			topbar.gameObject.SetActive (true);
			UIManager.GetInstance ().ReturnWindow ();
			}
		}
	}
	public void ButtonEvent(GameObject btn){
		
		if (btn == btnShare) {
			TelnebexSdkFacade.SendAnalytics("click","mainmenu_share_photo");
			btnParent.SetActive(false);
			App.SetActive(true);
			
			StartCoroutine(CaptureScreenshotJPG());
			
			StartCoroutine(wait());
		}
		if (btn == btnClose) {
			TelnebexSdkFacade.SendAnalytics("click","mainmenu_close_photo");
			topbar.gameObject.SetActive (true);
			UIManager.GetInstance ().ReturnWindow ();
		}
	}

	IEnumerator CaptureScreenshotJPG()
	{
		yield return new WaitForEndOfFrame();
		TelnebexSdkFacade.CaptureScreen();
	}
	
	IEnumerator wait()
	{
		// The wait outlasts the end-of-frame capture, so App appears in the shot and the buttons
		// do not.
		yield return new WaitForSeconds(.1f);
		btnParent.SetActive(true);
		App.SetActive(false);
	}
	void Initshow(){
		
		btnParent.SetActive (true);
		App.SetActive (false);
		topbar.gameObject.SetActive (false);
	}

	public override void ShowWindow ()
	{
		NGUITools.SetActive (gameObject, true);
		Initshow();
		autoroate1.Auto=false;
		autoroate2.Auto=false;
		IsLock = true;
	}
	public override void HideWindow (System.Action onComplete)
	{
		IsLock = true;
		base.HideWindow(onComplete);
		// Restarts the rotators that ShowWindow stopped.
		autoroate1.Auto=true;
		autoroate2.Auto=true;
	}
	public override void ResetWindow ()
	{
		base.ResetWindow ();
	}
}

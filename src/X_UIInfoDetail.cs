/*
 * Shows the player's profile panel with name, career progress, stars, owned cars and achievements,
 * all read from the game data each time it opens. Opening refreshes the labels, activates the
 * object, flags the top bar, enables the background collider and slides the panel in. Hiding
 * clears those flags and slides it back. The rename button saves the typed name only at a VIP
 * level above zero and otherwise sends the player to the shop.
 */
using System;
using UnityEngine;

public class X_UIInfoDetail : UIBaseWindow
{

	public X_UITopBar Topbar;
	public BoxCollider bgCollider;

	TweenPosition tweenposition;
	public UIInput myInput;
	public UILabel PlayerName, Career, Stars, CarCollect, Achievement;
	public GameObject ChangeNameBtn;



	//------------------------------------------------
	//Exend UIBaseWindow
	public override void initWindowAwake ()
	{
		InitWindowData ();
		base.initWindowAwake ();
		// The first TweenPosition found among the children drives both the enter slide and the
		// reverse slide.
		tweenposition = gameObject.transform.GetComponentInChildren<TweenPosition> ();
		AddBtnDelegateEvent (ChangeNameBtn, ChangeNameEvent);
		UpdateInfo ();
	}

	public override void InitWindowData ()
	{
		base.InitWindowData ();
		windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.NeedBack;
		windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.None;
	}

	public override void ShowWindow ()
	{
		UpdateInfo ();
		NGUITools.SetActive (gameObject, true);
		ShowLogicProcess ();
		IsLock = true;
		EnterAnimation ();
		
	}

	public void ChangeNameEvent (GameObject btn)
	{
		// At VIP level 0 the player is taken to the shop with shoptype 1 instead, after this
		// window is closed through ReturnWindow.
		if (X_GameData.Viplv > 0) {
			PlayerName.text = myInput.value;
			X_GameData.SavePlayerName (myInput.value);
		} else {
			UIManager.GetInstance ().ReturnWindow ();
			X_Shop.shoptype = 1;
			UIManager.GetInstance ().ShowWindow (UIResourceDefine.WindowID.WindowID_Shop);
		}
		
	}

	void ShowLogicProcess ()
	{
		Topbar.InfoShowState = true;
		bgCollider.enabled = true;
	}

	void hideLogicProcess ()
	{
		Topbar.InfoShowState = false;
		bgCollider.enabled = false;
	}

	public override void HideWindow (Action onComplete)
	{
		hideLogicProcess ();
		// The callback runs right away, not when the reverse tween ends.
		QuitAnimation ();
		if (onComplete != null)
			onComplete ();
	}

	public override void ResetWindow ()
	{
		base.ResetWindow ();
	}

	//-------------------------------------------
	//Player info
	public void UpdateInfo ()
	{
		PlayerName.text = X_GameData.ReadPlayerName ();
		// Career is shown against AllMatchNum (146) and stars against a fixed 438, e.g. "12/146".
		Career.text = X_GameData.GameCareerNum + "/" + X_GameData.AllMatchNum;
		Stars.text = X_GameData.GameStarNum + "/" + 438;
		CarCollect.text = X_CarData.OwnCarNum () + "";
		Achievement.text = X_GameManager.curCompleteAchieveCount + "/" + X_GameConfigs.instance.achievements.Length;
		
	}
	//---------------------------------------------
	//animation

	void EnterAnimation ()
	{
		// Rewinding first makes every open play the full tween from its start.
		tweenposition.ResetToBeginning ();
		tweenposition.PlayForward ();

	}


	void QuitAnimation ()
	{
		tweenposition.PlayReverse ();

	}
}

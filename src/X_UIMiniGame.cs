/*
 * Runs the spin-wheel popup. A spin is either free or costs Spincost diamonds through
 * AddUpdateMoney. The wheel is then started and both buttons are disabled until SpinProcessOver
 * adds the chosen reward and re-enables them. The coin and diamond labels count from the previous
 * balances to the current ones with TweenText. Show and hide slide the panel with one
 * TweenPosition, and ShowWindow holds IsLock until its slide ends. Closing goes through the
 * manager's message-box close for this window's ID.
 */
using UnityEngine;
using GameSlyce;

public class X_UIMiniGame : UIBaseWindow {

	public GameObject BtnClose,BtnSpin;

	public UILabel Coinlabel,Diamondlabel;

	TweenPosition tweenposition;

	TweenText tweentextCoin,tweentextDiamond;

	/// <summary>
	/// These are the balances before the latest change, and UpdateMoney uses them as the start of
	/// the count.
	/// </summary>
	int PreCoin,PreDiamond;

	bool CanFreeSpin;

	public override void initWindowAwake (){
		InitWindowData ();
		base.initWindowAwake ();
		tweenposition = transform.GetComponentInChildren<TweenPosition> ();
		AddBtnDelegateEvent (BtnClose, Event_Click);
		AddBtnDelegateEvent (BtnSpin, Event_Click);
	}
	public override void InitWindowData ()
	{
		base.InitWindowData ();
		windowData.uiwindowtype = UIResourceDefine.UIWindowType.PopUp;
		windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.DoNothing;
		windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.WithBg;
		tweentextCoin=Coinlabel.GetComponent<TweenText>();
		tweentextDiamond=Diamondlabel.GetComponent<TweenText>();
		PreCoin=X_GameData.PlayerCoins;
		PreDiamond=X_GameData.PlayerDiamod;
		UpdateMoney();
		
	}

	bool AddUpdateMoney(bool IsCoin,int Add){
		PreCoin=X_GameData.PlayerCoins;
		PreDiamond=X_GameData.PlayerDiamod;

		// A negative Add is a spend, and it fails without touching data when the balance is short.
		// For example, 50 diamonds with Add = -100 gives 50 < 100, so it returns false. The Pre
		// values are already refreshed at this point, so a later tween starts from the current
		// balance.
		if((IsCoin&&X_GameData.PlayerCoins<(-Add))||(!IsCoin&&X_GameData.PlayerDiamod<(-Add)))return false;
		if(IsCoin)
		{
			X_GameData.PlayerCoins+=Add;
			X_GameData.SaveCoins(X_GameData.PlayerCoins);
		}
		else
		{
			X_GameData.PlayerDiamod+=Add;
			X_GameData.SaveDiamond(X_GameData.PlayerDiamod);
		}
		X_GameData.SaveData();
		UpdateMoney();
		return true;
	}
	void UpdateMoney(){
		// Rewinding before setting from and to restarts the count on every change instead of
		// continuing an older one.
		tweentextCoin.ResetToBeginning();
		tweentextCoin.from=PreCoin;
		tweentextCoin.to=X_GameData.PlayerCoins;
		tweentextCoin.PlayForward();
		tweentextDiamond.ResetToBeginning();
		tweentextDiamond.from=PreDiamond;
		tweentextDiamond.to=X_GameData.PlayerDiamod;
		tweentextDiamond.PlayForward();

	}
	void Event_Click(GameObject btn){
		AudioController.playSound (AUDIO_NAME.ButtonPress);
		if (btn == BtnClose) {
			UIManager.GetInstance().CloseMessageBox(GetID);
		}
		if(btn==BtnSpin){
			if(CanFreeSpin){
				X_SpinWheel.Instance.StartSpin();
				ButtonState(false);
			}
			else if(AddUpdateMoney(false,-X_SpinWheelConfigs.Instance.Spincost)){
				X_SpinWheel.Instance.StartSpin();
				ButtonState(false);
			}
			else Debug.Log("coin is not enough!");
		}
	}

	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			UIManager.GetInstance().CloseMessageBox(GetID);
		}
		
	}

	// The window's buttons take no click while the wheel turns.
	void ButtonState(bool state){
		BtnClose.GetComponent<UIButton>().isEnabled=state;
		BtnSpin.GetComponent<UIButton>().isEnabled=state;
	}

	public void SpinProcessOver(int rewardIndex){
		X_RewardItem item=X_SpinWheelConfigs.Instance.rewarItem[rewardIndex];
		// Rewards of any type other than Coin go to diamonds.
		if(AddUpdateMoney(item.rewardType==X_RewardType.Coin,item.rewardQuantity))
		Debug.Log(X_GameData.PlayerCoins);
		ButtonState(true);
	}

	
	#region UI Process

	public override void ShowWindow ()
	{
		NGUITools.SetActive (gameObject, true);

		UIManager.GetInstance().IsBoxMessengeShow=true;
		
		IsLock = true;
		EnterAnimation (() => {
			IsLock = false;
		});

	}
	
	public override void HideWindow (System.Action onComplete)
	{
		IsLock = true;
		QuitAnimation (() => {
			NGUITools.SetActive (gameObject, false);
			if (onComplete != null)
				onComplete ();
			
		});
	}

	public override void ResetWindow ()
	{
		base.ResetWindow ();
	}

	#endregion

	
	#region Animation
	
	void EnterAnimation (EventDelegate.Callback onComplete)
	{
		tweenposition.PlayForward ();
		// Set replaces any callback already on onFinished, so the quit callback displaces the
		// enter one and only the latest one runs.
		EventDelegate.Set (tweenposition.onFinished, onComplete);
	}

	void QuitAnimation (EventDelegate.Callback onComplete)
	{
		tweenposition.PlayReverse ();
		EventDelegate.Set (tweenposition.onFinished, onComplete);

	}
	
	#endregion
}

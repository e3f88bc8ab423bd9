/*
 * Fixed top bar that shows coins, diamonds and stars, with buttons for back, task, shop, top-ups
 * and player info. Every button is routed through Event_Setting to UIManager. Showing the bar sets
 * the static instance and refreshes its labels from X_GameData.
 */
using UnityEngine;

public class X_UITopBar : UIBaseWindow {

	public GameObject BtnBack;
	public GameObject BtnTask;
	public GameObject BtnShop;
	public GameObject BtnCoinPlus;
	public GameObject BtnDiamondPlus;
	public GameObject BtnPlayerInfo;

	public UILabel CoinNum;
	public UILabel DiamondNum;
	public UILabel StarNum;

	/// <summary>
	/// Set on each show; when it is still null, the Instance property falls back to searching the
	/// scene.
	/// </summary>
	public static X_UITopBar _instance;

	public bool InfoShowState = false;
	
	private void Init()
	{
		_instance = this;
		UpdateMoney();
		X_GameData.ReadAllStarCount();
		// The star label is written after ReadAllStarCount has run.
		StarNum.text = X_GameData.GameStarNum.ToString();
	}

	public void UpdateMoney()
	{
		CoinNum.text = X_GameData.PlayerCoins.ToString();
		DiamondNum.text = X_GameData.PlayerDiamod.ToString();
	}
	
	public void Event_Setting(GameObject btn)
	{
		AudioController.playSound(AUDIO_NAME.ButtonPress);
		if (btn == BtnBack){
			UIManager.GetInstance().ReturnWindow();
		}
		else if(btn == BtnShop)
		{
			TelnebexSdkFacade.SendAnalytics("click","topbar_shop");
			// The shop, coin and diamond buttons all open the shop with shoptype 0 and differ only
			// in the analytics event they send.
			X_Shop.shoptype = 0;
			UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_Shop);
		}
		else if(btn == BtnTask)
		{
			TelnebexSdkFacade.SendAnalytics("click","topbar_task");
			UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_Task);
		}
		else if (btn == BtnCoinPlus)
		{
			TelnebexSdkFacade.SendAnalytics("click","topbar_add_coin");
			X_Shop.shoptype = 0;
			UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_Shop);
		}
		else if (btn == BtnDiamondPlus)
		{
			TelnebexSdkFacade.SendAnalytics("click","topbar_add_diamond");
			X_Shop.shoptype = 0;
			UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_Shop);
		}
		else if(btn == BtnPlayerInfo) 
		{ 
			// InfoShowState is not changed here; when it is set, the press goes back instead of
			// opening the info detail window.
			if(InfoShowState){
				UIManager.GetInstance().ReturnWindow();
			}
			else
			{
				UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.windowID_InfoDetail);
			}
		}
	}

	public override void initWindowAwake()
	{
		base.initWindowAwake();
		foreach (GameObject btn in new GameObject[] { BtnBack, BtnTask, BtnShop, BtnCoinPlus, BtnDiamondPlus, BtnPlayerInfo })
			AddBtnDelegateEvent(btn, Event_Setting);
	}

	public override void InitWindowData()
	{
		base.InitWindowData();
		windowData.uiwindowtype = UIResourceDefine.UIWindowType.Fixed;
	}

	public override void ShowWindow()
	{
		gameObject.SetActive(true);
		Init();
	}

	public static X_UITopBar Instance{
		get{
			if(_instance == null){
				_instance = UnityEngine.Object.FindObjectOfType<X_UITopBar>();
			}
			return _instance;
		}
	}
}

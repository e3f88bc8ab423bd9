/*
 * Settings popup with sliders for sound volume, music volume, control sensitivity and quality.
 * Values are read from GameData into the sliders on enable and written back for every slider on
 * disable, so closing the popup saves them. Showing and hiding play one position tween forward or
 * backward, and IsLock stays set until the show tween finishes.
 */
using UnityEngine;
using System;

/// <summary>
/// 设置界面
/// </summary>
public class X_UISetting : UIBaseWindow
{
	#region  UI引用
	public GameObject BtnClose;
	public UISlider[] AllSlider;

	private TweenPosition tweenposition;
	#endregion



	public override void initWindowAwake()
	{
		InitWindowData();
		base.initWindowAwake();
		tweenposition = transform.GetComponentInChildren<TweenPosition>();
		AddBtnDelegateEvent(BtnClose, Event_Click);
	}
	
	public override void InitWindowData()
	{
		base.InitWindowData();
		windowData.uiwindowtype = UIResourceDefine.UIWindowType.PopUp;
		windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.DoNothing;
		windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.WithBg;
	}

	void OnEnable()
	{
		InitSliderValue();
	}

	void OnDisable()
	{

		for(int i = 0; i < AllSlider.Length; ++i)
		{
			SaveAdjust(i);
		}
	}

	/// <summary>
	/// 保存设置数据
	/// </summary>
	private void SaveAdjust(int sliderId)
	{
		// Slider values from 0 to 1 are stored as integers up to 255; a stored 200 loads as
		// 200/256 = 0.78125 and saves back as ceil(199.2) = 200.
		int value = Mathf.CeilToInt(AllSlider[sliderId].value*255);

		switch(sliderId)
		{
		   case 0:
		       GameData.SaveMusic(value, 0);
		       AudioController.SetSoundVolume();
		       break;
			case 1:
			   GameData.SaveMusic(value, 1);
			   AudioController.SetMusicVolume();
			   break;
			case 2:
			   // Sensitivity is kept in slot 0 under sensor control and in slot 1 otherwise, the
			   // same slot InitSliderValue reads.
			   GameData.SaveSenstive(value, GameData.IsSensorCtrl?0:1);
			   break;
			case 3:
			   GameData.SaveQualitySet(value);
			   break;
		}

	}

	/// <summary>
	/// 初始化滑块的数值
	/// </summary>
	private void InitSliderValue()
	{
		GameManager.currentType = (GameManager.ControlType)GameData.ReadControlType();
		AllSlider[0].value = GameData.ReadMusic(0)/256f;
		AllSlider[1].value = GameData.ReadMusic(1)/256f;
	    AllSlider[2].value = GameData.ReadSenstive(GameData.IsSensorCtrl?0:1)/256f;
		AllSlider[3].value = GameData.ReadQualitySet()/256f;
	}

	/// <summary>
	/// 点击事件
	/// </summary>
	void Event_Click(GameObject btn)
	{ 
		AudioController.playSound(AUDIO_NAME.ButtonPress);
		if(btn == BtnClose)
		{
			UIManager.GetInstance().CloseMessageBox(GetID);
		}
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			UIManager.GetInstance().CloseMessageBox(GetID);
		}
	}

	/// <summary>
	/// 进入显示界面
	/// </summary>
	public override void ShowWindow()
	{
		NGUITools.SetActive(gameObject, true);
		// Flags a message box as shown, which stops the match selection window from reacting to
		// Escape.
		UIManager.GetInstance().IsBoxMessengeShow = true;
		IsLock = true;
		EnterAnimation(()=>{IsLock=false;});
	}
	/// <summary>
	/// 进入隐藏界面
	/// </summary>
	public override void HideWindow(Action onComplete)
	{
		IsLock = true;
		QuitAnimation(()=>{
			NGUITools.SetActive(gameObject, false);
			if(onComplete != null)
			{
				onComplete();
			}
		});
	}
	/// <summary>
	/// 重置UI状态
	/// </summary>
	public override void ResetWindow()
	{
		base.ResetWindow();
	}

	private void EnterAnimation(EventDelegate.Callback onComplete)
	{
		tweenposition.PlayForward();
		// EventDelegate.Set replaces any earlier onFinished callback, so only the latest
		// animation's completion runs.
		EventDelegate.Set(tweenposition.onFinished, onComplete);
	}
	
	private void QuitAnimation(EventDelegate.Callback onComplete)
	{
		tweenposition.PlayReverse();
		EventDelegate.Set(tweenposition.onFinished, onComplete);
	}
}

/*
 * Pause window for a race. Its buttons resume, restart or leave to the main menu, and four sliders
 * edit sound, music, steering sensitivity and quality. Slider values load from saved data when the
 * window is enabled and are saved back when it is disabled, so edits persist whenever the pause
 * screen closes. The steering mode toggles share the sensitivity slider, which holds either the
 * sensor control value or the value shared by the other two modes.
 */
using UnityEngine;

public class X_GamePauseUI : UIBaseWindow
{
public GameObject[] AllBtns;
public GameObject BtnShareVideo;
public UISlider[] AllSlider;
public GameObject ControlModeHightlight_Sensor;
public GameObject ControlModeHightlight_simple;
public GameObject ControlModeHightlight_button;
public CarGameLogic mGameLogic;
	// Use this for initialization
	void Start () 
	{
		// The order of AllBtns sets each button's action: 0 resumes, 1 restarts and 2 goes to the
		// menu.
		for(int i=0;i<AllBtns.GetLength(0);i++)
		{
			AddBtnDelegateEvent(AllBtns[i],Event_AllBtnClick);
		}
		AddBtnDelegateEvent(BtnShareVideo,Event_ShareVideo);
		BtnShareVideo.SetActive(false);//默认不显示分享视频按钮
	}

	void Event_ShareVideo(GameObject btn)
	{
		TelnebexSdkFacade.SendAnalytics("click","pause_share_video");
		TelnebexSdkFacade.ShareLastRecording();
	}
	void Event_AllBtnClick(GameObject btn)
	{
		int CurrentID = 0;
		// A sender not found in AllBtns keeps ID 0 and takes the resume action.
		for(int i = 0;i<AllBtns.GetLength(0);i++)
		{
			if(AllBtns[i]==btn)
				CurrentID = i;
		}
		
		switch(CurrentID)
		{
		case 0:
			// Recording is resumed only if it was paused, and the time scale goes back to 1 so the
			// game runs again.
			if(TelnebexSdkFacade.IsPaused())
			{
				TelnebexSdkFacade.ResumeRecording();
			}
			Time.timeScale = 1;
			this.gameObject.SetActive(false);
			GameScenceState.ReturnCurrentState();
			GameManager.DisableFeatureView();
			AudioController.resumeSounds();
			TelnebexSdkFacade.SendAnalytics("click","pause_resume_game");
			break;
		case 1:
			TelnebexSdkFacade.StopRecording();
			Time.timeScale = 1;
			GameManager.GameReStart();
			GameManager.DisableFeatureView();
			AudioController.stopAllSounds();
			mGameLogic.Destory();
			Application.LoadLevel("LoadScence");
			TelnebexSdkFacade.SendAnalytics("click","pause_restart_game");
			break;
		case 2:
			TelnebexSdkFacade.StopRecording();
			Time.timeScale = 1;
			// Quick races return to the quick race menu; every other mode returns to the career
			// level menu.
			if(GameManager.ModeType==GameManager.MODETYPE.QUICKRACE)
				MainMenuManager.MainMenuID=MainMenuManager.ST_MENU_QUICK_RACE;
			else
				MainMenuManager.MainMenuID=MainMenuManager.ST_MENU_CAREER_LEVEL;

			// The menu case sets nextLoadScence before loading LoadScence; restart loads
			// LoadScence without setting it.
			GameManager.nextLoadScence = "X_MainMenu";
			AudioController.stopAllSounds();
			GameManager.DisableFeatureView();
			mGameLogic.Destory();

			TelnebexSdkFacade.SendAnalytics("click","pause_go_mainmenu");
			Application.LoadLevel("LoadScence");
			break;
		
		}


	}
	void InitSliderValue()
	{
		//声音和音效用old data read;
		GameManager.currentType=(GameManager.ControlType)GameData.ReadControlType();
		// Saved values are divided by 256 for the 0 to 1 slider range. Sensitivity slot 0 belongs
		// to sensor control and slot 1 to the other modes.
		AllSlider[0].value = GameData.ReadMusic(0) / 256f;
		AllSlider[1].value = GameData.ReadMusic(1) / 256f;
		AllSlider[2].value = GameData.ReadSenstive((GameData.IsSensorCtrl==true)?0:1) / 256f;
		AllSlider[3].value = GameData.ReadQualitySet() / 256f;
	}
	void SaveAdjust(int sliderId)//关闭界面时，之前调节的需要保存
	{
		// For example, a slider at 0.3 saves as ceil(76.5) = 77, which reads back as 77/256 ≈
		// 0.301 and saves as 77 again, so reopening the window does not drift the value.
		int i = Mathf.CeilToInt(AllSlider[sliderId].value * 255f);
		switch(sliderId)
		{
		case 0:
			GameData.SaveMusic(i, 0);
			AudioController.SetSoundVolume();
			break;
		case 1:
			GameData.SaveMusic(i, 1);
			AudioController.SetMusicVolume();
			break;
		case 2:
			GameData.SaveSenstive(i, (GameData.IsSensorCtrl==true)?0:1);
			break;
		case 3:
			GameData.SaveQualitySet(i);
			break;
		}
	}

	
	void OnEnable()
	{
		InitSliderValue();
		RefreshHightLight();

	}

	void OnDisable()
	{
		// Saves all four sliders; sensitivity goes to the slot of the mode that is active when the
		// window closes.
		for(int i = 0;i<AllSlider.Length;i++)
		{
			SaveAdjust(i);
		}
	}
	public void SensorOnClick(){
		AudioController.playSound (AUDIO_NAME.ButtonPress);
		// Each steering toggle turns its mode on and the other two off. The sensitivity slider is
		// saved to the old mode's slot first, and RefreshHightLight loads the new mode's.
		SaveAdjust(2);
		GameData.IsSensorCtrl = true;
		GameData.IsSimpleCtrl =!GameData.IsSensorCtrl;
		GameData.IsButtonCtrl = !GameData.IsSensorCtrl;
		RefreshHightLight();
	}
	public void SimpleOnClick(){
		AudioController.playSound (AUDIO_NAME.ButtonPress);
		SaveAdjust(2);
		GameData.IsSimpleCtrl = true;
		GameData.IsButtonCtrl = !GameData.IsSimpleCtrl;
		GameData.IsSensorCtrl=!GameData.IsSimpleCtrl;
		RefreshHightLight();

	}
	public void ButtonControlClick(){
		AudioController.playSound (AUDIO_NAME.ButtonPress);
		SaveAdjust(2);
		GameData.IsButtonCtrl = true;
		GameData.IsSensorCtrl = !GameData.IsButtonCtrl;
		GameData.IsSimpleCtrl=!GameData.IsButtonCtrl;
		RefreshHightLight();

	}
	void RefreshHightLight()
	{
		ControlModeHightlight_Sensor.SetActive(GameData.IsSensorCtrl);
		ControlModeHightlight_simple.SetActive(GameData.IsSimpleCtrl);
		ControlModeHightlight_button.SetActive(GameData.IsButtonCtrl);
		// Reloads sensitivity from the newly active mode's slot: sensor uses slot 0, while simple
		// and button share slot 1.
		AllSlider[2].value = GameData.ReadSenstive((GameData.IsSensorCtrl==true)?0:1) / 256f;

	}

	public void Awake()
	{
		Debug.Log("Pause_Awake");
	}
	public void OnDestroy()
	{
		Debug.Log("Pause_DEstroy");
	}
}

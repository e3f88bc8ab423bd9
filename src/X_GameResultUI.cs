/*
 * Result screen after a race, with a score page and a car repair page. initFinishResult fills in
 * rank, time, rewards and stars, and loads the current car's damage, repair state, repair cost and
 * repair time. Update then redraws the repair panel every frame from that state. Repair has two
 * steps: paying coins starts a timed repair, and while it runs, diamonds or a rewarded ad end it
 * at once, as does the timer running out. Each change to damage or repair state is saved for that
 * car.
 */
using UnityEngine;
using System.Collections;

public class X_GameResultUI : UIState
{
	public GameObject[] allButtons;
	public CarGameLogic mGameLogic;
	public GameObject BtnRestart;
	public GameObject BtnShare;
	public GameObject BtnRate;
	public GameObject BtnScoreNext;
	public GameObject BtnShareVideo;
	public GameObject ScorePage;
	public GameObject RepairePage;
	public UILabel Rank;
	public UILabel Usetime;
	public UILabel Score;
	public UILabel CoinReward;
	public UILabel ExtraBonus_fly;
	public UILabel ExtraBonus_nitroPerfect;
	public UILabel ExtraBonus_safedrive;
	public UILabel DriftTimes;
	public UILabel NitroTime;
	public UILabel SafeDriveTime;
	public GameObject[] Stars;


	public GameObject BtnRepair;
	public GameObject BtnRepaireNext;
	public GameObject BtnVideo;
	public UISprite RepaireProgress;
	public UILabel CoinsLabel;
	public UILabel DiamondeLabel;
	public UILabel RepaireTimelabel;
	public UILabel RepaireCostLabel;
	public UISprite RepaireCostsprite;
	private float NeedRepairetime;
	private int NeedCost;
	private bool Repairestate;
	private int CarDamageLevel;
	private int CurrentCarIndex;

	public GameObject rankStar;
	public GameObject mainLabel;
	public GameObject rankNum;
	public GameObject rankNum1;

	public GameObject lapNum;
	public GameObject usedTimeTotal;
	public GameObject betResultNum;
	public GameObject rewardNum;
	void Awake()
	{
		// All eight buttons share one handler, which compares the sender against each field.
		foreach(GameObject btn in new GameObject[] { BtnRestart, BtnShare, BtnRate, BtnScoreNext, BtnShareVideo, BtnRepair, BtnRepaireNext, BtnVideo })
			UIEventListener.Get(btn).onClick = ButtonsOnClick;
	}
	void Update()
	{
		UpdateRepaireState();
	}
	void UpdateRepaireState()
	{
		// A damage level of 10 or below disables the repair button and shows zero time and zero
		// cost.
		if(CarDamageLevel <= 10)
		{
			BtnRepair.GetComponent<UIButton>().isEnabled = false;
			BtnRepair.transform.FindChild("label").GetComponent<UILabel>().text = "Repaire";
			RepaireTimelabel.text = MyTool.StyleTime(0);
			RepaireCostsprite.spriteName = "coin";
			RepaireCostLabel.text = string.Empty + 0;
			RepaireProgress.spriteName = "levelbg";
			RepaireProgress.fillAmount = 1;
			return;	
		}
		else if(Repairestate)
		{
			// Remaining time is read again each frame, and progress uses a scale of 200. For
			// example, 50 remaining fills (200 - 50) / 200 = 0.75.
			NeedRepairetime = TimeManger.Instance.GetRepaireRemainTime(CurrentCarIndex);
			RepaireProgress.spriteName = "repair_value";
			RepaireProgress.fillAmount = (200f - NeedRepairetime) / 200f;
			RepaireTimelabel.text = TimeManger.Instance.translate(NeedRepairetime);
			RepaireCostsprite.spriteName = "diamond";
			BtnRepair.transform.FindChild("label").GetComponent<UILabel>().text = "Finish now";
			RepaireCostLabel.text = NeedCost.ToString();
			// When the timer goes negative the repair finishes: the state is cleared, damage is
			// saved as 0, and the next frame takes the no-damage branch.
			if(NeedRepairetime < 0)
			{
				Repairestate = false;
				X_GameData.SaveCarRepaireState(CurrentCarIndex,false);
				CarDamageLevel = 0;
				X_GameData.SaveCarDamageLevel(CurrentCarIndex,CarDamageLevel);
			}
				
		}
		else
		{
			// No repair is running, so the panel shows the full repair time and the coin cost set
			// in initFinishResult.
			RepaireTimelabel.text = TimeManger.Instance.translate(NeedRepairetime);
			RepaireProgress.spriteName = "repair_value";
			RepaireProgress.fillAmount = (200f - NeedRepairetime) / 200f;
			BtnRepair.transform.FindChild("label").GetComponent<UILabel>().text = "Repaire";
			RepaireCostsprite.spriteName = "coin";
			RepaireCostLabel.text = NeedCost.ToString();

		}
	}
	void AddRefreshMoney(bool isCoinStyle,int num)
	{
		// A num of 0 only refreshes the coin and diamond labels; a negative num spends that
		// amount.
		if(num != 0)
		{
			if(isCoinStyle)
			{
				X_GameData.PlayerCoins += num;
				X_GameData.SaveCoins(X_GameData.PlayerCoins);
			}
			else
			{
				X_GameData.PlayerDiamod += num;
				X_GameData.SaveDiamond(X_GameData.PlayerDiamod);
			}
		}
		CoinsLabel.text = X_GameData.PlayerCoins.ToString();
		DiamondeLabel.text = X_GameData.PlayerDiamod.ToString();
	}
	void ShowGradeStar(int gradeLevel)
	{
		// Grade 0 is best, and stars = 3 - grade, so grade 1 gives 2 stars. The saved count is
		// replaced only by a higher one.
		int NewCount=3-gradeLevel;
		int Oldcount=X_GameData.LevelStarNum[GameManager.CurMatch.Index];
		if(NewCount>Oldcount)
		{
			X_GameData.SaveLevelStarSum(GameManager.CurMatch.Index,NewCount);
		}
		switch(gradeLevel)
		{
		case 0:
			Stars[0].SetActive(true);
			Stars[1].SetActive(true);
			Stars[2].SetActive(true);
			break;
		case 1:
			Stars[0].SetActive(true);
			Stars[1].SetActive(true);
			Stars[2].SetActive(false);
			break;
		case 2:
			Stars[0].SetActive(true);
			Stars[1].SetActive(false);
			Stars[2].SetActive(false);
			break;
		default:
			Stars[0].SetActive(false);
			Stars[1].SetActive(false);
			Stars[2].SetActive(false);
			break;
		
		}
	}
		
	void CanGoContinue(int gradeLevel)
	{
		if(GameManager.ModeType != GameManager.MODETYPE.QUICKRACE)
		{
			int currentLevel = GameManager.currentSelectLevel % CONSTS.EVERY_PASS_LEVEL_COUNT;
			int tempReadLevel = GameData.ReadLevelUnlock(GameManager.currentPass);

			// A level counts as already cleared when it is below the highest unlocked level, or
			// when the pass's last level is unlocked and has a saved grade below GRADE_LEVEL. In
			// that case the lower (better) grade is kept.
			if(currentLevel < tempReadLevel || (tempReadLevel == CONSTS.EVERY_PASS_LEVEL_COUNT-1 && GameData.ReadLevelGetGrade((GameManager.currentPass + 1) * CONSTS.EVERY_PASS_LEVEL_COUNT - 1) < CONSTS.GRADE_LEVEL))
			{
				GameData.SaveLevelGrade(GameManager.currentSelectLevel, Mathf.Min(gradeLevel, GameData.ReadLevelGetGrade(GameManager.currentSelectLevel)));
				SetUnLockPass();
				allButtons[1].GetComponent<BoxCollider>().enabled = true;
			}
			else if(gradeLevel > 2)
			{
				// A first clear with a grade above 2 saves nothing and disables the collider on
				// allButtons[1].
				allButtons[1].GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				GameData.SaveLevelGrade(GameManager.currentSelectLevel, gradeLevel);
				SetUnLockPass();
				allButtons[1].GetComponent<BoxCollider>().enabled = true;
				// The last level of a pass unlocks no further level here; passes unlock through
				// SetUnLockPass.
				if(currentLevel != CONSTS.EVERY_PASS_LEVEL_COUNT-1)
				{
					GameData.SaveLevelUnlock(GameManager.currentPass, tempReadLevel + 1);
				}
			}
		}
		
	}

	void SetUnLockPass()
	{
		// Adds levelCpoints[level][grade] for each level graded below GRADE_LEVEL, then unlocks
		// every pass from 1 upward whose needCpoints threshold the total meets. Pass 0 is not
		// checked.
		int points = 0;
		for(int i = 0; i < CONSTS.LEVEL_COUNT; i++)
		{
			int grade = GameData.ReadLevelGetGrade(i);
			if(grade < CONSTS.GRADE_LEVEL)
				points += GameManager.levelCpoints[i][grade];
		}
		for(int i = 1; i < CONSTS.PASS_COUNT; i++)
		{
			if(points >= GameManager.needCpoints[i])
			{
				GameData.SaveTopicUnlok(i);
			}
		}
	}
	
	public void initFinishResult()
	{
		CurrentCarIndex = GameManager.currentCarType;
		Repairestate = X_GameData.CarRepairedState[CurrentCarIndex];
		CarDamageLevel = X_GameData.CarDamagelevel[CurrentCarIndex];
		// The cost table index comes from the damage level, and -1 or below means no cost. A car
		// that is already repairing is charged the diamond finish-now price; otherwise it is
		// charged the coin price.
		NeedCost = X_CarData.getCarDamageLevel(CarDamageLevel) <= -1 ? 0 : (Repairestate ? X_CarData.BaserepaireDiamondeFinishNow : X_CarData.BaseRepaireCoinCost)[X_CarData.getCarDamageLevel(CarDamageLevel)];
		NeedRepairetime = X_CarData.getCarDamageToRepaireTime(CurrentCarIndex,CarDamageLevel);
		AddRefreshMoney(true,0);
		ScorePage.SetActive(true);
		RepairePage.SetActive(false);

		// Besides drawing the stars, this raises the saved star count for this match if the new
		// count is higher.
		ShowGradeStar(mGameLogic.finishGetGradeLevel);
		int curRank=mGameLogic.GetCarRank(0)+1;
		Rank.text=curRank.ToString();
		if(GameMode.GetGameMode()==GameMode.Mode.TIME_TRIAL)
		{
			Usetime.text=TimeManger.Instance.translate(mGameLogic.playerBestTime);
		}
		else
		Usetime.text=TimeManger.Instance.translate(mGameLogic.UsedTime()); 
		CoinReward.text=mGameLogic.gamecoin.ToString();
		Score.text=mGameLogic.gameScore.ToString();
		//plus VIP effect
		float vipEffect=(X_GameData.Viplv<=0)?1.0f:1.5f;
		DriftTimes.text=mGameLogic.DriftTimes+"";
		NitroTime.text=mGameLogic.UseNitroTimes+"";
		SafeDriveTime.text=mGameLogic.SafeDriveTimes+"";
		
		// Any VIP level above 0 multiplies bonuses by 1.5. For example, 3 drifts give (int)(3 * 10
		// * 1.5) = 45.
		ExtraBonus_fly.text=((int)(mGameLogic.DriftTimes*10*vipEffect)).ToString();
		ExtraBonus_nitroPerfect.text=((int)(mGameLogic.UseNitroTimes*20*vipEffect)).ToString();
		ExtraBonus_safedrive.text=((int)(mGameLogic.SafeDriveTimes*5*vipEffect)).ToString();
	}
	public void ButtonsOnClick(GameObject obj)
	{
		if(obj == BtnRestart)
		{
			Time.timeScale = 1;
			GameManager.GameReStart();
			GameManager.DisableFeatureView();
			AudioController.stopAllSounds();
			mGameLogic.Destory();
			TelnebexSdkFacade.SendAnalytics("click","result_restart");
			Application.LoadLevel("LoadScence");
		}


		if(obj==BtnShareVideo)
		{
			TelnebexSdkFacade.SendAnalytics("click","result_share_video");
			TelnebexSdkFacade.ShareLastRecording();
		}

		if(obj == BtnRate)
			TelnebexSdkFacade.RateApp();
		if(obj == BtnShare)
		{
			//隐藏Banner;
			TelnebexSdkFacade.HideBannerAd();
			TelnebexSdkFacade.ShareApp();
			StartCoroutine(wait());
			TelnebexSdkFacade.SendAnalytics("click","result_share");
		}
		if(obj == BtnScoreNext)
		{
			TelnebexSdkFacade.SendAnalytics("click","result_repair_next");
			GameManager.DisableFeatureView();
			GameManager.nextLoadScence = "X_MainMenu";
			AudioController.stopAllSounds();
			mGameLogic.Destory();
			Application.LoadLevel("LoadScence");
		}


		if(obj == BtnRepair)
		{
			// While a repair runs, diamonds finish it at once; otherwise coins start it. Either
			// path does nothing when funds are short.
			if(Repairestate)
			{
				if(X_GameData.PlayerDiamod >= NeedCost)
				{
					TelnebexSdkFacade.SendAnalytics("click","result_repair_diamond");
					AddRefreshMoney(false,-NeedCost);
					Repairestate = false;
					X_GameData.SaveCarRepaireState(CurrentCarIndex,false);
					CarDamageLevel = 0;
					X_GameData.SaveCarDamageLevel(CurrentCarIndex,CarDamageLevel);
				}
			}	
			else
			{
				if(X_GameData.PlayerCoins >= NeedCost)
				{
					TelnebexSdkFacade.SendAnalytics("click","result_repair_coin");
					AddRefreshMoney(true,-NeedCost);
					Repairestate = true;
					X_GameData.SaveCarRepaireState(CurrentCarIndex,true);
					TimeManger.Instance.SaveCarRepaireTime(CurrentCarIndex,NeedRepairetime);
					// After starting a repair, the cost switches to the diamond finish-now price,
					// so the label and the next click charge diamonds.
					NeedCost = X_CarData.getCarDamageLevel(CarDamageLevel) <= -1 ? 0 : X_CarData.BaserepaireDiamondeFinishNow[X_CarData.getCarDamageLevel(CarDamageLevel)];

				}
			}
		}
		if(obj == BtnRepaireNext)
		{
			TelnebexSdkFacade.SendAnalytics("click","result_repair_next");
			GameManager.DisableFeatureView();
			GameManager.nextLoadScence = "X_MainMenu";
			AudioController.stopAllSounds();
			mGameLogic.Destory();
			Application.LoadLevel("LoadScence");
		}
		if(obj == BtnVideo)
		{
			TelnebexSdkFacade.SendAnalytics("click","result_repair_watchvideo");
			TelnebexSdkFacade.ShowRewardAd("123");
		}

	}

	IEnumerator wait()
	{
		// The banner was hidden before sharing and is shown again after a short delay.
		yield return new WaitForSeconds(0.05f);
		TelnebexSdkFacade.ShowBannerAd(0);
	}
	
	void OnEnable()
	{
		// The handler is attached only while the screen is enabled and removed in OnDisable, so a
		// hidden screen gets no reward events.
		TelnebexSdkListener.onRewardAdEvent += WatchVideoSuccess;
		Debug.Log("GameResult_ONenable");
		TelnebexSdkFacade.ShowMore("RR");
	}
	
	void OnDisable()
	{
		TelnebexSdkFacade.HideBannerAd();
		TelnebexSdkListener.onRewardAdEvent -= WatchVideoSuccess;
	}

	/**
	 * 观看表示成功后的回调处理方法.
	 * 
	 * 放置位置: 展示接口回调方法中(TelnebexSDKListener的onRewardAdEvent方法)
	 */
	void WatchVideoSuccess(string placement) {
		// A finished rewarded ad ends the repair and clears damage, the same as paying diamonds
		// but without any cost.
		Repairestate = false;
		X_GameData.SaveCarRepaireState(CurrentCarIndex,false);
		CarDamageLevel = 0;
		X_GameData.SaveCarDamageLevel(CurrentCarIndex,CarDamageLevel);
	}
}

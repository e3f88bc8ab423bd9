/*
 * Shows the matches of the current big level as a list, lets the player pick one, checks the car
 * the match requires, and then starts the race. ShowWindow calls ResetItem, which rebuilds the
 * list items from the game configs and selects the last saved match through ItemClick. ItemClick
 * stores that choice in curItem, curMatch, MatchIndex and the saved data, and fills in the detail
 * labels. When the race button is pressed, Event_Click reads that choice. It then either opens car
 * selection or saves the car and calls EnterGame, which loads the loading scene.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 选择比赛模式
/// </summary>
public class X_UISelectMode : UIBaseWindow
{
	#region UI引用
	public UILabel biglvName;
	public UILabel MatchDes;
	public UITexture ScenePicMax;
	public UITexture ScenePicMin;
	public UILabel Record;
	public UILabel RequireCar;
	public UILabel StarProgress;
	public GameObject BtnRacing;
	
	public GameObject PrefabItem;
	public UIScrollView scrollview;
	public UIGrid grid;
	#endregion


	/// <summary>
	/// Index into the current big level's match array; ResetItem restores it from saved data and
	/// each ItemClick replaces it.
	/// </summary>
	private int MatchIndex;

	/// <summary>
	/// 0是默认汽车
	/// </summary>
	private int CurrentCarIndex;
	
	/// <summary>
	/// Only ItemClick sets this, so the race button handler relies on ResetItem having clicked an
	/// item first.
	/// </summary>
	private X_GameConfigs.Match curMatch;

	private UIMatchItem curItem;

	/// <summary>
	/// ResetItem fills this list, and hiding or disabling the window clears it; ItemClick walks it
	/// to move the highlight.
	/// </summary>
	private List<UIMatchItem> MatchList = new List<UIMatchItem>();

	#region 录制提示
	public GameObject TipBox;
	public TweenScale  boxTweenscale;
	public GameObject BoxCancel;
	public GameObject BoxOk;
	#endregion

	public override void initWindowAwake()
	{
		InitWindowData();
		base.initWindowAwake();
		AddBtnDelegateEvent(BtnRacing,Event_Click);
		AddBtnDelegateEvent(BoxCancel, Event_Click);
		AddBtnDelegateEvent(BoxOk, Event_Click);
	}
	
	public override void InitWindowData()
	{
		base.InitWindowData();
		windowData.uiwindowtype = UIResourceDefine.UIWindowType.Normal;
		windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.HideOther;
		windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.None;
	}

	void Update()
	{
		// Escape goes back only while no message box is flagged as shown, so an open popup such as
		// settings gets the key instead.
		if(Input.GetKeyDown(KeyCode.Escape) && !UIManager.GetInstance().IsBoxMessengeShow)
		{
			UIManager.GetInstance().ReturnWindow();
		}
	}
	public void Event_Click(GameObject btn)
	{
		AudioController.playSound(AUDIO_NAME.ButtonPress);
		if (btn == BtnRacing)
		{
			TelnebexSdkFacade.SendAnalytics("click","racing_"+curItem.FieldName);
			// A positive needCarIdx names one required car; otherwise a CarRange other than None
			// accepts any car in that range; otherwise any car is allowed.
			if(curMatch.needCarIdx > 0)
			{
				// If the required car is still locked, the car selection window opens and the race
				// does not start; ForceNotAddStack is set only for that one call.
				if(!X_GameData.isCarUnlocked[curMatch.needCarIdx])
				{
					//前往购买车的界面
					ForceNotAddStack = true;
					UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_SelectCar);
					ForceNotAddStack = false;
					return;
				}
				else
				{
					X_GameData.SaveCurrentPlayerCar(curMatch.needCarIdx);
					CheckNextStep();
					return;
				}
			}
			else if(curMatch.needCarRange != X_GameConfigs.CarRange.None)
			{
				// A negative result means the player owns no car in the range; otherwise the best
				// car found there becomes the current car.
				if(X_CarData.GetBestIndexFromRange(curMatch.needCarRange) < 0)
				{
					//前往购买车的界面
					ForceNotAddStack = true;
					UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_SelectCar);
					ForceNotAddStack = false;
					return;
				}
				else
				{
					X_GameData.SaveCurrentPlayerCar(X_CarData.GetBestIndexFromRange(curMatch.needCarRange));
					CheckNextStep();
					return;
				}
			}
			else
			{
				CheckNextStep();
			}
			
				
		}
		if(btn == BoxCancel)
		{
			TelnebexSdkFacade.SendAnalytics("click","unrecord_video");
			EnterGame();
			GameManager.IsNeedRecordVideo = false;
		}
		
		if(btn == BoxOk)
		{
			TelnebexSdkFacade.SendAnalytics("click","record_video");
			GameManager.IsNeedRecordVideo = true;
			EnterGame();
		}
	}

	private void CheckNextStep()
	{
		EnterGame();
	}
	private void ShowChooseBox()
	{
		boxTweenscale.ResetToBeginning();
		TipBox.SetActive(true);
		boxTweenscale.PlayForward();
	}

	private void EnterGame()
	{ 
		// The match is looked up again from the configs by CurBigLv and MatchIndex, and the race
		// is initialised and the data saved before the loading scene loads.
		GameManager.CurMatch = X_GameConfigs.instance.matchLevels[GameManager.CurBigLv].matches[MatchIndex];
		GameManager.X_GoRaceInit();
		X_GameData.SaveData();
		Application.LoadLevel("LoadScence");
	}


	private void ResetItem()
	{
		CurrentCarIndex = X_GameData.ReadCurrentPlayerCar();

		MatchIndex = X_GameData.ReadBigLevelLastSelectsub(GameManager.CurBigLv);
		X_GameConfigs.MatchLevel[] Matcheslevels = X_GameConfigs.instance.matchLevels;
		X_GameConfigs.MatchLevel Matcheslevel = Matcheslevels[GameManager.CurBigLv];

		biglvName.text = Matcheslevel.name;
		
		// Each match is worth three stars, so 5 matches and 7 earned stars read 7/15.
		StarProgress.text = X_GameData.ReadBigLevelStar(GameManager.CurBigLv)+"/"+Matcheslevel.matches.Length*3;

		bool lastBigLevelcount = X_GameData.isbiglvUnlocked(GameManager.CurBigLv);
		bool powerUnlock = X_GameData.ReadBigLvUnlockStyle(GameManager.CurBigLv);
		int count = Matcheslevel.matches.Length;
		int index = 0;

		UIMatchItem item = null;
		X_GameConfigs.Match matchInfo = null;

		//将之前的删除
		List<Transform> templist = grid.GetChildList ();
		// Old items are destroyed and their click handler removed before new ones are built, so
		// showing the window again does not stack items.
		foreach(Transform t in templist)
		{
			RemoveBtnDelegateEvent(t.gameObject, ItemClick);
			Destroy(t.gameObject);
		}
		grid.repositionNow = true;
		for(; index < count; ++index)
		{
			matchInfo = Matcheslevel.matches[index];
			GameObject itemObj = (GameObject)Instantiate (PrefabItem);
			itemObj.transform.parent = grid.transform;
			itemObj.transform.localScale = Vector3.one;
			item = itemObj.GetComponent<UIMatchItem>();
			item.index = index;
			AddBtnDelegateEvent(itemObj.gameObject, ItemClick);
			// A match is open if the big level's unlock style flag is set, or if the big level is
			// unlocked and the total stars reach unlockStarNum; 12 stars against 15 stays locked.
			bool isunlock = powerUnlock||(lastBigLevelcount && X_GameData.GameStarNum>=matchInfo.unlockStarNum);
			item.UpdateItemState(isunlock, matchInfo.unlockStarNum);

			MatchList.Add(item);
		}

		// The saved last selection must be below the match count, because it indexes MatchList
		// directly.
		ItemClick(MatchList[MatchIndex].gameObject);
		grid.Reposition();
		scrollview.ResetPosition();
	}

	
	private void ItemClick(GameObject itembtn)
	{
		AudioController.playSound(AUDIO_NAME.ButtonPress);
		UIMatchItem clickedItem = itembtn.GetComponent<UIMatchItem>();
		curItem = clickedItem;
		MatchIndex = clickedItem.index;
		GameManager.CruSubLv = MatchIndex;
		X_GameData.SaveBigLevelLastSelectsub(GameManager.CurBigLv, MatchIndex);
		curMatch = X_GameConfigs.instance.matchLevels[GameManager.CurBigLv].matches[MatchIndex];
		foreach(UIMatchItem item in MatchList)
		{
			if(item == clickedItem)
			{
				item.CurrentSprite.gameObject.SetActive(true);
			}
			else
			{
				item.CurrentSprite.gameObject.SetActive(false);
			}
		}
		// A locked item can still be selected to view its details, but the race button is
		// disabled.
		if(clickedItem.UnlockState)
		{
			BtnRacing.GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			BtnRacing.GetComponent<UIButton>().isEnabled = false;		
		}

		MatchDes.text = X_GameConfigs.GetMatchDes(curMatch.gamemode);
		ScenePicMax.mainTexture = Resources.Load("ScenePic/"+curMatch.scenename)as Texture;
		ScenePicMin.mainTexture = Resources.Load("ScenePic/"+curMatch.scenename) as Texture;
		Record.text = FloatToString(X_GameData.ReadGrade(curMatch.Index));
		if(curMatch.needCarIdx > 0)
		{
			RequireCar.text = X_GameConfigs.GetCarNameByindex(curMatch.needCarIdx);
		}
		else if(curMatch.needCarRange != X_GameConfigs.CarRange.None)
		{
			RequireCar.text = "Only '"+curMatch.needCarRange.ToString() +"' Level Car";
		}
		else
		{
			RequireCar.text = "Any Car";
		}
		TweenPosition tween = BtnRacing.GetComponent<TweenPosition>();
		tween.ResetToBeginning();
		tween.PlayForward();
	}

	private string FloatToString(float grade)
	{
		string gradestr = string.Empty;
		// Time modes show whole seconds as hh:mm:ss, so 3725.6 gives 01:02:05; knockout shows a
		// distance such as 850m; any other mode gives an empty string.
		switch(curMatch.gamemode)
		{
		case GameMode.Mode.NORMAL_MATCH:
		case GameMode.Mode.TIME_TRIAL:
		case GameMode.Mode.SURVIVAL_MATCH:
			int grade_int = (int)grade;
			int hous = grade_int/3600;
			int mins= grade_int%3600/60;
			int sec = (grade_int%3600)%60;
			gradestr = string.Format("{0:00}:{1:00}:{2:00}",hous,mins,sec);
			break;
		case GameMode.Mode.KONCKOUT_MATCH:
			gradestr = grade+"m";
			break;
		}
		return gradestr;
	}
	/// <summary>
	/// 进入显示界面
	/// </summary>
	public override void ShowWindow()
	{
		NGUITools.SetActive(gameObject, true);
		// The list is rebuilt only when the window was not already shown.
		if(!IsShow)
		{
			ResetItem();
		}
		IsShow = true;
	}
	/// <summary>
	/// 进入隐藏界面
	/// </summary>
	public override void HideWindow(Action onComplete)
	{
		IsShow = false;
		base.HideWindow(onComplete);
		MatchList.Clear();
	}

	void OnDisable()
	{
		MatchList.Clear();
	}
	/// <summary>
	/// 重置UI状态
	/// </summary>
	public override void ResetWindow()
	{
		base.ResetWindow();
	}
}

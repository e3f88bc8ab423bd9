/*
 * Builds the mission window once and refreshes it on each open. InitItem clones one template item
 * per daily task and per achievement into two grids. ShowWindow then tells each clone which config
 * entry it shows. Daily tasks come from dailyTasks through the indices in taskIdxes, and
 * achievements come straight from the achievements array. Each clone's reward button is wired to
 * that clone's own OnGetReward.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class X_UIMission : UIBaseWindow {

	public enum ContentType{
		Task=0
			,Achieve=1
			,None=2
	}
	public UIScrollView task_scrollview;
	public UIScrollView achievement_scrollview;
	public GameObject originItem;

	public UIGrid Panel_task;
	public UIGrid Panel_achieve;

	private List<X_MissionItem> AchieveItems=new List<X_MissionItem>();
	private List<X_MissionItem> TaskItems=new List<X_MissionItem>();
	public override void initWindowAwake ()
	{
		InitWindowData ();
		base.initWindowAwake ();
		InitItem();
	}
	public override void InitWindowData ()
	{
		base.InitWindowData ();
		windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.NeedBack;
		windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.None;
	}
	void InitItem(){
		X_GameConfigs.MissionSet[] sets=null;int iterIdx=0;
		X_MissionItem itemComponent = null;
		ContentType contenttype=ContentType.None;
		Transform trans=Panel_task.transform;
		// Pass 0 fills the task grid and pass 1 fills the achievement grid; the same clone code
		// runs for both.
		for(iterIdx=0;iterIdx<2;iterIdx++){
			if(iterIdx==0){
				contenttype=ContentType.Task;
				trans=Panel_task.transform;
				sets=new X_GameConfigs.MissionSet[X_GameManager.Instance.taskIdxes.Length];
				for(int i=0,length=sets.Length;i<length;i++){
					sets[i]=X_GameConfigs.instance.dailyTasks[X_GameManager.Instance.taskIdxes[i]];
				}
			}
			else{
				contenttype=ContentType.Achieve;
				trans=Panel_achieve.transform;
				sets=X_GameConfigs.instance.achievements;
			
			}
			if(sets!=null){
				for(int i=0,length=sets.Length;i<length;i++){		
					GameObject go = GameObject.Instantiate (originItem) as GameObject;		
					itemComponent = go.GetComponent<X_MissionItem>();		
					itemComponent.transform.SetParent (trans);
					// Scale, rotation and z are reset after reparenting so that each clone sits
					// flat in its grid at unit size.
					itemComponent.transform.localScale = Vector3.one;
					itemComponent.transform.localRotation = Quaternion.identity;
					Vector3 pos = itemComponent.transform.localPosition;
					pos.z = 0;
					itemComponent.transform.localPosition = pos;
					AddBtnDelegateEvent(itemComponent.btngetReward, itemComponent.OnGetReward);
					if(contenttype==ContentType.Task){				
						itemComponent.name="TaskMission_"+i;
						TaskItems.Add(itemComponent);
					}
					else{
						itemComponent.name="Achievement_"+i;
						AchieveItems.Add(itemComponent);
					}
					
				}
			}
		}
		
	}
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape goes back only when no message box is open.
			if(!UIManager.GetInstance().IsBoxMessengeShow){
			UIManager.GetInstance().ReturnWindow();
			}
		}
	}
	public override void ShowWindow ()
	{
		NGUITools.SetActive (gameObject, true);
		for(int i=TaskItems.Count-1;i>=0;i--){
			// Task item i shows the config entry taskIdxes[i]. This assumes taskIdxes still has
			// the length it had when the items were built.
			TaskItems[i].updateState(X_GameManager.Instance.taskIdxes[i],i,ContentType.Task);
		}
		for(int i=AchieveItems.Count-1;i>=0;i--){
			// Achievements map one to one, so position i is also config index i.
			AchieveItems[i].updateState(i,i,ContentType.Achieve);
		}
		task_scrollview.ResetPosition ();
		achievement_scrollview.ResetPosition ();
		PlayTweenAni();
		IsLock = true;

	}
	public override void HideWindow (Action onComplete)
	{
		IsLock=true;
		base.HideWindow(onComplete);
	}
	public override void ResetWindow ()
	{
		base.ResetWindow ();
	}
}

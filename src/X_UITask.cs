/*
 * Window with a scroll view and a row of toggles; on show it marks the first toggle as starting
 * active, resets the scroll position and sets IsLock.
 */
using UnityEngine;
using System;

/// <summary>
/// 消息界面
/// </summary>
public class X_UITask : UIBaseWindow
{

	#region UI引用
	public UIScrollView scrollview;

	public UIToggle[] toggles;
	#endregion
	

	public override void initWindowAwake()
	{
		InitWindowData();
		base.initWindowAwake();

	}
	
	public override void InitWindowData()
	{
		base.InitWindowData();
		windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.NeedBack;
		windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.None;
	}

	private void RefreshAchievementData()
	{

	}

	private void RefreshTaskData()
	{

	}

	private void SetToggleShow(int Index)
	{
		// Only the toggle at Index gets startsActive; an index outside the array leaves them all
		// off.
		for(int i = 0; i < toggles.Length; ++i)
		{
			if(Index == i)
			{
				toggles[i].startsActive = true;
			}
			else
			{
				toggles[i].startsActive = false;
			}
		}
	}

	/// <summary>
	/// Logs the toggle's new checked state.
	/// </summary>
	public void OnValueChange(bool IsChecked)
	{
		if(IsChecked)
		{
			Debug.Log("true");
		}
		else
		{
			Debug.Log("false");
		}
	}
	/// <summary>
	/// 进入显示界面
	/// </summary>
	public override void ShowWindow()
	{
		SetToggleShow(0);
		NGUITools.SetActive(gameObject, true);
		RefreshAchievementData();
		RefreshTaskData();
		scrollview.ResetPosition();
		IsLock = true;
	}
	/// <summary>
	/// 进入隐藏界面
	/// </summary>
	public override void HideWindow(Action onComplete)
	{
		IsLock = true;
		base.HideWindow(onComplete);
	}
	/// <summary>
	/// 重置UI状态
	/// </summary>
	public override void ResetWindow()
	{
		base.ResetWindow();
	}
}

using UnityEngine;

/// <summary>
/// Car maintenance window in the base window system. It asks the system to hide other windows, uses
/// no collider, and sets IsLock both when shown and when hidden.
/// </summary>
public class X_MaintainCar : UIBaseWindow
{
	public override void initWindowAwake()
	{
		InitWindowData();
		base.initWindowAwake();
	}

	public override void InitWindowData()
	{
		base.InitWindowData();
		windowData.uiwindowshowmode=UIResourceDefine.UIWindowShowMode.HideOther;
		windowData.uiwindowcollidermode=UIResourceDefine.UIWindowColliderMode.None;
	}


	public override void ShowWindow()
	{
		NGUITools.SetActive(this.gameObject,true);
		IsLock=true;
	}


	public override void HideWindow(System.Action onComplete)
	{
		IsLock=true;
		base.HideWindow(onComplete);
	}

	public override void ResetWindow()
	{
		base.ResetWindow();
	}
}

/*
 * Car upgrade window that uses the HideOther show mode; showing it activates the object and sets
 * IsLock, and hiding sets IsLock before the base hide runs.
 */
using UnityEngine;
using System;

/// <summary>
/// 升级界面
/// </summary>
public class X_UIUpgradeCar : UIBaseWindow
{
	#region UI引用
	public UpgradeItem[] Items;
	public GameObject[] BtnItem;
	public GameObject BtnFullUpgrade;
	public UILabel FullUpgradePrice;
	public UISprite[] Process;
	public UILabel[] Value;
	#endregion

	/// <summary>
	/// 用来保存升级前的值，以换算升级多少
	/// </summary>
	private float[] preValue = new float[4];
	
	
	public override void initWindowAwake()
	{
		InitWindowData();
		base.initWindowAwake();
	}

	public override void InitWindowData()
	{
		base.InitWindowData();
		windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.HideOther;
		windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.None;
	}
	
	public override void ShowWindow()
	{
		NGUITools.SetActive(gameObject, true);
		// IsLock stays set after showing, since nothing in this class clears it.
		IsLock = true;
	}
	public override void HideWindow(Action onComplete)
	{
		IsLock = true;
		base.HideWindow(onComplete);
	}
	public override void ResetWindow()
	{
		base.ResetWindow();
	}
}

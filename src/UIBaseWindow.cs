using UnityEngine;
using System;

/// <summary>
/// How a window is shown, filled in by the window's InitWindowData.
/// </summary>
public class WindowData
{
	public UIResourceDefine.UIWindowType uiwindowtype = UIResourceDefine.UIWindowType.Normal;
	public UIResourceDefine.UIWindowShowMode uiwindowshowmode = UIResourceDefine.UIWindowShowMode.DoNothing;
	public UIResourceDefine.UIWindowColliderMode uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.None;
	public bool IsStartWindow = false;
}

/// <summary>
/// Base of the windows that UIManager shows. The id is set where the window sits under the UI root.
/// </summary>
public class UIBaseWindow : MonoBehaviour
{
	public UIResourceDefine.WindowID windowID;

	private WindowData data = new WindowData();
	private Func<bool> returnLogic;

	public WindowData windowData { get { return data; } }
	public UIResourceDefine.WindowID GetID { get { return windowID; } }
	public bool IsLock { get; set; }
	/// <summary>
	/// The window's own flag: UIManager leaves it to the window.
	/// </summary>
	public bool IsShow { get; set; }
	/// <summary>
	/// While set, a window hidden by another one is not brought back on return.
	/// </summary>
	public bool ForceNotAddStack { get; set; }

	void Awake()
	{
		initWindowAwake();
	}

	/// <summary>
	/// Runs when the window first wakes; windows wire their buttons here.
	/// </summary>
	public virtual void initWindowAwake()
	{
	}

	public virtual void InitWindowData()
	{
		data = new WindowData();
	}

	public virtual void ShowWindow()
	{
		NGUITools.SetActive(gameObject, true);
	}

	public virtual void HideWindow(Action onComplete)
	{
		NGUITools.SetActive(gameObject, false);
		if (onComplete != null)
			onComplete();
	}

	public virtual void ResetWindow()
	{
		IsLock = false;
		returnLogic = null;
	}

	/// <summary>
	/// Runs when the window is asked to show while it is already shown.
	/// </summary>
	public virtual void RefreshWindow()
	{
		ShowWindow();
	}

	public void AddBtnDelegateEvent(GameObject btn, UIEventListener.VoidDelegate handler)
	{
		UIEventListener.Get(btn).onClick += handler;
	}

	public void RemoveBtnDelegateEvent(GameObject btn, UIEventListener.VoidDelegate handler)
	{
		UIEventListener.Get(btn).onClick -= handler;
	}

	/// <summary>
	/// Logic that UIManager.ReturnWindow asks first; when it returns true the window stays.
	/// </summary>
	public void RegisterReturnLogic(Func<bool> logic)
	{
		returnLogic = logic;
	}

	public bool RunReturnLogic()
	{
		return returnLogic != null && returnLogic();
	}

	/// <summary>
	/// Replays the window's tweens from their start.
	/// </summary>
	public void PlayTweenAni()
	{
		foreach (UITweener tween in GetComponentsInChildren<UITweener>())
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}
}

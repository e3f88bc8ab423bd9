using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Finds the windows under the UI root and shows the start window. A window shown with HideOther
/// hides the normal windows in view and brings them back on ReturnWindow; a NeedBack window is
/// closed by ReturnWindow. Pop-ups and the fixed top bar are shown and hidden as they are.
/// </summary>
public class UIManager : MonoBehaviour
{
	private static UIManager instance;

	private Dictionary<UIResourceDefine.WindowID, UIBaseWindow> allWindows = new Dictionary<UIResourceDefine.WindowID, UIBaseWindow>();
	private List<UIBaseWindow> shownWindows = new List<UIBaseWindow>();
	private List<BackWindowSequenceData> backSequence = new List<BackWindowSequenceData>();

	/// <summary>
	/// True while a pop-up is open, so Escape closes the pop-up and not the window under it.
	/// </summary>
	public bool IsBoxMessengeShow { get; set; }

	public static UIManager GetInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<UIManager>();
		}
		return instance;
	}

	void Awake()
	{
		instance = this;
		foreach (UIBaseWindow window in GetComponentsInChildren<UIBaseWindow>(true))
		{
			window.InitWindowData();
			allWindows[window.GetID] = window;
		}
	}

	void Start()
	{
		foreach (UIBaseWindow window in new List<UIBaseWindow>(allWindows.Values))
		{
			if (window.windowData.IsStartWindow)
				ShowWindow(window.GetID);
		}
	}

	public void ShowWindow(UIResourceDefine.WindowID id)
	{
		UIBaseWindow window = allWindows[id];
		if (shownWindows.Contains(window))
		{
			window.RefreshWindow();
			return;
		}
		if (window.windowData.uiwindowtype == UIResourceDefine.UIWindowType.Normal)
		{
			int at = backSequence.FindIndex(step => step.hideTargetWindow == window);
			if (at >= 0)
			{
				// Going to a window already on the way back goes back to it, with what was shown
				// beside it then, and drops the steps taken after it.
				List<UIResourceDefine.WindowID> then = at + 1 < backSequence.Count ? backSequence[at + 1].backShowTargets : new List<UIResourceDefine.WindowID>();
				backSequence.RemoveRange(at + 1, backSequence.Count - at - 1);
				HideOthers(window);
				foreach (UIResourceDefine.WindowID beside in then)
				{
					if (allWindows[beside] != window)
						Show(allWindows[beside]);
				}
			}
			else if (window.windowData.uiwindowshowmode == UIResourceDefine.UIWindowShowMode.HideOther)
			{
				backSequence.Add(new BackWindowSequenceData { hideTargetWindow = window, backShowTargets = HideOthers(window) });
			}
			else if (window.windowData.uiwindowshowmode == UIResourceDefine.UIWindowShowMode.NeedBack)
			{
				backSequence.Add(new BackWindowSequenceData { hideTargetWindow = window, backShowTargets = new List<UIResourceDefine.WindowID>() });
			}
		}
		Show(window);
	}

	public void HideWindow(UIResourceDefine.WindowID id)
	{
		UIBaseWindow window;
		if (allWindows.TryGetValue(id, out window) && shownWindows.Contains(window))
			Hide(window);
	}

	/// <summary>
	/// The last window on the way back is asked first (a window with pages goes back a page);
	/// otherwise it is hidden and what it hid is shown again.
	/// </summary>
	public void ReturnWindow()
	{
		if (backSequence.Count == 0)
			return;
		BackWindowSequenceData last = backSequence[backSequence.Count - 1];
		if (last.hideTargetWindow.RunReturnLogic())
			return;
		backSequence.RemoveAt(backSequence.Count - 1);
		Hide(last.hideTargetWindow);
		foreach (UIResourceDefine.WindowID id in last.backShowTargets)
			Show(allWindows[id]);
	}

	public void CloseMessageBox(UIResourceDefine.WindowID id)
	{
		HideWindow(id);
		IsBoxMessengeShow = false;
	}

	/// <summary>
	/// Shows a reward through the pop-up message.
	/// </summary>
	public void ShowMessageBox(string amount, bool isDiamond)
	{
		MessengeTips.Instance.Show("+" + amount + (isDiamond ? " GEMS" : " COINS"));
	}

	// Hides the normal windows in view and returns every window that went (a window may take others
	// with it), leaving out those that asked not to come back.
	private List<UIResourceDefine.WindowID> HideOthers(UIBaseWindow window)
	{
		List<UIBaseWindow> before = new List<UIBaseWindow>(shownWindows);
		foreach (UIBaseWindow other in before)
		{
			if (other != window && other.windowData.uiwindowtype == UIResourceDefine.UIWindowType.Normal && shownWindows.Contains(other))
				Hide(other);
		}
		List<UIResourceDefine.WindowID> hidden = new List<UIResourceDefine.WindowID>();
		foreach (UIBaseWindow other in before)
		{
			if (!shownWindows.Contains(other) && !other.ForceNotAddStack)
				hidden.Add(other.GetID);
		}
		return hidden;
	}

	private void Show(UIBaseWindow window)
	{
		if (!shownWindows.Contains(window))
			shownWindows.Add(window);
		window.ShowWindow();
	}

	private void Hide(UIBaseWindow window)
	{
		shownWindows.Remove(window);
		window.HideWindow(null);
	}
}

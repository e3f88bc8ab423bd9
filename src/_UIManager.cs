using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the windows to show again on going back, along with the window hidden at the same time.
/// </summary>
public class BackWindowSequenceData
{
	public List<UIResourceDefine.WindowID> backShowTargets;
	public UIBaseWindow hideTargetWindow;
}

/// <summary>
/// 发送到UIBaseWindow
/// </summary>
public class ShowWindowData
{
	/// <summary>
	/// 强制重置window的状态
	/// </summary>
	public bool forceResetWindow = false;

	/// <summary>
	/// 强制清除回退的位置
	/// </summary>
	public bool forceClearBackSeqData = false;

	/// <summary>
	/// 需要绑定的参数
	/// </summary>
	public System.Object data;
}

/// <summary>
/// The ids of the windows under the UI root and the ways UIManager shows them.
/// </summary>
public class UIResourceDefine
{
	public enum WindowID
	{
		WindowID_MainMenu,
		WindowID_SelectCar,
		WindowID_TopBar,
		windowID_Setting,
		WindowID_Minigame,
		WindowID_Shop,
		WindowID_Task,
		windowID_InfoDetail,
		WindowID_SelectPlayMode,
		WindowID_SelectChallengMode,
		WindowID_GiftSeven,
		WindowID_GiftFree,
		WindowID_Photo,
	}

	/// <summary>
	/// Normal windows take turns on the screen; the fixed top bar and pop-ups are shown over them.
	/// </summary>
	public enum UIWindowType
	{
		Normal,
		Fixed,
		PopUp,
	}

	/// <summary>
	/// HideOther hides the normal windows in view and brings them back on return; NeedBack is closed
	/// by return; DoNothing leaves the others alone.
	/// </summary>
	public enum UIWindowShowMode
	{
		DoNothing,
		HideOther,
		NeedBack,
	}

	public enum UIWindowColliderMode
	{
		None,
		WithBg,
	}
}

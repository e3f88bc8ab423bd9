using UnityEngine;

/// <summary>
/// The race the player picked and how it is set up; the scenes read it across loads.
/// </summary>
public class GameManager
{
	public enum MODETYPE
	{
		QUICKRACE,
		CAREER,
	}

	public enum ControlType
	{
		Sensor,
		Simple,
		Button,
	}

	public static MODETYPE ModeType = MODETYPE.QUICKRACE;
	public static ControlType currentType = ControlType.Button;

	public static int CurBigLv = 0;
	public static int CruSubLv = 0;
	public static X_GameConfigs.Match CurMatch;
	public static bool IsNeedRecordVideo = false;
	/// <summary>
	/// True until the seven-day gift has opened by itself once.
	/// </summary>
	public static bool AutoShowSevenGift = true;
	/// <summary>
	/// The scene that the loading scene goes on to.
	/// </summary>
	public static string nextLoadScence;
	public static int currentCarType;

	// The career mode's levels and passes; the races here are quick races.
	public static int currentSelectLevel;
	public static int currentPass;
	public static int[][] levelCpoints;
	public static int[] needCpoints;

	/// <summary>
	/// Sets the race up from the chosen match: the player's car and the match's scene.
	/// </summary>
	public static void X_GoRaceInit()
	{
		currentCarType = X_GameData.CurrentPlayerCar;
		currentSelectLevel = CurMatch.Index;
		nextLoadScence = CurMatch.scenename;
	}

	/// <summary>
	/// The loading scene goes on to the same race again.
	/// </summary>
	public static void GameReStart()
	{
		nextLoadScence = CurMatch.scenename;
	}

	/// <summary>
	/// Takes the banner ad off the screen when the race goes on or is left.
	/// </summary>
	public static void DisableFeatureView()
	{
		TelnebexSdkFacade.HideBannerAd();
	}
}

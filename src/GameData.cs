using UnityEngine;

/// <summary>
/// The player's settings in PlayerPrefs: volumes, steering sensitivity and quality on a 0-255 scale,
/// and the steering mode. Also the career mode's level records.
/// </summary>
public class GameData
{
	public static bool IsSensorCtrl
	{
		get { return PlayerPrefs.GetInt("SensorCtrl", 0) == 1; }
		set { PlayerPrefs.SetInt("SensorCtrl", value ? 1 : 0); }
	}

	public static bool IsSimpleCtrl
	{
		get { return PlayerPrefs.GetInt("SimpleCtrl", 0) == 1; }
		set { PlayerPrefs.SetInt("SimpleCtrl", value ? 1 : 0); }
	}

	public static bool IsButtonCtrl
	{
		get { return PlayerPrefs.GetInt("ButtonCtrl", 1) == 1; }
		set { PlayerPrefs.SetInt("ButtonCtrl", value ? 1 : 0); }
	}

	public static int ReadControlType()
	{
		if (IsSensorCtrl)
			return (int)GameManager.ControlType.Sensor;
		return (int)(IsSimpleCtrl ? GameManager.ControlType.Simple : GameManager.ControlType.Button);
	}

	/// <summary>
	/// Type 0 is the sound effects' volume, type 1 the music's.
	/// </summary>
	public static int ReadMusic(int type)
	{
		return PlayerPrefs.GetInt("Music" + type, 255);
	}

	public static void SaveMusic(int value, int type)
	{
		PlayerPrefs.SetInt("Music" + type, value);
	}

	/// <summary>
	/// Slot 0 is for sensor steering, slot 1 for the others.
	/// </summary>
	public static int ReadSenstive(int slot)
	{
		return PlayerPrefs.GetInt("Senstive" + slot, 128);
	}

	public static void SaveSenstive(int value, int slot)
	{
		PlayerPrefs.SetInt("Senstive" + slot, value);
	}

	public static int ReadQualitySet()
	{
		return PlayerPrefs.GetInt("QualitySet", 255);
	}

	public static void SaveQualitySet(int value)
	{
		PlayerPrefs.SetInt("QualitySet", value);
	}

	public static int ReadLevelUnlock(int pass)
	{
		return PlayerPrefs.GetInt("LevelUnlock" + pass, 0);
	}

	public static void SaveLevelUnlock(int pass, int level)
	{
		PlayerPrefs.SetInt("LevelUnlock" + pass, level);
	}

	/// <summary>
	/// 0 is the best grade; a level not yet graded reads GRADE_LEVEL.
	/// </summary>
	public static int ReadLevelGetGrade(int level)
	{
		return PlayerPrefs.GetInt("LevelGrade" + level, CONSTS.GRADE_LEVEL);
	}

	public static void SaveLevelGrade(int level, int grade)
	{
		PlayerPrefs.SetInt("LevelGrade" + level, grade);
	}

	public static void SaveTopicUnlok(int pass)
	{
		PlayerPrefs.SetInt("TopicUnlock" + pass, 1);
	}
}

/// <summary>
/// The career mode's sizes: passes of levels, and the grades a level can get.
/// </summary>
public class CONSTS
{
	public const int PASS_COUNT = 5;
	public const int EVERY_PASS_LEVEL_COUNT = 10;
	public const int LEVEL_COUNT = PASS_COUNT * EVERY_PASS_LEVEL_COUNT;
	public const int GRADE_LEVEL = 3;
}

/// <summary>
/// Whether the race runs or stands paused.
/// </summary>
public class GameScenceState
{
	public enum State
	{
		Racing,
		Paused,
	}

	public static State CurrentState = State.Racing;

	public static void ReturnCurrentState()
	{
		CurrentState = State.Racing;
	}
}

public class MyTool
{
	/// <summary>
	/// Seconds as hh:mm:ss.
	/// </summary>
	public static string StyleTime(int seconds)
	{
		return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
	}
}

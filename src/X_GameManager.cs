using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// What one VIP level gives. The "Off" shares are discounts, except carDamageOff, which scales the
/// repair time.
/// </summary>
[Serializable]
public class VipSet
{
	public int price;
	public float levelReward;
	public float upgradeFeeOff;
	public float carBuyOff;
	public float carDamageOff;
	public float taskReward;
	public float achievementReward;
	public bool paintForFree;
}

/// <summary>
/// The game's persistent manager: loads the save data and the car data at start, holds the VIP table
/// (vipset[n - 1] for VIP level n), and keeps today's daily tasks and the missions' progress.
/// </summary>
public class X_GameManager : MonoBehaviour
{
	private const int DayTaskCount = 3;

	public VipSet[] vipset;
	/// <summary>
	/// Today's tasks, as indexes into X_GameConfigs.dailyTasks.
	/// </summary>
	public int[] taskIdxes;

	public static bool SDKInitSuccess = false;
	/// <summary>
	/// Achievements whose reward has been collected.
	/// </summary>
	public static int curCompleteAchieveCount;

	private static X_GameManager _instance;
	public static X_GameManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<X_GameManager>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance != null)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(this);
		X_GameData.InitData();
		X_UISelectCar.selectCarIndex = X_GameData.CurrentPlayerCar;
		X_CarData.Init();
		LoadDayTasks();
		checkMissionProgress();
	}

	// Kept as "date|i,j,k". A new day picks new tasks and clears their progress and rewards.
	void LoadDayTasks()
	{
		string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
		string[] saved = X_GameData.getDayTaskIdx().Split('|');
		X_GameData.isNewDay = saved[0] != today;
		if (!X_GameData.isNewDay)
		{
			taskIdxes = Array.ConvertAll(saved[1].Split(','), int.Parse);
			return;
		}
		X_GameConfigs.MissionSet[] tasks = X_GameConfigs.instance.dailyTasks;
		System.Random random = new System.Random();
		taskIdxes = Enumerable.Range(0, tasks.Length).OrderBy(i => random.Next()).Take(DayTaskCount).ToArray();
		foreach (int idx in taskIdxes)
		{
			X_GameData.updateMissionProgress(tasks[idx].type, X_UIMission.ContentType.Task, idx, -X_GameData.getMissionProgress(tasks[idx].type, X_UIMission.ContentType.Task, idx));
			X_GameData.updateMissionRewardGetted(tasks[idx].type, X_UIMission.ContentType.Task, idx, false);
		}
		X_GameData.setDayTaskIdx(today + "|" + string.Join(",", taskIdxes));
	}

	public void updateTask(X_GameConfigs.MissionType type, int num)
	{
		foreach (int idx in taskIdxes)
		{
			if (X_GameConfigs.instance.dailyTasks[idx].type == type)
				X_GameData.updateMissionProgress(type, X_UIMission.ContentType.Task, idx, num);
		}
	}

	public void updateAchieve(X_GameConfigs.MissionType type, int num)
	{
		X_GameConfigs.MissionSet[] achievements = X_GameConfigs.instance.achievements;
		for (int i = 0; i < achievements.Length; i++)
		{
			if (achievements[i].type == type)
				X_GameData.updateMissionProgress(type, X_UIMission.ContentType.Achieve, i, num);
		}
	}

	public void checkMissionProgress()
	{
		X_GameConfigs.MissionSet[] achievements = X_GameConfigs.instance.achievements;
		curCompleteAchieveCount = 0;
		for (int i = 0; i < achievements.Length; i++)
		{
			if (X_GameData.isMissionRewardGetted(achievements[i].type, X_UIMission.ContentType.Achieve, i))
				curCompleteAchieveCount++;
		}
	}
}

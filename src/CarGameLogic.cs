using UnityEngine;

/// <summary>
/// The race's counters and results, filled in by the race as it runs; the pause and result windows
/// read them.
/// </summary>
public class CarGameLogic : MonoBehaviour
{
	/// <summary>
	/// Each car's place, 0 for first; car 0 is the player's.
	/// </summary>
	public int[] carRanks = new int[6];
	public float startTime;
	public float finishTime;
	public float playerBestTime;
	public int gamecoin;
	public int gameScore;
	public int DriftTimes;
	public int UseNitroTimes;
	public int SafeDriveTimes;

	void Awake()
	{
		startTime = Time.time;
	}

	public int GetCarRank(int carIndex)
	{
		return carRanks[carIndex];
	}

	public float UsedTime()
	{
		return finishTime - startTime;
	}

	/// <summary>
	/// 0 (three stars) to 3 (none): the used time against the match's star times, which are filled
	/// from the one-star time down.
	/// </summary>
	public int finishGetGradeLevel
	{
		get
		{
			float[] timeStar = GameManager.CurMatch.timeStar;
			int grade = 3;
			for (int i = 0; i < timeStar.Length; i++)
			{
				if (UsedTime() <= timeStar[i])
					grade = 2 - i;
			}
			return grade;
		}
	}

	public void Destory()
	{
		Destroy(gameObject);
	}
}

/*
 * Holds the game's inspector-edited configuration as one persistent MonoBehaviour: cars with ranks
 * and prices, match levels and their matches, mission definitions, repair costs, and stat caps
 * with per-level steps. The nested serializable types describe each record so Unity can show and
 * save them in the inspector. Awake keeps the first instance and destroys the objects of later
 * copies, while the static instance property falls back to a scene search if it is read before
 * Awake runs. Static helpers turn GameMode.Mode values into display text and car indexes into
 * names.
 */
using UnityEngine;
using System.Collections.Generic;

public class X_GameConfigs : MonoBehaviour {
	public enum PriceType
	{
		Gold,//金币
		Diamond,//钻石
		Money,//现金
        Other
	}
	public enum CarRange
	{
		/// <summary>
		/// Declared in order D, C, B, A, S, so their underlying values run 0 to 4, with None last
		/// at 5.
		/// </summary>
		D,C,B,A,S,None
	}
	[System.Serializable]
	public struct Price
	{
		public PriceType priceType;
		/// <summary>
		/// addSalt reads indexes 0 to 3 of this array, so each entry needs at least four values
		/// when that method runs.
		/// </summary>
		public int[] ValueStylePrice;
	}
	[System.Serializable]
	public struct CarPrice
	{
		public PriceType priceType;
		public int price;
	}
    public enum ThemeType
    {
        Theme0,
        Theme1,
        Theme2,
        Theme3,
        Theme4,
        Theme5,
        Theme6,
        Theme7,
        Theme8,
        Theme9,
        Theme10
    }
    /// <summary>
    /// Defaults to the first theme until the inspector or other code sets it.
    /// </summary>
    public ThemeType CurTheme=ThemeType.Theme0;

    [System.Serializable]
    public	class	Car
	{
		/// <summary>
		/// 后台（英文）名字
		/// </summary>
		public string name;		
		public CarRange carRangeId = CarRange.A;
		public CarPrice fullUpgradePrice;
		public CarPrice unlockPrice;
		public Sprite carRange;
		public Sprite title;
		public Price[] upgradePrices;
        public float Car_Value;
	}
	public	List<Car>	cars;

	public enum MatchType
	{
		Classic,
		Elimination,
		OneVsOne,
        TimeTrail,
        TestDrive
	}
	
	[System.Serializable]
	public	class	EventReward	
	{
		public Reward finishReward;
		public Reward firstPosReward;
		public	Reward	top10Reward;
		public	Reward	top50Reward;
		public	Reward	top100Reward;
	}

	[System.Serializable]
	public struct MissionSet
	{
		public MissionType type;
		public int completeNum;
		public string describe;
		public CarPrice reward;
		public string missionName;
	}

	[System.Serializable]
	public	class	Match		
	{
        public int Index;
        public string scenename;
        public GameMode.Mode gamemode;
		public int playerStartIdx;//玩家初始位置 从0 开始
        public MatchType type;
        /// <summary>
        /// Defaults of -1 and None sit outside the valid car indexes and the ranked CarRange
        /// values.
        /// </summary>
        public int needCarIdx=-1;
        public CarRange needCarRange = CarRange.None;
        public int isReversalTrack = 0;
		public Racer[] racers;
        public int PlayerNum = 6;
        public int TrackNum = 0;
        public int lap=1;
        [Tooltip("从一星的时间往下填")]
        public float[] timeStar = new float[3]; //评分时间
        public int unlockStarNum=0;
        public int myNewRank=-1;
        public string finishTime;
        public string startTime;
        public string lastShowSceneName; //体验赛用
        public string lastMatchImgUrl; //体验赛用
        public EventReward lastReward;
        public string lastRankTag;//体验赛用
        public string newShowSceneName;
        public string newMatchImgUrl;
        public EventReward newReward;
        public string newRankTag;

        public ObstacleAiCarSet[] obstacleAiCars;

	}

	[System.Serializable]
	public class MatchLevel
	{
		public string name;
		public int	unlockStarNum;
		public int  unlockPrice;
		public Match[] matches;
	}
	[System.Serializable]
	public	class	Racer
	{
        public string name;
        public int carIndex;//车的索引
        public string carName;//车的名字
        public int topSpdLevel;//最高等级
        public int accLevel;
        public int handleLevel;
        public int nosSpdLevel;
        public Color carColor;

        public float performance;
	}
	[System.Serializable]
	public	class	Reward{public int gold;public int diamond;}

	public enum MissionType
	{
        TotalMatch,
        Normal_match,
        Time_trial,
        Konckout_match,
        Survival_match,
        Classic,
        Vs,
        Elimination,
        Timer,
        TestDrive,
        UpgradeCar,
        PaintCar,
        MaintenanceCar,
        RewriteRecord,
        DriftDistance,
        FlyTime,
        BrushPast,
        SafeDrive,
        SRangeCar,
        ARangeCar,
        BRangeCar,
        CRangeCar,
        DRangeCar,
        TotalCar,
        FullLevelCar,
        UnlockLevel2,
        UnlockLevel3,
        UnlockLevel4,
        UnlockLevel5,
        PerfectLevel1,
        PerfectLevel2,
        PerfectLevel3,
        PerfectLevel4,
        PerfectLevel5,
        Rank1st,
        TotalStar,
        Vip1,
        Vip2,
        Vip3,
        Vip4,
        Vip5,
        CompleteTask,
        Score,
	}

	public	MissionSet[]	achievements;
	public MissionSet[] dailyTasks;
	public	MatchLevel[]	matchLevels;

	[System.Serializable]
	public class CarRepairCost
	{
		/// <summary>
		/// Both arrays start with five entries each, but serialized inspector data can replace them
		/// with arrays of another length.
		/// </summary>
		public int[] CoinCost = new int[5];
		public int[] DiamondCost = new int[5];
	}
	public	CarRepairCost[] carrepaircosts;
    
	public static X_GameConfigs _instance;
	public float maxTopSpeed=500f;
	public float maxAcc=10f;
	public float maxNosSpeed=20f;
	public float maxHandle=30f;
	public float topSpeedPerLevel=5f;
	/// <summary>
	/// The only negative per-level step, so it moves the value the opposite way from the other
	/// three.
	/// </summary>
	public float accPerLevel=-0.1f;
	public float nosSpeedPerLevel=1f;
	public float handlePerLevel=0.2f;

    [System.Serializable]
    public class ObstacleAiCarSet
    {
        public bool detectable=true;
        public bool clockwise = true;
    }

    /// <summary>
    /// Walks the cars from last to first and adds the same fixed offset to each unlock price,
    /// full-upgrade price and the first four values of every upgrade price; applying it twice
    /// doubles the shift.
    /// </summary>
    private void addSalt()
    {
        // A null or empty car list leaves every price untouched.
        if (cars != null && cars.Count > 0)
        {
            Car car = null;
            int k = 0;
            int len = 0;
            for (int i = cars.Count - 1; i >= 0; i--)
            {
                car = cars[i];
                car.unlockPrice.price += -928746;
                car.fullUpgradePrice.price += -928746;
                // A car whose upgradePrices array is null would throw here, as would any
                // ValueStylePrice with fewer than four entries.
                len = car.upgradePrices.Length;
                for (k = 0; k < len; k++)
                {
                    car.upgradePrices[k].ValueStylePrice[0] += -928746;
                    car.upgradePrices[k].ValueStylePrice[1] += -928746;
                    car.upgradePrices[k].ValueStylePrice[2] += -928746;
                    car.upgradePrices[k].ValueStylePrice[3] += -928746;
                }
            }
        }
    }

    void Awake()
    {
        // A second copy, for example one in a reloaded scene, removes its whole GameObject so only
        // the first instance survives.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        // Keeps the first instance alive across scene loads, so _instance stays valid after the
        // scene changes.
        DontDestroyOnLoad(this);
    }


    public static X_GameConfigs instance
    {
        get
        {
            // Covers reads made before Awake has set _instance; if no X_GameConfigs exists in the
            // scene, this returns null.
            if (_instance == null)
                _instance = FindObjectOfType<X_GameConfigs>();
            return _instance;
        }
    }
	public static string GetMatchDes( GameMode.Mode t )
	{
		// Any mode not listed falls through to an empty string rather than throwing.
		switch (t)
		{
        case GameMode.Mode.NORMAL_MATCH:
            return "Be the first to finish the match";
        case GameMode.Mode.TIME_TRIAL:
            return "No rivals,but only limited time!\nQuick to reach finish line!";
        case GameMode.Mode.KONCKOUT_MATCH:
            return "The last one is eliminated while timer hits zero";
        case GameMode.Mode.SURVIVAL_MATCH:
            return "Get to the finish line before time runs out";
		}
		return string.Empty;
	}
	public static string GetMatchTypeName(GameMode.Mode t)
	{
		switch (t)
		{
            // Display names differ from the enum: NORMAL_MATCH shows as CLASSIC and KONCKOUT_MATCH
            // as ELIMINATION.
            case GameMode.Mode.NORMAL_MATCH:
                return "CLASSIC";
            case GameMode.Mode.TIME_TRIAL:
                return "TIME TRIAL";
            case GameMode.Mode.KONCKOUT_MATCH:
                return "ELIMINATION";
            case GameMode.Mode.SURVIVAL_MATCH:
                return "SURVIVAL";
		}
		return string.Empty;
	}
	
    /// <summary>
    /// Only indexes from 0 to cars.Count - 1 yield a name; any other index returns null. Callers
    /// must handle the null.
    /// </summary>
    public static string GetCarNameByindex(int CarIndex)
    {
        string name=null;
        // Goes through the instance property, so it needs an X_GameConfigs in the scene with cars
        // assigned; for a list of 6, index 5 returns a name while 6 or -1 returns null.
        if (CarIndex >= 0 && CarIndex < X_GameConfigs.instance.cars.Count)
        {
            name =X_GameConfigs.instance.cars[CarIndex].name;
        }
        return name;
    }
}

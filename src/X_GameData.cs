/*
 * A static save-game store for cars, levels, currency, missions and settings, backed by
 * PlayerPrefs. InitData must run first: it builds the indexed per-car key names, fills the static
 * mirror fields from storage with per-field defaults, and flushes. Read methods refresh a mirror,
 * where one exists, and return the value; Save and Update methods set the mirror and the key
 * together. Several of them also report progress to X_GameManager's tasks and achievements. The
 * Save methods only set values in PlayerPrefs; SaveData writes them to disk.
 */
using UnityEngine;
using System;

public class X_GameData
{
    public const int Carnum = 29;
    public const int CarColornum = 10;

    public const int bigLv = 5;
    /// <summary>
    /// Matches per big level, indexed 0 to bigLv-1. AllMatchNum repeats the same numbers as a
    /// literal sum (10+26+30+30+50 = 146), so an edit here needs the same edit there, or match
    /// indices fall out of step with LevelStarNum and TruckUseTimes.
    /// </summary>
    public static int[] SigleMatchNum = { 10, 26, 30, 30, 50 };
    public const int AllMatchNum = 10 + 26 + 30 + 30 + 50;


    #region Data
    public static int curControlMode = 0;//0:转盘，1：重力
    public static String X_COINS = "x_coins";
    public static String X_DIAMOND = "x_diamond";
    public static String X_FIRSTPLAY = "x_firstplay";
    public static String X_GAME_STAR_NUM = "x_gamestarnum";
    public static String X_CURRENT_PLAYERCAR = "x_currentplaycar";
    public static String X_BIGULLV = "x_bigullv";
    public static String X_BIG_SUB = "x_big_sub";
    public static String X_BIGLV = "x_biglv";
    public static String X_VIPLV = "x_viplv";
    public static String X_PLAYERNAME = "x_playername";
    public static String X_TRUCKUSETIME = "x_trackusetime";
    /// <summary>
    /// Entries in the per-car key arrays are null until InitData fills them.
    /// </summary>
    public static String[] X_ISCARBUY = new string[Carnum];
    /// <summary>
    /// The second dimension is the four car attributes, matching CarAttributeLevel.
    /// </summary>
    public static String[,] X_CARATTRIBUTELEVEL = new string[Carnum, 4];
    public static String[,] X_CARCOLORUNLOCK = new string[Carnum, CarColornum];
    public static String[] X_CARCOLORINDEX = new string[Carnum];
    public static String X_CARDAMAGELEVEL = "x_cardamagelevel";
    public static String X_CARREPAIREDSTATE = "x_carrepairedstate";
    public static String X_BIGLVISUNLOCKBUDIAMOND = "x_biglvisunlockbydiamond";
    public static String X_LEVELSTARNUM = "x_levelstarnum";
    public static String X_CONTROLMODE = "x_controlmode";
    public static String X_TUTORIAL = "x_tutorials";
    public static String X_INTEGRAL = "x_integral";
    public static String X_GRADE = "x_grade";
    public static String X_SCORE = "x_score";
    #endregion

    #region GameData Values
    /// <summary>
    /// These hold stored values only after the matching Read or a Save through this class; until
    /// then they keep the initial values below.
    /// </summary>
    public static int PlayerIntegral = 0;
    public static int PlayerCoins = 0;
    public static int PlayerDiamod = 0;
    public static int CurrentPlayerCar = 0;
    public static int GameStarNum = 0;
    public static int GameCareerNum = 0;
    public static bool isFirstPlay = true;
    public static bool[] isCarUnlocked = new bool[Carnum];
    public static bool[,] CarColorUnlock = new bool[Carnum, CarColornum];
    public static int[,] CarAttributeLevel = new int[Carnum, 4];
    public static int[] CarDamagelevel = new int[Carnum];
    public static bool[] CarRepairedState = new bool[Carnum];
    public static int[] CarColorIndex = new int[Carnum];
    public static float[] TruckUseTimes = new float[AllMatchNum];
    public static bool[] BiglvUnlockSpecial = new bool[bigLv];
    public static int[] LevelStarNum = new int[AllMatchNum];
    public static int Viplv = -1;
    public static bool isNewDay = true;

    #endregion 

    /// <summary>
    /// Key names are built before any read, because every per-car Read indexes those arrays.
    /// </summary>
    public static void InitData()
    {
        for (int i = 0; i < Carnum; i++)
        {
            X_ISCARBUY[i] = "x_iscarbuy" + i;
            X_CARCOLORINDEX[i] = "x_carcolorindex" + i;
            for (int j = 0; j < 4; j++)
            {
                // j is always one digit (0 to 3 here, 0 to 9 below), so the joined keys stay
                // distinct: car 1 attribute 1 gives x_carattributelevel11, and car 11 attribute 1
                // gives x_carattributelevel111.
                X_CARATTRIBUTELEVEL[i, j] = "x_carattributelevel" + i + j;
            }
            for (int j = 0; j < CarColornum; j++)
            {
                X_CARCOLORUNLOCK[i, j] = "x_carcolorunlock" + i + j;
            }
           
        }

        for (int i = 0; i < Carnum; i++)
        {
            ReadIsCarBuy(i);
            ReadCarColorIndex(i);
            for (int j = 0; j < 4; j++)
            {
                ReadCarAttributeLevel(i, j);
            }
            for (int j = 0; j < CarColornum; j++)
            {
                ReadCarColorUnlock(i, j);
            }

            ReadCarDamageLevel(i);
            ReadCarRepaireState(i);
        }

        for(int i=0;i<bigLv;i++)
        {
            ReadBigLvUnlockStyle(i);
        }

        // Runs before ReadAllStarCount, which sums the LevelStarNum mirror filled here.
        for (int i= 0;i< AllMatchNum; i++)
        {
            ReadTrackUseTime(i);
            ReadLevelStarSum(i);
        }
       
        // Control mode and integral are not read here; curControlMode and PlayerIntegral stay 0
        // until ReadGameControlMode or ReadIntegral runs.
        ReadCoins();
        ReadDiamond();
        ReadCurrentPlayerCar();
        ReadAllStarCount();
        ReadViplevel();
        // The reads write nothing, so this only flushes what PlayerPrefs already holds.
        SaveData();
    }

    #region SaveGameDataValues
    public static void SaveData()//保存一下游戏数据
    {
        // PlayerPrefs.Save writes pending values to disk.
        PlayerPrefs.Save();
    }

    public static int ReadCoins()
    {
        // A new player starts with 1000 coins; ReadDiamond below gives 5 diamonds.
        return PlayerCoins = PlayerPrefs.GetInt(X_COINS, 1000);
    }

    public static int ReadDiamond()
    {
        return PlayerDiamod = PlayerPrefs.GetInt(X_DIAMOND, 5);
    }

    public static int ReadCurrentPlayerCar()
    {
        return CurrentPlayerCar = PlayerPrefs.GetInt(X_CURRENT_PLAYERCAR, 0);
    }

    public static bool ReadIsCarBuy(int CarId)
    {
        // Only car 0 defaults to owned. The comparison is == 1, so any other stored number reads
        // as not owned.
        return isCarUnlocked[CarId] = (PlayerPrefs.GetInt(X_ISCARBUY[CarId], CarId == 0 ? 1 : 0) == 1);
    }


    public static int ReadCarAttributeLevel(int CarId, int Attribute)
    {
        return CarAttributeLevel[CarId, Attribute] = PlayerPrefs.GetInt(X_CARATTRIBUTELEVEL[CarId,Attribute],0);
    }

    public static int ReadCarColorIndex(int CarId)
    {
        // The default color is CarId modulo CarColornum; for a non-negative id the conditional
        // equals that, e.g. car 13 gets 3 and car 4 gets 4.
        return CarColorIndex[CarId] = PlayerPrefs.GetInt(X_CARCOLORINDEX[CarId],CarId>= CarColornum? CarId%CarColornum:CarId);
    }

    public static bool ReadCarColorUnlock(int CarId,int index)
    {
        // By default only the color at CarId % CarColornum is unlocked, the same one
        // ReadCarColorIndex picks, so each car starts with its default color available.
        return CarColorUnlock[CarId,index] = (PlayerPrefs.GetInt(X_CARCOLORUNLOCK[CarId, index], CarId % CarColornum == index? 1:0)==1);
    }

    public static bool isbiglvUnlocked(int bigLv)
    {
        // Big level 0 is unlocked by default; there is no mirror, so each call reads PlayerPrefs.
        return intToBool( PlayerPrefs.GetInt(X_BIGULLV + bigLv,bigLv==0?1:0) );
    }

    public static int ReadBigLevelLastSelectsub(int biglv)
    {
        return PlayerPrefs.GetInt(X_BIG_SUB + biglv,0);
    }

    public static int ReadBigLevelStar(int biglv)
    {
        // Sums the LevelStarNum mirror, so it reflects storage only after InitData or
        // SaveLevelStarSum. firstMatch counts the matches of earlier big levels: for biglv 2 it is
        // 10+26 = 36, so indices 36 to 65 are summed. biglv must be 0 to bigLv-1.
        int starSum = 0;
        int firstMatch = 0;
        for(int i=0;i<biglv;i++)
        {
            firstMatch += SigleMatchNum[i];
        }

        for(int i= 0; i< SigleMatchNum[biglv];i++)
        {
            starSum += LevelStarNum[firstMatch+i];
        }
        return starSum;
    }

    public static void ReadAllStarCount()
    {
        int starSum = 0;
        // careerCount counts matches with at least one star.
        int careerCount = 0;
        for(int i=0;i< AllMatchNum;i++)
        {
            starSum += LevelStarNum[i];
            if(LevelStarNum[i]>0)
            {
                careerCount++;
            }
        }
        GameStarNum = starSum;
        GameCareerNum = careerCount;
    }

    public static int ReadViplevel()
    {
        return Viplv = PlayerPrefs.GetInt(X_VIPLV,0);
    }

    public static String ReadPlayerName()
    {
        return PlayerPrefs.GetString(X_PLAYERNAME,"Player");
    }

    public static float ReadTrackUseTime(int MatchIndex)
    {
        return TruckUseTimes[MatchIndex] = PlayerPrefs.GetFloat(X_TRUCKUSETIME + MatchIndex, 0);
    }

    public static int ReadLevelStarSum(int MatchIndex)
    {
        return LevelStarNum[MatchIndex] = PlayerPrefs.GetInt(X_LEVELSTARNUM + MatchIndex, 0);
    }

    public static float ReadCarDamageLevel(int CarIndex)
    {
        // Stored as an int; the float return only widens it.
        return CarDamagelevel[CarIndex] = PlayerPrefs.GetInt(X_CARDAMAGELEVEL + CarIndex, 0);
    }

    public static bool ReadCarRepaireState(int CarIndex)
    {
        // Flags read through intToBool count any positive stored number as true.
        return CarRepairedState[CarIndex] = intToBool(PlayerPrefs.GetInt(X_CARREPAIREDSTATE + CarIndex, 0));
    }

    public static bool ReadBigLvUnlockStyle(int biglv)
    {
        return BiglvUnlockSpecial[biglv] = intToBool(PlayerPrefs.GetInt(X_BIGLVISUNLOCKBUDIAMOND + biglv, 0));
    }

    public static int ReadGameControlMode()
    {
        return curControlMode = PlayerPrefs.GetInt(X_CONTROLMODE, 0);
    }

    public static bool ReadTutorial(int Id)
    {
        return intToBool(PlayerPrefs.GetInt(X_TUTORIAL + Id, 0));
    }

    public static bool ReadIsFirstPlayMiniGame()
    {
        return intToBool( PlayerPrefs.GetInt("firstminigame" ,0));
    }

    public static bool ReadIsShare(int id)
    {
        return intToBool(PlayerPrefs.GetInt("sharelike" + id, 0));
    }

    public static bool ReadIsFirstTutorial()
    {
        return intToBool(PlayerPrefs.GetInt("isfirstentertutorial",0));
    }

    public static int ReadIntegral()
    {
        return PlayerIntegral = PlayerPrefs.GetInt(X_INTEGRAL,0);
    }

    public static float ReadGrade(int matchIndex)
    {
        return PlayerPrefs.GetFloat(X_GRADE+matchIndex,0);
    }

    public static int ReadScore()
    {
        return PlayerPrefs.GetInt(X_SCORE, 0);
    }
    #region 矿车任务数据保存读取
    /// <summary>
    /// The key joins dlgType, mission and idx. The result is floored at 0, so stored 2 with addNum
    /// -5 saves 0.
    /// </summary>
    public static void updateMissionProgress(X_GameConfigs.MissionType mission, X_UIMission.ContentType dlgType, int idx, int addNum)
    {
        int finalProgress = getMissionProgress(mission, dlgType, idx) + addNum;
        if (finalProgress <= 0) finalProgress = 0;

        PlayerPrefs.SetInt(dlgType.ToString() + mission.ToString() + idx, finalProgress);
    }

    public static void updateMissionRewardGetted(X_GameConfigs.MissionType mission, X_UIMission.ContentType dlgType, int idx, bool state)
    {
        // The flag key joins mission before dlgType, the reverse of the progress key's order.
        PlayerPrefs.SetInt(mission.ToString() + dlgType.ToString() + idx, boolToInt( state ));

        // Only a true state triggers checkMissionProgress; clearing a flag does not.
        if(state )X_GameManager.Instance.checkMissionProgress();
    }

    public static int getMissionProgress(X_GameConfigs.MissionType mission, X_UIMission.ContentType dlgType, int idx)
    {
      return PlayerPrefs.GetInt(dlgType.ToString() + mission.ToString() + idx, 0);
    }

    public static bool isMissionRewardGetted(X_GameConfigs.MissionType mission, X_UIMission.ContentType dlgType, int idx)
    {
        return intToBool(PlayerPrefs.GetInt(mission.ToString()  + dlgType.ToString() + idx, 0));
    }

    #endregion

    public static string getDayTaskIdx()
    {
        return PlayerPrefs.GetString("DayTskIdx", string.Empty);
    }
    #endregion

    #region Save&Read
    public static void SaveCoins(int _coins)
    {
        // Setting the mirror first lets later UpdateCoin calls add to the saved value.
        PlayerCoins = _coins;
        PlayerPrefs.SetInt(X_COINS, PlayerCoins);        
    }

    public static void SaveDiamond(int _diamond)
    {
        PlayerDiamod = _diamond;
        PlayerPrefs.SetInt(X_DIAMOND, PlayerDiamod);
        
    }


    public static void SaveCurrentPlayerCar(int CarIndex)
    {
        CurrentPlayerCar = CarIndex;
        PlayerPrefs.SetInt(X_CURRENT_PLAYERCAR, CurrentPlayerCar);
    }



    /// <summary>
    /// Each call with bought true counts one TotalCar and one for the car's range taken from
    /// X_GameConfigs; a range other than S, A, B or C adds only TotalCar. Passing false only
    /// updates the mirror and storage.
    /// </summary>
    public static void SaveIsCarBuy(int CarId, bool bought)
    {
        isCarUnlocked[CarId] = bought;
        PlayerPrefs.SetInt(X_ISCARBUY[CarId], isCarUnlocked[CarId] == true ? 1 : 0);

        //任务统计
        if (bought)
        {
            X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.TotalCar, 1);
            X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.TotalCar, 1);

            switch (X_GameConfigs.instance.cars[CarId].carRangeId)
            {
                case X_GameConfigs.CarRange.S:
                     X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.SRangeCar, 1);
                     X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.SRangeCar, 1);
                    break;
                case X_GameConfigs.CarRange.A:
                     X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.ARangeCar, 1);
                     X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.ARangeCar, 1);
                    break;
                case X_GameConfigs.CarRange.B:
                     X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.BRangeCar, 1);
                     X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.BRangeCar, 1);
                    break;
                case X_GameConfigs.CarRange.C:
                     X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.CRangeCar, 1);
                     X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.CRangeCar, 1);
                    break;
            }
        }
    }

    public static void SaveCarColorIndex(int CarId,int colorIndex)
    {
        CarColorIndex[CarId] = colorIndex;
        PlayerPrefs.SetInt(X_CARCOLORINDEX[CarId],CarColorIndex[CarId]);
    }

    public static void SaveCarColorUnlock(int CarId, int index, bool unlock)
    {
        CarColorUnlock[CarId,index] = unlock;
        // PaintCar is counted on every call, whatever the value of unlock.
        PlayerPrefs.SetInt(X_CARCOLORUNLOCK[CarId,index], CarColorUnlock[CarId,index]? 1:0);

        //任务
        X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.PaintCar, 1);
        X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.PaintCar, 1);

    }

    public static void SaveCarAttributeLevel(int CarId,int Attribute,int level)
    {
        // The mirror is set before UpdateCarUpgradeState, which reads it; UpgradeCar is counted on
        // every call.
        CarAttributeLevel[CarId, Attribute] = level;
        PlayerPrefs.SetInt(X_CARATTRIBUTELEVEL[CarId, Attribute], CarAttributeLevel[CarId, Attribute]);

        //任务    
        X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.UpgradeCar, 1);
        X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.UpgradeCar, 1);

        //考查完美的车
        UpdateCarUpgradeState(CarId);
        
    }

    public static void UpdateCarUpgradeState(int CarIndex)
    {
        bool unlockstate = true;
        for (int j = 0; j < 4; j++)
        {
            // A car is full only when all four attributes equal 4. FullLevelCar is counted each
            // time the check passes, so a further save on a full car counts it again.
            if (CarAttributeLevel[CarIndex, j] != 4)
            {
                unlockstate = false;
            }
        }

        if (unlockstate)
        {
            //任务
            X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.FullLevelCar, 1);
            X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.FullLevelCar, 1);
        }
    }


    public static void SaveBigLvUnlocked(int biglv,bool unlock)
    {
        // No mirror. biglv is zero-based and the missions one-based: biglv 1 reports UnlockLevel2,
        // while biglv 0 or a false unlock reports nothing.
        PlayerPrefs.SetInt(X_BIGULLV + biglv, boolToInt (unlock));

        //任务
        if (unlock)
        {
            switch (biglv)
            {
                case 1:
                     X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.UnlockLevel2, 1);
                     X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.UnlockLevel2, 1);
                    break;
                case 2:
                    X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.UnlockLevel3, 1);
                    X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.UnlockLevel3, 1);
                    break;
                case 3:
                    X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.UnlockLevel4, 1);
                    X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.UnlockLevel4, 1);
                    break;
                case 4:
                    X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.UnlockLevel5, 1);
                    X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.UnlockLevel5, 1);
                    break;
            }
        }
       
    }

    public static void SaveBigLevelLastSelectsub(int biglv,int sub)
    {
        PlayerPrefs.SetInt(X_BIG_SUB + biglv,sub);
    }

    public static void SaveBigLvStar(int biglv, int starnum)
    {
        PlayerPrefs.SetInt(X_BIGLV + biglv,starnum);               
    }

    public static void SaveAndupdateVipLevel(int lv)
    {
        // Levels 1 to 5 each report their own Vip mission; any other level is saved without
        // reporting.
        Viplv = lv;
        PlayerPrefs.SetInt(X_VIPLV, lv);

        //任务
        switch (lv)
        {
            case 1:
                X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.Vip1, 1);
                X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.Vip1, 1);
                break;
            case 2:
                X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.Vip2, 1);
                X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.Vip2, 1);
                break;
            case 3:
                X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.Vip3, 1);
                X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.Vip3, 1);
                break;
            case 4:
                X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.Vip4, 1);
                X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.Vip4, 1);
                break;
            case 5:
                X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.Vip5, 1);
                X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.Vip5, 1);
                break;
        }


    }

    public static void SavePlayerName(String name)
    {
        PlayerPrefs.SetString(X_PLAYERNAME, name);
    }

    public static void SaveTrackUseTime(int MatchIndex,float time)
    {
        TruckUseTimes[MatchIndex] = time;
        PlayerPrefs.SetFloat(X_TRUCKUSETIME + MatchIndex, time);
    }

    public static void SaveLevelStarSum(int MatchIndex, int starNum)
    {
        // Updated before the loop because ReadBigLevelStar sums this mirror.
        LevelStarNum[MatchIndex] = starNum;
        PlayerPrefs.SetInt(X_LEVELSTARNUM + MatchIndex, starNum);

        //检查地图星级是否满级
        for (int i=0;i<bigLv;i++)
        {
            // Full means three stars on every match, e.g. 30 for big level 0. All five big levels
            // are checked on each save, so a big level that was already full is reported again.
            bool fullStar = (ReadBigLevelStar(i) == SigleMatchNum[i] *3);
            if(fullStar)
            {
                UpdateBigLevelState(i);
            }
        }
    }

    public static void UpdateBigLevelState(int biglv)
    {
        // biglv 0 to 4 maps to PerfectLevel1 to PerfectLevel5; other values report nothing.
        switch (biglv)
        {
            case 0:
                X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.PerfectLevel1, 1);
                X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.PerfectLevel1, 1);
                break;
            case 1:
                X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.PerfectLevel2, 1);
                X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.PerfectLevel2, 1);
                break;
            case 2:
                X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.PerfectLevel3, 1);
                X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.PerfectLevel3, 1);
                break;
            case 3:
                X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.PerfectLevel4, 1);
                X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.PerfectLevel4, 1);
                break;
            case 4:
                X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.PerfectLevel5, 1);
                X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.PerfectLevel5, 1);
                break;
        }
    }

    public static void SaveCarDamageLevel(int CarIndex,int damagelevel)
    {
        CarDamagelevel[CarIndex] = damagelevel;
        PlayerPrefs.SetInt(X_CARDAMAGELEVEL + CarIndex, damagelevel);
    }

    public static void SaveCarRepaireState(int CarIndex,bool state)
    {
        CarRepairedState[CarIndex] = state;
        PlayerPrefs.SetInt(X_CARREPAIREDSTATE + CarIndex, boolToInt( state));
    }

    public static void SaveBigLvUnlockStyle(int biglv, bool state)
    {
        BiglvUnlockSpecial[biglv] = state;
        PlayerPrefs.SetInt(X_BIGLVISUNLOCKBUDIAMOND + biglv, boolToInt(state));
    }

    public static void SaveGameControlMode(int controlmode)
    {
        curControlMode = controlmode;
        PlayerPrefs.SetInt(X_CONTROLMODE, controlmode);
    }

    public static void SaveTutorial(int Id,bool complete)
    {
        PlayerPrefs.SetInt(X_TUTORIAL + Id, boolToInt(complete));
    }

    public static void SaveIsFirstPlayMiniGame(bool isplay)
    {
        PlayerPrefs.SetInt("firstminigame", boolToInt ( isplay));
    }

    public static void SaveIsShare(int id,bool state)
    {
        PlayerPrefs.SetInt("sharelike" + id, boolToInt(state));
    }

    public static void SaveIsFirstTutorial(bool state)
    {
        PlayerPrefs.SetInt("isfirstentertutorial", boolToInt(state));
    }

    public static void SaveIntegral(int _integral)
    {
        PlayerIntegral = _integral;
        PlayerPrefs.SetInt(X_INTEGRAL, PlayerIntegral);
    }

    public static void setDayTaskIdx(string taskData)
    {
        PlayerPrefs.SetString("DayTskIdx", taskData);
    }

    public static void SaveGrade(int matchIndex, float grade)
    {
        PlayerPrefs.SetFloat(X_GRADE + matchIndex, grade);
    }
    public static void SaveScore(int addScore)
    {
        // No mirror: the score is read from storage, increased and written back, and addScore
        // itself goes to the Score mission.
        int preScore = ReadScore();
        PlayerPrefs.SetInt(X_SCORE, preScore + addScore);

        //任务，考查收集的总积分
        X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.Score, addScore);
        X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.Score, addScore);
    }

    public static void UpdateCoin(int addCoin)
    {
        // Adds to the mirror, which holds the stored coins only after ReadCoins or a save. A
        // negative addCoin subtracts, with no floor.
        PlayerCoins += addCoin;

        SaveCoins(PlayerCoins);
    }

    public static void UpdateDiamond(int addDiamond)
    {
        PlayerDiamod += addDiamond;

        SaveDiamond(PlayerDiamod);
    }

    #endregion

    #region convertData
    public static bool intToBool(int value)
    {
        // Any positive value is true; zero and negatives are false.
        return value>0;
    }

    public static int boolToInt(bool state)
    {
        return state ? 1 : 0;
    }
    #endregion


}

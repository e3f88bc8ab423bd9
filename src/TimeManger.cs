/*
 * Keeps the same UTC daily-bonus bookkeeping as DailyTimeManger under the same PlayerPrefs keys,
 * plus a repair timer per car index. SaveCarRepaireTime stores a finish moment. GetCarRepaireTime
 * reads it back, GetRepaireRemainTime turns it into seconds left, and the translate overloads
 * format times as HH:MM:SS text. A car with no stored time falls back to InitDateTime, two days
 * before today's UTC midnight, so it reads as already finished.
 */
using UnityEngine;
using System;
using System.Globalization;

public class TimeManger : MonoBehaviour
{
    private static TimeManger _instance;
    public static TimeManger Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TimeManger>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// An Awake that finds _instance already set destroys its own GameObject; otherwise this object
    /// becomes the instance and survives scene loads.
    /// </summary>
    void Awake()
    {
        if (_instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;

            DontDestroyOnLoad(this);
        }
    }

    public int getDailyBonusDay()
    {//0:表示从今天开始算 -1：still need wait
        TimeSpan tempt = DateTime.UtcNow - GetLastDateTime();
        int lastDay = LastRewardDay();

        // Truncation toward zero means only a stored time more than a day in the future returns
        // -1.
        if ((int)tempt.TotalDays >= 0)
        {
            lastDay++;

            if (lastDay >= 7)//如果满7天则从第0天开始计数
            {
                lastDay = 0;
            }

            return lastDay;
        }
        else
        {
            return -1;
        }
    }

    private int getBonusAlreadyGetCount()
    {
        return PlayerPrefs.GetInt("GetBounsCount", -1);
    }

    public int LastRewardDay()
    {//上次领奖天数         
        return PlayerPrefs.GetInt("CanreceiveDays", -1);
    }

    public DateTime GetLastDateTime()
    {
        // Parsing with the same invariant culture used for writing keeps the format stable across
        // device locales.
        return DateTime.Parse(PlayerPrefs.GetString("LastReceiveTime", InitDateTime().ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
    }

    public static DateTime InitDateTime()
    {
        DateTime n = DateTime.UtcNow;

        DateTime d = new DateTime(n.Year, n.Month, n.Day, 0, 0, 0);

        return d.AddDays(-2);
    }

    public static DateTime GetToday()
    {
        DateTime n = DateTime.UtcNow;

        DateTime d = new DateTime(n.Year, n.Month, n.Day, 0, 0, 0);

        return d;
    }

    //任务领取奖励
    public void SaveReceiveState(int receiveday)
    {
        PlayerPrefs.SetInt("GetBounsCount", getBonusAlreadyGetCount() + 1);
        // Midnight rather than the exact moment, so the bonus reopens at the next UTC midnight.
        PlayerPrefs.SetString("LastReceiveTime", GetToday().ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt("CanreceiveDays", receiveday);

    }

    public bool CanShowBonus()
    {
        // True after at least 24 hours since the stored midnight; with nothing stored, the
        // fallback is at least 48 hours old.
        if ((int)(DateTime.UtcNow - GetLastDateTime()).TotalDays >= 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static DateTime AddTime(float time)
    {
        // Used as a finish moment; a negative time gives a moment in the past.
        return DateTime.UtcNow.AddSeconds(time);
    }

    /// <summary>
    /// Stores the finish moment, now plus addtime seconds in UTC, as an invariant-culture string.
    /// </summary>
    public void SaveCarRepaireTime(int CarIndex, float addtime)
    {
        // Invariant-culture ToString keeps whole seconds only, so any fraction of addtime is lost
        // in storage.
        PlayerPrefs.SetString("CarRepaireTime"+ CarIndex, AddTime(addtime).ToString(CultureInfo.InvariantCulture));
    }

    public DateTime GetCarRepaireTime(int CarIndex)
    {
        // Never-saved cars get the time two days before today's midnight, so they read as
        // finished.
        return DateTime.Parse(PlayerPrefs.GetString("CarRepaireTime" + CarIndex, InitDateTime().ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);

    }

    public float GetRepaireRemainTime(int CarIndex)
    {
       // Positive while a repair is running and negative once the finish moment has passed; for a
       // car never saved it is about minus two days or more.
       return (float)((GetCarRepaireTime(CarIndex) - DateTime.UtcNow).TotalSeconds);
    }

    public string translate(int CarIndex)
    {
        // Only the Hours, Minutes and Seconds parts are used, so whole days drop out: a span of 26
        // hours prints 02:00:00.
        TimeSpan ts = GetCarRepaireTime(CarIndex) - DateTime.UtcNow;
        return string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
    }

    public string translate(float time)
    {
        int tempTime = (int)time;
        // The fraction is dropped and hours are not wrapped: 3725 prints 01:02:05 and 90000 prints
        // 25:00:00.
        int hour = tempTime / 3600;
        int minute = (tempTime % 3600) / 60;
        int second = (tempTime % 3600) % 60;
        
        return string.Format("{0:00}:{1:00}:{2:00}", hour, minute, second);
    }


}

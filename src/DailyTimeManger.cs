/*
 * Runs a seven-day daily bonus stored in PlayerPrefs. SaveReceiveState records a claim: a running
 * count, the claim day's UTC midnight and the claimed day index. CanShowBonus and getDailyBonusDay
 * read these back to decide whether a bonus is due and which day comes next. Dates are kept in UTC
 * and stored as invariant-culture strings, so writing and reading agree whatever the device
 * locale.
 */
using UnityEngine;
using System;
using System.Globalization;

public class DailyTimeManger : MonoBehaviour
{
    private static DailyTimeManger _instance;
    public static DailyTimeManger Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<DailyTimeManger>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// An Awake that finds _instance already set destroys its own GameObject; otherwise this object
    /// becomes the instance and is kept across scene loads.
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
        // Both sides are UTC figures: the stored string came from a UTC midnight, and DateTime
        // subtraction ignores Kind.
        TimeSpan tempt = DateTime.UtcNow - GetLastDateTime();
        int lastDay = LastRewardDay();

        // The cast truncates toward zero, so any gap above minus one day passes; only a stored
        // time more than a day ahead of now yields -1.
        if ((int)tempt.TotalDays >= 0)
        {
            // With nothing stored, LastRewardDay gives -1, so the first result is 0; a stored 6
            // becomes 7 and wraps to 0.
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
        // Defaults to -1, so the first SaveReceiveState writes 0.
        return PlayerPrefs.GetInt("GetBounsCount", -1);
    }

    public int LastRewardDay()
    {//上次领奖天数         
        return PlayerPrefs.GetInt("CanreceiveDays", -1);
    }

    public DateTime GetLastDateTime()
    {
        // The time is written with ToString and read with Parse in the invariant culture. With no
        // stored value it falls back to two days before today's UTC midnight, so a first run can
        // show the bonus.
        return DateTime.Parse(PlayerPrefs.GetString("LastReceiveTime", InitDateTime().ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
    }

    public static DateTime InitDateTime()
    {
        DateTime n = DateTime.UtcNow;

        DateTime d = new DateTime(n.Year, n.Month, n.Day, 0, 0, 0);

        // With nothing stored, the elapsed time is at least 48 hours, so CanShowBonus is true.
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
        // Stores the claim day's midnight, not the exact moment. A claim at 23:00 stores that
        // day's 00:00, which is a full day old an hour later, so CanShowBonus turns true at the
        // next UTC midnight.
        PlayerPrefs.SetString("LastReceiveTime", GetToday().ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt("CanreceiveDays", receiveday);

    }

    public bool CanShowBonus()
    {
        // True once at least 24 hours have passed since the stored midnight.
        if ((int)(DateTime.UtcNow - GetLastDateTime()).TotalDays >= 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


}

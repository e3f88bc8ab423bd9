/*
 * Daily seven-day reward popup. Show writes each day's label and calls RefreshState, which reads
 * the current day index and whether a bonus can be claimed from TimeManger, then marks the current
 * day and the days already received. Claiming through BtnReward runs GetBonus, which grants coins
 * or, on days 2 and 6, a car. It then records the day as received, and the popup closes. The
 * window opens and closes through a scale tween whose finish callback clears IsLock or deactivates
 * the object.
 */
using UnityEngine;

public class X_SevenDayGift : UIBaseWindow
{
    private TweenScale tweenscale;
    public GameObject BtnClose;
    public GameObject BtnReward;
    public GameObject[] CurrentObj;
    public GameObject[] ReceivedObj;
    public UILabel[] dailydes;

    /// <summary>
    /// One entry per day, 0 to 6; entries 2 and 6 are never read as coins, because those days grant
    /// the car with the same index.
    /// </summary>
    private int[] BonusValue = { 100, 200, 3, 400, 500, 600, 7 };
    private bool CanShow;
    private int Currentday;
    private int Hasgetday;

    public override void initWindowAwake()
    {
        InitWindowData();
        base.initWindowAwake();
        tweenscale = transform.GetComponentInChildren<TweenScale>();
        AddBtnDelegateEvent(BtnClose, Event_Click);
        AddBtnDelegateEvent(BtnReward, Event_Click);
    }

    public override void InitWindowData()
    {
        base.InitWindowData();
        windowData.uiwindowtype = UIResourceDefine.UIWindowType.PopUp;
        windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.DoNothing;
        windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.WithBg;
    }

    void Show()
    {
        for(var i = 0; i <7; i++)
        {
            // Days 2 and 6 show car names instead of amounts, matching the car rewards in
            // GetBonus.
            if (i == 2)
            {
                dailydes[i].text = "car1";
            }
            else if(i == 6)
            {
                dailydes[i].text = "Car7";
            }
            else
            {
                dailydes[i].text = BonusValue[i].ToString();
            }
        }
        RefreshState();

    }

    void RefreshState()
    {
        Currentday = TimeManger.Instance.getDailyBonusDay();
        CanShow = TimeManger.Instance.CanShowBonus();
        // When a bonus can be claimed, only Currentday is highlighted and all earlier days show as
        // received; for example, Currentday 3 marks days 0 to 2 as received and day 3 as current.
        if (CanShow)
        {
            BtnReward.transform.GetComponent<UIButton>().isEnabled = true;
            for (int i = 0; i < 7; i++)
            {
                if (Currentday == i)
                {
                    CurrentObj[i].SetActive(true);
                }
                else
                {
                    CurrentObj[i].SetActive(false);
                }

                if (i < Currentday)
                {
                    ReceivedObj[i].SetActive(true);
                }
                else
                {
                    ReceivedObj[i].SetActive(false);
                }
            }
        }
        else
        {
            // Otherwise the reward button is disabled and no day is highlighted, but earlier days
            // still show as received.
            BtnReward.transform.GetComponent<UIButton>().isEnabled = false;
            for (int i = 0; i < 7; i++)
            {
                CurrentObj[i].SetActive(false);
                if (i < Currentday)
                {
                    ReceivedObj[i].SetActive(true);
                }
                else
                {
                    ReceivedObj[i].SetActive(false);
                }
            }

        }
    }

    void Update()
    {
        bool escape = Input.GetKeyDown(KeyCode.Escape);
        if (escape)
        {
            UIManager.GetInstance().CloseMessageBox(GetID);
        }
    }


    public void Event_Click(GameObject btn)
    {
        AudioController.playSound(AUDIO_NAME.ButtonPress);
        if(btn == BtnClose)
        {
            TelnebexSdkFacade.SendAnalytics("click", "closeDailyGift");
            UIManager.GetInstance().CloseMessageBox(GetID);
        }
        if (btn == BtnReward)
        {
            TelnebexSdkFacade.SendAnalytics("click", "rewardDailyGift");
            // GetBonus runs before the close request, so the reward is saved and the top bar
            // updated first.
            GetBonus(btn);
            UIManager.GetInstance().CloseMessageBox(GetID);
        }
    }

    void GetBonus(GameObject obj)
    {
        if (Currentday == 2 || Currentday == 6)
        {
            X_GameData.isCarUnlocked[Currentday] = true;
            X_GameData.SaveIsCarBuy(Currentday, true);
        }
        else
        {
            X_GameData.PlayerCoins += BonusValue[Currentday];
            X_GameData.SaveCoins(X_GameData.PlayerCoins);
        }
        // The day is recorded as received for both coin and car rewards, then the top bar and the
        // day markers are refreshed.
        TimeManger.Instance.SaveReceiveState(Currentday);
        X_UITopBar.Instance.UpdateMoney();
        RefreshState();
    }

    public override void ShowWindow()
    {
        NGUITools.SetActive(gameObject, true);
        // Flags a message box as showing, which the select-mode and shop windows check before
        // letting Escape go back.
        UIManager.GetInstance().IsBoxMessengeShow = true;
        IsLock = true;
        Show();
        EnterAnimation(()=>
        {
            IsLock = false;
        });
    }

    public override void HideWindow(System.Action onComplete)
    {
        IsLock = true;
        QuitAnimation(() =>
        {
            NGUITools.SetActive(gameObject, false);
            if (onComplete != null)
                onComplete();
        });
    }

    public override void ResetWindow()
    {
        base.ResetWindow();
    }

    void EnterAnimation(EventDelegate.Callback onComplete)
    {
        tweenscale.PlayForward();
        // EventDelegate.Set replaces any earlier finish callbacks, so only the callback of the
        // latest enter or quit call runs when the tween ends.
        EventDelegate.Set(tweenscale.onFinished, onComplete);
    }

    void QuitAnimation(EventDelegate.Callback onComplete)
    {
        tweenscale.PlayReverse();
        EventDelegate.Set(tweenscale.onFinished, onComplete);
    }

}

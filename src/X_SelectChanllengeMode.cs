/*
 * Shows the challenge-mode picker: one button per big level, each with a lock overlay, a star
 * tally and a title, plus a shared unlock dialog. ShowWindow first runs CheckUnlockState so
 * star-earned unlocks are saved, then updateShow draws every button from that saved state.
 * Clicking an unlocked level stores it in GameManager.CurBigLv and opens the play-mode window.
 * Clicking a locked one remembers it in curselectBiglevel and opens the dialog, whose unlock
 * button spends diamonds on that level. Short on-screen notices are drawn in OnGUI and cleared by
 * Update after one second.
 */
using System;
using UnityEngine;

public class X_SelectChanllengeMode : UIBaseWindow
{
    public GameObject[] BtnSelectMode;
    public GameObject[] LockParent;
    public UILabel[] UnlockStarNum;
    public UILabel[] UnlockDiamondNum;
    public UILabel[] StarState;
    public UILabel[] Title;

    public GameObject LockDlg;
    public UILabel LockStar;
    public UILabel Lockdiamond;
    public GameObject lockBtncolse;
    public GameObject btnUnlock;
    
    /// <summary>
    /// Index of the locked level whose dialog was opened last; btnUnlock buys this level, so a
    /// level click has to set it before the unlock button is used.
    /// </summary>
    private int curselectBiglevel = 0;

    public override void initWindowAwake()
    {
        InitWindowData();
        base.initWindowAwake();
        for (int i = 0; i < BtnSelectMode.Length; i++)
        {
            AddBtnDelegateEvent(BtnSelectMode[i], Event_Click);
        }     
        AddBtnDelegateEvent(lockBtncolse, Event_Click);
        AddBtnDelegateEvent(btnUnlock, Event_Click);
    }

    public override void InitWindowData()
    {
        base.InitWindowData();
        windowData.uiwindowtype = UIResourceDefine.UIWindowType.Normal;
        windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.HideOther;
        windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.None;
    }

    /// <summary>
    /// Marks every level whose star threshold the player has reached as unlocked and never locks
    /// one again; with 40 stars and thresholds 0, 30, 60, levels 0 and 1 are saved as unlocked.
    /// </summary>
    void CheckUnlockState()
    {
        var config = X_GameConfigs.instance.matchLevels;
        var l = config.Length;
        var curstarnum = X_GameData.GameStarNum;
        for (int i = 0; i < l; i++)
        {
            if (curstarnum >= config[i].unlockStarNum)
            {
                X_GameData.SaveBigLvUnlocked(i, true);
            }
        }
    }

    void updateShow()
    {
        var config = X_GameConfigs.instance.matchLevels;
        bool isUnlock = false;
        // config is indexed by button index, so matchLevels needs at least as many entries as
        // BtnSelectMode.
        for (int i = 0; i < BtnSelectMode.Length; i++)
        {
            isUnlock = X_GameData.isbiglvUnlocked(i);
            if (isUnlock)
            {
                LockParent[i].SetActive(false);
            }
            else
            {
                LockParent[i].SetActive(true);
                UnlockStarNum[i].text = config[i].unlockStarNum.ToString();
                UnlockDiamondNum[i].text = config[i].unlockPrice.ToString();
            }
            Title[i].text = config[i].name;
            // The maximum is three stars per match, so a level with 10 matches and 12 stars earned
            // shows "12/30".
            StarState[i].text = X_GameData.ReadBigLevelStar(i) + "/" + (config[i].matches.Length * 3);
        }
    }

    void InitUnlockData()
    {
        var config = X_GameConfigs.instance.matchLevels[curselectBiglevel];
        LockStar.text = config.unlockStarNum.ToString();
        Lockdiamond.text = config.unlockPrice.ToString();
        LockDlg.SetActive(true);
    }

    public void Event_Click(GameObject btn)
    {
        var isenterSelect = false;
        for (int i = 0; i < BtnSelectMode.Length; i++)
        {
            if (btn == BtnSelectMode[i])
            {
                    if (X_GameData.isbiglvUnlocked(i))
                    {
                        TelnebexSdkFacade.SendAnalytics("click", "select_" + i);
                        GameManager.CurBigLv = i;
                        UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_SelectPlayMode);
                        isenterSelect = true;
                    }
                    else
                    {
                        curselectBiglevel = i;
                        InitUnlockData();
                    }
            }
        }

        // Entering a level skips the click sound here; every other click, including the lock
        // dialog buttons, plays it.
        if (!isenterSelect)
        {
            AudioController.playSound(AUDIO_NAME.ButtonPress);
        }
        if (btn == lockBtncolse)
        {
            TelnebexSdkFacade.SendAnalytics("click", "select_unlock_close");
            LockDlg.SetActive(false);
        }
        else if (btn == btnUnlock)
        {
            // Diamonds are checked and deducted at the price of curselectBiglevel; the unlock is
            // saved with its unlock-style flag, then updateShow hides that level's lock before the
            // dialog closes.
            if (X_GameData.PlayerDiamod >= X_GameConfigs.instance.matchLevels[curselectBiglevel].unlockPrice)
            {
                TelnebexSdkFacade.SendAnalytics("click", "select_unlock_ok");
                X_GameData.PlayerDiamod -= X_GameConfigs.instance.matchLevels[curselectBiglevel].unlockPrice;
                X_GameData.SaveDiamond(X_GameData.PlayerDiamod);
                X_UITopBar.Instance.UpdateMoney();
                X_GameData.SaveBigLvUnlocked(curselectBiglevel, true);
                X_GameData.SaveBigLvUnlockStyle(curselectBiglevel, true);
                updateShow();
                LockDlg.SetActive(false);
            } else
            {
                ShowMessage("CASH/GEMS SHORTAGE!!!");
            }
        }
    }

    void Update()
    {
        bool escape = Input.GetKeyDown(KeyCode.Escape);
        // Escape goes back one window only while no message box is flagged as shown.
        if(escape && !UIManager.GetInstance().IsBoxMessengeShow)
        {
            UIManager.GetInstance().ReturnWindow();
        }

        // A ShowMessage notice lasts one second of accumulated frame time, after which OnGUI stops
        // drawing it.
        if (MessageShown)
        {
            MessageTimer += Time.deltaTime;
            if (MessageTimer >= 1)
            {
                MessageShown = false;
                MessageTimer = 0;
            }
        }
    }

    public override void ShowWindow()
    {
        NGUITools.SetActive(gameObject, true);
        CheckUnlockState();
        updateShow();
        PlayTweenAni();
        IsLock = true;
    }

    public override void HideWindow(Action onComplete)
    {
        IsLock = true;
        base.HideWindow(onComplete);
        // The unlock dialog is closed on hide, so the next showing starts without it.
        LockDlg.SetActive(false);
    }

    public override void ResetWindow()
    {
        base.ResetWindow();
    }

    public string Message;
    public float MessageTimer = 0;
    public bool MessageShown = false;
    public GUIStyle MessageStyle;
    void OnGUI()
    {
        // The style is rebuilt on every GUI call as white text of size 50.
        MessageStyle = new GUIStyle();
        MessageStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
        MessageStyle.fontSize = 50;

        if (MessageShown)
        {
            // The label sits a quarter of the way across and two-thirds of the way down; on a
            // 1920x1080 screen that is (480, 720).
            GUI.Label(new Rect(Screen.width / 4, Screen.height / 1.5f, 200, 20), Message, MessageStyle);     
        }
    }

    public void ShowMessage(string msg)
    {
        Message = msg;
        MessageShown = true;
    }

};

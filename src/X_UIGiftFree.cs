/*
 * Free-gift popup that pays coins for sharing on facebook or twitter and for watching a reward ad.
 * Its buttons only ask the SDK facade to start the action. The reward is granted when the SDK's
 * like or reward-ad event reaches ShareSuccess or WatchVideoSuccess, and these handlers are
 * subscribed only while the popup is enabled. Each share is recorded through X_GameData, and
 * RefreshShowWindow hides the entry for a network that has already been shared to.
 */
using UnityEngine;

public class X_UIGiftFree : UIBaseWindow
{
    private TweenScale tweenscale;

    public GameObject BtnClose;
    public GameObject BtnFaceBook;
    public GameObject BtnTwitter;
    public GameObject BtnWatchVideo;
    public GameObject FaceBookParent;
    public GameObject TwitterParent;

    public override void initWindowAwake()
    {
        InitWindowData();
        base.initWindowAwake();
        tweenscale = transform.GetComponentInChildren<TweenScale>();
        AddBtnDelegateEvent(BtnClose, Event_Click);
        AddBtnDelegateEvent(BtnFaceBook, Event_Click);
        AddBtnDelegateEvent(BtnTwitter, Event_Click);
        AddBtnDelegateEvent(BtnWatchVideo, Event_Click);
    }

    public override void InitWindowData()
    {
        base.InitWindowData();
        windowData.uiwindowtype = UIResourceDefine.UIWindowType.PopUp;
        windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.DoNothing;
        windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.WithBg;
    }

    void Update()
    {
        bool escape = Input.GetKeyDown(KeyCode.Escape);
        // Escape closes this popup through CloseMessageBox rather than going back a window.
        if (escape)
        {
            UIManager.GetInstance().CloseMessageBox(GetID);
        }
    }


    void OnEnable()
    {
        TelnebexSdkListener.onLikeEvent += ShareSuccess;
        TelnebexSdkListener.onRewardAdEvent += WatchVideoSuccess;
    }

    void OnDisable()
    {
        TelnebexSdkListener.onLikeEvent -= ShareSuccess;
        TelnebexSdkListener.onRewardAdEvent -= WatchVideoSuccess;
    }

    /// <summary>
    /// Any reward-ad event received while enabled grants 500 coins; the placement argument is not
    /// checked.
    /// </summary>
    void WatchVideoSuccess(string placement)
    {
        UpdateMoney(true, 500);
        UIManager.GetInstance().ShowMessageBox("500", false);
    }

    void ShareSuccess(string name)
    {
        // Each known network grants 1000 coins and records its share flag, index 0 for facebook
        // and 1 for twitter, the same indexes RefreshShowWindow reads.
        switch (name)
        {
            case "facebook":
                UpdateMoney(true, 1000);
                X_GameData.SaveIsShare(0, true);
                break;
            case "twitter":
                UpdateMoney(true, 1000);
                X_GameData.SaveIsShare(1, true);
                break;
        }
        UIManager.GetInstance().ShowMessageBox("1000", false);
        RefreshShowWindow();
    }

    public void Event_Click(GameObject btn)
    {
        AudioController.playSound(AUDIO_NAME.ButtonPress);
        if (btn == BtnClose)
        {
            UIManager.GetInstance().CloseMessageBox(GetID);
        }
        else if (btn == BtnFaceBook)
        {
            TelnebexSdkFacade.like("facebook");
        }
        else if (btn == BtnTwitter)
        {
            TelnebexSdkFacade.like("twitter");
        }
        else if (btn == BtnWatchVideo)
        {
            TelnebexSdkFacade.ShowRewardAd("123");
        }

    }

    /// <summary>
    /// isCoin picks coins or diamonds; either way the new total is saved, then all data is saved
    /// and the top bar redrawn.
    /// </summary>
    public void UpdateMoney(bool isCoin, int add)
    {
        if (isCoin)
        {
            X_GameData.PlayerCoins += add;
            X_GameData.SaveCoins(X_GameData.PlayerCoins);
        }
        else
        {
            X_GameData.PlayerDiamod += add;
            X_GameData.SaveDiamond(X_GameData.PlayerDiamod);
        }
        X_GameData.SaveData();
        X_UITopBar.Instance.UpdateMoney();
    }

    void RefreshShowWindow()
    {
        // A saved share flag hides that network's entry, so its button is no longer offered.
        if (X_GameData.ReadIsShare(0))
        {
            FaceBookParent.SetActive(false);
        }
        else
        {
            FaceBookParent.SetActive(true);
        }

        if (X_GameData.ReadIsShare(1))
        {
            TwitterParent.SetActive(false);
        }
        else
        {
            TwitterParent.SetActive(true);
        }
    }

    public override void ShowWindow()
    {
        NGUITools.SetActive(gameObject, true);
        // Flags a message box as showing, which the select-mode and shop windows check before
        // letting Escape go back.
        UIManager.GetInstance().IsBoxMessengeShow = true;
        IsLock = true;
        RefreshShowWindow();
        EnterAnimation(() =>
        {
            IsLock = false;
        });
    }

    public override void HideWindow(System.Action onComplete)
    {
        IsLock = true;
        // The object is deactivated only after the reverse tween finishes, and then onComplete
        // runs if one was given.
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
        // EventDelegate.Set replaces earlier finish callbacks, so only the latest enter or quit
        // action runs when the tween ends.
        EventDelegate.Set(tweenscale.onFinished, onComplete);
    }

    void QuitAnimation(EventDelegate.Callback onComplete)
    {
        tweenscale.PlayReverse();
        EventDelegate.Set(tweenscale.onFinished, onComplete);
    }

}

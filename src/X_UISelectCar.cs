/*
 * Runs the garage window where the player browses, buys, repaints, upgrades and repairs cars. Four
 * pages share the window: ShowPage activates one ParentParts root, replays its tweens and
 * refreshes that page from X_GameData. Every purchase goes through AddUpdateMoney, and callers
 * save changes only when it reports the balance was enough. The selected car and color are static
 * fields, and CurCar must be reassigned whenever selectCarIndex changes because the refresh
 * methods read prices from it. Update polls the repair timer each frame, and the arrow buttons
 * cycle cars through a coroutine that swaps models between animations.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

public class X_UISelectCar : UIBaseWindow
{
    /// <summary>
    /// Coin cost of one paint job. Event_Click debits it, and PriceText shows it whenever the
    /// highlighted color is still locked.
    /// </summary>
    public const int Paintingprice = 1000;

    /// <summary>
    /// ShowPage maps these values to ParentParts indices 0 to 3 in this order, so ParentParts must
    /// hold the four page roots in the same order.
    /// </summary>
    public enum PageType { CarShow, Painting, Upgrade, Maintaining }
    //===============================================Parts========================================================================
    public GameObject[] ParentParts;                    //父物体
    /// <summary>
    /// Plays the exit and entry clips in ShowSelectCar, and lazily loaded car models are parented
    /// under it.
    /// </summary>
    public GameObject CarMove;                          //车辆
    public GameObject BtnNext;
    public GameObject BtnLeft;
    public GameObject BtnRight;
    public GameObject BtnColor;
    public GameObject BtnUpgrade;
    public GameObject BtnMaintaining;
    public GameObject BtnVip;
    public GameObject BtnFreeGift;
    public GameObject BtnUnlock;
    public GameObject BtnPhoto;
    //===============================================CarShow======================================================================
    public GameObject LockParent;
    public GameObject UnLockParent;
    public GameObject LockSprite;
    public GameObject CarValueParent;
    public GameObject UnLockCarRepaire;
    public UILabel CurrenSelectOrder;
    public UILabel CurrenSelectName;
    public UILabel CurrentCarRange;
    public UILabel CurrentCarValue;
    /// <summary>
    /// Process and Value are indexed by attribute 0 to 3, the second index of
    /// X_GameData.CarAttributeLevel. UpdateCarValueProgress always writes four entries, so both
    /// arrays need at least four.
    /// </summary>
    public UISprite[] Process;
    public UILabel[] Value;
    public UISprite UnlockCarTypeSprite;
    public UILabel UnlockCarPrice;
    /// <summary>
    /// Holds the last fill fraction written for each attribute bar by UpdateCarValueProgress.
    /// </summary>
    private float[] preValue = new float[4];            //上一次的属性状态（状态表现）
    private float processtime;
    /// <summary>
    /// Indexed by car index. Entries are activated and deactivated as the player cycles cars.
    /// </summary>
    private GameObject[] AllCars;                       //所有的复制车物体
    /// <summary>
    /// Replaced by ShowPageProcess with the TweenPositions under the page just shown.
    /// EnterAnimation replays whatever this last held.
    /// </summary>
    private TweenPosition[] tweenposition;              //界面动画
    //===============================================Painting=====================================================================
    public UILabel RemainTime;
    public GameObject BtnFixrightnow;
    public UILabel FixCostdiamond;
    /// <summary>
    /// Palette indexed by color index. BtnColorSelect and the second index of
    /// X_GameData.CarColorUnlock use the same index. RefreshPaintingState loops over
    /// prepareColor.Length, so it needs at least that many swatch buttons.
    /// </summary>
    public Color[] prepareColor;
    public GameObject BtnPainting;
    public GameObject[] BtnColorSelect;
    public UILabel PriceText;
    /// <summary>
    /// Locked color the player last previewed. BtnPainting buys this index, not the color currently
    /// saved for the car.
    /// </summary>
    private int tempColor_index;
    //==============================================Upgrade=======================================================================
    public UpgradeItem[] Items;
    public GameObject[] BtnUpgradeItem;
    public GameObject BtnFullUpgrade;
    public UILabel FullUpgradePrice;
    private TweenScale[] tweenscale;                    //界面动画
    //==============================================Maintaining====================================================================
    public GameObject NeedRepairParent;
    public GameObject BtnRepair;
    public GameObject BtnVideo;
    public UILabel Needtime;
    public UISprite RepairCostStyle;
    public UILabel RepaireCostLabel;
    public UISprite Repaire_FG;

    /// <summary>
    /// These four fields are cached copies filled by RefreshMaintaingState. Update reads them and
    /// changes them every frame, and the repair handlers change them as well.
    /// </summary>
    private int CarDamageLevel;                         //当前车损坏的等级
    private float NeedRepairetime;                      //还需要维修的时间
    private bool Repairestate;                          //维修状态标志位 
    /// <summary>
    /// While Repairestate is false this holds the coin price to start a repair; while it is true,
    /// the diamond price to finish at once. It is 0 when getCarDamageLevel returns -1 or less.
    /// </summary>
    private int NeedCost;                               //维修花费（分两种维修状态）

    /// <summary>
    /// X positions of CarValueParent. Entering the car page slides it from One to Two, opening
    /// upgrade slides it from Two to Three, and returning from upgrade slides it from Three to Two.
    /// </summary>
    private Vector3 ValueParentOne = new Vector3(1235, 87);                              //车辆属性框动画位置
    private Vector3 ValueParentTwo = new Vector3(2814, 87);
    private Vector3 ValueParentThree = new Vector3(4000, 87);
    /// <summary>
    /// Resources prefix for the lazily loaded body material, e.g. car 3 loads
    /// "Model/CarBodyMaterial/Body3".
    /// </summary>
    private string StrPath = "Model/";
    /// <summary>
    /// Set by the upgrade page. The car page reads it in ShowPageProcess before clearing it, so
    /// only a return from upgrade starts the stats slide at ValueParentThree.
    /// </summary>
    private bool PageBack;
    private Material[] CarBodyMaterial;
    /// <summary>
    /// Config for the selected car. Names, unlock prices and upgrade prices are read from here, so
    /// InitShow and LeftAndRightClick reassign it before any refresh runs.
    /// </summary>
    X_GameConfigs.Car CurCar;
    //==============================================Painting=====================================================================
    public static int selectCarIndex;
    public static int selectCarColorIndex;
    /// <summary>
    /// Set by ShowMessage and drawn by OnGUI while MessageShown is true.
    /// </summary>
    public string Message;
    public float MessageTimer;
    public bool MessageShown;
    public GUIStyle MessageStyle;

    /// <summary>
    /// Sets the show mode and collider mode that the window framework reads from windowData, after
    /// the base defaults are applied.
    /// </summary>
    public override void InitWindowData()
    {
        base.InitWindowData();
        this.windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.HideOther;
        this.windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.None;
    }

    /// <summary>
    /// Registers every button handler. Each button in the first list, each color swatch and each
    /// upgrade row goes to Event_Click, which tells them apart by comparing the sender. The arrows,
    /// unlock and both repair buttons have their own handlers.
    /// </summary>
    public override void initWindowAwake()
    {
        base.initWindowAwake();
        foreach (GameObject btn in new GameObject[] { BtnNext, BtnColor, BtnUpgrade, BtnMaintaining, BtnVip, BtnFreeGift, BtnPhoto, BtnPainting, BtnFullUpgrade })
            AddBtnDelegateEvent(btn, Event_Click);
        foreach (GameObject btn in BtnColorSelect)
            AddBtnDelegateEvent(btn, Event_Click);
        foreach (GameObject btn in BtnUpgradeItem)
            AddBtnDelegateEvent(btn, Event_Click);
        AddBtnDelegateEvent(BtnLeft, LeftAndRightClick);
        AddBtnDelegateEvent(BtnRight, LeftAndRightClick);
        AddBtnDelegateEvent(BtnUnlock, UnlockCarClick);
        AddBtnDelegateEvent(BtnRepair, RepairModulesClick);
        AddBtnDelegateEvent(BtnFixrightnow, RepairModulesClick);
    }

    /// <summary>
    /// CheckRepairTime updates the paint page's timer labels, then UpdateRepaireState redraws the
    /// repair page and completes a repair once its time runs out. Because both run every frame, a
    /// repair finishes even while another page is showing.
    /// </summary>
    void Update()
    {
        CheckRepairTime();
        UpdateRepaireState();
    }

    /// <summary>
    /// When ShowWindow activates an inactive object this runs before InitShow. The tint applied
    /// here uses whatever selectCarColorIndex holds at that moment, and RefreshCarShowState
    /// reapplies the saved color afterwards.
    /// </summary>
    void OnEnable()
    {
        this.InitShowCar();
    }

    #region 基本逻辑
    /// <summary>
    /// CurCar and the saved color must be set before ShowPage, because RefreshCarShowState reads
    /// CurCar. After that it schedules the delayed gift check.
    /// </summary>
    private void InitShow()
    {
        CurCar = X_GameConfigs.instance.cars[X_UISelectCar.selectCarIndex];
        X_UISelectCar.selectCarColorIndex = X_GameData.CarColorIndex[X_UISelectCar.selectCarIndex];
        this.ShowPage(PageType.CarShow);
        StartCoroutine(this.CheckNeedShowGiftSeven());
    }

    /// <summary>
    /// Reads the model and material arrays from X_CarShowControl after InitCar, then shows the
    /// selected car tinted with prepareColor at selectCarColorIndex.
    /// </summary>
    private void InitShowCar()
    {
        X_CarShowControl.Instance.InitCar();
        AllCars = X_CarShowControl.Instance.AllCars;
        CarBodyMaterial = X_CarShowControl.Instance.CarBodyMaterial;
        AllCars[X_UISelectCar.selectCarIndex].SetActive(true);
        CarBodyMaterial[X_UISelectCar.selectCarIndex].SetColor("_Color", prepareColor[X_UISelectCar.selectCarColorIndex]);
    }

    //改变金钱  true:金币      false：钻石 
    bool AddUpdateMoney(bool IsCoin, int Add)
    {
        // Add is negative for a purchase, and a balance below -Add rejects it with nothing
        // changed. Example: 800 coins and Add -1000 gives 800 < 1000, so it returns false. With
        // 1200 coins the balance becomes 200 and is saved, and the top bar is refreshed. A
        // positive Add passes whenever the balance is not negative.
        if (IsCoin)
        {
            if ((X_GameData.PlayerCoins < -Add))
                return false;

            X_GameData.PlayerCoins += Add;
            X_GameData.SaveCoins(X_GameData.PlayerCoins);
        }
        else
        {
            if ((X_GameData.PlayerDiamod < -Add))
                return false;

            X_GameData.PlayerDiamod += Add;
            X_GameData.SaveDiamond(X_GameData.PlayerDiamod);
        }
        X_GameData.SaveData();
        X_UITopBar.Instance.UpdateMoney();
        return true;
    }

    //返回车辆展示页面
    bool ReturnLogic()
    {
        // Back action for the paint, upgrade and repair pages. Showing the car page then clears
        // the back handler again.
        this.ShowPage(PageType.CarShow);
        return true;
    }

    //设置显示页面
    private void ShowPage(PageType Type)
    {
        // Each case first shows the page root, then refreshes that page's data and registers the
        // back action. The repair page gets no refresh here because Update redraws it every frame
        // from the fields that RefreshCarShowState loaded.
        int i = 0;
        switch (Type)
        {
            case PageType.CarShow:
                i = 0;
                ShowPageProcess(i);
                PageBack = false;
                RefreshCarShowState(selectCarIndex);
                this.RegisterReturnLogic(null);                               //在这个页面无需按返回键
                break;

            case PageType.Painting:
                i = 1;
                ShowPageProcess(i);
                RefreshPaintingState(selectCarColorIndex);
                this.RegisterReturnLogic(ReturnLogic);
                break;

            case PageType.Upgrade:
                i = 2;
                ShowPageProcess(i);
                PageBack = true;
                RefreshUpgradeState(selectCarIndex);
                this.RegisterReturnLogic(ReturnLogic);
                break;

            case PageType.Maintaining:
                i = 3;
                ShowPageProcess(i);
                this.RegisterReturnLogic(ReturnLogic);
                break;
        }
    }

    //显示界面动画
    private void ShowPageProcess(int ShowIndex)
    {
        // The requested index must be valid for ParentParts. The tween fields are overwritten with
        // the chosen page's tweens, and each tween is reset and replayed so the page animates in
        // every time it is shown.
        int i;
        for (i = 0; i < ParentParts.Length; i++)
        {
            if (ShowIndex == i)
            {
                ParentParts[i].SetActive(true);
            }
            else
            {
                ParentParts[i].SetActive(false);
            }
        }
        tweenscale = ParentParts[ShowIndex].transform.GetComponentsInChildren<TweenScale>();
        tweenposition = ParentParts[ShowIndex].transform.GetComponentsInChildren<TweenPosition>();

        int j;
        if (tweenscale != null)
        {
            for (j = 0; j < tweenscale.Length; j++)
            {
                tweenscale[j].ResetToBeginning();
                tweenscale[j].PlayForward();
            }
        }
        int k;
        if (tweenposition != null)
        {
            for (k = 0; k < tweenposition.Length; k++)
            {
                tweenposition[k].ResetToBeginning();
                tweenposition[k].PlayForward();
            }
        }
        // The stats panel is shared by the car page (0) and the upgrade page (2) and slides
        // between them. On the other pages it is hidden. Example: opening upgrade moves it from x
        // 2814 to x 4000.
        TweenPosition valuetweenposition = CarValueParent.transform.GetComponent<TweenPosition>();
        if (ShowIndex == 0)
        {
            CarValueParent.SetActive(true);
            if (PageBack)
            {
                valuetweenposition.from = ValueParentThree;
                valuetweenposition.to = ValueParentTwo;
            }
            else
            {
                valuetweenposition.from = ValueParentOne;
                valuetweenposition.to = ValueParentTwo;
            }
            valuetweenposition.ResetToBeginning();
            valuetweenposition.PlayForward();
        }
        else if (ShowIndex == 2)
        {
            CarValueParent.SetActive(true);
            valuetweenposition.from = ValueParentTwo;
            valuetweenposition.to = ValueParentThree;
            valuetweenposition.ResetToBeginning();
            valuetweenposition.PlayForward();
        }
        else
        {
            CarValueParent.SetActive(false);
        }
    }

    /// <summary>
    /// Waits one second, then opens the seven-day gift window if TimeManger allows it and the
    /// auto-show flag is set. Clearing the flag stops later opens from showing it again until
    /// something sets it back.
    /// </summary>
    private IEnumerator CheckNeedShowGiftSeven()
    {
        yield return new WaitForSeconds(1);
        if (TimeManger.Instance.CanShowBonus() && GameManager.AutoShowSevenGift)
        {
            UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_GiftSeven);
            GameManager.AutoShowSevenGift = false;
        }
    }
    #endregion

    #region 事件响应
    /// <summary>
    /// The button sound plays for every click. The sender is then tested against each branch in
    /// turn with separate ifs, so every branch is checked and all the ifs it matches will run.
    /// </summary>
    public void Event_Click(GameObject btn)
    {
        AudioController.playSound(AUDIO_NAME.ButtonPress);

        if (btn == this.BtnNext)
        {
            TelnebexSdkFacade.SendAnalytics("click", "next");
            UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_SelectChallengMode);
        }
        if (btn == this.BtnColor)
        {
            TelnebexSdkFacade.SendAnalytics("click", "color");
            this.ShowPage(PageType.Painting);
        }
        if (btn == this.BtnUpgrade)
        {
            TelnebexSdkFacade.SendAnalytics("click", "upgrade");
            this.ShowPage(PageType.Upgrade);
        }
        if (btn == this.BtnMaintaining)
        {
            TelnebexSdkFacade.SendAnalytics("click", "maintain");
            this.ShowPage(PageType.Maintaining);
        }
        if (btn == this.BtnVip)
        {
            X_Shop.shoptype = 1;
            TelnebexSdkFacade.SendAnalytics("click", "vip");
            UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_Shop);
        }
        if (btn == this.BtnFreeGift)
        {
            TelnebexSdkFacade.SendAnalytics("click", "freeGift");
            UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_GiftFree);
        }
        if (btn == this.BtnPhoto)
        {
            TelnebexSdkFacade.SendAnalytics("click", "photoMenu");
            UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_Photo);
        }

        //BtnColorCLick
        if (btn == this.BtnPainting)
        {
            //save
            bool isSuccess = this.AddUpdateMoney(true, -Paintingprice);
            // Paint jobs are always paid in coins. On success the previewed color is saved as
            // unlocked and as the car's current color. On failure nothing is saved, and the model
            // keeps showing the preview.
            if (isSuccess)
            {
                TelnebexSdkFacade.SendAnalytics("click", "paint_" + tempColor_index);
                X_GameData.SaveCarColorUnlock(selectCarIndex, tempColor_index, true);                 //改变解锁状态
                X_GameData.SaveCarColorIndex(selectCarIndex, tempColor_index);                        //改变当前颜色
                selectCarColorIndex = tempColor_index;                                                          //当前颜色 
                this.RefreshPaintingState(selectCarColorIndex);
            }
            else
            {
                ShowMessage("CASH/GEMS SHORTAGE!!!");
            }
        }

        // Clicking an unlocked swatch saves it as current immediately, shows a price of 0 and
        // disables the buy button. Clicking a locked swatch only previews it and stores it in
        // tempColor_index for BtnPainting. In both cases the model is recolored.
        for (int i = 0; i < this.BtnColorSelect.Length; i++)
        {
            if (btn == this.BtnColorSelect[i])
            {
                if (X_GameData.CarColorUnlock[selectCarIndex, i] == true)
                {
                    X_GameData.SaveCarColorIndex(selectCarIndex, i);
                    PriceText.text = "0";
                    BtnPainting.transform.GetComponent<UIButton>().isEnabled = false;
                }
                else
                {
                    TelnebexSdkFacade.SendAnalytics("paint", "try_" + i);
                    tempColor_index = i;
                    //改变价格
                    PriceText.text = X_UISelectCar.Paintingprice + "";
                    BtnPainting.transform.GetComponent<UIButton>().isEnabled = true;
                }
                this.RefreshPaintingState(i);
                this.ChangeCarModleColor(i);
            }
        }
        // Upgrade rows are indexed by attribute.
        for (int i = 0; i < this.BtnUpgradeItem.Length; i++)
        {
            if (btn == BtnUpgradeItem[i])
            {
                TelnebexSdkFacade.SendAnalytics("click", "upgrade_" + i);
                //改变状态保存
                var level = X_GameData.CarAttributeLevel[X_UISelectCar.selectCarIndex, i];
                // Level 4 is the maximum. The return ends the whole click handler, and the
                // remaining branches could not match this button anyway.
                if (level == 4)
                {
                    return;
                }
                // Viplv 0 or below pays full price; otherwise vipset is indexed by Viplv - 1. The
                // int cast truncates. Example: base 500 with upgradeFeeOff 0.2 gives 500 * 0.8 =
                // 400, and 333 * 0.9 = 299.7 becomes 299.
                float priceRate = X_GameData.Viplv <= 0 ? 1 : 1 - X_GameManager.Instance.vipset[X_GameData.Viplv - 1].upgradeFeeOff;
                // upgradePrices is indexed by the current level (0 to 3) and ValueStylePrice by
                // attribute. The currency comes from the level's priceType: Gold means coins,
                // anything else means diamonds.
                int cost = (int)(CurCar.upgradePrices[level].ValueStylePrice[i] * priceRate);
                bool isSuccess = this.AddUpdateMoney(CurCar.upgradePrices[level].priceType == X_GameConfigs.PriceType.Gold, -cost);
                if (isSuccess)
                {
                    X_GameData.SaveCarAttributeLevel(selectCarIndex, i, level + 1);
                    this.RefreshUpgradeState(selectCarIndex);
                    this.UpdateCarValueProgress(selectCarIndex);
                }
                else
                {
                    ShowMessage("CASH/GEMS SHORTAGE!!!");
                }
            }
        }
        // Full upgrade charges the single discounted fullUpgradePrice and then sets all four
        // attributes to level 4, whatever their current levels.
        if (btn == this.BtnFullUpgrade)
        {
            TelnebexSdkFacade.SendAnalytics("click", "fullUpgrade");
            float priceRate = X_GameData.Viplv <= 0 ? 1 : 1 - X_GameManager.Instance.vipset[X_GameData.Viplv - 1].upgradeFeeOff;
            int cost = (int)(CurCar.fullUpgradePrice.price * priceRate);
            bool isSuccess = this.AddUpdateMoney(CurCar.fullUpgradePrice.priceType == X_GameConfigs.PriceType.Gold, -cost);
            if (isSuccess)
            {
                //全部改为4级
                for (int i = 0; i < 4; i++)
                {
                    X_GameData.SaveCarAttributeLevel(selectCarIndex, i, 4);
                }
                X_UITopBar.Instance.UpdateMoney();
                this.RefreshUpgradeState(selectCarIndex);
                this.UpdateCarValueProgress(selectCarIndex);
            }
            else
            {
                ShowMessage("CASH/GEMS SHORTAGE!!!");
            }
        }
        if (btn == this.BtnFixrightnow)
        {
            //立刻完成
        }
    }
    #endregion

    //改变车辆模型颜色(共享材料，直接改变，无需保存状态与索引)
    private void ChangeCarModleColor(int colorIndex)
    {
        // If the slot is empty, loads the body material from Resources. colorIndex must be within
        // prepareColor.
        if (CarBodyMaterial[X_UISelectCar.selectCarIndex] == null)
        {
            CarBodyMaterial[X_UISelectCar.selectCarIndex] = (Resources.Load(StrPath + "CarBodyMaterial/Body" + X_UISelectCar.selectCarIndex)) as Material;
        }
        CarBodyMaterial[X_UISelectCar.selectCarIndex].SetColor("_Color", prepareColor[colorIndex]);
    }

    //根据当前车辆属性索引值更新车辆属性条的界面数据
    private void UpdateCarValueProgress(int CarIndex)
    {
        // Rebuilds all four bars from the saved levels. Each attribute has its own normalization,
        // and every result goes to both Process and preValue.
        float currentValue = 0f;
        for (int i = 0; i < 4; i++)
        {
            var level = X_GameData.CarAttributeLevel[CarIndex, i];
            var value = X_CarData.getCurrentCarValue(CarIndex, i, level);
            if (i == 0)
            {
                // Higher is better. Example: value 180 with TopValue 360 gives a fill of 0.5.
                currentValue = value / X_CarData.TopValue[i];
                Value[i].text = value + " km/h";
            }
            if (i == 1)
            {
                // Lower is better, so the fill grows as the value drops. Example: TopValue 10 and
                // value 4 give (10 - 4) / 10 = 0.6.
                currentValue = (X_CarData.TopValue[i] - value) / X_CarData.TopValue[i];
                Value[i].text = value + " s";
            }
            if (i == 2)
            {
                // Offset by 45. Example: value 145 with TopValue 245 gives 100 / 200 = 0.5, and a
                // value of 45 gives an empty bar.
                currentValue = (value - 45) / (X_CarData.TopValue[i] - 45);
                Value[i].text = value + " km/h";
            }
            if (i == 3)
            {
                // The numerator subtracts 17 and the denominator subtracts 20. Example: value 27
                // with TopValue 40 gives 10 / 20 = 0.5.
                currentValue = (value - 17) / (X_CarData.TopValue[i] - 20);
                Value[i].text = value + " Ss";
            }
            // The fill is applied directly, with no clamping to 0..1.
            Process[i].fillAmount = currentValue;
            this.preValue[i] = currentValue;
        }
    }

    #region 颜色(Painting)

    //刷新颜色显示 
    private void RefreshPaintingState(int ColorIndex)
    {
        // Each swatch gets its palette color, its "lock" child shown while that color is locked,
        // and its "hightlight" child shown only for ColorIndex. FindChild returns null when a
        // child with that name is missing, so each swatch needs both children.
        for (int i = 0; i < prepareColor.Length; i++)
        {
            BtnColorSelect[i].GetComponent<UISprite>().color = prepareColor[i];

            bool islock = X_GameData.CarColorUnlock[X_UISelectCar.selectCarIndex, i];
            // The price label and buy button depend only on whether ColorIndex is unlocked, so
            // every pass of the loop sets them to the same values.
            bool CurrentLock = X_GameData.CarColorUnlock[X_UISelectCar.selectCarIndex, ColorIndex];

        
            //刷新价格
            if (CurrentLock)
            {
                PriceText.text = 0 + "";
                BtnPainting.GetComponent<UIButton>().isEnabled = false;
            }
            else
            {
                PriceText.text = X_UISelectCar.Paintingprice + "";
                BtnPainting.GetComponent<UIButton>().isEnabled = true;
            }

            if (islock)
            {
                BtnColorSelect[i].transform.FindChild("lock").gameObject.SetActive(false);                  
            }
            else
            {
                BtnColorSelect[i].transform.FindChild("lock").gameObject.SetActive(true);
            }

            if (i == ColorIndex)
            {
                BtnColorSelect[i].transform.FindChild("hightlight").gameObject.SetActive(true);          
            }
            else
            {
                BtnColorSelect[i].transform.FindChild("hightlight").gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region 属性界面及头部界面(CarShow)
    /// <summary>
    /// The repair box appears only for an unlocked car whose saved repair state is true. Next is
    /// hidden while it shows, so a car under repair can't be taken onward from here. Otherwise Next
    /// is shown exactly when the car is unlocked.
    /// </summary>
    private void RefreshRepaireBox(bool Unlock, int CarIndex)
    {
        TweenPosition Re_tweenposition = UnLockCarRepaire.GetComponent<TweenPosition>();
        bool state = X_GameData.CarRepairedState[CarIndex];
        if (state && Unlock != false)
        {
            BtnNext.SetActive(false);             //车库界面的NEXT
            Re_tweenposition.ResetToBeginning();
            UnLockCarRepaire.SetActive(true);
            Re_tweenposition.PlayForward();
        }
        else
        {
            UnLockCarRepaire.SetActive(false);
            BtnNext.SetActive(Unlock);
        }
    }

    /// <summary>
    /// CurCar must already describe CarIndex, because the labels and lock price are read from it.
    /// </summary>
    private void RefreshCarShowState(int CarIndex)
    {
        bool Unlock = X_GameData.isCarUnlocked[CarIndex];
        this.RefreshRepaireBox(Unlock, CarIndex);         //刷新报废车状态

        this.RefreshMaintaingState(CarIndex);             //刷新维修界面状态

        if (Unlock)
        {
            this.LockParent.SetActive(false);
            this.UnLockParent.SetActive(true);
            this.LockSprite.SetActive(false);
            // Only unlocked cars are saved as the player's current car, so browsing locked cars
            // leaves the saved choice unchanged.
            X_GameData.SaveCurrentPlayerCar(X_UISelectCar.selectCarIndex);                  //保存最后选择车辆的状态
        }
        else
        {
            this.LockParent.SetActive(true);
            this.UnLockParent.SetActive(false);
            this.LockSprite.SetActive(true);
            //显示车信息
            this.ShowLockCarInfo(CarIndex);
        }

        X_UISelectCar.selectCarColorIndex = X_GameData.ReadCarColorIndex(CarIndex);
        // One-based position. Example: index 0 of 8 cars shows "1/8".
        CurrenSelectOrder.text = (CarIndex + 1).ToString() + "/" + X_GameData.Carnum;
        CurrenSelectName.text = CurCar.name;
        CurrentCarRange.text = CurCar.carRangeId.ToString();
        CurrentCarValue.text = CurCar.Car_Value.ToString();
        this.UpdateCarValueProgress(CarIndex);

        ChangeCarModleColor(X_UISelectCar.selectCarColorIndex);
    }
    #endregion

    #region 升级(Upgrade)
    //刷新车辆属性界面,改变状态，改变界面显示
    private void RefreshUpgradeState(int CarIndex)
    {
        // fullLevel stays true only if every row is at level 4, and only then is the full-upgrade
        // button hidden.
        bool fullLevel = true;
        for (int i = 0; i < Items.Length; i++)
        {
            var level = X_GameData.CarAttributeLevel[CarIndex, i];
            if (level == 4)
            {
                Items[i].BottomFullparent.SetActive(true);
                Items[i].BottomNoneparent.SetActive(false);
                Items[i].level.gameObject.SetActive(false);
                Items[i].MaxLevel.SetActive(true);
                Items[i].FullCurrentValue.text = X_CarData.getCurrentCarValue(CarIndex, i, level).ToString();
            }
            else
            {
                fullLevel = false;
                Items[i].BottomFullparent.SetActive(false);
                Items[i].BottomNoneparent.SetActive(true);
                Items[i].level.gameObject.SetActive(true);
                Items[i].MaxLevel.SetActive(false);

                // Levels are stored from 0, so stored level 2 shows "LV 3". The next value is read
                // at level + 1.
                Items[i].level.text = "LV " + (level + 1);
                Items[i].CurrentValue.text = X_CarData.getCurrentCarValue(CarIndex, i, level).ToString();
                Items[i].NextValue.text = X_CarData.getCurrentCarValue(CarIndex, i, level + 1).ToString();

                // Shows the same currency icon and discounted price that Event_Click will charge
                // for this row.
                Items[i].UpgradeType.spriteName = CurCar.upgradePrices[level].priceType == X_GameConfigs.PriceType.Gold ? "coin_small" : "diamond_small";
                float priceRate = X_GameData.Viplv <= 0 ? 1 : 1 - X_GameManager.Instance.vipset[X_GameData.Viplv - 1].upgradeFeeOff;
                int cost = (int)(CurCar.upgradePrices[level].ValueStylePrice[i] * priceRate);
                Items[i].UpgradePrice.text = cost + "";
            }
        }
        if (fullLevel)
        {
            BtnFullUpgrade.SetActive(false);
        }
        else
        {
            BtnFullUpgrade.SetActive(true);
            float priceRate = X_GameData.Viplv <= 0 ? 1 : 1 - X_GameManager.Instance.vipset[X_GameData.Viplv - 1].upgradeFeeOff;
            FullUpgradePrice.text = ((int)(CurCar.fullUpgradePrice.price * priceRate)).ToString();
        }
    }
    #endregion

    #region 维修(Maintaining)

    //刷新车辆状态界面,改变状态，改变界面显示
    private void RefreshMaintaingState(int CarIndex)
    {
        // Caches the selected car's saved repair flag and damage level for Update and the repair
        // handlers.
        Repairestate = X_GameData.CarRepairedState[X_UISelectCar.selectCarIndex];             //维修状态标志位 
        CarDamageLevel = X_GameData.CarDamagelevel[X_UISelectCar.selectCarIndex];

        if (Repairestate)                                                                     //获取维修立刻完成价格
        {
            // getCarDamageLevel turns the raw damage into a tier index into the cost tables, and
            // -1 or below means no cost. A repair in progress is priced from the diamond
            // finish-now table; otherwise the coin repair table is used.
            NeedCost = X_CarData.getCarDamageLevel(CarDamageLevel) <= -1 ? 0 : X_CarData.BaserepaireDiamondeFinishNow[X_CarData.getCarDamageLevel(CarDamageLevel)];
        }
        else
        {
            NeedCost = X_CarData.getCarDamageLevel(CarDamageLevel) <= -1 ? 0 : X_CarData.BaseRepaireCoinCost[X_CarData.getCarDamageLevel(CarDamageLevel)];
        }
        // Full repair duration for the current damage. Starting a repair hands this to TimeManger.
        NeedRepairetime = X_CarData.getCarDamageToRepaireTime(X_UISelectCar.selectCarIndex, CarDamageLevel);
    }
    //检查维修状态，动态改变维修时间与金额
    private void CheckRepairTime()
    {
        // Only while a repair runs: pulls the remaining time from TimeManger and fills the paint
        // page's timer and diamond-cost labels.
        if (Repairestate)
        {
            NeedRepairetime = TimeManger.Instance.GetRepaireRemainTime(X_UISelectCar.selectCarIndex);     //得到还剩多少时间
            RemainTime.text = TimeManger.Instance.translate(X_UISelectCar.selectCarIndex);
            FixCostdiamond.text = NeedCost + "";
        }
    }
    //更新维修状态
    private void UpdateRepaireState()
    {
        // The panel is shown first and hidden again only in the low-damage branch.
        NeedRepairParent.SetActive(true);
        // Damage of 10 or less shows a full bar and hides the repair panel.
        if (CarDamageLevel <= 10)                                                             //损坏程度减小，满状态时隐藏进度条
        {
            Repaire_FG.spriteName = "levelbg";
            Repaire_FG.fillAmount = 1f;
            NeedRepairParent.SetActive(false);
        }
        else if (Repairestate)
        {
            NeedRepairetime = TimeManger.Instance.GetRepaireRemainTime(X_UISelectCar.selectCarIndex);     //得到还剩多少时间

            Repaire_FG.spriteName = "repair_value";
            // Progress out of 200. Example: 50 remaining gives (200 - 50) / 200 = 0.75.
            Repaire_FG.fillAmount = (200 - NeedRepairetime) / 200;
            Needtime.text = TimeManger.Instance.translate(X_UISelectCar.selectCarIndex);

            RepairCostStyle.spriteName = "diamond";
            BtnRepair.transform.FindChild("label").GetComponent<UILabel>().text = "Finish now";
            RepaireCostLabel.text = NeedCost + "";

            // When the remaining time falls below zero the repair completes. The flag is cleared,
            // damage is set to 0, both are saved, and the repair box is refreshed. On the next
            // frame the damage-10-or-less branch applies.
            if (NeedRepairetime < 0)
            {
                Repairestate = false;
                //---------------完成维修时记录
                X_GameData.SaveCarRepaireState(X_UISelectCar.selectCarIndex, false);
                CarDamageLevel = 0;
                X_GameData.SaveCarDamageLevel(X_UISelectCar.selectCarIndex, 0);
                this.RefreshRepaireBox(true, X_UISelectCar.selectCarIndex);
            }
        }
        else
        {
            // Not repairing: shows the full duration NeedRepairetime from RefreshMaintaingState
            // and the coin price to start.
            Needtime.text = TimeManger.Instance.translate(NeedRepairetime);
            Repaire_FG.spriteName = "repair_value";
            Repaire_FG.fillAmount = (200 - NeedRepairetime) / 200;

            BtnRepair.transform.FindChild("label").GetComponent<UILabel>().text = "Repaire";
            RepairCostStyle.spriteName = "coin";
            RepaireCostLabel.text = NeedCost + "";
        }
    }

    /// <summary>
    /// The currency depends on state: !Repairestate pays in coins when no repair is running and in
    /// diamonds when one is.
    /// </summary>
    public void RepairModulesClick(GameObject btn)
    {
        if (btn == BtnRepair)
        {
            // When a repair is running, a successful payment completes it at once. When none is
            // running, payment starts it.
            bool isSuccess = AddUpdateMoney(!Repairestate, -NeedCost);
            if (isSuccess)
            {
                if (Repairestate)                     //立刻完成,需要更改车辆等级（=0），改变维修状态，暂时没用到后续维修流程，留以后用
                {   
                    Repairestate = false;
                    X_GameData.SaveCarRepaireState(X_UISelectCar.selectCarIndex, false);

                    CarDamageLevel = 0;
                    X_GameData.SaveCarDamageLevel(X_UISelectCar.selectCarIndex, 0);

                    this.RefreshRepaireBox(true, X_UISelectCar.selectCarIndex);
                }
                else                                  //开始维修，使用金币
                {                   
                    // Starting stores the full duration with TimeManger, sets and saves the flag,
                    // and switches NeedCost to the diamond finish-now price shown from then on. It
                    // also counts one maintenance toward tasks and achievements.
                    TimeManger.Instance.SaveCarRepaireTime(X_UISelectCar.selectCarIndex, NeedRepairetime);
                    Repairestate = true;
                    X_GameData.SaveCarRepaireState(X_UISelectCar.selectCarIndex, true);

                    NeedCost = X_CarData.getCarDamageLevel(CarDamageLevel) <= -1 ? 0 : X_CarData.BaserepaireDiamondeFinishNow[X_CarData.getCarDamageLevel(CarDamageLevel)];
                    //Maintain Mission 
                    X_GameManager.Instance.updateTask(X_GameConfigs.MissionType.MaintenanceCar, 1);
                    X_GameManager.Instance.updateAchieve(X_GameConfigs.MissionType.MaintenanceCar, 1);
                }
            }
            else
            {
                ShowMessage("CASH/GEMS SHORTAGE!!!");
            }
        }
        // Finishes the repair with the same saved changes as the finish-now path above, after
        // charging NeedCost in the currency chosen by !Repairestate.
        if (btn == BtnFixrightnow)  
        {
            //钻石直接立即完成，修复损坏，车辆等级归零
            bool isSuccess = AddUpdateMoney(!Repairestate, -NeedCost);
            if (isSuccess)
            {
                Repairestate = false;
                X_GameData.SaveCarRepaireState(X_UISelectCar.selectCarIndex, false);

                CarDamageLevel = 0;
                X_GameData.SaveCarDamageLevel(X_UISelectCar.selectCarIndex, 0);
                this.RefreshRepaireBox(true, X_UISelectCar.selectCarIndex);
            }
            else
            {
                ShowMessage("CASH/GEMS SHORTAGE!!!");
            }
        }
    }

    #endregion

    #region 车辆选择
    /// <summary>
    /// Cycles the index with wraparound. CurCar is updated before the coroutine starts, because
    /// ShowSelectCar refreshes the page first.
    /// </summary>
    public void LeftAndRightClick(GameObject btn)                        //切换显示车辆 
    {
        AudioController.playSound(AUDIO_NAME.ButtonPress);

        int preCarIndex;
        if (btn == BtnLeft)
        {
            preCarIndex = X_UISelectCar.selectCarIndex;
            X_UISelectCar.selectCarIndex--;
            // Example with 8 cars: moving left from 0 gives -1, which wraps to 8 + (-1) = 7.
            if (X_UISelectCar.selectCarIndex < 0)
            {
                X_UISelectCar.selectCarIndex = X_GameData.Carnum + X_UISelectCar.selectCarIndex;
            }
            CurCar = X_GameConfigs.instance.cars[X_UISelectCar.selectCarIndex];
            StartCoroutine(ShowSelectCar(preCarIndex, false));
        }
        if (btn == BtnRight)
        {
            preCarIndex = X_UISelectCar.selectCarIndex;                //记录之前车辆 
            X_UISelectCar.selectCarIndex++;
            // Example with 8 cars: moving right from 7 gives 8, which wraps to 8 - 8 = 0.
            if (X_UISelectCar.selectCarIndex > X_GameData.Carnum - 1)
            {
                X_UISelectCar.selectCarIndex = X_UISelectCar.selectCarIndex - X_GameData.Carnum;
            }
            CurCar = X_GameConfigs.instance.cars[X_UISelectCar.selectCarIndex];
            StartCoroutine(ShowSelectCar(preCarIndex, true));
        }
    }
    #endregion

    #region 解锁
    #endregion
    /// <summary>
    /// Acts on CurCar, the car currently shown.
    /// </summary>
    public void UnlockCarClick(GameObject btn)                           //解锁车辆
    {
        //VIP 减少解锁金额
        float priceRate = X_GameData.Viplv <= 0 ? 1 : 1 - X_GameManager.Instance.vipset[X_GameData.Viplv - 1].carBuyOff;
        // Cars priced as Other are not bought here; the seven-day gift window opens instead.
        if (CurCar.unlockPrice.priceType == X_GameConfigs.PriceType.Other)
        {
            UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_GiftSeven);
        }
        else
        {
            // Applies the VIP carBuyOff discount. Example: price 5000 with 0.1 off charges 4500.
            // On success the car is saved as bought, and the refresh also saves it as the current
            // car.
            bool isSuccess = AddUpdateMoney(CurCar.unlockPrice.priceType == X_GameConfigs.PriceType.Gold, -(int)(CurCar.unlockPrice.price * priceRate));
            if (isSuccess)
            {
                X_GameData.SaveIsCarBuy(selectCarIndex, true);
                this.RefreshCarShowState(selectCarIndex);
            }
            else
            {
                ShowMessage("CASH/GEMS SHORTAGE!!!");
            }
        }
    }

    /// <summary>
    /// Lock-page price display. The icon is hidden for Other, and the label uses the same discount
    /// as UnlockCarClick so the shown price matches the charge.
    /// </summary>
    private void ShowLockCarInfo(int CarId)
    {
        UnlockCarTypeSprite.gameObject.SetActive(true);

        if (CurCar.unlockPrice.priceType == X_GameConfigs.PriceType.Other)
        {
            UnlockCarTypeSprite.gameObject.SetActive(false);
        }
        else if (CurCar.unlockPrice.priceType == X_GameConfigs.PriceType.Gold)
        {
            UnlockCarTypeSprite.spriteName = "coin_white";         //HighLight
        }
        else if (CurCar.unlockPrice.priceType == X_GameConfigs.PriceType.Diamond)
        {
            UnlockCarTypeSprite.spriteName = "diamond";
        }

        float priceRate = X_GameData.Viplv <= 0 ? 1 : 1 - X_GameManager.Instance.vipset[X_GameData.Viplv - 1].carBuyOff;
        UnlockCarPrice.text = ((int)(CurCar.unlockPrice.price * priceRate)).ToString();
    }

    //车辆出场入场动画
    private IEnumerator ShowSelectCar(int preCarIndex, bool dirRight)
    {
        this.RefreshCarShowState(selectCarIndex);                               //防止动画过程看到状态

        // Going left plays the out-right clip and later the in-left clip; going right mirrors
        // this. Each wait lasts the clip's own length, so the model swap happens between the exit
        // and entry animations.
        if (!dirRight)
        {
            CarMove.GetComponent<Animation>().Play("1CarOutRight");
            yield return new WaitForSeconds(CarMove.GetComponent<Animation>()["1CarOutRight"].length);
        }
        else
        {
            CarMove.GetComponent<Animation>().Play("1CarOutLeft");
            yield return new WaitForSeconds(CarMove.GetComponent<Animation>()["1CarOutLeft"].length);
        }

        // The previous car is hidden only after its exit clip ends.
        AllCars[preCarIndex].SetActive(false);
        AllCars[X_UISelectCar.selectCarIndex].SetActive(true);

        if (AllCars[X_UISelectCar.selectCarIndex] == null)                                          //只加载第一次
        {
            AllCars[X_UISelectCar.selectCarIndex] = Instantiate(Resources.Load("New_Project/Car" + X_UISelectCar.selectCarIndex)) as GameObject;
            AllCars[X_UISelectCar.selectCarIndex].transform.parent = CarMove.transform;
            AllCars[X_UISelectCar.selectCarIndex].transform.localPosition = Vector3.zero;
            AllCars[X_UISelectCar.selectCarIndex].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            if (CarBodyMaterial[X_UISelectCar.selectCarIndex] == null)
            {
                CarBodyMaterial[X_UISelectCar.selectCarIndex] = (Resources.Load(StrPath + "CarBodyMaterial/Body" + X_UISelectCar.selectCarIndex)) as Material;
            }
            CarBodyMaterial[X_UISelectCar.selectCarIndex].SetColor("_Color", prepareColor[X_UISelectCar.selectCarColorIndex]);
        }

        // The entry clip plays on CarMove with the newly active model under it.
        if (!dirRight)
        {
            CarMove.GetComponent<Animation>().Play("1CarInLeft");
            yield return new WaitForSeconds(CarMove.GetComponent<Animation>()["1CarInLeft"].length);
        }
        else
        {
            CarMove.GetComponent<Animation>().Play("1CarInRight");
            yield return new WaitForSeconds(CarMove.GetComponent<Animation>()["1CarInRight"].length);
        }
    }

    #region 界面基本逻辑
    /// <summary>
    /// Activating the object runs OnEnable first. InitShow runs only while IsShow is false, and
    /// EnterAnimation then replays the tweens from the last page shown.
    /// </summary>
    public override void ShowWindow()                                                           //窗体打开时刷新当前车辆
    {
        NGUITools.SetActive(this.gameObject, true);

        if (!IsShow)
        {
            this.InitShow();
        }
        this.IsShow = true;
        this.EnterAnimation();
    }
    /// <summary>
    /// After the base hide, the TopBar window is hidden as well.
    /// </summary>
    public override void HideWindow(Action onComplete)
    {
        this.IsLock = true;
        base.HideWindow(onComplete);

        //销毁界面
        UIManager.GetInstance().HideWindow(UIResourceDefine.WindowID.WindowID_TopBar);
    }

    public override void ResetWindow()
    {
        base.ResetWindow();
    }

    /// <summary>
    /// Relies on ShowPageProcess having filled tweenposition, which InitShow guarantees on the
    /// first show.
    /// </summary>
    private void EnterAnimation()
    {
        for (int i = 0; i < tweenposition.Length; i++)
        {
            tweenposition[i].ResetToBeginning();
            tweenposition[i].PlayForward();
        }
    }

    public void CheckSevenLogin()
    {
    }
    #endregion

    #region 测试
    public void OnGUI()
    {
        // A new style is built on every OnGUI call; the label appears only after ShowMessage has
        // set MessageShown.
        MessageStyle = new GUIStyle();
        MessageStyle.normal.textColor = new Color(1, 1, 1);
        MessageStyle.fontSize = 50;
        if (MessageShown)
        {
            // The label sits at a quarter of the screen width and two thirds of its height.
            // Example: at 1920x1080 it is drawn at x 480, y 720.
            GUI.Label(new Rect(Screen.width / 4, Screen.height / 1.5f, 200, 20), Message, MessageStyle);
        }
    }
    #endregion

    /// <summary>
    /// Only sets the fields; the text appears on OnGUI's next pass.
    /// </summary>
    public void ShowMessage(string msg)
    {
        Message = msg;
        MessageShown = true;
    }

}

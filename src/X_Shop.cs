/*
 * Shop window with three tabs: gold (diamond-to-coin exchange and cash-to-diamond purchases), VIP
 * levels bought with diamonds, and paid gift packs. InitShopState shows one tab's panel and
 * highlight, reloads the VIP level and fills the labels through InitShopData. Cash and gift
 * buttons only start a payment through the SDK facade. Diamonds are credited later, when the SDK's
 * payment event reaches PaySuccess, which maps the product id back to its slot in PayId. The
 * static shoptype picks the tab opened by ShowWindow and RefreshWindow, and Instance gives access
 * to the window.
 */
using UnityEngine;

public class X_Shop : UIBaseWindow
{

    /// <summary>
    /// Product ids by slot: slots 0 to 5 pair with CashToDiamondBtn and CashToDiamondNum, and slots
    /// 6 to 10 pair with GiftBtn and GiftRewardpart at slot minus 6; Event_Click and PaySuccess
    /// both depend on this order.
    /// </summary>
    public string[] PayId = {
        TelnebexSdkConsts.IAB_GOLD_0_DOT_99, TelnebexSdkConsts.IAB_GOLD_2_DOT_99, TelnebexSdkConsts.IAB_GOLD_4_DOT_99,
        TelnebexSdkConsts.IAB_GOLD_9_DOT_99, TelnebexSdkConsts.IAB_GOLD_1_DOT_99, TelnebexSdkConsts.IAB_GOLD_29_DOT_99,
        TelnebexSdkConsts.IAB_GIFT_2_DOT_99, TelnebexSdkConsts.IAB_GIFT_4_DOT_99, TelnebexSdkConsts.IAB_GIFT_9_DOT_99,
        TelnebexSdkConsts.IAB_GIFT_19_DOT_99, TelnebexSdkConsts.IAB_GIFT_29_DOT_99 };

    public GameObject Toggle_gold;
    public GameObject Toggle_vip;
    public GameObject Toggle_gift;

    public GameObject Contant_gold;
    public GameObject Contant_vip;
    public GameObject Contant_gift;

    public GameObject HighLight_gold;
    public GameObject HighLight_vip;
    public GameObject HighLight_gift;


    public GameObject[] DiamondToCoinBtn;
    /// <summary>
    /// Diamonds paid and coins received per exchange button: 5 diamonds buy 2500 coins, and 50
    /// diamonds buy 25000.
    /// </summary>
    public int[] DiamondToCoinPrice = {5, 50};
    public int[] DiamondToCoinNum = {2500, 25000};

    public GameObject[] CashToDiamondBtn;
    public float[] CashToDiamondPrice = {0.99f, 2.99f, 4.99f, 9.99f, 19.99f, 29.99f};
    /// <summary>
    /// Diamonds credited per cash purchase slot; the prices above are used only for the display
    /// labels.
    /// </summary>
    public int[] CashToDiamondNum = { 20, 200, 150, 250, 500, 800 };


    public GameObject VipBuyBtn;
    public UILabel VipUpPrice;
    public GameObject VipLeftBtn;
    public GameObject VipRightBtn;


    public GameObject[] GiftBtn;
    public float[] GiftPrice = {2.99f, 4.99f, 9.99f, 19.99f, 29.99f };
    /// <summary>
    /// Diamonds credited by PaySuccess for each gift pack, in GiftBtn order.
    /// </summary>
    public int[] GiftRewardpart = { 200, 50, 100, 500, 600 };


    public UILabel[] DiamondToCoinPriceShow;
    public UILabel[] DiamondToCoinNumShow;

    public UILabel[] CashToDiamondPriceShow;
    public UILabel[] CashToDiamondNumShow;

    public UILabel ContentVipValue;
    public UILabel[] ContentVipAttribute;

    public UILabel CurrentVipValue;

    public UILabel[] GiftPrice_label;
    public UILabel[] GiftRewardPart_label;

    public static X_Shop _instance;
    /// <summary>
    /// Returns the instance set in initWindowAwake, or searches the scene if that has not run yet;
    /// it is null when no shop exists.
    /// </summary>
    public static X_Shop Instance{
        get{
            if(_instance==null){
                _instance = FindObjectOfType<X_Shop>();
            }
            return _instance;
        }
    }

    public override void initWindowAwake()
    {
        _instance = this;
        InitWindowData();
        base.initWindowAwake();
        AddBtnDelegateEvent(Toggle_gold, Event_Click);
        AddBtnDelegateEvent(Toggle_vip, Event_Click);
        AddBtnDelegateEvent(Toggle_gift, Event_Click);
        // The loop counts 2, 6 and 5 are fixed here and in Event_Click and InitShopData, so the
        // button and label arrays need at least that many entries.
        for (int i = 0; i < 2; i++)
        {
            AddBtnDelegateEvent(DiamondToCoinBtn[i], Event_Click);
        }
        for (int i = 0; i < 6; i++)
        {
            AddBtnDelegateEvent(CashToDiamondBtn[i], Event_Click);
        }
        AddBtnDelegateEvent(VipBuyBtn, Event_Click);
        AddBtnDelegateEvent(VipLeftBtn, Event_Click);
        AddBtnDelegateEvent(VipRightBtn, Event_Click);
        for (int i = 0; i < 5; i++)
        {
            AddBtnDelegateEvent(GiftBtn[i], Event_Click);
        }
    }

    public override void InitWindowData()
    {
        base.InitWindowData();
        windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.NeedBack;
        windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.None;
    }


    void OnEnable()
    {
        // Subscribing only while enabled means payment results are handled only while the shop is
        // active, and unsubscribing in OnDisable keeps re-enables from adding duplicate handlers.
        TelnebexSdkListener.onPaymentEvent += PaySuccess;
        TelnebexSdkListener.onPaymentCheckValidEvent += PayIdLegal;
    }

    void OnDisable()
    {
        TelnebexSdkListener.onPaymentEvent -= PaySuccess;
        TelnebexSdkListener.onPaymentCheckValidEvent -= PayIdLegal;
    }

    void PayIdLegal(bool isLegal)
    {
    }
    /// <summary>
    /// Tab opened by the next ShowWindow or RefreshWindow: 0 is gold, 1 is VIP and 2 is gift.
    /// </summary>
    public static int shoptype = 0;
    /// <summary>
    /// Only success == 1 is handled; the id is matched against PayId, and an unknown or null id is
    /// ignored. For example, the id in PayId[7] credits GiftRewardpart[1], which is 50 diamonds;
    /// the total is saved and shown in the top bar and in a message box.
    /// </summary>
    void PaySuccess(int success, string id)
    {
        if(success == 1)
        {
            var i = -1;
            var diamonds = 0;
            for(var l = 0; l <PayId.Length;l++)
            {
                if(id != null && id.Equals(PayId[l]))
                {
                    i = l;
                }
            }
            if (i < 0)
            {
                return;
            }
            switch(i)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    X_GameData.PlayerDiamod += CashToDiamondNum[i];
                    diamonds = CashToDiamondNum[i];
                    break;
                case 6:
                    X_GameData.PlayerDiamod += GiftRewardpart[0];
                    diamonds = GiftRewardpart[0];
                    break;
                case 7:
                    X_GameData.PlayerDiamod += GiftRewardpart[1];
                    diamonds = GiftRewardpart[1];
                    break;
                case 8:
                    X_GameData.PlayerDiamod += GiftRewardpart[2];
                    diamonds = GiftRewardpart[2];
                    break;
                case 9:
                    X_GameData.PlayerDiamod += GiftRewardpart[3];
                    diamonds = GiftRewardpart[3];
                    break;
                case 10:
                    X_GameData.PlayerDiamod += GiftRewardpart[4];
                    diamonds = GiftRewardpart[4];
                    break;
            }
            X_GameData.SaveDiamond(X_GameData.PlayerDiamod);
            X_UITopBar.Instance.UpdateMoney();
            UIManager.GetInstance().ShowMessageBox(diamonds.ToString(), true);
        }
    }

    void Update()
    {
        bool escape = Input.GetKeyDown(KeyCode.Escape);
        // Escape goes back one window only while no message box is flagged as shown.
        if (escape&&!UIManager.GetInstance().IsBoxMessengeShow)
        {
            UIManager.GetInstance().ReturnWindow();
        }
    }

    public override void ShowWindow()
    {
        NGUITools.SetActive(gameObject, true);
        IsLock = true;
        InitShopState(shoptype);
        PlayTweenAni ();
    }

    public void Event_Click(GameObject btn)
    {
        AudioController.playSound(AUDIO_NAME.ButtonPress);
        if (btn == Toggle_gold)
        {
            TelnebexSdkFacade.SendAnalytics("click", "tab_gold");
            InitShopState(0);
        }
        else if (btn == Toggle_vip)
        {
            TelnebexSdkFacade.SendAnalytics("click", "tab_vip");
            InitShopState(1);
        }
        else if (btn == Toggle_gift)
        {
            TelnebexSdkFacade.SendAnalytics("click", "tab_gift");
            InitShopState(2);
        }

        // Exchange: with enough diamonds, the price is deducted and the coins added, and both are
        // saved; otherwise the gold tab is shown again.
        for (int i = 0; i < 2; i++)
        {
            if (btn == DiamondToCoinBtn[i])
            {
                
                if (X_GameData.PlayerDiamod >= DiamondToCoinPrice[i])
                {
                    TelnebexSdkFacade.SendAnalytics("click", "diamond_buy_coins_ok");
                    X_GameData.PlayerDiamod -= DiamondToCoinPrice[i];
                    X_GameData.SaveDiamond(X_GameData.PlayerDiamod);
                
                    X_GameData.PlayerCoins += DiamondToCoinNum[i];
                    X_GameData.SaveCoins(X_GameData.PlayerCoins);
                    X_GameData.SaveData();
                    X_UITopBar.Instance.UpdateMoney();
                }else {
                    InitShopState(0);
                }
            }
        }
        for (int i = 0; i < 6; i++)
        {
            if (btn == CashToDiamondBtn[i])
            {
                // Only starts the purchase; nothing is credited until PaySuccess receives the
                // matching product id.
                TelnebexSdkFacade.CallPayment(PayId[i]);
                TelnebexSdkFacade.SendAnalytics("click", PayId[i]);
            }
        }

        if (btn == VipBuyBtn)
        {
            // The price read is that of vipset[ViplV], the next level. After a purchase ViplV is
            // incremented and saved, and InitShopData(1) redraws without resetting the browsed
            // entry; without enough diamonds the shop switches to the gold tab.
            if(X_GameData.PlayerDiamod >= X_GameManager.Instance.vipset[ViplV].price)
            {
                TelnebexSdkFacade.SendAnalytics("click", "buyVip_" + ViplV);
                X_GameData.PlayerDiamod -= X_GameManager.Instance.vipset[ViplV].price;
                X_GameData.SaveDiamond(X_GameData.PlayerDiamod);
                X_GameData.SaveData();
                ViplV++;
                X_GameData.SaveAndupdateVipLevel(ViplV);
                X_UITopBar.Instance.UpdateMoney();
                InitShopData(1);
            }else {
                InitShopState(0);
            }
        }
        if (btn == VipLeftBtn)
        {
            // Left and right browse the VIP entries; InitShopData hides each arrow at its end,
            // which keeps tempVipIndex between 0 and 4.
            tempVipIndex--;
            InitShopData(1);
        }
        if(btn == VipRightBtn)
        {
            tempVipIndex++;
            InitShopData(1);
        }

        for (int i = 0; i < 5; i++)
        {
            if (btn == GiftBtn[i])
            {
                TelnebexSdkFacade.CallPayment(PayId[i + 6]);
                TelnebexSdkFacade.SendAnalytics("click", PayId[i + 6]);
            }
        }
    }


    int ViplV;
    int tempVipIndex;
    void InitShopState(int type)
    {
        // Every tab switch reloads the saved VIP level and resets the browsed entry to that
        // level's own entry: VIP level 3 shows index 2 ("VIP3"), and level 0 shows index 0
        // ("VIP1").
        ViplV = X_GameData.Viplv;
        tempVipIndex = ViplV <= 0 ? ViplV : ViplV-1;
        // A type outside 0 to 2 changes no panels, and InitShopData then fills nothing.
        switch (type)
        {
            case 0:
                Contant_gold.SetActive(true);
                Contant_vip.SetActive(false);
                Contant_gift.SetActive(false);

                HighLight_gold.SetActive(true);
                HighLight_vip.SetActive(false);
                HighLight_gift.SetActive(false);
                break;
            case 1:
                Contant_gold.SetActive(false);
                Contant_vip.SetActive(true);
                Contant_gift.SetActive(false);

                HighLight_gold.SetActive(false);
                HighLight_vip.SetActive(true);
                HighLight_gift.SetActive(false);
                break;
            case 2:
                Contant_gold.SetActive(false);
                Contant_vip.SetActive(false);
                Contant_gift.SetActive(true);

                HighLight_gold.SetActive(false);
                HighLight_vip.SetActive(false);
                HighLight_gift.SetActive(true);
                break;
        }
        InitShopData(type);
    }

    void InitShopData(int type)
    {
        switch (type)
        {
            case 0:
                for (int i = 0; i < 2; i++)
                {
                    DiamondToCoinPriceShow[i].text = DiamondToCoinPrice[i].ToString();
                    DiamondToCoinNumShow[i].text = DiamondToCoinNum[i].ToString();
                }
                for (int i = 0; i < 6; i++)
                {
                    // Float prices are printed in the current culture's default format after a
                    // dollar sign, for example "$0.99".
                    CashToDiamondPriceShow[i].text = "$" + CashToDiamondPrice[i].ToString();
                    CashToDiamondNumShow[i].text = CashToDiamondNum[i].ToString();
                }
                break;
            case 1:
                CurrentVipValue.text = ViplV.ToString();
                VipLeftBtn.SetActive(tempVipIndex > 0);
                VipRightBtn.SetActive(tempVipIndex < 4);
                ContentVipValue.text = "VIP" + (tempVipIndex + 1).ToString();
                ContentVipAttribute[0].text = "Free";
                // The "00%" format multiplies by 100 and keeps at least two digits: 0.05 shows
                // "05%" and 0.2 shows "20%".
                ContentVipAttribute[1].text = "+"+X_GameManager.Instance.vipset[tempVipIndex].levelReward.ToString("00%");
                ContentVipAttribute[2].text = X_GameManager.Instance.vipset[tempVipIndex].upgradeFeeOff.ToString("00%");
                ContentVipAttribute[3].text = X_GameManager.Instance.vipset[tempVipIndex].carBuyOff.ToString("00%");
                ContentVipAttribute[4].text = X_GameManager.Instance.vipset[tempVipIndex].carDamageOff.ToString("00%");
                // A zero or negative bonus shows "-" instead of a percentage.
                ContentVipAttribute[5].text = X_GameManager.Instance.vipset[tempVipIndex].taskReward <= 0 ? "-" : ("+"+X_GameManager.Instance.vipset[tempVipIndex].taskReward.ToString("00%"));
                ContentVipAttribute[6].text = !X_GameManager.Instance.vipset[tempVipIndex].paintForFree ? "-" : "Free";
                ContentVipAttribute[7].text = X_GameManager.Instance.vipset[tempVipIndex].achievementReward <= 0 ? "-" : ("+" + X_GameManager.Instance.vipset[tempVipIndex].achievementReward.ToString("00%"));
                // At level 5 the buy button is hidden, and vipset[5] is never read for a price.
                if (ViplV == 5)
                {
                    VipBuyBtn.SetActive(false);
                }
                else
                {
                    // Shows the price of the next level, the same value VipBuyBtn checks.
                    VipUpPrice.text = X_GameManager.Instance.vipset[ViplV].price.ToString();
                }
                break;
            case 2:
                for (int i = 0; i < 5; i++)
                {
                    GiftPrice_label[i].text = "$" + GiftPrice[i].ToString();
                    GiftRewardPart_label[i].text = GiftRewardpart[i].ToString();
                }
                break;
        }
    }

    public override void HideWindow(System.Action onComplete)
    {
        IsLock = true;
        base.HideWindow(onComplete);
    }

    public override void ResetWindow()
    {
        base.ResetWindow();
    }

    public override void RefreshWindow()
    {
        // Redraws the tab chosen by shoptype, which also resets the browsed VIP entry.
        InitShopState(shoptype);
    }
}

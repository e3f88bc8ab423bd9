/*
 * Drives the menu scene through text commands given to Do (click, key, wait, touch, slide, type).
 * It checks the result in on-screen state through Shown, Enabled and Label, and in the saved game
 * data and static game objects the clicks change. Money, stars, VIP level and owned cars are put
 * in place before a window is opened, through helpers or direct Save calls. The output that Do
 * returns is matched for SDK calls, GUI messages, scene loads and quitting.
 */
using System.Globalization;
using System.Linq;
using GameSlyce;
using UnityEngine;
using Xunit;

/// <summary>The menu scene's windows, played through the game host.</summary>
public class MenuSceneTests : Play
{
    [Fact]
    public void Start_PlaysMenuMusicShowsTheMainWindowAndOneExitPrompt()
    {
        Assert.Equal(AUDIO_NAME.Music_Menu, AudioController.music);
        Assert.True(AudioController.musicPlaying);
        Assert.True(Shown("MainUI/MainMenu"));
        Assert.True(Enabled("MainMenu/BtnPlay"));
        // Home is pressed twice while the prompt is open, and exactly one ExitUI root must exist
        // afterwards, so a second press does not stack another prompt.
        Do("key Home");
        Do("key Home");
        Assert.Single(Engine.Roots, root => root.name == "ExitUI");
        Do("click ExitUI/BtnNo");
        Assert.False(Shown("ExitUI"));
        // After No closes the prompt, Home reopens it, and Yes must end the host's output with the
        // quit line.
        Do("key Home");
        Assert.EndsWith("quit\n", Do("click ExitUI/BtnYes"));
    }

    [Fact]
    public void MainWindow_ButtonsReachTheirWindowsAndTheSdk()
    {
        // Each main-window button is checked by the SDK call it writes to the host's output.
        Assert.Contains("TelnebexSdk: RateApp", Do("click BtnRate"));
        Assert.Contains("TelnebexSdk: ShowHightScoreOL", Do("click BtnLead"));
        Assert.Contains("TelnebexSdk: ShowAchievementOL", Do("click BtnAch"));
        Assert.Contains("TelnebexSdk: PlayLastRecording", Do("click BtnReplay"));
        Assert.Contains("TelnebexSdk: CaptureScreen", Do("click BtnShare"));
        // After the share capture, a short wait brings the main window back on screen.
        Do("wait 0.1");
        Assert.True(Shown("MainMenu/BtnPlay"));
        Assert.Contains("TelnebexSdk: like youtube", Do("click BtnYoutube"));
        // With the 1000 starting coins that the top-bar test shows, the like pays 1000 (1000 to
        // 2000), is recorded as share 2 and hides its button.
        Assert.Equal(2000, X_GameData.PlayerCoins);
        Assert.True(X_GameData.ReadIsShare(2));
        Assert.False(Shown("BtnYoutube"));
        Do("click BtnSetting");
        Assert.True(Shown("MainUI/Setting"));
        Do("click Setting/BtnClose");
        Do("wait 0.5");
        Do("click BtnMinigame");
        Assert.True(Shown("MainUI/Minigame"));
        Do("click Minigame/BtnClose");
        Do("wait 0.5");
        Do("click BtnPlay");
        Assert.True(Shown("MainUI/SelectCar"));
        Assert.True(Shown("MainUI/TopBar"));
        Assert.False(Shown("MainUI/MainMenu"));
    }

    [Fact]
    public void Garage_BrowsesTheCarsWithWrapAroundAndKeepsTheChosenUnlockedCar()
    {
        OpenGarage();
        // The garage opens on car 0. Left wraps to the last car, shown as 29/29 because the order
        // label counts from 1.
        Assert.Equal("Comet", Label("CurrenSelectName"));
        Do("click BtnLeft");
        Assert.Equal("29/29", Label("CurrenSelectOrder"));
        Assert.Equal("Leviathan", Label("CurrenSelectName"));
        Assert.Equal("S", Label("CurrentCarRange"));
        Assert.Equal("1500", Label("CurrentCarValue"));
        Assert.Equal("368 km/h", Label("Value/0"));
        // The speed bar's fill is the car's 368 km/h over 410.
        Assert.Equal(368f / 410f, GameHost.Find("Process/0").GetComponent<UISprite>().fillAmount);
        Assert.Equal("220", Label("UnlockCarPrice"));
        Assert.Equal(0, X_GameData.CurrentPlayerCar);
        Do("wait 1");
        // Right from the last car wraps to 1/29. Once car 1 is owned, moving onto it makes it the
        // player's car, and a second later only its model is active.
        Do("click BtnRight");
        Assert.Equal("1/29", Label("CurrenSelectOrder"));
        X_GameData.SaveIsCarBuy(1, true);
        Do("click BtnRight");
        Assert.Equal(1, X_GameData.CurrentPlayerCar);
        Do("wait 1");
        Assert.True(X_CarShowControl.Instance.AllCars[1].activeSelf);
        Assert.False(X_CarShowControl.Instance.AllCars[0].activeSelf);
    }

    [Fact]
    public void Garage_UnlocksCarsWithCoinsOrGemsAtTheVipPriceAndSendsGiftCarsToTheGift()
    {
        OpenGarage();
        // The starting car is owned, so it has no unlock button. Car 1 is locked and has no colour
        // button, and the default 1000 coins and 5 gems are too little to unlock it.
        Assert.False(Shown("BtnUnlock"));
        Do("click BtnRight");
        Assert.False(Shown("BtnColor"));
        Assert.Contains("gui: CASH/GEMS SHORTAGE!!!", Do("click LockParent/BtnUnlock"));
        Assert.False(X_GameData.isCarUnlocked[1]);
        // At VIP level 1, car 28 (two steps left from car 1, wrapping) costs 209 gems against 220
        // in the browse test, that is 220 × 0.95, which leaves 300 − 209 = 91 gems.
        Money(2000, 300);
        X_GameData.SaveAndupdateVipLevel(1);
        Do("click BtnLeft");
        Do("click BtnLeft");
        Assert.Equal("209", Label("UnlockCarPrice"));
        Do("click BtnUnlock");
        Assert.True(X_GameData.isCarUnlocked[28]);
        Assert.Equal(91, X_GameData.PlayerDiamod);
        Do("click BtnRight");
        Do("click BtnRight");
        // Car 1's coin price at the same level is 1425, leaving 2000 − 1425 = 575 coins.
        Assert.Equal("1425", Label("UnlockCarPrice"));
        Do("click BtnUnlock");
        Assert.True(X_GameData.isCarUnlocked[1]);
        Assert.Equal("575", Label("TopBar/CoinNum"));
        // Car 2 is not sold here: its unlock button opens the seven-day gift and the car stays
        // locked.
        Do("click BtnRight");
        Do("click BtnUnlock");
        Assert.True(Shown("MainUI/GiftSeven"));
        Assert.False(X_GameData.isCarUnlocked[2]);
    }

    [Fact]
    public void Garage_PaintsWithAnUnlockedColourForFreeOrBuysALockedOne()
    {
        Money(1500, 5);
        OpenGarage();
        // Colour 0 is already the car's, so it costs 0 and painting is disabled. Colour 3 costs
        // 1000, leaving 1500 − 1000 = 500 coins, and the body material must take that exact
        // prepared colour.
        Do("click BtnColor");
        Do("click BtnColorSelect/0");
        Assert.Equal("0", Label("PriceText"));
        Assert.False(Enabled("BtnPainting"));
        Do("click BtnColorSelect/3");
        Assert.Equal("1000", Label("PriceText"));
        Do("click BtnPainting");
        Assert.Equal(500, X_GameData.PlayerCoins);
        Assert.True(X_GameData.CarColorUnlock[0, 3]);
        Assert.Equal(3, X_GameData.CarColorIndex[0]);
        Color chosen = GameHost.Find("MainUI/SelectCar").GetComponent<X_UISelectCar>().prepareColor[3];
        Assert.Equal(chosen, X_CarShowControl.Instance.CarBodyMaterial[0].GetColor("_Color"));
        // Choosing colour 3 again after owning it shows 0 and charges nothing.
        Do("click BtnColorSelect/0");
        Do("click BtnColorSelect/3");
        Assert.Equal("0", Label("PriceText"));
        Assert.Equal(500, X_GameData.PlayerCoins);
    }

    [Fact]
    public void Garage_UpgradesALevelAtATimeOrAllToTheTop()
    {
        Money(10000, 50);
        OpenGarage();
        Do("click BtnUpgrade");
        // Level 0 of attribute 0 costs 300 (10000 to 9700). The label shows the next level number,
        // LV 2 for stored level 1, and the next step costs 600.
        Assert.Equal("300", Label("Items/0/BottomNoneparent/UpgradePrice"));
        Do("click BtnUpgradeItem/0");
        Assert.Equal(1, X_GameData.CarAttributeLevel[0, 0]);
        Assert.Equal(9700, X_GameData.PlayerCoins);
        Assert.Equal("LV 2", Label("Items/0/level"));
        Assert.Equal("600", Label("Items/0/BottomNoneparent/UpgradePrice"));
        // Full upgrade raises all four attributes to level 4 for 5000 in all (9700 to 4700) and
        // hides itself, and a click at the top level charges nothing.
        Do("click BtnFullUpgrade");
        Assert.Equal(4700, X_GameData.PlayerCoins);
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(4, X_GameData.CarAttributeLevel[0, i]));
        Assert.False(Shown("BtnFullUpgrade"));
        Assert.True(Shown("Items/0/MaxLevel"));
        Do("click BtnUpgradeItem/0");
        Assert.Equal(4700, X_GameData.PlayerCoins);
        Assert.Equal(4, X_GameData.CarAttributeLevel[0, 0]);
    }

    [Fact]
    public void Garage_RepairsWithCoinsOverTimeOrWithGemsAtOnce()
    {
        X_GameData.SaveCarDamageLevel(0, 30);
        Money(1000, 5);
        OpenGarage();
        Do("click BtnMaintaining");
        // Damage 30 makes a repair cost 300 coins and one minute, and paying starts it (1000 to
        // 700).
        Assert.Equal("300", Label("RepaireCostLabel"));
        Assert.Equal("00:01:00", Label("Needtime"));
        Do("click BtnRepair");
        Assert.Equal(700, X_GameData.PlayerCoins);
        Assert.True(X_GameData.CarRepairedState[0]);
        // German culture is set before the repair timer is read again, so the labels and the gem
        // cost are checked under other date and number formats.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Do("wait 0.1");
        Assert.Equal("Finish now", Label("BtnRepair/label"));
        // While the repair runs, the button offers to finish now for 2 gems (5 to 3), which clears
        // both the damage and the repair state.
        Assert.Equal("2", Label("RepaireCostLabel"));
        Do("click BtnRepair");
        Assert.Equal(3, X_GameData.PlayerDiamod);
        Assert.Equal(0, X_GameData.CarDamagelevel[0]);
        Assert.False(X_GameData.CarRepairedState[0]);
        Assert.False(Shown("NeedRepairParent"));

        // A second repair left running keeps the car locked for repair and hides Next, and saving
        // a repair time of -1 for car 0 lets the next frame finish it.
        X_GameData.SaveCarDamageLevel(0, 30);
        Do("click BtnBack");
        Do("click BtnMaintaining");
        Do("click BtnRepair");
        Do("click BtnBack");
        Assert.True(Shown("UnLockCarRepaire"));
        Assert.False(Shown("BtnNext"));
        TimeManger.Instance.SaveCarRepaireTime(0, -1);
        Do("wait 0.1");
        Assert.False(X_GameData.CarRepairedState[0]);
        Assert.Equal(0, X_GameData.CarDamagelevel[0]);
        Assert.True(Shown("BtnNext"));
    }

    [Fact]
    public void BigLevels_UnlockByStarsOrWithGems()
    {
        EarnStars(0, 7);
        OpenGarage();
        Do("click BtnNext");
        // Big level 0 shows 21 of its 30 stars after EarnStars(0, 7); level 1 is then open and
        // level 2 locked.
        Assert.Equal("21/30", Label("StarState/0"));
        Assert.False(Shown("SelectChallengMode/LockParent/1"));
        Assert.True(Shown("SelectChallengMode/LockParent/2"));
        Do("click BtnSelectMode/2");
        // Level 2 costs 60 gems: the 5 starting gems are short, and with 100 it unlocks, leaving
        // 40.
        Assert.Equal("60", Label("Lockdiamond"));
        Assert.Contains("gui: CASH/GEMS SHORTAGE!!!", Do("click btnUnlock"));
        Money(0, 100);
        Do("click btnUnlock");
        Assert.True(X_GameData.isbiglvUnlocked(2));
        Assert.Equal(40, X_GameData.PlayerDiamod);
        Assert.False(Shown("SelectChallengMode/LockParent/2"));
        Do("click BtnSelectMode/2");
        Assert.Equal("Pro League", Label("biglvName"));
        Assert.Equal("0/90", Label("StarProgress"));
    }

    [Fact]
    public void MatchList_ShowsLocksAndRequirementsAndRacesWithAFittingCar()
    {
        EarnStars(10, 6);
        OpenMatchList();
        Assert.Equal("High Altitude", Label("UIMatchItem/UnlockParent/FieldName"));
        Assert.Equal("ELIMINATION", Label("UIMatchItem#1/UnlockParent/MatchType"));
        Assert.Equal("Any Car", Label("RequireCar"));
        // Match 4 needs a C-class car and match 9 the Hornet, and racing without the Hornet opens
        // the garage instead of starting.
        Do("click UIMatchItem#4");
        Assert.Equal("Only 'C' Level Car", Label("RequireCar"));
        Do("click UIMatchItem#9");
        Assert.Equal("Hornet", Label("RequireCar"));
        Do("click BtnRacing");
        Assert.True(Shown("MainUI/SelectCar"));
        Assert.False(Shown("MainUI/SelectPlayMode"));

        // Once car 3 is owned, Next and mode 0 return with match 9 still chosen, and racing takes
        // car 3 and loads Track_5.
        X_GameData.SaveIsCarBuy(3, true);
        Do("click BtnNext");
        Do("click BtnSelectMode/0");
        Assert.Equal("Hornet", Label("RequireCar"));
        Assert.Contains("scene: Track_5", Do("click BtnRacing"));
        Assert.Equal(3, X_GameData.ReadCurrentPlayerCar());
        Assert.Equal(9, GameManager.CurMatch.Index);
    }

    [Fact]
    public void Shop_TradesGemsForCoinsSellsPacksUnpaidAndSellsVipForGems()
    {
        Money(1000, 60);
        OpenGarage();
        Do("click BtnShop");
        // The first gem trade turns 5 gems into 2500 coins (1000 to 3500, 60 to 55).
        Do("click DiamondToCoinBtn/0");
        Assert.Equal(3500, X_GameData.PlayerCoins);
        Assert.Equal(55, X_GameData.PlayerDiamod);
        // Paid packs only ask the SDK for payment. Without a success answer no gems arrive; with
        // it, the gift pack adds 200 (55 to 255).
        Assert.Contains("TelnebexSdk: CallPayment buy_0_dot_99", Do("click CashToDiamondBtn/0"));
        Do("click Toggle_gift");
        Assert.Contains("TelnebexSdk: CallPayment but_gift_2_dot_99", Do("click GiftBtn/0"));
        Assert.Equal(55, X_GameData.PlayerDiamod);
        TelnebexSdkFacade.PaymentAnswer = TelnebexSdkConsts.PAYMENT_SUCCESS;
        Do("click GiftBtn/0");
        Assert.Equal(255, X_GameData.PlayerDiamod);
        Do("click Toggle_vip");
        // The VIP tab offers the next level, VIP1. After browsing right and back, buying sets
        // level 1 for 50 gems (255 to 205).
        Assert.Equal("VIP1", Label("ContentVipValue"));
        Do("click VipRightBtn");
        Assert.Equal("VIP2", Label("ContentVipValue"));
        Do("click VipLeftBtn");
        Do("click VipBuyBtn");
        Assert.Equal(1, X_GameData.Viplv);
        Assert.Equal(205, X_GameData.PlayerDiamod);
        Assert.Equal("1", Label("CurrentVipValue"));
    }

    [Fact]
    public void Missions_ShowProgressAndPayTheRewardWithTheVipBonusOnce()
    {
        Money(10000, 0);
        X_GameData.SaveAndupdateVipLevel(1);
        OpenGarage();
        Do("click BtnUpgrade");
        Do("click BtnFullUpgrade");
        Do("click BtnTask");
        int firstTask = X_GameManager.Instance.taskIdxes[0];
        Assert.Equal(X_GameConfigs.instance.dailyTasks[firstTask].missionName, Label("TaskMission_0/nameText"));
        // Full upgrade completed achievement 8, whose reward reads 10 gems plus a VIP1 bonus of 1
        // in bracketed colour markup. Claiming pays 11 once, from 0, and swaps the button for the
        // claimed mark.
        Assert.Equal("1/1", Label("Achievement_8/progressText"));
        Assert.Equal("10[00ff00]+1[-]", Label("Achievement_8/diamond/price"));
        Assert.False(Enabled("Achievement_7/btngetReward"));
        Do("click Achievement_8/btngetReward");
        Assert.Equal(11, X_GameData.PlayerDiamod);
        Assert.False(Shown("Achievement_8/btngetReward"));
        Assert.True(Shown("Achievement_8/gettedObj"));
        Assert.Equal(1, X_GameManager.curCompleteAchieveCount);
    }

    [Fact]
    public void SevenDayGift_OpensOnceByItselfAndPaysTheDaysCoinsOrCarOnceADay()
    {
        Do("click BtnPlay");
        Do("wait 1.2");
        // The seven-day gift opens by itself a little after Play. Day one pays 100 coins (1000 to
        // 1100) and closes it.
        Assert.True(Shown("MainUI/GiftSeven"));
        Do("click BtnReward");
        Do("wait 0.5");
        Assert.Equal(1100, X_GameData.PlayerCoins);
        Assert.False(Shown("MainUI/GiftSeven"));
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Do("click BtnRight");
        // Under German culture the car's second value is written with a decimal comma.
        Assert.Equal("7,35 s", Label("CarValueParent/Value/1"));
        Do("click BtnRight");
        Do("click BtnUnlock");
        // Car 2 is the gift car, and with today's reward taken its gift window keeps the reward
        // button disabled.
        Assert.False(Enabled("GiftSeven/BtnReward"));
        Do("click GiftSeven/BtnClose");
        Do("wait 0.5");
        // Two days on, after day two's reward, comes day three: car 2.
        TimeManger.Instance.SaveReceiveState(1);
        PlayerPrefs.SetString("LastReceiveTime", TimeManger.InitDateTime().ToString(CultureInfo.InvariantCulture));
        Do("click BtnUnlock");
        Do("click GiftSeven/BtnReward");
        Assert.True(X_GameData.isCarUnlocked[2]);
        Assert.Equal(1100, X_GameData.PlayerCoins);
    }

    [Fact]
    public void FreeGift_PaysEachLikeOnceAndEveryVideo()
    {
        OpenGarage();
        Do("click BtnFreeGift");
        Do("wait 0.5");
        Do("click BtnFaceBook");
        // Each like pays 1000 once and hides its button (1000, 2000, 3000). Videos pay 500 every
        // time, so two make 4000.
        Assert.Equal(2000, X_GameData.PlayerCoins);
        Assert.False(Shown("BtnFaceBook"));
        Do("click BtnTwitter");
        Assert.Equal(3000, X_GameData.PlayerCoins);
        Assert.False(Shown("BtnTwitter"));
        Do("click BtnWatchVideo");
        Do("click BtnWatchVideo");
        Assert.Equal(4000, X_GameData.PlayerCoins);
    }

    [Fact]
    public void LuckyWheel_ASpinCostsGemsAndPaysOneOfItsRewards()
    {
        Money(1000, 5);
        Do("click BtnMinigame");
        Do("wait 0.5");
        Do("click BtnSpin");
        // A spin takes all 5 gems, and the spin and close buttons stay disabled until it ends.
        Assert.Equal(0, X_GameData.PlayerDiamod);
        Assert.False(Enabled("BtnSpin"));
        Assert.False(Enabled("Minigame/BtnClose"));
        Do("wait 3.5");
        Assert.True(Enabled("BtnSpin"));
        // The gain must match one wheel reward of a single kind: coins with no gems, or gems with
        // no coins.
        int coins = X_GameData.PlayerCoins - 1000, gems = X_GameData.PlayerDiamod;
        Assert.Contains(X_SpinWheelConfigs.Instance.rewarItem, r =>
            r.rewardType == X_RewardType.Coin ? r.rewardQuantity == coins && gems == 0 : r.rewardQuantity == gems && coins == 0);
        Assert.Equal(X_GameData.PlayerCoins.ToString(), Label("Coinlabel"));
    }

    [Fact]
    public void Settings_SaveTheSlidersOnCloseAndReadThemBackOnOpen()
    {
        // Quality is set to 100 first, so that it can be checked as untouched by closing the
        // window.
        GameData.SaveQualitySet(100);
        Do("click BtnSetting");
        Do("wait 0.5");
        Do("slide AllSlider/0 0");
        Do("slide AllSlider/1 0.5");
        Do("slide AllSlider/2 0.25");
        Do("click Setting/BtnClose");
        Do("wait 0.5");
        // Slider fractions are stored on a 0 to 255 scale: 0.5 gives 128 (127.5 rounded) and 0.25
        // gives 64 (63.75 rounded), while slider 0 at zero mutes the sound.
        Assert.Equal(128, GameData.ReadMusic(1));
        Assert.Equal(64, GameData.ReadSenstive(1));
        Assert.Equal(128 / 255f, AudioController.musicVolume);
        Assert.Equal(0f, AudioController.soundVolume);
        Assert.Equal(100, GameData.ReadQualitySet());
        Do("click BtnSetting");
        Assert.Equal(0.5f, GameHost.Find("Setting/AllSlider/1").GetComponent<UISlider>().value);
        Assert.Equal(0.25f, GameHost.Find("Setting/AllSlider/2").GetComponent<UISlider>().value);
    }

    [Fact]
    public void PlayerInfo_ShowsTheStatsAndRenamesOnlyVipPlayers()
    {
        OpenGarage();
        Do("click BtnPlayerInfo");
        // A fresh player shows the default name, one car, and zero career and achievement counts.
        Assert.Equal("Player", Label("PlayerName"));
        Assert.Equal("1", Label("CarCollect"));
        Assert.Equal("0/146", Label("Career"));
        Assert.Equal("0/19", Label("InfoDetail/Achievement"));
        Do("type myInput Ace");
        // Without VIP the rename opens the shop's VIP tab and keeps the name. At VIP1 the text
        // typed earlier is applied on the next click.
        Do("click ChangeNameBtn");
        Assert.True(Shown("Shop/Contant_vip"));
        Assert.Equal("Player", X_GameData.ReadPlayerName());
        Do("click BtnBack");
        X_GameData.SaveAndupdateVipLevel(1);
        Do("click BtnPlayerInfo");
        Do("click ChangeNameBtn");
        Assert.Equal("Ace", X_GameData.ReadPlayerName());
        Assert.Equal("Ace", Label("PlayerName"));
    }

    [Fact]
    public void TopBar_ShowsTheMoneyAndStarsAndOpensItsWindows()
    {
        X_GameData.SaveLevelStarSum(0, 2);
        OpenGarage();
        // Two stars on level 0 show beside the starting 1000 coins and 5 gems.
        Assert.Equal("1000", Label("TopBar/CoinNum"));
        Assert.Equal("5", Label("TopBar/DiamondNum"));
        Assert.Equal("2", Label("TopBar/StarNum"));
        // The shop button and both plus buttons open the shop on its coin tab, and Back closes it.
        foreach (string button in new[] { "BtnShop", "BtnCoinPlus", "BtnDiamondPlus" })
        {
            Do("click " + button);
            Assert.True(Shown("Shop/Contant_gold"));
            Do("click BtnBack");
            Assert.False(Shown("MainUI/Shop"));
        }
        Do("click BtnTask");
        Assert.True(Shown("MainUI/Task"));
        Do("click BtnBack");
        Do("click BtnPlayerInfo");
        // The player-info button toggles the top bar's info state, and Back from the garage
        // returns to the main window without the top bar.
        Assert.True(GameHost.Find("MainUI/TopBar").GetComponent<X_UITopBar>().InfoShowState);
        Do("click BtnPlayerInfo");
        Assert.False(GameHost.Find("MainUI/TopBar").GetComponent<X_UITopBar>().InfoShowState);
        Do("click BtnBack");
        Assert.True(Shown("MainUI/MainMenu"));
        Assert.False(Shown("MainUI/TopBar"));
    }

    [Fact]
    public void PhotoMode_HidesTheTopBarStopsTheTurningAndCaptures()
    {
        OpenGarage();
        X_AutoRotate turn = GameHost.Find("CarStage").GetComponent<X_AutoRotate>();
        // Photo mode hides both bars and stops the stage's auto-turn, and closing restores all
        // three.
        Do("click BtnPhoto");
        Assert.False(Shown("MainUI/TopBar"));
        Assert.False(Shown("MainUI/SelectCar"));
        Assert.False(turn.Auto);
        Assert.Contains("TelnebexSdk: CaptureScreen", Do("click btnShare"));
        Do("click btnClose");
        Assert.True(Shown("MainUI/TopBar"));
        Assert.True(Shown("MainUI/SelectCar"));
        Assert.True(turn.Auto);
    }

    [Fact]
    public void CarStage_TurnsByItselfAndFollowsASwipe()
    {
        Transform stage = GameHost.Find("CarStage").transform;
        X_AutoRotate turn = stage.GetComponent<X_AutoRotate>();
        Quaternion before = stage.localRotation;
        Do("wait 0.5");
        // The stage turns by itself within half a second.
        Assert.NotEqual(before, stage.localRotation);
        // Moving the touch from x 100 to 300 sets refe to -1, and moving back to 100 sets it to 1.
        Do("touch 100 300");
        Do("touch 300 300");
        Assert.Equal(-1, turn.refe);
        Do("touch 100 300");
        Assert.Equal(1, turn.refe);
    }

    [Fact]
    public void RewardMessage_ShowsSlidesAndHides()
    {
        OpenGarage();
        Do("click BtnFreeGift");
        Do("wait 0.5");
        Do("click BtnWatchVideo");
        // A video's reward message reads +500 COINS. It is still up after one second and gone by
        // 2.5.
        Assert.Equal("+500 COINS", Label("TipsDes"));
        Do("wait 1");
        Assert.True(Shown("MessengeTips/TipsObj"));
        Do("wait 1.5");
        Assert.False(Shown("MessengeTips/TipsObj"));
    }

    [Fact]
    public void Progress_IsSavedAndReadBackAtTheNextStart()
    {
        Money(1000, 60);
        X_GameData.SaveIsCarBuy(1, true);
        OpenGarage();
        Do("click BtnRight");
        Do("click BtnShop");
        Do("click DiamondToCoinBtn/0");
        // Coins and the chosen car are reset in memory before the host restarts on the same data
        // path. The 3500 coins, 55 gems and car 1 (2/29) that follow can only come from saved
        // data.
        X_GameData.PlayerCoins = 0;
        X_UISelectCar.selectCarIndex = 0;
        GameHost.Start(dataPath);
        Assert.Equal(3500, X_GameData.PlayerCoins);
        Assert.Equal(55, X_GameData.PlayerDiamod);
        OpenGarage();
        Assert.Equal("2/29", Label("CurrenSelectOrder"));
        Assert.Equal(1, X_GameData.CurrentPlayerCar);
    }
}

/*
 * Checks game rules by calling the data, time and window code directly, or through a short stretch
 * of play from a fresh save. The car data tests check damage level bands, out-of-range answers and
 * VIP repair time. The save data tests check starting values, mission progress and big-level star
 * sums. The time tests check the daily bonus day and the repair countdown. The window tests check
 * that Back and Escape restore what a window hid. The money tests check that a shortage leaves
 * coins, gems and levels unchanged and that VIP changes prices and rewards.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The car data's readers, damage levels and repair times.</summary>
public class CarDataRules : Play
{
    [Fact]
    public void DamageLevelsChangeAtTheirBoundaries()
    {
        int[] damage = { 10, 11, 19, 20, 49, 50, 79, 80, 100, 101 };
        // These values straddle each band's edges. 10 or less and over 100 give -1, 11 to 19 give
        // 0, 20 to 49 give 1, 50 to 79 give 2, and 80 to 100 give 3.
        Assert.Equal(new[] { -1, 0, 0, 1, 1, 2, 2, 3, 3, -1 }, damage.Select(X_CarData.getCarDamageLevel));
        // Damage 5 lies below the lowest band, so no repair time is needed.
        Assert.Equal(0f, X_CarData.getCarDamageToRepaireTime(0, 5));
    }

    [Fact]
    public void ReadersRefuseCarsAttributesAndLevelsOutOfRange()
    {
        // Each reader returns -1 for an index outside its table, whether that is a car, an
        // attribute or a level.
        Assert.Equal(-1, X_CarData.CarUnlockType(29));
        Assert.Equal(-1, X_CarData.CarUnlockPrice(-1));
        Assert.Equal(-1f, X_CarData.getCurrentCarValue(0, 4, 0));
        Assert.Equal(-1f, X_CarData.getCurrentCarValue(0, 0, 5));
        Assert.Equal(-1, X_CarData.getUpgradePrice(29, 0, 0));
    }

    [Fact]
    public void VipShortensTheRepairTime()
    {
        X_GameData.SaveAndupdateVipLevel(2);
        // At VIP 2, the 60-second repair for damage 30 takes 0.8 of its time: 48 seconds.
        Assert.Equal(60 * 0.8f, X_CarData.getCarDamageToRepaireTime(0, 30));
    }

    [Fact]
    public void TheBestCarOfAClassIsTheHighestOwnedOne()
    {
        X_GameData.SaveIsCarBuy(9, true);
        X_GameData.SaveIsCarBuy(12, true);
        // With cars 9 and 12 both owned, the higher index wins.
        Assert.Equal(12, X_CarData.GetBestIndexFromRange(X_GameConfigs.CarRange.B));
        Assert.Equal(-1, X_CarData.GetBestIndexFromRange(X_GameConfigs.CarRange.A));
    }
}

/// <summary>The save data's defaults, keys and mission progress.</summary>
public class GameDataRules : Play
{
    static int Progress(X_GameConfigs.MissionType type, int index)
    {
        return X_GameData.getMissionProgress(type, X_UIMission.ContentType.Achieve, index);
    }

    [Fact]
    public void ANewSaveOwnsOnlyTheFirstCarAndEachCarItsOwnColour()
    {
        Assert.True(X_GameData.isCarUnlocked[0]);
        Assert.False(X_GameData.isCarUnlocked[1]);
        // Car 23 starts with colour 3 chosen and unlocked, not colour 0.
        Assert.Equal(3, X_GameData.CarColorIndex[23]);
        Assert.True(X_GameData.CarColorUnlock[23, 3]);
        Assert.False(X_GameData.CarColorUnlock[23, 0]);
        Assert.Equal(1000, X_GameData.PlayerCoins);
        Assert.Equal(5, X_GameData.PlayerDiamod);
        Assert.Equal(0, X_GameData.Viplv);
    }

    [Fact]
    public void MissionProgressStopsAtZeroAndKeepsApartFromTheRewardFlag()
    {
        var paint = X_GameConfigs.MissionType.PaintCar;
        X_GameData.updateMissionProgress(paint, X_UIMission.ContentType.Task, 1, 2);
        // Adding 2 and then -5 leaves the progress at 0, not -3.
        X_GameData.updateMissionProgress(paint, X_UIMission.ContentType.Task, 1, -5);
        Assert.Equal(0, X_GameData.getMissionProgress(paint, X_UIMission.ContentType.Task, 1));
        X_GameData.updateMissionProgress(paint, X_UIMission.ContentType.Achieve, 1, 3);
        // The reward flag and the progress are stored apart for each content type. So setting the
        // Task flag changes neither the Task progress nor the Achieve progress.
        X_GameData.updateMissionRewardGetted(paint, X_UIMission.ContentType.Task, 1, true);
        Assert.True(X_GameData.isMissionRewardGetted(paint, X_UIMission.ContentType.Task, 1));
        Assert.False(X_GameData.isMissionRewardGetted(paint, X_UIMission.ContentType.Achieve, 1));
        Assert.Equal(0, X_GameData.getMissionProgress(paint, X_UIMission.ContentType.Task, 1));
        Assert.Equal(3, X_GameData.getMissionProgress(paint, X_UIMission.ContentType.Achieve, 1));
    }

    [Fact]
    public void UnlockingABigLevelReportsThatLevel()
    {
        // The unlocked index is zero-based, so index 3 counts toward the UnlockLevel4 mission.
        X_GameData.SaveBigLvUnlocked(3, true);
        Assert.Equal(1, Progress(X_GameConfigs.MissionType.UnlockLevel4, 13));
        Assert.Equal(0, Progress(X_GameConfigs.MissionType.UnlockLevel2, 11));
        X_GameData.SaveBigLvUnlocked(4, true);
        Assert.Equal(1, Progress(X_GameConfigs.MissionType.UnlockLevel5, 14));
    }

    [Fact]
    public void BigLevelStarsCountOnlyTheirOwnMatchesAndAFullLevelIsPerfect()
    {
        X_GameData.SaveLevelStarSum(36, 3);
        // Match 36 counts only toward big level 2.
        Assert.Equal(3, X_GameData.ReadBigLevelStar(2));
        Assert.Equal(0, X_GameData.ReadBigLevelStar(1));
        // Three stars on matches 0 to 9 complete the first big level, and that reports progress on
        // its perfect mission.
        for (int i = 0; i < 10; i++) X_GameData.SaveLevelStarSum(i, 3);
        Assert.True(Progress(X_GameConfigs.MissionType.PerfectLevel1, 15) > 0);
    }

    [Fact]
    public void BuyingACarCountsTowardItsClass()
    {
        // Car 22 counts toward the S class and the total count, but not toward class A.
        X_GameData.SaveIsCarBuy(22, true);
        Assert.Equal(1, Progress(X_GameConfigs.MissionType.SRangeCar, 6));
        Assert.Equal(1, Progress(X_GameConfigs.MissionType.TotalCar, 0));
        Assert.Equal(0, Progress(X_GameConfigs.MissionType.ARangeCar, 5));
    }
}

/// <summary>The daily bonus day and the repair timer.</summary>
public class TimeRules : Play
{
    [Fact]
    public void TheBonusDayStartsAtZeroWrapsAfterTheSeventhAndWaitsForTomorrow()
    {
        TimeManger time = TimeManger.Instance;
        Assert.Equal(0, time.getDailyBonusDay());
        Assert.True(time.CanShowBonus());
        // Taking day index 6, the seventh, wraps the day back to 0. It also blocks the bonus until
        // a later day.
        time.SaveReceiveState(6);
        Assert.False(time.CanShowBonus());
        Assert.Equal(0, time.getDailyBonusDay());
        // The time is written in the invariant culture. A last receive time two days from today
        // makes the day -1.
        PlayerPrefs.SetString("LastReceiveTime", TimeManger.GetToday().AddDays(2).ToString(CultureInfo.InvariantCulture));
        Assert.Equal(-1, time.getDailyBonusDay());
    }

    [Fact]
    public void ARepairCountsDownAndTimesFormatAsHoursMinutesSeconds()
    {
        TimeManger.Instance.SaveCarRepaireTime(5, 60);
        float left = TimeManger.Instance.GetRepaireRemainTime(5);
        // The range allows for time passing between the save and the read. A car that has no saved
        // repair gives a negative time.
        Assert.InRange(left, 58f, 60f);
        Assert.True(TimeManger.Instance.GetRepaireRemainTime(6) < 0);
        // 3725.9 seconds is 1 hour, 2 minutes and 5 seconds, with the fraction dropped. 90000
        // seconds shows as 25 hours, because the hours do not wrap at 24.
        Assert.Equal("01:02:05", TimeManger.Instance.translate(3725.9f));
        Assert.Equal("25:00:00", TimeManger.Instance.translate(90000f));
    }
}

/// <summary>The window framework's way back.</summary>
public class WindowRules : Play
{
    [Fact]
    public void ReturnBringsBackWhatAWindowHidTopBarIncluded()
    {
        OpenGarage();
        Do("click BtnNext");
        // Moving on from the garage hides the top bar, and Escape brings it back together with the
        // garage.
        Assert.False(Shown("MainUI/TopBar"));
        Do("key Escape");
        Assert.True(Shown("MainUI/SelectCar"));
        Assert.True(Shown("MainUI/TopBar"));
        Assert.False(Shown("MainUI/SelectChallengMode"));
        Do("click BtnBack");
        Assert.True(Shown("MainUI/MainMenu"));
    }

    [Fact]
    public void ReturnGoesBackAGaragePageBeforeLeavingTheGarage()
    {
        OpenGarage();
        Do("click BtnUpgrade");
        Do("click BtnBack");
        // Back first returns from the upgrade page to part page 0. Only a second Back leaves the
        // garage.
        Assert.True(Shown("SelectCar/ParentParts/0"));
        Assert.False(Shown("SelectCar/ParentParts/2"));
        Assert.True(Shown("MainUI/SelectCar"));
        Do("click BtnBack");
        Assert.False(Shown("MainUI/SelectCar"));
        Assert.True(Shown("MainUI/MainMenu"));
    }

    [Fact]
    public void AWindowThatAskedNotToComeBackIsSkippedOnReturn()
    {
        // Stars on matches 10 to 15 come before opening the match list. After racing from match
        // item 9, Back goes straight to the main menu and skips the match list.
        EarnStars(10, 6);
        OpenMatchList();
        Do("click UIMatchItem#9");
        Do("click BtnRacing");
        Assert.True(Shown("MainUI/TopBar"));
        Do("click BtnBack");
        Assert.True(Shown("MainUI/MainMenu"));
        Assert.False(Shown("MainUI/SelectPlayMode"));
    }

    [Fact]
    public void APopUpClosesAndLeavesTheWindowBelow()
    {
        OpenGarage();
        Do("click BtnFreeGift");
        // The gift is shown as a pop-up box, which the flag reports until it is closed.
        Assert.True(UIManager.GetInstance().IsBoxMessengeShow);
        Do("click GiftFree/BtnClose");
        Do("wait 0.5");
        Assert.False(UIManager.GetInstance().IsBoxMessengeShow);
        Assert.False(Shown("MainUI/GiftFree"));
        Assert.True(Shown("MainUI/SelectCar"));
    }
}

/// <summary>Prices, discounts, bonuses and what a shortage does.</summary>
public class MoneyRules : Play
{
    [Fact]
    public void AnUpgradeCostsTheVipPriceAndAShortageChangesNothing()
    {
        X_GameData.SaveAndupdateVipLevel(2);
        Money(200, 0);
        OpenGarage();
        Do("click BtnUpgrade");
        // At VIP 2 the first upgrade is priced at 270. With 200 coins it fails with the shortage
        // message, and the level and coins are left as they were.
        Assert.Equal("270", Label("Items/0/BottomNoneparent/UpgradePrice"));
        Assert.Contains("gui: CASH/GEMS SHORTAGE!!!", Do("click BtnUpgradeItem/0"));
        Assert.Equal(0, X_GameData.CarAttributeLevel[0, 0]);
        Assert.Equal(200, X_GameData.PlayerCoins);
    }

    [Fact]
    public void MissionRewardsHaveNoBonusWithoutVipAndTheTopBonusAtVip5()
    {
        Money(0, 0);
        X_GameData.updateMissionProgress(X_GameConfigs.MissionType.FullLevelCar, X_UIMission.ContentType.Achieve, 8, 1);
        OpenGarage();
        Do("click BtnTask");
        // Without VIP this achievement pays 10 gems. At VIP 5 achievement 17 adds 75.
        Assert.Equal("10 ", Label("Achievement_8/diamond/price"));
        Do("click Achievement_8/btngetReward");
        Assert.Equal(10, X_GameData.PlayerDiamod);
        Do("click BtnBack");
        X_GameData.SaveAndupdateVipLevel(5);
        Do("click BtnTask");
        Do("click Achievement_17/btngetReward");
        Assert.Equal(10 + 75, X_GameData.PlayerDiamod);
    }

    [Fact]
    public void VipBoughtInTheShopKeepsItsGemsAndAShortageShowsTheGoldTab()
    {
        Money(0, 40);
        OpenGarage();
        Do("click BtnVip");
        Do("click VipBuyBtn");
        Assert.Equal(0, X_GameData.Viplv);
        // With 40 gems the first VIP level is not bought, and the shop opens on its gold tab
        // instead.
        Assert.True(Shown("Shop/Contant_gold"));
        Money(0, 1600);
        Do("click Toggle_vip");
        Do("click VipBuyBtn");
        // Zeroing the field shows that the purchase is saved. The saved count is 1600 - 50 = 1550.
        X_GameData.PlayerDiamod = 0;
        Assert.Equal(1550, X_GameData.ReadDiamond());
        // Four more purchases reach VIP 5 with 50 gems left, and at the top level the buy button
        // is hidden.
        for (int i = 0; i < 4; i++) Do("click VipBuyBtn");
        Assert.Equal(5, X_GameData.Viplv);
        Assert.Equal(50, X_GameData.PlayerDiamod);
        Assert.False(Shown("VipBuyBtn"));
    }

    [Fact]
    public void AClassRequirementRacesWithTheBestOwnedCarOfTheClass()
    {
        EarnStars(10, 3);
        X_GameData.SaveIsCarBuy(5, true);
        OpenMatchList();
        Do("click UIMatchItem#4");
        // Match 4 loads track 5 and races with car 5, the owned car picked for that match.
        Assert.Contains("scene: Track_5", Do("click BtnRacing"));
        Assert.Equal(5, GameManager.currentCarType);
    }

    [Fact]
    public void AWheelSpinWithoutEnoughGemsDoesNotTurn()
    {
        Money(1000, 4);
        Do("click BtnMinigame");
        Do("click BtnSpin");
        Do("wait 3.5");
        Assert.Equal(4, X_GameData.PlayerDiamod);
        Assert.Equal(1000, X_GameData.PlayerCoins);
        // With 4 gems the spin does not turn. Gems and coins are unchanged and the button stays
        // enabled.
        Assert.True(Enabled("BtnSpin"));
    }

    [Fact]
    public void ARaceSlowerThanTheOneStarTimeEarnsNoStar()
    {
        X_GameData.SaveTutorial(0, true);
        StartRace();
        // A rank 6 finish at 181 seconds shows no star and saves none, and the repair button is
        // disabled.
        Do("finish 6 181 0 0 0 0 0 0");
        Assert.False(Shown("Stars/0"));
        Assert.Equal(0, X_GameData.LevelStarNum[0]);
        Assert.False(Enabled("ResultUI/BtnRepair"));
    }
}

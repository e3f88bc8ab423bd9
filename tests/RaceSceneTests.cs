/*
 * Plays the race scene through the game host's commands: the tutorial, the pause window and the
 * result window. It also drives the SDK demo's buttons and reads car data with no scene loaded.
 * Each race test either plays the first-time tutorial or marks it done beforehand, because a fresh
 * save shows the tutorial before the race input. Values are checked through labels, shown windows,
 * saved data and the SDK lines in the command output.
 */
using UnityEngine;
using Xunit;

/// <summary>The race scene's windows, and the SDK demo and the car data outside the scenes.</summary>
public class RaceSceneTests : Play
{
    [Fact]
    public void Tutorial_StepsThroughByTouchThenShowsTheRaceUiAndIsSavedAsDone()
    {
        // No tutorial has been saved yet, so the race opens on the tutorial instead of the race
        // input, with time stopped.
        StartRace();
        Assert.False(Shown("GameRunUI"));
        Do("wait 0.1");
        Assert.Equal("The following is the teaching of operations", Label("PublicDes"));
        Assert.Equal(0, Time.timeScale);
        // Each touch moves the tutorial one step on, and the waits let its animations finish. The
        // touches use two x positions, 100 and 1000, so both sides of the screen get a turn.
        foreach (string step in new[] { "100 300", "100 300", "100 300", "1000 300", "100 300" })
        {
            Do("touch " + step);
            Do("wait 2.5");
        }
        Assert.Equal("Hold down", Label("LeftAniDes"));
        Do("touch 100 300");
        Do("touch 100 300 1000 300");
        Do("touch 100 300 1000 300");
        Do("wait 3.5");
        Do("touch 1000 300");
        Do("touch 1000 300 100 300");
        Do("touch 1000 300 100 300");
        Do("wait 3.5");
        Assert.Equal("Slider up to accelerate", Label("acc_text"));
        Assert.False(Shown("UserControlInput/GameRunUI"));
        // The label is kept from before the wait so that its text is read after the tutorial has
        // changed it.
        UILabel brake = GameHost.Find("brake_text").GetComponent<UILabel>();
        Do("wait 2");
        Assert.Equal("Slider down to brake or backward", brake.text);
        Assert.True(Shown("Tutorial"));
        Do("wait 3.1");
        Assert.True(Shown("UserControlInput/GameRunUI"));
        Assert.False(Shown("Tutorial"));
        // The final check shows that finishing the tutorial saves it for big level 0, so later
        // races skip it.
        Assert.True(X_GameData.ReadTutorial(0));
    }

    [Fact]
    public void Pause_ResumesRestartsQuitsAndKeepsTheSettings()
    {
        // The tutorial is marked done first, so the race input shows at once.
        X_GameData.SaveTutorial(0, true);
        StartRace();
        Assert.True(Shown("UserControlInput/GameRunUI"));
        Do("pause");
        Assert.Equal(0, Time.timeScale);
        Do("slide PauseUI/AllSlider/2 0.25");
        Do("click BtnSensor");
        // A second click leaves sensor control on, so the button selects the mode and does not
        // toggle it.
        Do("click BtnSensor");
        Assert.True(GameData.IsSensorCtrl);
        Assert.False(GameData.IsSimpleCtrl || GameData.IsButtonCtrl);
        Assert.True(Shown("ControlModeHightlight_Sensor"));
        Assert.False(Shown("ControlModeHightlight_button"));
        Do("slide PauseUI/AllSlider/0 0");
        // The first pause button resumes, the second restarts the track and the third quits to the
        // main menu. Time is running again after each.
        Do("click AllBtns/0");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseUI"));
        Assert.Equal(GameScenceState.State.Racing, GameScenceState.CurrentState);
        // The slider changes persist after the window closes.
        Assert.Equal(128, GameData.ReadSenstive(0));
        Assert.Equal(64, GameData.ReadSenstive(1));
        Assert.Equal(0f, AudioController.soundVolume);
        Do("pause");
        Assert.Contains("scene: Track_1", Do("click AllBtns/1"));
        Do("pause");
        Assert.Contains("scene: X_MainMenu", Do("click AllBtns/2"));
        Do("wait 0.2");
        Assert.True(Shown("MainUI/MainMenu"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Result_ShowsTheRaceAndVipBonusesSavesStarsUpwardAndRepairs()
    {
        X_GameData.SaveTutorial(0, true);
        // This save starts with 1000 coins and 5 gems at VIP 1. The coins label shows 1000 plus
        // the race reward of 250, which makes 1250. The second argument, 130 seconds, is shown as
        // 00:02:10.
        X_GameData.SaveAndupdateVipLevel(1);
        Money(1000, 5);
        StartRace();
        Do("finish 2 130 250 800 3 2 5 30");
        Assert.Equal("2", Label("Rank"));
        Assert.Equal("00:02:10", Label("Usetime"));
        Assert.Equal("250", Label("CoinReward"));
        Assert.Equal("800", Label("Score"));
        Assert.Equal("1250", Label("CoinsLabel"));
        Assert.Equal("45", Label("ExtraBonus_fly"));
        Assert.Equal("60", Label("ExtraBonus_nitroPerfect"));
        Assert.Equal("37", Label("ExtraBonus_safedrive"));
        Assert.Equal(2, X_GameData.LevelStarNum[0]);
        Assert.True(Shown("Stars/1"));
        Assert.False(Shown("Stars/2"));

        Assert.Equal("00:00:54", Label("RepaireTimelabel"));
        Do("click ResultUI/BtnRepair");
        // The first repair is paid in coins. After a restart the second costs 2 gems, taking 5
        // down to 3, and it clears the damage level.
        Assert.Equal(950, X_GameData.PlayerCoins);
        Assert.True(X_GameData.CarRepairedState[0]);
        Assert.Contains("scene: Track_1", Do("click BtnRestart"));
        Do("finish 2 130 0 0 0 0 0 30");
        Assert.Equal("2", Label("RepaireCostLabel"));
        Do("click ResultUI/BtnRepair");
        Assert.Equal(3, X_GameData.PlayerDiamod);
        Assert.Equal(0, X_GameData.CarDamagelevel[0]);
        X_GameData.SaveCarDamageLevel(0, 30);
        // The damage is set again so the check can show that the rewarded-ad button leaves it at
        // 0.
        Assert.Contains("TelnebexSdk: ShowRewardAd 123", Do("click ResultUI/BtnVideo"));
        Assert.Equal(0, X_GameData.CarDamagelevel[0]);

        Assert.Contains("TelnebexSdk: ShareApp", Do("click ResultUI/BtnShare"));
        Assert.Contains("TelnebexSdk: ShowBannerAd 0", Do("wait 0.1"));
        Assert.Contains("TelnebexSdk: RateApp", Do("click ResultUI/BtnRate"));
        Assert.Contains("TelnebexSdk: ShareLastRecording", Do("click ResultUI/BtnShareVideo"));
        Assert.Contains("scene: Track_1", Do("click BtnRestart"));
        // A rank 1 finish still keeps the saved stars at 2, and the score achievement adds up
        // every finish: 800 + 0 + 100 = 900.
        Do("finish 1 170 100 100 0 0 0 0");
        Assert.Equal(2, X_GameData.LevelStarNum[0]);
        Assert.Equal(900, X_GameData.getMissionProgress(X_GameConfigs.MissionType.Score, X_UIMission.ContentType.Achieve, 18));
        Assert.False(Shown("Stars/1"));
        Assert.Contains("scene: X_MainMenu", Do("click BtnScoreNext"));
    }

    [Fact]
    public void SdkDemo_ButtonsReachTheSdk()
    {
        var demo = new GameObject("Demo").AddComponent<Demo>();
        // Each entry names a child button, the demo method its click runs and the SDK line that
        // click must log.
        var buttons = new (string name, EventDelegate.Callback click, string call)[]
        {
            ("ShowFullAds", demo.ShowFullAds, "ShowFullAd"), ("ShowReward", demo.ShowReward, "ShowRewardAd"),
            ("ShowBanner", demo.ShowBanner, "ShowBannerAd 0"), ("HideBanner", demo.HideBanner, "HideBannerAd"),
            ("FollowTwitter", demo.FollowTwitter, "like twitter"), ("CaptureScreen", demo.CaptureScreen, "CaptureScreen"),
            ("ShowAchievement", demo.ShowAchievement, "ShowAchievementOL"), ("StartRecording", demo.StartRecording, "StartRecording"),
            ("PlayRecording", demo.PlayRecording, "PlayLastRecording"),
        };
        foreach ((string name, EventDelegate.Callback click, _) in buttons)
        {
            var button = new GameObject(name);
            button.transform.SetParent(demo.transform);
            button.AddComponent<UIButton>().onClick.Add(new EventDelegate(click));
        }
        // The buttons are attached before the spawn, so they are in place when the demo starts.
        Engine.Spawn(demo.gameObject);
        foreach ((string name, _, string call) in buttons)
            Assert.Contains("TelnebexSdk: " + call, Do("click Demo/" + name));
    }

    [Fact]
    public void CarData_AnswersValuesPricesDamageAndRepairTime()
    {
        // The checks use a new save, where only car 0 is owned. So class C's best car is 0 and
        // class B has none, which gives -1.
        Assert.Equal(208f, X_CarData.getCurrentCarValue(0, 0, 1));
        Assert.Equal(7.35f, X_CarData.getCurrentCarValue(1, 1, 0));
        Assert.Equal(1, X_CarData.CarUnlockType(17));
        Assert.Equal(40, X_CarData.CarUnlockPrice(17));
        Assert.Equal(400, X_CarData.getUpgradePrice(0, 1, 1));
        Assert.Equal(1, X_CarData.getUpgradeType(0, 1, 3));
        Assert.Equal("Comet", X_GameConfigs.GetCarNameByindex(0));
        Assert.Equal(2, X_CarData.getCarDamageLevel(60));
        Assert.Equal(120f, X_CarData.getCarDamageToRepaireTime(0, 60));
        Assert.Equal(1, X_CarData.OwnCarNum());
        Assert.Equal(0, X_CarData.GetBestIndexFromRange(X_GameConfigs.CarRange.C));
        Assert.Equal(-1, X_CarData.GetBestIndexFromRange(X_GameConfigs.CarRange.B));
    }
}

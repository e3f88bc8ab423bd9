using System;
using System.Globalization;
using System.IO;
using GameSlyce;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a new player would (empty PlayerPrefs in a folder of its own) and
/// plays it through the game host's commands.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "car-racing-tests", Guid.NewGuid().ToString("N"));
    readonly CultureInfo culture = CultureInfo.CurrentCulture;

    protected Play()
    {
        // A new process starts with these at their defaults.
        X_UISelectCar.selectCarIndex = 0;
        GameManager.AutoShowSevenGift = true;
        GameManager.CurBigLv = 0;
        MainMenuManager.MainMenuID = 0;
        X_Shop.shoptype = 0;
        TelnebexSdkFacade.PaymentAnswer = TelnebexSdkConsts.PAYMENT_CANCELED;
        GameHost.Start(dataPath);
    }

    public void Dispose()
    {
        CultureInfo.CurrentCulture = culture;
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    /// <summary>Runs a command; the game must not fail on it.</summary>
    protected string Do(string command)
    {
        string output = GameHost.Do(command);
        Assert.DoesNotContain("error:", output);
        return output;
    }

    protected static bool Shown(string path)
    {
        try { return GameHost.Find(path) != null; }
        catch (ArgumentException) { return false; }
    }

    protected static string Label(string path) { return GameHost.Find(path).GetComponent<UILabel>().text; }

    protected static bool Enabled(string path) { return GameHost.Find(path).GetComponent<UIButton>().isEnabled; }

    /// <summary>Play opens the garage; the seven-day gift that opens over it on a new day is closed.</summary>
    protected void OpenGarage()
    {
        Do("click BtnPlay");
        Do("wait 1.2");
        if (Shown("GiftSeven")) Do("click GiftSeven/BtnClose");
        Do("wait 0.5");
    }

    /// <summary>From the garage to the first big level's match list.</summary>
    protected void OpenMatchList()
    {
        OpenGarage();
        Do("click BtnNext");
        Do("click BtnSelectMode/0");
    }

    /// <summary>Racing on the first match loads its scene.</summary>
    protected void StartRace()
    {
        OpenMatchList();
        Assert.Contains("scene: Track_1", Do("click BtnRacing"));
    }

    /// <summary>Three stars on each of these matches, counted as a start would.</summary>
    protected static void EarnStars(int firstMatch, int matches)
    {
        for (int i = firstMatch; i < firstMatch + matches; i++) X_GameData.SaveLevelStarSum(i, 3);
        X_GameData.ReadAllStarCount();
    }

    protected static void Money(int coins, int gems)
    {
        X_GameData.SaveCoins(coins);
        X_GameData.SaveDiamond(gems);
    }
}

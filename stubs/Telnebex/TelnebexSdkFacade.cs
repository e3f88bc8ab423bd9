// Stand-in for the Telnebex ad, billing, analytics and social SDK and for the Everyplay recorder:
// no ads, store or network. Every call prints one line; ads count as watched, likes as done, and a
// payment answers unpaid unless a test's own call sets PaymentAnswer.
using System;

public class TelnebexSdkFacade
{
    /// <summary>What CallPayment answers. Only a test sets it to TelnebexSdkConsts.PAYMENT_SUCCESS.</summary>
    public static int PaymentAnswer = TelnebexSdkConsts.PAYMENT_CANCELED;
    static bool recording, paused;

    static void Print(string call, object argument = null)
    {
        Console.WriteLine("TelnebexSdk: " + call + (argument == null ? "" : " " + argument));
    }

    public static void InitSdk()
    {
        Print("InitSdk");
        if (TelnebexSdkListener.onCreateSuccessEvent != null) TelnebexSdkListener.onCreateSuccessEvent("local");
    }
    public static void ShowFullAd(string placement) { Print("ShowFullAd", placement); }
    public static void ShowRewardAd(string placement)
    {
        Print("ShowRewardAd", placement);
        if (TelnebexSdkListener.onRewardAdEvent != null) TelnebexSdkListener.onRewardAdEvent(placement);
    }
    public static void ShowBannerAd(int position) { Print("ShowBannerAd", position); }
    public static void HideBannerAd() { Print("HideBannerAd"); }
    public static void ShowMore(string placement) { Print("ShowMore", placement); }
    public static void like(string name)
    {
        Print("like", name);
        if (TelnebexSdkListener.onLikeEvent != null) TelnebexSdkListener.onLikeEvent(name);
    }
    public static void CaptureScreen() { Print("CaptureScreen"); }
    public static void ShowAchievementOL() { Print("ShowAchievementOL"); }
    public static void ShowHightScoreOL() { Print("ShowHightScoreOL"); }
    public static void StartRecording() { recording = true; paused = false; Print("StartRecording"); }
    public static void StopRecording() { recording = false; paused = false; Print("StopRecording"); }
    public static void ResumeRecording() { paused = false; Print("ResumeRecording"); }
    public static bool IsPaused() { return recording && paused; }
    public static void PlayLastRecording() { Print("PlayLastRecording"); }
    public static void ShareLastRecording() { Print("ShareLastRecording"); }
    public static void SendAnalytics(string category, string action) { Print("SendAnalytics", category + " " + action); }
    public static void RateApp() { Print("RateApp"); }
    public static void ShareApp() { Print("ShareApp"); }
    public static void CallPayment(string productId)
    {
        Print("CallPayment", productId);
        if (TelnebexSdkListener.onPaymentEvent != null) TelnebexSdkListener.onPaymentEvent(PaymentAnswer, productId);
    }
    public static void ShowMessage(string message) { Print("ShowMessage", message); }
}

public class TelnebexSdkListener
{
    public static Action<string> onRewardAdEvent;
    public static Action<string> onLikeEvent;
    public static Action<string> onCreateSuccessEvent;
    public static Action<int, string> onPaymentEvent;
    public static Action<bool> onPaymentCheckValidEvent;
}

public class Everyplay
{
#pragma warning disable 0067 // the recorder is never ready here, so nothing raises it
    public static event Action<bool> ReadyForRecording;
#pragma warning restore 0067
}

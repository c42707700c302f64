// Stand-in for the ad service (UnityADSClass, the game's ad and analytics settings): an ad is loaded
// unless m_HasVideoADS is cleared, and it plays at once and completes. Its settings are this stand-in's.
using System;
using UnityEngine;

public class UnityADSClass : MonoBehaviour
{
    public static UnityADSClass m_Instance;

    /// <summary>An ad is loaded.</summary>
    public bool m_HasVideoADS = true;
    public bool m_ADSPlaying;
    public bool m_BannerShown = true;

    /// <summary>Reads the service's settings; this stand-in's are fixed.</summary>
    public static void GetConfigParam() { Debug.Log("UnityADSClass: stand-in settings"); }

    void Awake() { m_Instance = this; }

    public bool IsUseUmeng() { return true; }

    public string GetUmengAppKey() { return "stand-in-umeng-appkey"; }

    public string GetUmengChannel() { return "stand-in-channel"; }

    public bool IsUseGameAnalytics() { return true; }

    public string GetGameAnalyticsGamekey() { return "stand-in-game-key"; }

    public string GetGameAnalyticsSecretkey() { return "stand-in-secret-key"; }

    /// <summary>Plays a rewarded ad: it completes at once, so onFinished runs.</summary>
    public void NewShowVideoADS(Action onFinished, Action onSkipped = null, Action onFailed = null)
    {
        m_ADSPlaying = true;
        Debug.Log("UnityADSClass: ad played");
        onFinished?.Invoke();
    }

    public void CloseBanner() { m_BannerShown = false; }
}

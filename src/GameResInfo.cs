using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The data tables, read from Resources with LitJson.
/// </summary>
public class GameResInfo
{
    public static GameResInfo instance;

    /// <summary>Unit suffixes, one a tier</summary>
    public List<CompanyData> CompanyData;
    /// <summary>Rocket balls; row 0 is the supply tank</summary>
    public List<BallBodyData> BallBodyData;
    public List<BallBodyData> BigBallBodyData;
    /// <summary>Row 0 auto attack, row 3 power</summary>
    public List<GainInfo> GainInfo;
    /// <summary>0-6 shop diamond packs, 7-9 permanent multipliers, 10-12 fast cash</summary>
    public List<ShopInfo> ShopInfo;
    public Dictionary<int, SubscriptionData> SubscriptionDataDIC = new Dictionary<int, SubscriptionData>();
    public Dictionary<string, GameLanguageData> GameLanguageDataDIC = new Dictionary<string, GameLanguageData>();

    public static void Init()
    {
        instance = new GameResInfo();
        instance.CompanyData = ReadTable<CompanyData>("CompanyData");
        instance.BallBodyData = ReadTable<BallBodyData>("BallBodyData");
        instance.BigBallBodyData = ReadTable<BallBodyData>("BigBallBodyData");
        instance.GainInfo = ReadTable<GainInfo>("GainInfo");
        instance.ShopInfo = ReadTable<ShopInfo>("ShopInfo");
        foreach (SubscriptionData data in ReadTable<SubscriptionData>("SubscriptionData"))
        {
            instance.SubscriptionDataDIC[data.payID] = data;
        }
        foreach (GameLanguageData data in ReadTable<GameLanguageData>("GameLanguageData"))
        {
            instance.GameLanguageDataDIC[data.id] = data;
        }
    }

    static List<T> ReadTable<T>(string path)
    {
        return JsonMapper.ToObject<List<T>>(Resources.Load<TextAsset>(path).text);
    }
}

using UnityEngine;
using LitJson;

/// <summary>
/// Shop row; pricetext is a display string, while price and multiple are numeric.
/// </summary>
[System.Serializable]
public class ShopInfo
{
    public int id;
    /// <summary>
    /// 内容
    /// </summary>
    public string content;
    /// <summary>
    /// 数量
    /// </summary>
    public string pricetext;
    /// <summary>
    /// 倍率
    /// </summary>
    public int multiple;
    /// <summary>
    /// 价格
    /// </summary>
    public int price;
}

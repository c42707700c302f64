using UnityEngine;
using LitJson;

/// <summary>
/// Booster row; value is the seconds a watched ad adds.
/// </summary>
[System.Serializable]
public class GainInfo
{
    public int id;
    /// <summary>
    /// 按钮文字
    /// </summary>
    public string buttext;
    /// <summary>
    /// 数值
    /// </summary>
    public float value;
}

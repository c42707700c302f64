using UnityEngine;
using LitJson;

/// <summary>
/// Ball row, for rocket balls and big balls alike; damage and cost are mantissa and tier.
/// </summary>
[System.Serializable]
public class BallBodyData
{
    public int id;
    /// <summary>
    /// True while not bought yet
    /// </summary>
    public bool islock;
    /// <summary>
    /// 伤害
    /// </summary>
    public float damage;
    public int damageindex;
    /// <summary>
    /// 价格
    /// </summary>
    public float cost;
    public int costindex;
    /// <summary>
    /// 速度
    /// </summary>
    public float speed;
    /// <summary>
    /// 需要等级
    /// </summary>
    public int needlevel;
}

using UnityEngine;

/// <summary>
/// A rocket ball in the world (the ball prefab).
/// </summary>
public class BallBody : MonoBehaviour
{
    public SpriteRenderer _Sprite;
    /// <summary>球序号</summary>
    public int _BallID;
    public float _Force;
    /// <summary>
    /// Damage and cost, each a mantissa and tier
    /// </summary>
    public float _Damage;
    public int _DamageIndex;
    public float _Cost;
    public int _CostIndex;

    /// <summary>
    /// Applies the stats: the ball is named after its slot
    /// </summary>
    public void UpdateBallInfo()
    {
        name = "RocketBall_" + _BallID;
    }
}

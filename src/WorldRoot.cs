using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world: the spawned rocket balls and the stats they add up to.
/// </summary>
public class WorldRoot : MonoBehaviour
{
    /// <summary>
    /// Each level adds 10 percent damage and 15 percent cost
    /// </summary>
    public const float DAMAGE_GROWTH = 1.1f;
    public const float COST_GROWTH = 1.15f;

    /// <summary>球的父物体</summary>
    public GameObject _BallList;
    /// <summary>
    /// The spawned ball of each ball slot
    /// </summary>
    public BallBody[] _CurrentBallList = new BallBody[26];
    /// <summary>
    /// Tier of the total that StatisticsBallDamage returns
    /// </summary>
    public int totalDamageIndex;
    public bool m_AutoTap;

    void Awake()
    {
        GameMain.worldRoot = this;
    }

    /// <summary>
    /// The damage of the bought balls added up; its tier is left in totalDamageIndex
    /// </summary>
    public float StatisticsBallDamage()
    {
        UserData userdata = UserData.instance;
        float total = 0;
        totalDamageIndex = 0;
        for (int i = 0; i < userdata.unlockBall.Count; i++)
        {
            if (!userdata.unlockBall[i])
            {
                total = MathfExpand.ADD(total, totalDamageIndex, userdata.currentBallDamage[i], userdata.currentBallDamageIndex[i]);
                totalDamageIndex = MathfExpand.ADDIndex;
            }
        }
        return total;
    }

    public void BallLevelUp(int index)
    {
        UserData userdata = UserData.instance;
        LevelUp(index, userdata.currentBallLevel, userdata.currentBallDamage, userdata.currentBallDamageIndex, userdata.currentBallCost, userdata.currentBallCostIndex);
        BallBody ball = _CurrentBallList[index];
        if (ball != null)
        {
            ball._Damage = userdata.currentBallDamage[index];
            ball._DamageIndex = userdata.currentBallDamageIndex[index];
            ball._Cost = userdata.currentBallCost[index];
            ball._CostIndex = userdata.currentBallCostIndex[index];
            ball.UpdateBallInfo();
        }
    }

    public void BigBallLevelUp(int index)
    {
        UserData userdata = UserData.instance;
        LevelUp(index, userdata.currentBigBallLevel, userdata.currentBigBallDamage, userdata.currentBigBallDamageIndex, userdata.currentBigBallCost, userdata.currentBigBallCostIndex);
    }

    /// <summary>
    /// Level + 1; damage and cost grow, each kept as mantissa and tier
    /// </summary>
    static void LevelUp(int index, List<int> level, List<float> damage, List<int> damageIndex, List<float> cost, List<int> costIndex)
    {
        level[index]++;
        damage[index] *= DAMAGE_GROWTH;
        damageIndex[index] = MathfExpand.GetIndex(damage[index], damageIndex[index]);
        damage[index] = MathfExpand.AsFloat(damage[index]);
        cost[index] *= COST_GROWTH;
        costIndex[index] = MathfExpand.GetIndex(cost[index], costIndex[index]);
        cost[index] = MathfExpand.AsFloat(cost[index]);
    }

    public void AutoTap(bool on)
    {
        m_AutoTap = on;
    }

    /// <summary>
    /// Coins flying from one point to another: drawing only
    /// </summary>
    public void StartGoldEffectOBJ(int count, Vector3 from, Vector3 to, bool isGold, bool isDiamond)
    {
    }

    /// <summary>
    /// A new run: the spawned balls are destroyed
    /// </summary>
    public void CreateNewGame()
    {
        for (int i = 0; i < _CurrentBallList.Length; i++)
        {
            if (_CurrentBallList[i] != null)
            {
                Destroy(_CurrentBallList[i].gameObject);
            }
            _CurrentBallList[i] = null;
        }
    }
}

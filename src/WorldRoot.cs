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
        int tier;
        userdata.currentBallLevel[index]++;
        userdata.currentBallDamage[index] = Grow(userdata.currentBallDamage[index], userdata.currentBallDamageIndex[index], DAMAGE_GROWTH, out tier);
        userdata.currentBallDamageIndex[index] = tier;
        userdata.currentBallCost[index] = Grow(userdata.currentBallCost[index], userdata.currentBallCostIndex[index], COST_GROWTH, out tier);
        userdata.currentBallCostIndex[index] = tier;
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
        int tier;
        userdata.currentBigBallLevel[index]++;
        userdata.currentBigBallDamage[index] = Grow(userdata.currentBigBallDamage[index], userdata.currentBigBallDamageIndex[index], DAMAGE_GROWTH, out tier);
        userdata.currentBigBallDamageIndex[index] = tier;
        userdata.currentBigBallCost[index] = Grow(userdata.currentBigBallCost[index], userdata.currentBigBallCostIndex[index], COST_GROWTH, out tier);
        userdata.currentBigBallCostIndex[index] = tier;
    }

    static float Grow(float num, int index, float growth, out int newIndex)
    {
        num *= growth;
        newIndex = MathfExpand.GetIndex(num, index);
        return MathfExpand.AsFloat(num);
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

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows what was won: fast cash bought with diamonds (paid into gold by the collect button) or
/// diamonds won (already paid).
/// </summary>
public class CollectMask : MonoBehaviour
{
    public const int TYPE_SHOP = 1;
    public const int TYPE_GAMEGOLD = 2;

    public Text m_AmountText;
    public Button m_CollectButton;

    /// <summary>
    /// Fast cash bought with diamonds: its slot and the gold it pays
    /// </summary>
    public int m_ShopIndex;
    public float m_ShopGold;
    public int m_ShopGoldIndex;

    int m_Type;
    int m_GameGoldAmount;

    void Awake()
    {
        m_CollectButton.onClick.AddListener(Collect);
    }

    /// <summary>
    /// Diamonds won: from and to are the balance before and after
    /// </summary>
    public void SaveGameGoldLerpData(int from, int to, int amount)
    {
        m_GameGoldAmount = amount;
    }

    public void OpenPanel(int type)
    {
        m_Type = type;
        m_AmountText.text = (type == TYPE_GAMEGOLD) ? "+" + m_GameGoldAmount : GameMain.instance.GetCompanyStr(m_ShopGold, m_ShopGoldIndex);
        gameObject.SetActive(true);
    }

    void Collect()
    {
        GameMain.instance.PlayButtonAudio();
        if (m_Type == TYPE_SHOP)
        {
            UserData userdata = UserData.instance;
            userdata.gold = MathfExpand.ADD(userdata.gold, userdata.goldIndex, m_ShopGold, m_ShopGoldIndex);
            userdata.goldIndex = MathfExpand.ADDIndex;
        }
        GameMain.uiMain.UpdateTopPanelInfo();
        gameObject.SetActive(false);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main screen under the Canvas: top texts, the bottom tabs and their menu buttons, and the
/// windows opened over them.
/// </summary>
public class UIMain : MonoBehaviour
{
    [Header("Top")]
    public Text m_GoldText;
    public Text m_GameGoldText;
    public Text m_MultipleText;
    /// <summary>金币飞向的图标</summary>
    public Image _AssetsImage;
    public Text m_FPSPanle;

    /// <summary>
    /// The tabs in _ID order, and one menu button a tab
    /// </summary>
    [Header("Bottom")]
    public RectTransform _BottomPanelBody;
    public UIBottomPanel[] m_BottomPanels;
    public Button[] m_MenuButtons;

    [Header("Panels")]
    public CollectMask _CollectMask;
    public UISupplyTank m_UISupplyTank;
    public PerstigeTipsPanel _PerstigeTipsPanel;
    public Tips m_Tips;
    public GameObject m_PrestigeTipsRed;

    [Header("Sprites")]
    public Sprite m_FreerChangeImage;
    public Sprite m_FreeDStartImage;
    /// <summary>
    /// For English and Chinese, and for the other languages
    /// </summary>
    public Font m_CurrencyFont;
    public Font m_LanguageFont;

    [Header("Free items")]
    public UIBottomPanelItem m_FreeUnlockBallItem;
    public UIBottomPanelItem m_BallFreeItem;
    public UIBottomPanelItem m_BigBallFreeItem;

    float m_LerpFrom;
    float m_LerpTo;
    int m_LerpIndex;
    float m_LerpTime;
    float m_LerpDuration;

    void Awake()
    {
        GameMain.uiMain = this;
        for (int i = 0; i < m_MenuButtons.Length; i++)
        {
            int id = i;
            m_MenuButtons[i].onClick.AddListener(() =>
            {
                ShowPanel(id);
                GameMain.instance.PlayButtonAudio();
            });
        }
    }

    void Start()
    {
        UpdateTopPanelInfo();
    }

    void Update()
    {
        if (m_LerpTime < m_LerpDuration)
        {
            m_LerpTime += Time.deltaTime;
            GameMain.instance._CurrentGold = Mathf.Lerp(m_LerpFrom, m_LerpTo, m_LerpTime / m_LerpDuration);
            GameMain.instance._CurrentGoldIndex = m_LerpIndex;
            m_GoldText.text = GameMain.instance.GetCompanyStr(GameMain.instance._CurrentGold, m_LerpIndex);
            if (m_LerpTime >= m_LerpDuration)
            {
                UpdateTopPanelInfo();
            }
        }
    }

    /// <summary>
    /// Shows the tab of that _ID and hides the others
    /// </summary>
    public void ShowPanel(int id)
    {
        foreach (UIBottomPanel panel in m_BottomPanels)
        {
            panel.gameObject.SetActive(panel._ID == id);
        }
    }

    UIBottomPanel GetPanel(int id)
    {
        foreach (UIBottomPanel panel in m_BottomPanels)
        {
            if (panel._ID == id)
            {
                return panel;
            }
        }
        return null;
    }

    public UIBottomPanel GetBoostersPanel()
    {
        return GetPanel(0);
    }

    public UIBottomPanel GetBallPanel()
    {
        return GetPanel(1);
    }

    public UIBottomPanel GetBigBallPanel()
    {
        return GetPanel(2);
    }

    public Font ChangeFont()
    {
        return UserData.instance.IsCurrencyFont() ? m_CurrencyFont : m_LanguageFont;
    }

    public void UpdateTopPanelInfo()
    {
        GameMain.instance._CurrentGold = UserData.instance.gold;
        GameMain.instance._CurrentGoldIndex = UserData.instance.goldIndex;
        m_GoldText.text = GameMain.instance.GetCompanyStr(UserData.instance.gold, UserData.instance.goldIndex);
        UpdateGameGold();
        UpdateMultiplePanel();
    }

    /// <summary>
    /// 钻石
    /// </summary>
    public void UpdateGameGold()
    {
        m_GameGoldText.text = UserData.instance.gameGold.ToString();
    }

    /// <summary>
    /// The permanent, temporary and subscription multiples added up, at least x1
    /// </summary>
    public void UpdateMultiplePanel()
    {
        UserData userdata = UserData.instance;
        m_MultipleText.text = "x" + Mathf.Max(1, userdata.currentMultiple + userdata.temporaryMultiple + userdata.m_SubscriptionMultiple);
    }

    /// <summary>
    /// The gold text runs from gold to gold + add over seconds
    /// </summary>
    public void LerpChangeGold(float gold, int goldIndex, float add, int addIndex, float seconds)
    {
        m_LerpTo = MathfExpand.ADD(gold, goldIndex, add, addIndex);
        m_LerpIndex = MathfExpand.ADDIndex;
        m_LerpFrom = MathfExpand.CompareMax(gold, goldIndex, m_LerpIndex);
        m_LerpTime = 0;
        m_LerpDuration = seconds;
    }

    /// <summary>
    /// Opens the collect mask, for fast cash bought in the shop when isShop, else for diamonds won; or
    /// closes it
    /// </summary>
    public void SwitchCollectMask(bool open, bool isShop)
    {
        if (open)
        {
            _CollectMask.OpenPanel(isShop ? CollectMask.TYPE_SHOP : CollectMask.TYPE_GAMEGOLD);
        }
        else
        {
            _CollectMask.gameObject.SetActive(false);
        }
    }

    public void SwitchPerstigeTipsPanel(bool open)
    {
        _PerstigeTipsPanel.gameObject.SetActive(open);
    }

    /// <summary>
    /// The red dot is on while a big ball can be taken and the prestige tips were never opened
    /// </summary>
    public void CheckmPrestigeTips()
    {
        UserData userdata = UserData.instance;
        bool canPrestige = false;
        for (int i = 0; i < userdata.unlockBigBall.Count; i++)
        {
            if (userdata.unlockBigBall[i] && userdata.level >= GameResInfo.instance.BigBallBodyData[i].needlevel)
            {
                canPrestige = true;
            }
        }
        m_PrestigeTipsRed.SetActive(canPrestige && userdata.m_PrestigeTipsIndex == 0);
    }

    public void UpdateGameLanguage()
    {
        foreach (UIBottomPanel panel in m_BottomPanels)
        {
            panel.UpdateGameLanguage();
        }
    }
}

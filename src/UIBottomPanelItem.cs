/*
 * One item of a bottom tab. StartItemComponent binds its parts by child path, records the starting
 * colours and wires the free button; it must run before the members that use those fields. The
 * free button plays an ad and passes NewShowVideoADS a callback that levels the item up on its
 * owning tab and then hides the button. Other methods swap the button sprite and toggle the
 * WhatMask cover, the star marks and the free button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item of a bottom tab (the item prefab); StartItemComponent finds its parts by child name.
/// </summary>
public class UIBottomPanelItem : MonoBehaviour
{
    public Image _ItemImage;
    public Text _ItemNameText;
    public Text _ItemDamageText;
    public Text _ItemLevelText;
    public Button m_ItemButton;
    public Text m_ItemBut_Text;
    public Image m_ItemBut_LevelUpImage;
    public Image m_ItemBut_ADSImage;
    /// <summary>提示遮罩</summary>
    public GameObject _FreeMask;
    public Text _FreeText;
    /// <summary>
    /// The ad level-up offer: 5 levels on the ball tab, 1 on the big-ball tab
    /// </summary>
    public Button _FreeButton;
    public Text _FreeButton_Text;
    public bool _IsFree;
    public GameObject m_BigBallEffect;
    public GameObject m_Extra;
    public Text m_ExtraText;
    /// <summary>
    /// Colours of the button text and of the damage text as the prefab has them
    /// </summary>
    public Color m_TextColor;
    public Color _StartColor;

    int m_PanelID;
    int m_Index;

    /// <summary>
    /// panelId picks the tab that FreeButtonOnClick levels up on: 1 means the ball tab and any
    /// other value the big-ball tab; index is the item's slot there. Call it once per item, because
    /// each call adds another listener to _FreeButton.
    /// </summary>
    public void StartItemComponent(int panelId, int index)
    {
        m_PanelID = panelId;
        m_Index = index;
        _ItemImage = Find<Image>("ItemImage");
        _ItemNameText = Find<Text>("ItemName");
        _ItemDamageText = Find<Text>("ItemDamage");
        _ItemLevelText = Find<Text>("ItemLevel");
        m_ItemButton = Find<Button>("ItemButton");
        m_ItemBut_Text = Find<Text>("ItemButton/Text");
        m_ItemBut_LevelUpImage = Find<Image>("ItemButton/LevelUpImage");
        m_ItemBut_ADSImage = Find<Image>("ItemButton/ADSImage");
        _FreeMask = transform.Find("FreeMask").gameObject;
        _FreeText = Find<Text>("FreeMask/FreeText");
        _FreeButton = Find<Button>("FreeButton");
        _FreeButton_Text = Find<Text>("FreeButton/Text");
        m_Extra = transform.Find("Extra").gameObject;
        m_ExtraText = Find<Text>("Extra/Text");
        // The colours come from the prefab here, so text that is recoloured later, such as
        // GameMain greying m_ItemBut_Text, can be set back with m_TextColor.
        _StartColor = _ItemDamageText.color;
        m_TextColor = m_ItemBut_Text.color;
        _FreeButton.onClick.AddListener(FreeButtonOnClick);
    }

    T Find<T>(string path)
    {
        return transform.Find(path).GetComponent<T>();
    }

    void FreeButtonOnClick()
    {
        GameMain.instance.PlayButtonAudio();
        UnityADSClass.m_Instance.NewShowVideoADS(() =>
        {
            if (m_PanelID == 1)
            {
                // Five single-level calls give the ball tab's offer 5 levels; the big-ball branch
                // levels up once.
                for (int i = 0; i < 5; i++)
                {
                    GameMain.uiMain.GetBallPanel().NewBallItemLevelUp(m_Index);
                }
            }
            else
            {
                GameMain.uiMain.GetBigBallPanel().NewBigBallItemLevelUp(m_Index);
            }
            _FreeButton.gameObject.SetActive(false);
            _IsFree = false;
            // The callback clears m_ADSPlaying itself, and _IsFree false marks the offer as used.
            UnityADSClass.m_Instance.m_ADSPlaying = false;
        });
    }

    public void ChangeInRedButton()
    {
        m_ItemButton.GetComponent<Image>().sprite = GameController.instance.GetBall_Prestige_Sprite("RedButton");
    }

    public void ChangeInGreenButton()
    {
        m_ItemButton.GetComponent<Image>().sprite = GameController.instance.GetBall_Prestige_Sprite("GreenButton");
    }

    /// <summary>
    /// The cover of an item not yet revealed
    /// </summary>
    public void OpenWhatMask()
    {
        // WhatMask is found by name on each call, with no cached field.
        transform.Find("WhatMask").gameObject.SetActive(true);
    }

    public void CloseWhatMask()
    {
        transform.Find("WhatMask").gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows count star marks
    /// </summary>
    public void ChangeSupplyTankStar(int count)
    {
        Transform stars = transform.Find("Stars");
        // For example, count 2 with three Star children shows the first two and hides the third; 0
        // hides all of them.
        for (int i = 0; i < stars.childCount; i++)
        {
            stars.GetChild(i).gameObject.SetActive(i < count);
        }
    }

    public void OpenFreeUnlockButton(bool open)
    {
        _FreeButton.gameObject.SetActive(open);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks whether to take big ball m_Index: confirming makes it owned and starts a new run.
/// </summary>
public class PerstigeTipsPanel : MonoBehaviour
{
    public int m_Index;
    public Button m_ConfirmButton;
    public Button m_CancelButton;

    void Awake()
    {
        m_ConfirmButton.onClick.AddListener(Confirm);
        m_CancelButton.onClick.AddListener(() =>
        {
            GameMain.uiMain.SwitchPerstigeTipsPanel(false);
        });
    }

    void Confirm()
    {
        UserData.instance.unlockBigBall[m_Index] = false;
        GameMain.uiMain.GetBigBallPanel().UpdatePrestigeItemComponent(m_Index);
        GameMain.uiMain.GetBigBallPanel().CreateNewGame();
        GameMain.uiMain.GetBallPanel().ChekSupplyUnLock();
        GameMain.uiMain.SwitchPerstigeTipsPanel(false);
    }
}

using UnityEngine;

/// <summary>
/// 供应坦克 window.
/// </summary>
public class UISupplyTank : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }
}

/*
 * Hides its own game object when CloseTips is called.
 */
using UnityEngine;

/// <summary>
/// 小贴士.
/// </summary>
public class Tips : MonoBehaviour
{
    public void CloseTips()
    {
        gameObject.SetActive(false);
    }
}

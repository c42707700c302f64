using UnityEngine;

/// <summary>
/// 分区头部 of a bottom tab.
/// </summary>
public class UIPartitionItem : MonoBehaviour
{
}

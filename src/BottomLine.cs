using UnityEngine;

/// <summary>
/// Marks the bottom line that props land on.
/// </summary>
public class BottomLine : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// Empty component.
/// </summary>
public class TweenList : MonoBehaviour
{
}

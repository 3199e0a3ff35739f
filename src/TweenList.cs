using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Empty component; the HOTween import is unused here.
/// </summary>
public class TweenList : MonoBehaviour
{
}

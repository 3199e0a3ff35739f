using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Singleton shell with no members; the HOTween import is unused here.
/// </summary>
public class TweenManger : CustomSingleton<TweenManger>
{
}

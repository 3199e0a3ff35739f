using UnityEngine;

/// <summary>
/// Singleton shell with no members.
/// </summary>
public class TweenManger : CustomSingleton<TweenManger>
{
}

using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// This component holds no behaviour of its own.
/// </summary>
public class LogoButton : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }
}

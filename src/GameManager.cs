/*
 * Tells whether the game runs on Android or iPhone, and whether it runs as WebGL or in the editor.
 */
using UnityEngine;

public static class GameManager
{
    public static bool isMobilePlatform
    {
        get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
    }

    public static bool isWebPlatformOrEditor
    {
        get { return Application.platform == RuntimePlatform.WebGLPlayer || Application.isEditor; }
    }
}

/*
 * Gives ScriptableObject type T one shared instance, created by CreateInstance when the class's
 * static fields first initialize.
 */
using UnityEngine;

public abstract class CustomSingleton<T> : ScriptableObject where T : ScriptableObject {
    protected CustomSingleton(){
    }

    protected static readonly T _instance = ScriptableObject.CreateInstance<T>();

    public static T Instance {
        get { return _instance; }
    }
    public static bool hasInstance=true;
}

 /*
  * Reads the Android ANDROID_ID setting through JNI on first access and caches it. The lookup goes
  * from UnityPlayer's current activity to its ContentResolver, then to Settings.Secure.getString.
  * A null result is not cached, so the lookup runs again on the next access.
  */
 using UnityEngine;
 
 public static class DeviceIdGenerator {
     private static string _deviceUniqueIdentifier = null;
     public static string deviceUniqueIdentifier {
         get {
             if (_deviceUniqueIdentifier == null) {
                 AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                 AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
                 AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
                 AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
                 _deviceUniqueIdentifier = secure.CallStatic<string>("getString", contentResolver, "android_id");
             }
             
             return _deviceUniqueIdentifier;
         }
     }
 }

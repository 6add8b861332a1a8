/*
 * Reads a country string from the Android activity in Awake and stores it in the static
 * countryName.
 */
using UnityEngine;

public class LocalCountry : MonoBehaviour
{
    private static AndroidJavaObject mActivity;
    public static string countryName = string.Empty;

    private static AndroidJavaObject GetActivity()
    {
        // Looked up once through UnityPlayer.currentActivity and cached for later calls.
        if (mActivity == null)
        {
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            mActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }

        return mActivity;
    }

    void Awake () {
        // Calls a Java method named GetCountry on the activity; countryName stays empty until this
        // runs.
        countryName = GetActivity().Call<string>("GetCountry");
    }
}

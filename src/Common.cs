/*
 * Lazily created singleton for app-wide helpers: a log toggle and a check for whether the device
 * language is Chinese. The constructor runs a store setup step that is empty.
 */
using UnityEngine;
using Assets.SimpleAndroidNotifications;
using System;
using Assets.SimpleAndroidNotifications.Utils;

public class Common
{
    static Common commonInstance;
    public bool logOpen;

    private Common()
    {
        //init store
        Init_Store();
    }

    static public Common instance
    {
        get
        {
            if (commonInstance == null)
            {
                commonInstance = new Common();
            }
            return commonInstance;
        }
    }

    // 0 -- not chinese  1-- chinese
    public int isChineseLanguage()
    {
        // Asks Java's Locale for the default language's name written in US English, so every
        // Chinese variant yields "Chinese" and returns 1. This relies on Unity's Android Java
        // bridge, and the using blocks release the Java references.
        string language;
        using (AndroidJavaClass localeClass = new AndroidJavaClass("java/util/Locale"))
        using (AndroidJavaObject localeObj = localeClass.CallStatic<AndroidJavaObject>("getDefault"))
        using (AndroidJavaObject usLocale = localeClass.GetStatic<AndroidJavaObject>("US"))
        {
            language = localeObj.Call<String>("getDisplayLanguage", usLocale);
        }
        if (language.Equals("Chinese"))
        {
            return 1;
        }
        else
            return 0;
    }

    private void Init_Store()
    {
    }
}

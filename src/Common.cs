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
    public int isChineseLanguge()
    {
        string country;
        using (AndroidJavaClass localeClass = new AndroidJavaClass("java/util/Locale"))
        using (AndroidJavaObject localeObj = localeClass.CallStatic<AndroidJavaObject>("getDefault"))
        using (AndroidJavaObject USorCN = localeClass.GetStatic<AndroidJavaObject>("US"))
        {
            country = localeObj.Call<String>("getDisplayLanguage", USorCN);
        }
        if (country.Equals("Chinese"))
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

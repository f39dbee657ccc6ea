// Stand-in for UnityEngine's Android bridge: java/util/Locale answers from the machine's culture, the Unity activity answers the game's calls.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        const string Locale = "java/util/Locale";
        const string UnityPlayer = "com/unity3d/player/UnityPlayer";
        const string Activity = "com/unity3d/player/UnityPlayerActivity";

        readonly string className;
        readonly CultureInfo culture;

        public AndroidJavaObject(string className, params object[] args) : this(className, (CultureInfo)null) { }

        AndroidJavaObject(string className, CultureInfo culture)
        {
            this.className = className.Replace('.', '/');
            this.culture = culture;
        }

        /// <summary>
        /// Dispose does nothing in this stub, whereas Unity's releases the Java object reference.
        /// </summary>
        public void Dispose() { }

        public T Call<T>(string methodName, params object[] args) => As<T>(Answer(methodName, args, false));
        public T CallStatic<T>(string methodName, params object[] args) => As<T>(Answer(methodName, args, true));
        public T GetStatic<T>(string fieldName) => As<T>(Answer(fieldName, new object[0], true));

        object Answer(string member, object[] args, bool isStatic)
        {
            switch (className, member, isStatic)
            {
                case (Locale, "getDefault", true): return new AndroidJavaObject(Locale, CultureInfo.CurrentCulture);
                case (Locale, "US", true): return new AndroidJavaObject(Locale, CultureInfo.GetCultureInfo("en-US"));
                case (Locale, "getDisplayLanguage", false):
                    var language = CultureInfo.GetCultureInfo(Language(culture));
                    var inLocale = args.Length > 0 && args[0] is AndroidJavaObject l ? l.culture : CultureInfo.CurrentCulture;
                    return Language(inLocale) == "en" ? language.EnglishName : language.NativeName;
                case (UnityPlayer, "currentActivity", true): return new AndroidJavaObject(Activity, (CultureInfo)null);
                case (Activity, "baiduStatStart", false):
                    Debug.Log("baiduStatStart: statistics started for app key " + args[0]);
                    return 0;
                case (Activity, "testAdd", false): return Convert.ToInt32(args[0]) + Convert.ToInt32(args[1]);
            }
            // Any other member logs and returns null, so callers get the type's default value,
            // whereas Unity calls into Java and throws when the class or member is missing.
            Debug.Log($"AndroidJavaObject: {className}.{member} is not available here");
            return null;
        }

        static string Language(CultureInfo c) => c is null || c.TwoLetterISOLanguageName == "iv" ? "en" : c.TwoLetterISOLanguageName;

        static T As<T>(object value) => value is null ? default : value is T t ? t : (T)Convert.ChangeType(value, typeof(T));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

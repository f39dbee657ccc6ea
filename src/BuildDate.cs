/*
 * Shows a build timestamp, derived from the executing assembly's version, in the required Text
 * component; the static helpers return the same value without an instance.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class BuildDate : MonoBehaviour
{
    // Singleton.
    public static BuildDate instance { get; private set; }
    void Awake()
    {
        instance = this;
    }

    // Attributes.
    [Tooltip("Date/time format.")]
    public string format = "g";

    public void OnShow()
    {
        GetComponent<Text>().text = ToString(format);
    }
    public void NotShow()
    {
        GetComponent<Text>().text = string.Empty;
    }

    public static System.Version Version()
    {
        return Assembly.GetExecutingAssembly().GetName().Version;
    }

    /// <summary>
    /// Treats Build as days since 2000-01-01 and Revision as two-second steps since midnight, the
    /// layout of a wildcard assembly version. Example: Build 100 and Revision 3600 give 2000-04-10
    /// 02:00:00.
    /// </summary>
    public static System.DateTime Date()
    {
        System.Version version = Version();

        System.DateTime date =
            new System.DateTime (2000, 1, 1, 0, 0, 0).Add
                (new System.TimeSpan (version.Build, 0, 0, version.Revision * 2));

        return date;
    }

    // Build date formatted as a string.
    public static string ToString(string format = null)
    {
        return Date().ToString(format);
    }
}

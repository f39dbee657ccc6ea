/*
 * Static helpers that read and write files under Application.persistentDataPath for the downloaded
 * config and icons. Every path goes through GetLocalPath, which resolves the name against that
 * folder and yields null for anything outside it. On a null path the save methods log and skip,
 * while the existence check and the JSON loader return false and null, as they also do on any
 * exception.
 */
using System;
using System.IO;

using System.Xml.Serialization;


using UnityEngine;
using UnityEngine.UI;

using System.Text;

public class WebDataSave:MonoBehaviour
{
    static string gameDataProjectFilePath = "/StreamingAssets/";
    static WebDataSave _instance;

    WebDataSave()
    {
    }

    public static WebDataSave instance
    {
        get
        {
            // The cast to object compares the reference directly, bypassing UnityEngine.Object's
            // overloaded ==.
            if ((object)_instance == null)
            {
                _instance = new WebDataSave();
            }
            return _instance;
        }
    }

    private static string GetLocalPath(string filename)
    {
        string basePath = Path.GetFullPath(Application.persistentDataPath);
        string localPath = Path.GetFullPath(Path.Combine(basePath, filename));
        // The trailing separator keeps a sibling folder with the same leading name, such as files2
        // next to files, from passing the prefix test. A name like ../x resolves above the folder
        // and is refused.
        string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
        if (!localPath.StartsWith(prefix, StringComparison.Ordinal))
        {
            return null;
        }
        return localPath;
    }

    public static void SaveImageToLocal(string filename,byte[] bytes)
    {
        var localPath = GetLocalPath(filename);
        if (localPath == null)
        {
            Debug.Log("file path outside data folder:" + filename);
            return;
        }
        File.WriteAllBytes(localPath, bytes);
    }

    public static void SaveJsonToLocal(string filename, byte[] bytes)
    {
        var localPath = GetLocalPath(filename);
        if (localPath == null)
        {
            Debug.Log("file path outside data folder:" + filename);
            return;
        }
        string newstr = Encoding.UTF8.GetString(bytes);
        // The bytes are decoded as UTF-8 and written as text, matching LoadJson's UTF-8 read.
        File.WriteAllText(localPath, newstr);
    }

    public static bool IsFileExists(string filename)
    {
        try
        {
            var localPath = GetLocalPath(filename);
            if (localPath != null && File.Exists(localPath))
            {
                return true;
            }
            return false;
        }
        catch (Exception e)
        {
            Debug.Log("file coldnot be read:" + e.Message);
            return false;
        }
    }

    public static string LoadJson(string name)
    {
        try
        {
			//读取存在persistent数据
			var localPath = GetLocalPath(name);
			if (localPath != null && File.Exists(localPath))
			{
				return File.ReadAllText(localPath,Encoding.UTF8);
			}
			return null;
        }
        catch (Exception e)
        {
            Debug.Log("file coldnot be read:" + e.Message);
            return null;            
        }
    }
   
}

/*
 * Builds the rows of the more-games table from a JSON config cached under the persistent data
 * path. Awake first builds from any cached copy, then downloads a fresh copy, saves it and runs
 * the same check again. The static isDone flag lets only the first successful build happen. Each
 * entry gets its icon either from the cache through MoreGameImageLoader or from the server through
 * MoreGameImageDownload. In both cases the finished cell info is appended to MoreGameDataSource
 * when its request completes, so rows arrive in completion order.
 */
using UnityEngine;

public class ConfigDownload : MonoBehaviour
{
    const string configFileName = "moregame.json";
    public static string icoUrl = "http://203.0.113.10:8080/utilpro/more/";
    public static bool isDone = false;
    void Awake()
    {
        // Builds right away from a cached config. If none exists this returns, and the download
        // callback does the build later.
        MoreGameConfigCheck(null);
        new GameObject().AddComponent<MoreGameConfigDownload>().StartDownload(icoUrl + configFileName, configFileName, MoreGameConfigCheck);
    }

    public static void MoreGameConfigCheck(object param)
    {
        // Blocks a second build when both the cached check and the download callback succeed,
        // which would add every row twice.
        if (isDone)
        {
            return;
        }
        if (!WebDataSave.IsFileExists(configFileName))
        {
            return;
        }

        MoreGameInfo[] list = GetConfigData(configFileName);
        isDone = true;
        for (var i = 0; i < list.Length; i++)
        {
            GameObject imgObj = new GameObject();
            MoreGameCellInfo cellInfo = new MoreGameCellInfo();
            // A result of 0 selects the titleen and subtitleen fields; any other value selects the
            // Chinese ones.
            if (Common.instance.isChineseLanguage() == 0)
            {
                cellInfo.title = list[i].titleen;
                cellInfo.subTitle = list[i].subtitleen;
            }
            else
            {
                cellInfo.title = list[i].titlecn;
                cellInfo.subTitle = list[i].subtitlecn;
            }
            cellInfo.appid = list[i].appid;
            // imgcn serves as both the cache file name and the server path for the icon, whatever
            // the language.
            if (!WebDataSave.IsFileExists(list[i].imgcn))
            {
                Debug.LogFormat("{0} not exist local", list[i].imgcn);
                MoreGameImageDownload saver = imgObj.AddComponent<MoreGameImageDownload>();
                saver.StartDownload(icoUrl + list[i].imgcn, list[i].imgcn, AddMoreGameCell, cellInfo);
            }
            else
            {
                Debug.LogFormat("{0} exist local", list[i].imgcn);
                
                string dataPath = Application.persistentDataPath;
                string localPath = "file://" + dataPath + "/" + list[i].imgcn;

                MoreGameImageLoader loader = imgObj.AddComponent<MoreGameImageLoader>();
                loader.StartDownload(localPath, AddMoreGameCell, cellInfo);
            }
            
        }
    }

    private static void AddMoreGameCell(object obj)
    {
        if (obj != null)
        {
            MoreGameDataSource.instance.cellList.Add(obj);
        }
    }

    static MoreGameInfo[] GetConfigData(string fileName)
    {
        string jsonString = WebDataSave.LoadJson(fileName);
        if (jsonString != null)
        {
            // The config is a bare JSON array. It is wrapped in an object under Items before
            // JsonHelper parses it.
            string newJson = "{\r\n    \"Items\":" + jsonString + "\r\n}"; //db json limitation
            return JsonHelper.FromJson<MoreGameInfo>(newJson);
        }
        return null;
    }
}

/// <summary>
/// Polls a WWW request each frame; once it finishes it saves a non-empty body without error as the
/// config and destroys its own GameObject.
/// </summary>
public class MoreGameConfigDownload : MonoBehaviour
{
    private WWW www;
    private bool started;
    private string filename;
    private WebDownloadCallback downloadCallBack;

    public void StartDownload(string url, string saveName, WebDownloadCallback cb)
    {
        www = new WWW(url);
        filename = saveName;
        downloadCallBack = cb;
        started = true;
    }

    void Update()
    {
        if (started && www.isDone)
        {
            Debug.LogFormat("--download {0} completed!", filename);
            // An empty body or an error leaves the cache as it was and skips the callback, so no
            // rebuild happens.
            if (www.bytes.Length > 0 && string.IsNullOrEmpty(www.error))
            {
                WebDataSave.SaveJsonToLocal(filename, www.bytes);
                if (downloadCallBack != null)
                {
                    downloadCallBack(null);
                }
            }
            started = false;
            // A helper object is created for each download and removed here once its request
            // finishes.
            DestroyObject(gameObject);
        }
    }
}

/*
 * Fetches one icon from the server and decodes it into the cell info's texture. It caches the raw
 * bytes under the given name, passes the cell info to the callback, then destroys its own
 * GameObject. Update does nothing until StartDownload has set started.
 */
using UnityEngine;

public class MoreGameImageDownload : MonoBehaviour
{
    private WWW www;
    private bool started;
    private string filename;
    private MoreGameCellInfo _cellInfo;
    private WebDownloadCallback downloadCallBack;

    public void StartDownload(string url, string saveName, WebDownloadCallback cb, MoreGameCellInfo cellInfo)
    {
        www = new WWW(url);
        filename = saveName;
        downloadCallBack = cb;
        _cellInfo = cellInfo;
        started = true;
    }

    void Update()
    {
        if (started && www.isDone)
        {
            Debug.LogFormat("--download {0} completed!", filename);
            if (_cellInfo != null)
            {
                // LoadImageIntoTexture resizes the texture to the downloaded image, so the initial
                // 4x4 size does not carry through.
                _cellInfo.tex = new Texture2D(4, 4, TextureFormat.DXT1, false);
                www.LoadImageIntoTexture(_cellInfo.tex);
            }
            // Only a download without error is cached, so a failed icon is fetched again next time.
            if (string.IsNullOrEmpty(www.error))
            {
                WebDataSave.SaveImageToLocal(filename, www.bytes);
            }
            if (downloadCallBack != null)
            {
                downloadCallBack(_cellInfo);
            }
            started = false;
            DestroyObject(gameObject);
        }
    }
}

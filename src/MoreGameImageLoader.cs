using UnityEngine;

/// <summary>
/// Same as the downloader but reads an already cached file, so nothing is saved.
/// </summary>
public class MoreGameImageLoader : MonoBehaviour
{
    private WWW www;
    private bool started;
    private MoreGameCellInfo _cellInfo;
    private WebDownloadCallback downloadCallBack;

    public void StartDownload(string url, WebDownloadCallback cb, MoreGameCellInfo cellInfo)
    {
        www = new WWW(url);
        downloadCallBack = cb;
        _cellInfo = cellInfo;
        started = true;
    }

    void Update()
    {
        if (started && www.isDone)
        {
            // _cellInfo must not be null here, unlike in MoreGameImageDownload.
            _cellInfo.tex = new Texture2D(4, 4, TextureFormat.DXT1, false);
            www.LoadImageIntoTexture(_cellInfo.tex);
            if (downloadCallBack != null)
            {
                downloadCallBack(_cellInfo);
            }
            started = false;
            DestroyObject(gameObject);
        }
    }
}

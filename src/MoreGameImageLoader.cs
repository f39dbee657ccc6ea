using UnityEngine;

/// <summary>
/// Same as the downloader but reads an already cached file, so nothing is saved.
/// </summary>
public class MoreGameImageLoader : MonoBehaviour
{
    private WWW www;
    private bool started;
    private MoreGameCellInfo param;
    private WebDownloadCallback downloadCallBack;

    public void StartDownload(string url, WebDownloadCallback cb, MoreGameCellInfo obj)
    {
        www = new WWW(url);
        downloadCallBack = cb;
        param = obj;
        started = true;
    }

    void Update()
    {
        if (started && www.isDone)
        {
            // param must not be null here, unlike in MoreGameImageDownload.
            param.tex = new Texture2D(4, 4, TextureFormat.DXT1, false);
            www.LoadImageIntoTexture(param.tex);
            if (downloadCallBack != null)
            {
                downloadCallBack(param);
            }
            started = false;
            DestroyObject(gameObject);
        }
    }
}

/*
 * Display data for one more-games row, filled from a config entry plus its decoded icon texture.
 */
using UnityEngine;

public class MoreGameCellInfo
{
    public string title;
    public string subTitle;
    public string appid;
    public Texture2D tex;
}

/*
 * One entry of the config array as parsed by JsonHelper, so field names must match the JSON keys.
 * ConfigDownload reads only the title, subtitle, appid and imgcn fields.
 */
using System;

[Serializable]
public class MoreGameInfo
{
    public int id;
    public string name;
    public int market;
    public int status;
    public string appid;
    public string titlecn;
    public string titleen;
    public string subtitlecn;
    public string subtitleen;
    public string descn;
    public string desen;
    public string imgcn;
    public string imgen;
    public int orderid;
}

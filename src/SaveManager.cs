/*
 * Holds the puzzle lists and saved progress in one lazily created instance, and provides static
 * helpers that read and write JSON files. Reads and writes go under
 * Application.persistentDataPath, while LoadForAndroid only builds a streaming assets path for
 * LoadManager's WWW requests. Saved progress round-trips through pairs of methods: SaveChessData
 * with GetSavedNumData for single objects, and SaveChessTryNumData with GetSavedTryNumData for
 * arrays.
 */
using UnityEngine;
using System.IO;
using System.Text;

[System.Serializable]
public class ClassicNumData
{
	public string allNum;

    /// <summary>
    /// Starting allNum as an empty string gives a non-null value when no saved file replaces this
    /// object.
    /// </summary>
    public ClassicNumData()
    {
		allNum = string.Empty;
	}
}

[System.Serializable]
public class ClassicTryNumData
{
	public string tryNum;
	
	public ClassicTryNumData()
	{
		tryNum = string.Empty;
	}
}

public class SaveManager
{
	private static SaveManager _instance;
	private static string gameDataProjectFilePath = "/StreamingAssets/";

	public ClassicNumData[] classicNumDataOfMedium;
	public ClassicNumData[] classicNumDataOfEasy;
	public ClassicNumData[] classicNumDataOfHard;

	/// <summary>
	/// Set by LoadManager.Update once all six bundled JSON requests have been parsed.
	/// </summary>
	public bool loadDone;

	public ClassicNumData classicEasySavedData = new ClassicNumData ();
	public ClassicNumData classicMediumSavedData = new ClassicNumData ();
	public ClassicNumData classicHardSavedData = new ClassicNumData ();

	public ClassicNumData classicEasySavedTipsData = new ClassicNumData ();
	public ClassicNumData classicMediumSavedTipsData = new ClassicNumData ();
	public ClassicNumData classicHardSavedTipsData = new ClassicNumData ();

	/// <summary>
	/// Default sizes match the cells per board (9x9 is 81). LoadManager.Awake replaces these
	/// arrays, and a freshly sized array holds null entries until it is filled.
	/// </summary>
	public ClassicTryNumData[] classicEasySavedTryNumData = new ClassicTryNumData[81];
	public ClassicTryNumData[] classicMediumSavedTryNumData = new ClassicTryNumData[81];
	public ClassicTryNumData[] classicHardSavedTryNumData = new ClassicTryNumData[81];
	


	public ClassicNumData advanceEasySavedData = new ClassicNumData ();
	public ClassicNumData advanceMediumSavedData = new ClassicNumData ();
	public ClassicNumData advanceHardSavedData = new ClassicNumData ();
	
	public ClassicNumData advanceEasySavedTipsData = new ClassicNumData ();
	public ClassicNumData advanceMediumSavedTipsData = new ClassicNumData ();
	public ClassicNumData advanceHardSavedTipsData = new ClassicNumData ();
	
	public ClassicTryNumData[] advanceEasySavedTryNumData = new ClassicTryNumData[49];
	public ClassicTryNumData[] advanceMediumSavedTryNumData = new ClassicTryNumData[64];
	public ClassicTryNumData[] advanceHardSavedTryNumData = new ClassicTryNumData[81];



	private SaveManager(){}

	/// <summary>
	/// Created on first access; the private constructor makes this property the only way to get an
	/// instance.
	/// </summary>
	public static SaveManager instance {
		get {
			if (_instance == null)
				_instance = new SaveManager ();
			return _instance;
		}
	}
	
	public string LoadForAndroid(string name){
		string path = Application.streamingAssetsPath + "/" + name ;
		Debug.Log (path);
		return path;
	}

	/// <summary>
	/// Returns null both for a missing file and for any read exception, which is logged, so callers
	/// cannot tell the two cases apart.
	/// </summary>
	public static byte[] Load(string name)
	{
		try {
			string path = Application.persistentDataPath + "/" + name;

			if (File.Exists(path))
			{
				return File.ReadAllBytes(path);
			}
			else
			{
				return null;
			}
		}
		catch(System.Exception e){
			Debug.Log("file coldnot be read:" + e.Message);
			return null;
		}

	}

	/// <summary>
	/// Behaves the same as Load: same directory, and null on a missing file or a failed read.
	/// </summary>
	public static byte[] LoadForSavedData(string name)
	{
		try {
			string path = Application.persistentDataPath + "/" + name;
			
			if (File.Exists(path))
			{
				return File.ReadAllBytes(path);
			}
			else
			{
				return null;
			}
		}
		catch(System.Exception e){
			Debug.Log("file coldnot be read:" + e.Message);
			return null;
		}
	}
	
	/// <summary>
	/// Null bytes short-circuit to null with a log entry, so the JSON helper is only called with
	/// file contents.
	/// </summary>
	public static BoxSaveLevel[] GetBoxesData(string fileName)
	{
		byte[] loadedBytes = Load(fileName);
		if (loadedBytes != null) {
            string jsonString = System.Text.Encoding.UTF8.GetString(loadedBytes);
            return JsonHelper.FromJson<BoxSaveLevel>(jsonString);

		}
		Debug.Log ("loadedBytes null");
		return null;
	}

	public static ClassicTryNumData[] GetSavedTryNumData (string fileName){
        byte[] loadedBytes = LoadForSavedData(fileName);
        if (loadedBytes != null)
        {
            //读取文件为string
            string jsonString = System.Text.Encoding.UTF8.GetString(loadedBytes);
            return JsonHelper.FromJson<ClassicTryNumData>(jsonString);
        }

        return null;

    }

    /// <summary>
    /// Uses the single-object JSON helper, matching ToJsonForSingle in SaveChessData.
    /// </summary>
    public static ClassicNumData GetSavedNumData(string name)
    {
        byte[] loadedBytes = LoadForSavedData(name);
        if (loadedBytes != null)
        {
            //读取文件为string
            string jsonString = System.Text.Encoding.UTF8.GetString(loadedBytes);
            return JsonHelper.FromJsonForSingle<ClassicNumData>(jsonString);

        }
                 	
		return null;
    }

    public static ClassicNumData[] GetClassicNumData(string fileName)
    {
        byte[] loadedBytes = Load(fileName);
        if(loadedBytes != null)
        {
            //读取文件为string
            string jsonString = System.Text.Encoding.UTF8.GetString(loadedBytes);
            return JsonHelper.FromJson<ClassicNumData>(jsonString);

        }
        return null;
    }

    /// <summary>
    /// Both branches do the same thing, because File.Create truncates an existing file; only the
    /// log message differs. bytes must be non-null, since its Length is read.
    /// </summary>
    public static void Save(string name, byte[] bytes)
	{

		string path = Application.persistentDataPath + "/" + name;
		Debug.Log(Application.persistentDataPath + "/" + name);
		if (!File.Exists(path)) {
			Stream fs = File.Create (path);
			fs.Write (bytes, 0, bytes.Length);
			fs.Close ();

			Debug.Log ("create " + name);
		}
		else {
			Stream fs = File.Create (path);
			fs.Write (bytes, 0, bytes.Length);
			fs.Close ();

			Debug.Log ("this file already exists!");
		}
		Debug.Log ("------bytes have been written!");

	}

	public static void SaveChessData(string fileName, ClassicNumData chessdata)
	{
        string json = JsonHelper.ToJsonForSingle(chessdata, true);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(json);  //string to bytes[]
        SaveManager.Save(fileName, bytes);

    }

	/// <summary>
	/// Writes with the array helper, so GetSavedTryNumData reads it back with FromJson.
	/// </summary>
	public static void SaveChessTryNumData (string fileName, ClassicTryNumData[] chesstrynumdata){
        string json = JsonHelper.ToJson(chesstrynumdata, true);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(json);  //string to bytes[]
        SaveManager.Save(fileName, bytes);

    }

}

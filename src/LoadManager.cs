/*
 * Loads the game's data when the scene starts. Awake seeds six PlayerPrefs flags, fits the canvas
 * and camera to the screen, starts six WWW reads of bundled JSON from the streaming assets folder,
 * and fills SaveManager's saved-progress fields for three classic and three advance modes. Update
 * then polls the six requests every frame and parses each finished one into SaveManager or
 * BoxSaveManager. Once all six have completed, it sets SaveManager.instance.loadDone. The static
 * Instance points at the last LoadManager whose Awake ran.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadManager : MonoBehaviour {
	public Text text;
	private float time;
	/// <summary>
	/// Assigned in Awake, so Instance is null until a LoadManager's Awake has run, and a later
	/// instance overwrites it.
	/// </summary>
	private static LoadManager mInstance;
	public bool isdone;
	/// <summary>
	/// Indices 0 to 2 read the classic puzzle lists and 3 to 5 the 7x7, 8x8 and 9x9 box level
	/// files; Update maps each index to its destination field.
	/// </summary>
	public WWW[] ws = new WWW[6];
	/// <summary>
	/// One flag per entry of ws, set in Update once that request's JSON has been parsed; loading
	/// counts as finished only when all six are true.
	/// </summary>
	public bool[] wwwIsDone =new bool[6];

	public static LoadManager Instance{
		get{
			return mInstance;
		}
	}

	/// <summary>
	/// Only a stored value of exactly 1 counts as saved. PlayerPrefs.GetInt returns 0 for a missing
	/// key, and Awake seeds the six flag keys with 0, so 0 or any other value gives false.
	/// </summary>
	public bool NeedToGetSavedData(string gametype)
	{
		if (PlayerPrefs.GetInt (gametype) == 1) {
			return true;
		}
		else{
			return false;
		}
	}

	/// <summary>
	/// Starts from a fresh ClassicNumData whose allNum is empty and replaces it with the file's
	/// contents only when the mode's flag is 1. If that file is absent, GetSavedNumData returns
	/// null and that null is what the caller receives.
	/// </summary>
	public ClassicNumData InitSavedNumData(string gametype, string numdatapath)
	{
		ClassicNumData numdata = new ClassicNumData ();
		if (NeedToGetSavedData (gametype)) {
			numdata = SaveManager.GetSavedNumData (numdatapath);
		}
		return numdata;
	}

	/// <summary>
	/// The reference layout is 640x1136, so referenceRatio is about 0.563. A narrower screen such
	/// as 1080x2400 gives screenRatio = 0.45 and scale of about 1.25. The scaler then matches width
	/// and the orthographic size becomes 12.5. On any other screen the scaler matches height and
	/// the camera is left unchanged.
	/// </summary>
	public void SetUpScreen()
	{
		float w = 640;
		float h = 1136;
		float scale = 0; // the currently used resolution scale
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		
		float referenceRatio = w/h;
		
		float screenRatio = screenWidth/screenHeight;

		if (screenRatio < referenceRatio) 
		{
			scale=referenceRatio/screenRatio;
		} 
		
		
		CanvasScaler scaler = GameObject.Find ("Canvas").transform.GetComponent<CanvasScaler> ();
		Camera camera = GameObject.Find ("Main Camera").transform.GetComponent<Camera> ();
		
		// scale stays 0 unless the screen is narrower than the reference ratio.
		if (scale == 0) {
			scaler.matchWidthOrHeight = 1;
		} 
		else {
			scaler.matchWidthOrHeight = 0;
			camera.orthographicSize = scale * 10;
		}
	}

	/// <summary>
	/// When the flag is not 1, builds size empty entries so every slot is non-null. When it is 1,
	/// the array read from the file is returned as is, so its length comes from the file rather
	/// than from size, and a missing file yields null.
	/// </summary>
	public ClassicTryNumData[] InitSavedTryNumData(string gametype, string trynumdatapath, int size)
	{
		ClassicTryNumData[] trynumdata = new ClassicTryNumData[size];
		if (NeedToGetSavedData(gametype)) {
			trynumdata = SaveManager.GetSavedTryNumData (trynumdatapath);
		} 
		else {
			for(int i = 0; i < size;i ++)
			{
				trynumdata[i] = new ClassicTryNumData();
			}
		}
		return trynumdata;
	}


	void Awake () {
		mInstance = this;

		// Seeding missing keys with 0 makes NeedToGetSavedData false on first launch, so the Init
		// calls below fall back to empty data.
		if(!PlayerPrefs.HasKey("isStartGameA"))                                           //没有初始化
		{
			PlayerPrefs.SetInt("isStartGameA", 0);
		}
		if(!PlayerPrefs.HasKey("isStartGameB"))
		{
			PlayerPrefs.SetInt("isStartGameB", 0);
		}
		if(!PlayerPrefs.HasKey("isStartGameC"))
		{
			PlayerPrefs.SetInt("isStartGameC", 0);
		}
		if(!PlayerPrefs.HasKey("isStartGameD"))
		{
			PlayerPrefs.SetInt("isStartGameD", 0);
		}
		if(!PlayerPrefs.HasKey("isStartGameE"))
		{
			PlayerPrefs.SetInt("isStartGameE", 0);
		}
		if(!PlayerPrefs.HasKey("isStartGameF"))
		{
			PlayerPrefs.SetInt("isStartGameF", 0);
		}

		// Runs in Awake so the canvas scaler and camera size are set before any Update runs.
		SetUpScreen ();

		Debug.Log ("for android");
		// The requests complete over later frames; nothing reads them here, and Update picks up
		// each result once its isDone is true.
		ws[0] = new WWW(SaveManager.instance.LoadForAndroid("AllNum.json"));
		ws[1] = new WWW(SaveManager.instance.LoadForAndroid("AllNum2.json"));
		ws[2] = new WWW(SaveManager.instance.LoadForAndroid("AllNum3.json"));
		
		ws[3] = new WWW(SaveManager.instance.LoadForAndroid("7x7.json"));
		ws[4] = new WWW(SaveManager.instance.LoadForAndroid("8x8.json"));
		ws[5] = new WWW(SaveManager.instance.LoadForAndroid("9x9.json"));

		// Flags A to C belong to the classic easy, medium and hard modes and D to F to the advance
		// ones; each mode loads its board, tips and try-number files under the same flag.
		SaveManager.instance.classicEasySavedData = InitSavedNumData ("isStartGameA", "EasyDataOfClas.json");
		SaveManager.instance.classicMediumSavedData = InitSavedNumData ("isStartGameB", "MediumDataOfClas.json");
		SaveManager.instance.classicHardSavedData = InitSavedNumData ("isStartGameC", "HardDataOfClas.json");

		SaveManager.instance.classicEasySavedTipsData = InitSavedNumData ("isStartGameA", "EasyTipsDataOfClas.json");
		SaveManager.instance.classicMediumSavedTipsData = InitSavedNumData ("isStartGameB", "MediumTipsDataOfClas.json");
		SaveManager.instance.classicHardSavedTipsData = InitSavedNumData ("isStartGameC", "HardTipsDataOfClas.json");

		// 81 entries per board, one per cell of a 9x9 grid.
		SaveManager.instance.classicEasySavedTryNumData = InitSavedTryNumData ("isStartGameA", "EasyTryNumDataOfClas.json", 81);
		SaveManager.instance.classicMediumSavedTryNumData = InitSavedTryNumData ("isStartGameB", "MediumTryNumDataOfClas.json", 81);
		SaveManager.instance.classicHardSavedTryNumData = InitSavedTryNumData ("isStartGameC", "HardTryNumDataOfClas.json", 81);


		SaveManager.instance.advanceEasySavedData = InitSavedNumData ("isStartGameD", "EasyDataOfAdv.json");
		SaveManager.instance.advanceMediumSavedData = InitSavedNumData ("isStartGameE", "MediumDataOfAdv.json");
		SaveManager.instance.advanceHardSavedData = InitSavedNumData ("isStartGameF", "HardDataOfAdv.json");

		SaveManager.instance.advanceEasySavedTipsData = InitSavedNumData ("isStartGameD", "EasyTipsDataOfAdv.json");
		SaveManager.instance.advanceMediumSavedTipsData = InitSavedNumData ("isStartGameE", "MediumTipsDataOfAdv.json");
		SaveManager.instance.advanceHardSavedTipsData = InitSavedNumData ("isStartGameF", "HardTipsDataOfAdv.json");

		// Sizes follow the board side squared: 7x7 gives 49, 8x8 gives 64 and 9x9 gives 81.
		SaveManager.instance.advanceEasySavedTryNumData = InitSavedTryNumData ("isStartGameD", "EasyTryNumDataOfAdv.json", 49);
		SaveManager.instance.advanceMediumSavedTryNumData = InitSavedTryNumData ("isStartGameE", "MediumTryNumDataOfAdv.json", 64);
		SaveManager.instance.advanceHardSavedTryNumData = InitSavedTryNumData ("isStartGameF", "HardTryNumDataOfAdv.json", 81);
	}

	void Update () {
		// Once loadDone is set, the whole body is skipped and polling stops.
		if(!SaveManager.instance.loadDone)
		{
			// isDone stays true after completion, so each finished request is decoded and parsed
			// again every frame until all six are done, repeating the assignment with the same
			// data.
			if (ws [0].isDone) {
				string json = System.Text.Encoding.UTF8.GetString (ws [0].bytes);
				SaveManager.instance.classicNumDataOfEasy = JsonHelper.FromJson<ClassicNumData> (json);
				Debug.Log ("Load for Android SaveManager.instance.classicNumDataOfEasy.Length : " + SaveManager.instance.classicNumDataOfEasy.Length);
				wwwIsDone [0] = true;
			}
			if (ws [1].isDone) {
				string json = System.Text.Encoding.UTF8.GetString (ws [1].bytes);
				SaveManager.instance.classicNumDataOfMedium = JsonHelper.FromJson<ClassicNumData> (json);
				Debug.Log ("Load for Android SaveManager.instance.classicNumDataOfMedium.Length:  " + SaveManager.instance.classicNumDataOfMedium.Length);
				wwwIsDone [1] = true;
			}
			if (ws [2].isDone) {
				string json = System.Text.Encoding.UTF8.GetString (ws [2].bytes);
				SaveManager.instance.classicNumDataOfHard = JsonHelper.FromJson<ClassicNumData> (json);
				Debug.Log ("Load for Android  SaveManager.instance.classicNumDataOfHard.Length :" + SaveManager.instance.classicNumDataOfHard.Length);
				wwwIsDone [2] = true;
			}
			if (ws [3].isDone) {
				string json = System.Text.Encoding.UTF8.GetString (ws [3].bytes);
				BoxSaveManager.instance.BoxSavesDataOfEasy = JsonHelper.FromJson<BoxSaveLevel> (json);
				Debug.Log ("Load for Android . BoxSaveManager.instance.BoxSavesDataOfEasy.Length is :" + BoxSaveManager.instance.BoxSavesDataOfEasy.Length);
				wwwIsDone [3] = true;
			}
			if (ws [4].isDone) {
				string json = System.Text.Encoding.UTF8.GetString (ws [4].bytes);
				BoxSaveManager.instance.BoxSavesDataOfMedium = JsonHelper.FromJson<BoxSaveLevel> (json);
				Debug.Log ("Load for Android . BoxSaveManager.instance.BoxSavesDataOfMedium.Length is :" + BoxSaveManager.instance.BoxSavesDataOfMedium.Length);
				wwwIsDone [4] = true;
			}
			if (ws [5].isDone) {
				string json = System.Text.Encoding.UTF8.GetString (ws [5].bytes);
				BoxSaveManager.instance.BoxSavesDataOfHard = JsonHelper.FromJson<BoxSaveLevel> (json);
				Debug.Log ("Load for Android . BoxSaveManager.instance.BoxSavesDataOfHard.Length is :" + BoxSaveManager.instance.BoxSavesDataOfHard.Length);
				wwwIsDone [5] = true;
			}

			// Requires all six flags, so a request that never completes keeps loadDone false and
			// Update keeps polling.
			if (wwwIsDone [0] == true && wwwIsDone [1] == true && wwwIsDone [2] == true &&  wwwIsDone [3] == true &&  wwwIsDone [4] == true &&  wwwIsDone [5] == true) {
				
				SaveManager.instance.loadDone = true;
				MonoBehaviour.print ("------ SaveManager.instance.loadDone : " + SaveManager.instance.loadDone);
			}
		}
	}
}

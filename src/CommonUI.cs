/*
 * Base behaviour for UI screens: a fill image read as a 0–100 progress value, a loading overlay,
 * asynchronous scene switching and a Google Play Games leaderboard button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CommonUI : MonoBehaviour
{
    public Image loadImage;

    /// <summary>
    /// Maps 0–100 onto fillAmount 0–1; setting 45 stores 0.45, and a fill of 0.456 reads back as 45
    /// after truncation. Without loadImage a set does nothing and a get returns 0.
    /// </summary>
    public int Value
    {
        set
        {
            if (loadImage != null)
                loadImage.fillAmount = value / 100.0f;
        }
        get
        {
            if (loadImage != null)
                return (int)(loadImage.fillAmount*100.0f);
            return 0;
        }
    }

    public GameObject Loading;

    /// <summary>
    /// With allowSceneActivation off, Unity holds progress at 0.9 until activation is allowed, so
    /// the loop waits for that point, waits one more frame, then lets the scene switch.
    /// </summary>
    IEnumerator LoadNextLevelAsync(string sceneName)
    {

        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(sceneName);
        asyncOperation.allowSceneActivation = false;

        while (asyncOperation.progress < 0.9f)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();

        asyncOperation.allowSceneActivation = true;

    }
    /// <summary>
    /// Shows the overlay first; it is not hidden again here.
    /// </summary>
    public void LoadNextScene(string sceneName)
    {
        Loading.SetActive(true);
        StartCoroutine(LoadNextLevelAsync(sceneName));
    }

    /// <summary>
    /// Logs the name of every active Button in the loaded scenes.
    /// </summary>
    protected void Start()
    {
        var btns = FindObjectsOfType(typeof(Button)) as Button[];
        foreach (Button btn in btns)
        {
            Debug.LogFormat("{0}",btn.gameObject.name);
        }
    }

    /// <summary>
    /// Activates Play Games on every call, then signs in and opens the leaderboard UI only when
    /// sign-in succeeds.
    /// </summary>
    public void OnShowLeaderboard()
    {
        // Activate the Google Play Games platform
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();

        UnityEngine.Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Debug.Log("Login Sucess");
                UnityEngine.Social.ShowLeaderboardUI();
            }
            else
            {
                Debug.Log("Login failed");
            }
        });
    }

    public void LoadingActive()
    {
        Loading.SetActive(true);
    }

    public void LoadingInactive()
    {
        Loading.SetActive(false);
    }
}

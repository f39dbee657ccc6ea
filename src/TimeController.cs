/*
 * Runs the in-game clock shown as HH:MM:SS in the object named "Time". Start either restores the
 * seconds saved under "GameTime" plus the current game type, which also unpauses the clock, or
 * starts from zero. It also sets GridCenter's createGridTime, a delay of 1 s for a new classic
 * game and 0 otherwise. Update counts that delay down, then sets startToCountTime once. At that
 * point it unpauses only if the tutorial pref of the current mode is nonzero. While running, it
 * adds frame time to _second and redraws the text. After 25 s without a touch, it starts ShakeTips
 * to pulse the red hint.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class TimeController : MonoBehaviour
{

    /// <summary>
    /// Time only advances while startToCountTime is true and isPauseTime is false. Both fields are
    /// public, so other code can pause the clock.
    /// </summary>
    public bool startToCountTime = false;
    public bool isPauseTime = true;

    /// <summary>
    /// _second holds the elapsed seconds. second, minute and hour are derived from it on each
    /// redraw.
    /// </summary>
    public float _second;
    public int second;
    public int minute;
    private int _minute;
    public int hour;

    public GameObject timeCounter;
    public float shakeTime;
    public GameObject redTipsTexture;


    //单例
    private static TimeController mInstance;

    public static TimeController instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Each pass waits 0.75 s and then tweens the scale, alternating between 1.2 and 0.9. count
    /// runs from 0 to 6, which gives three grow-and-shrink pulses over about 4.5 s.
    /// </summary>
    public IEnumerator ShakeTips()
    {
        int count = 0;
        while (count < 6)
        {
            while (count % 2 == 0)
            {
                yield return new WaitForSeconds(0.75f);
                redTipsTexture.transform.DOScale(1.2f, 0.75f);
                count++;
            }


            while (count % 2 != 0)
            {
                yield return new WaitForSeconds(0.75f);
                redTipsTexture.transform.DOScale(0.9f, 0.75f);
                count++;
            }
        }

    }

    public void ShakeTipsCount(float time)
    {
        // shakeTime is reset to 0 right away, so the next pulse run needs another 25 s of idle
        // time.
        if (time >= 25)
        {
            StartCoroutine(ShakeTips());

            shakeTime = 0;
        }
    }

    private void Awake()
    {
        mInstance = this;
    }

    private void Start()
    {
        // Both lookups are by scene object name, so the objects "Time" and "red" must exist when
        // Start runs.
        timeCounter = GameObject.Find("Time");
        redTipsTexture = GameObject.Find("red");
        if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
        {
            // A restored game skips the grid delay and unpauses at once. Counting still waits
            // until Update sets startToCountTime.
            if (LoadManager.Instance.NeedToGetSavedData(InitNumManager.Instance.currentGameType))
            {
                GridCenter.Instance.createGridTime = 0;
                _second = PlayerPrefs.GetFloat("GameTime" + InitNumManager.Instance.currentGameType);
                hour = (int)(_second / 60 / 60);
                _minute = (int)_second / 60;
                minute = (int)(_second / 60 - hour * 60);
                second = (int)(_second - _minute * 60);
                timeCounter.GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, second);
                isPauseTime = false;

            }
            else
            {
                GridCenter.Instance.createGridTime = 1.0f;
                _second = 0;
                timeCounter.GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}:{2:d2}", 0, 0, 0);

            }
        }
        else
        {
            if (LoadManager.Instance.NeedToGetSavedData(InitNumManager.Instance.currentGameType))
            {
                GridCenter.Instance.createGridTime = 0;
                _second = PlayerPrefs.GetFloat("GameTime" + InitNumManager.Instance.currentGameType);
                hour = (int)(_second / 60 / 60);
                _minute = (int)_second / 60;
                minute = (int)(_second / 60 - hour * 60);
                second = (int)(_second - _minute * 60);
                timeCounter.GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, second);
                isPauseTime = false;

            }
            else
            {
                GridCenter.Instance.createGridTime = 0;
                _second = 0;
                timeCounter.GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}:{2:d2}", 0, 0, 0);

            }
        }

        shakeTime = 0;

    }

    private void Update()
    {


        // While the grid is still being built, the delay shrinks by the frame time, and the clock
        // has not started.
        if (GridCenter.Instance.createGridTime > 0)//防止格子尚未生成完的时候就开始计时
        {
            GridCenter.Instance.createGridTime -= Time.deltaTime;
        }
        else
        {
            if (!startToCountTime)
            {
                startToCountTime = true;
                if (GlobalValue.gameMode == GlobalValue.GameMode.advance)
                {
                    // With a zero tutorial pref, the clock stays paused until other code clears
                    // isPauseTime.
                    if (PlayerPrefs.GetInt("AdvanceTutorial") != 0)
                    {
                        isPauseTime = false;
                    }
                }
                else
                {
                    if (PlayerPrefs.GetInt("ClassicTutorial") != 0)
                    {
                        isPauseTime = false;
                    }
                }

            }
        }

        if (startToCountTime && !isPauseTime)
        {
            shakeTime += Time.deltaTime;
            ShakeTipsCount(shakeTime);
            _second += Time.deltaTime;
            // Example: 3725.4 s gives hour 1, _minute 62, minute (int)(62.09-60) = 2 and second 5,
            // shown as 01:02:05.
            hour = (int)_second / 3600;
            minute = (int)(_second / 60 - hour * 60);
            _minute = (int)(_second / 60);
            second = (int)(_second - _minute * 60);
            timeCounter.GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, second);

            // Only the first touch is checked. Began, Moved and Ended reset the idle timer, but a
            // Stationary touch does not.
            if (Input.touchCount > 0)
            {
                if (Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved)
                {
                    shakeTime = 0;
                }
                if (Input.touches[0].phase == TouchPhase.Ended)
                {
                    shakeTime = 0;
                }
            }

        }
    }
}

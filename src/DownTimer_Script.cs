/*
 * Runs a level countdown and shows it in text. Start registers this component with
 * LevelManager_Script and begins the normal countdown; StartBossTime runs a boss countdown
 * instead. Each coroutine adds Time.deltaTime every frame. When the remaining time drops below one
 * second, it reports the result to LevelManager_Script and calls EndTime, which stores the elapsed
 * fraction in GameManager.manager.endTime for the end screen's star rating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DownTimer_Script : MonoBehaviour
{
    private double oldTime;
    private double newTime;
    private double time;
    private int tipTime;
    public Text text;
    public float currentproportion;

    // Start is called before the first frame update
    void Start()
    {
        LevelManager_Script.Instance.downTimer_Script = this;
       
        StartTime();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartTime()
    {
        // One second is added so that the end test "remaining below 1" fires after the full
        // downTime: with downTime 30, time is 31 and the countdown ends once 30 seconds have
        // passed.
        time = LevelManager_Script.Instance.downTime + 1;
        tipTime = (int)LevelManager_Script.Instance.downTime;
        oldTime = 0;
        StartCoroutine("SetTime");
    }
    public void StartBossTime()
    {
        oldTime = 0;
        time = LevelManager_Script.Instance.bossLevelSetting.boosDownTime+1;
        tipTime = (int)LevelManager_Script.Instance.bossLevelSetting.boosDownTime;
        StartCoroutine("SetBossTime");
    }

    /// <summary>
    /// StopCoroutine by name only stops coroutines that were started with the same string, which is
    /// how both timers are started.
    /// </summary>
    public void EndTime()
    {
        StopCoroutine("SetTime");
        StopCoroutine("SetBossTime");
        GameManager.manager.endTime = currentproportion;
    }

    IEnumerator SetTime()
    {
        Debug.LogError("进入");
        bool start = true;
        while (start)
        {
            //计算时间
            oldTime += Time.deltaTime;
            // Elapsed time grows every frame even while gameType is not GameStart; only the
            // display, the fraction and the end test wait for that state.
            yield return null;
            if (LevelManager_Script.Instance.gameType == GameType.GameStart)
            {
                // This is the fraction of the total used so far; for example, 15.5 of 31 seconds
                // gives 0.5.
                currentproportion = ((float)oldTime / (float)time);
                GameManager.manager.endTime = currentproportion;

                if (time - oldTime < 1)
                {
                    start = false;
                    Debug.Log("游戏结束");
                    LevelManager_Script.Instance.GameCloseOrGameSuncess(false);
                    tipTime = (int)(time - oldTime);
                    EndTime();
                }
                else
                {
                    tipTime = (int)(time - oldTime);
                }
                text.text = tipTime .ToString()+ "s";
            }
        }
        yield return null;
    }


    IEnumerator SetBossTime()
    {
        Debug.LogError("进入");
        bool start = true;
        while (start)
        {
            //计算时间
            oldTime += Time.deltaTime;
            yield return null;
            if (LevelManager_Script.Instance.gameType == GameType.BossLevel)
            {

                if (time - oldTime < 1)
                {
                    start = false;
                    Debug.Log("游戏结束");
                    // When it runs out, the boss countdown reports true and the normal countdown
                    // reports false.
                    LevelManager_Script.Instance.GameCloseOrGameSuncess(true);
                    tipTime = (int)(time - oldTime);
                    EndTime();
                }
                else
                {
                    tipTime = (int)(time - oldTime);
                }
                text.text = tipTime + "s";
            }
        }
        yield return null;
    }


    public string UpdateTime(int inputTime)
    {
        int minutes = inputTime / 60;
        int seconds = inputTime % 60;
        string newminutes = minutes >= 10 ? minutes.ToString() : "0" + minutes;
        string newseconds = seconds >= 10 ? seconds.ToString() : "0" + seconds;

        return  newseconds ;

    }
}

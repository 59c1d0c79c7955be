/*
 * Starts a level from the menu. GameStartClickFunction and FirstLoadLevel each run a coroutine
 * that does nothing if a load is already under way. Otherwise it hides the default UI, stops and
 * rewinds the menu music, loads the FirstLevel scene additively and hides this object's parent
 * once loading is done. With the jump toggle on, levelID is first raised by 5 and clickJudge is
 * set, or a tip is shown when that would pass the last level. Only LoadLevel sends level 1 to
 * GameManager's tip instead of loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameClick_Script : MonoBehaviour
{
    public Text text;
    /// <summary>
    /// Re-entry guard: true while a load is running, and cleared when loading finishes or is
    /// refused.
    /// </summary>
    private bool start;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void GameStartClickFunction()
    {
        StartCoroutine(LoadLevel());
    }
    IEnumerator LoadLevel()
    {
        // A second click during a load does nothing except wait one frame.
        if (start)
        {
            yield return null;
        }
        else
        {
            start = true;
            // Level 1 opens the tip and loads nothing here; start stays true, so later clicks do
            // nothing until FirstLoadLevel clears it.
            if (GameManager.manager.levelID == 1)
            {
                GameManager.manager.startFirstLevel = false;//引导手指
                GameManager.manager.CloseDefaultUI();//关闭默认UI
                GameManager.manager.MainAudio.SetActive(false);//关闭
                GameManager.manager.MainAudio.GetComponent<AudioSource>().time = 0;//音乐时间
                GameManager.manager.OpenTip();
            }
            else
            {

                if (UI_Manager._instance.JumpLeveltoggle.isOn)
                {
                    // A jump needs levelID + 5 to exist: with 10 levels, levelID 3 loads 8, while
                    // levelID 6 would give 11 and shows the tip.
                    if (GameManager.manager.levelID + 5 <= GameManager.manager.SelfLevelExecldata.goods.Length)
                    {
                        GameManager.manager.CloseDefaultUI();
                        GameManager.manager.MainAudio.SetActive(false);//关闭
                        GameManager.manager.MainAudio.GetComponent<AudioSource>().time = 0;//音乐时间
                        GameManager.manager.levelID += 5;
                        // clickJudge tells EndGame_Script to take the 5 back when returning to the
                        // menu.
                        GameManager.manager.clickJudge = true;
                        // The scene is loaded additively, so scenes that are already loaded stay
                        // loaded.
                        AsyncOperation operation = SceneManager.LoadSceneAsync("FirstLevel", LoadSceneMode.Additive);
                        //加载完毕
                        while (!operation.isDone)
                        {
                            yield return null;
                        }
                        if (operation.isDone)
                        {
                            this.gameObject.transform.parent.gameObject.SetActive(false);
                            start = false;
                            Debug.Log("场景加载完毕");

                        }

                    }
                    else
                    {
                        start = false;
                        // On a refused jump, the guard is cleared and the tip appears a frame
                        // later; levelID is left unchanged.
                        yield return null;
                        GameManager.manager.SetTipText("最新关卡尚在制作中");
                    }
                    Debug.Log(GameManager.manager.levelID);

                }
                else
                {
               
                        GameManager.manager.CloseDefaultUI();
                        GameManager.manager.MainAudio.SetActive(false);//关闭
                        GameManager.manager.MainAudio.GetComponent<AudioSource>().time = 0;//音乐时间

                        AsyncOperation operation = SceneManager.LoadSceneAsync("FirstLevel", LoadSceneMode.Additive);

                        //加载完毕
                        while (!operation.isDone)
                        {
                            yield return null;
                        }
                        if (operation.isDone)
                        {
                            // The parent is hidden only after the scene has fully loaded, so the
                            // menu stays visible during the load.
                            this.gameObject.transform.parent.gameObject.SetActive(false);
                            start = false;
                            Debug.Log("场景加载完毕");

                        }

                }
            }
        }

 
    }

    /// <summary>
    /// Clears the guard first, so this works even after the level-1 branch has left it set.
    /// </summary>
    public void FirstLoadLevel()
    {
        start = false;
        StartCoroutine(NewLoadLevel());
    }
    /// <summary>
    /// Same as LoadLevel, but without the level-1 branch.
    /// </summary>
    IEnumerator  NewLoadLevel()
    {
        if (start)
        {
            yield return null;
        }
        else
        {
            start = true;
                if (UI_Manager._instance.JumpLeveltoggle.isOn)
                {
                    if (GameManager.manager.levelID + 5 <= GameManager.manager.SelfLevelExecldata.goods.Length)
                    {
                        GameManager.manager.CloseDefaultUI();
                        GameManager.manager.MainAudio.SetActive(false);//关闭
                        GameManager.manager.MainAudio.GetComponent<AudioSource>().time = 0;//音乐时间
                        GameManager.manager.levelID += 5;
                        GameManager.manager.clickJudge = true;
                        AsyncOperation operation = SceneManager.LoadSceneAsync("FirstLevel", LoadSceneMode.Additive);

                        //加载完毕
                        while (!operation.isDone)
                        {
                            yield return null;
                        }
                        if (operation.isDone)
                        {
                            this.gameObject.transform.parent.gameObject.SetActive(false);
                            start = false;
                            Debug.Log("场景加载完毕");

                        }
                    }
                    else
                    {
                        start = false;
                        yield return null;
                        GameManager.manager.SetTipText("最新关卡尚在制作中");
                    }
                    Debug.Log(GameManager.manager.levelID);

                }
                else
                {
                    GameManager.manager.CloseDefaultUI();
                    GameManager.manager.MainAudio.SetActive(false);//关闭
                    GameManager.manager.MainAudio.GetComponent<AudioSource>().time = 0;//音乐时间

                    AsyncOperation operation = SceneManager.LoadSceneAsync("FirstLevel", LoadSceneMode.Additive);

                    //加载完毕
                    while (!operation.isDone)
                    {
                        yield return null;
                    }
                    if (operation.isDone)
                    {
                        this.gameObject.transform.parent.gameObject.SetActive(false);
                        start = false;
                        Debug.Log("场景加载完毕");

                    }
                }
        }


    }
}

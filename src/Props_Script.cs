/*
 * Base class for prop bubbles and buff icons: it caches managers and settings in Awake and runs a
 * per-frame timer coroutine. Each frame the timer adds deltaTime to oldTime and sets
 * currentProgress to oldTime / time. It then calls the overridable DownTimeFunction, which decides
 * whether to continue. When the timer ends or the level leaves GameStart, DestroySelf hides UI
 * effects, runs destroyAction and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Props_Script : MonoBehaviour
{
    [HideInInspector] public GameManager gameManager;
    //每次执行的时间
    public float time;
    //初始时间
    [HideInInspector] public float oldTime;

    [HideInInspector] public LevelManager_Script levelManager_Script;
    //获取触发后的回调
    protected System.Action action;
    protected RectTransform rectSelf;
    //当前运行的进度百分比
    public float currentProgress;
    protected Image selfimage;
    protected PropsSetting propsSetting;
    protected PropsManager_Script propsManager_Script;
    public PropsType propsType;
    public System.Action destroyAction;

    public bool ui;

    private bool destroy;
    protected void Awake()
    {
        selfimage = this.gameObject.GetComponent<Image>();
        propsManager_Script = PropsManager_Script.instance;
        gameManager = GameManager.manager;
        propsSetting = gameManager.propsSetting;
        levelManager_Script = LevelManager_Script.Instance;
        rectSelf = this.gameObject.GetComponent<RectTransform>();
    }

    private void Start()
    {
        selfimage.enabled = false;
    }


    protected void StartDownTime()
    {
        // The coroutine is started by name so that StopCoroutine("SustainTime") can stop it.
        StartCoroutine("SustainTime");
    }

    protected void StopDownTime()
    {
        oldTime = 0f;
        StopCoroutine("SustainTime");
    }

    //销毁
    IEnumerator SustainTime()
    {
        bool start = true;
        // The loop also stops when the level leaves GameStart, and then the object destroys
        // itself.
        while (start && LevelManager_Script.Instance.gameType == GameType.GameStart)
        {
            oldTime += Time.deltaTime;
            yield return null;
            // Progress is computed after the yield; time 4 and oldTime 2 give 0.5. It is not
            // clamped and passes 1 if an override keeps the loop running.
            currentProgress = oldTime / time;

            DownTimeFunction(ref start);
        }
        DestroySelf();
    }

    public void DestroySelf()
    {
        // The destroy flag makes later calls, from Update, taps or the timer end, do nothing after
        // the first one.
        if (destroy) return;
        switch (propsType)
        {
            case PropsType.LJF:
                if (ui)
                {
                    levelManager_Script.longjuanfengLeft.SetActive(false);
                    levelManager_Script.longjuanfengRight.SetActive(false);
                    levelManager_Script.longjuanfengLeft.GetComponent<AudioSource>().enabled = false;
                }

                break;
            case PropsType.ZLP:
                if (ui)
                {
                    foreach (GameObject go in levelManager_Script.luzhang)
                    {
                        go.SetActive(false);
                    }
                }
                break;
        }
        //销毁后触发
        if (destroyAction != null)
            destroyAction();
        destroy = true;
        StopCoroutine("SustainTime");
        Destroy(this.gameObject);
    }

    //每次下落时，单位时间执行的事件
    public virtual void DownTimeFunction(ref bool start)
    {
        // The default repeats: each time oldTime passes time, it is reset and action fires. start
        // always stays true, so only leaving GameStart ends this loop.
        if(oldTime > time)
        {
            oldTime = 0f;
            if (action != null)
                action();
            start = true;
        }
        else
            start = true;
    }
}

/*
 * Runs an active prop buff as a radial countdown. Start reads the duration and use count for its
 * type, registers itself in LevelManager_Script's buffScript and turns that buff's flag on. It
 * then starts the base timer and shows the type's scene effects. DestoryBuffScript, set as
 * destroyAction, clears the registration and flag when the object is destroyed. ResetTime restarts
 * the countdown, and SubBuffIndex spends uses.
 */
using UnityEngine;

public class PropsUI_Script : Props_Script
{
    //粉碎时间是否进行
    bool destroySelf;
    public int buffindex;
    // Start is called before the first frame update
    void Start()
    {
        // Marks this as UI, so the base DestroySelf also hides the longjuanfeng or luzhang
        // objects.
        ui = true;

        switch (propsType)
        {
            case PropsType.LJF:
                time = propsSetting.propsSustainTime.LJFSustainTime;
                buffindex = propsSetting.propsIndex.LJFIndex;
                levelManager_Script.buffScript.LJFBuff_Script = this;
                levelManager_Script.LJFBuffOpenOrClose = true;
                break;
            case PropsType.BHZ:
                time = propsSetting.propsSustainTime.BHZSustainTime;
                buffindex = propsSetting.propsIndex.BHZIndex;
                levelManager_Script.buffScript.BHZ_Script = this;
                levelManager_Script.BHZBuffOpenOrClose = true;
                break;
            case PropsType.ZLP:
                time = propsSetting.propsSustainTime.ZLPSustainTime;
                buffindex = propsSetting.propsIndex.ZLPIndex;
                levelManager_Script.buffScript.ZLP_Script = this;
                levelManager_Script.ZLPBuffOpenOrClose = true;
                break;
        }
        destroyAction = DestoryBuffScript;
        StartDownTime();

        switch (propsType)
        {
            case PropsType.LJF:
                levelManager_Script.longjuanfengLeft.SetActive(true);
                levelManager_Script.longjuanfengRight.SetActive(true);

                levelManager_Script.longjuanfengLeft.GetComponent<AudioSource>().enabled = true;
                levelManager_Script.longjuanfengLeft.GetComponent<AudioSource>().time = 0f;
                levelManager_Script.longjuanfengLeft.GetComponent<AudioSource>().Play();
                break;
            case PropsType.ZLP:
                for(int i = 0; i < levelManager_Script.luzhang.Count; i++)
                {
                    levelManager_Script.luzhang[i].SetActive(true);
                }
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (levelManager_Script.gameType != GameType.GameStart && !destroySelf)
        {
            destroySelf = true;
            DestroySelf();
        }
    }

    /// <summary>
    /// Returns true while a use remains. Above 1 it just subtracts i; at 1 it subtracts and
    /// destroys itself; at 0 or below it only destroys and returns false. From 2 with i 1, the
    /// first call returns true, and the second returns true and destroys the buff.
    /// </summary>
    public bool SubBuffIndex(int i)
    {
        if(buffindex > 1)
        {
            buffindex -= i;
            return true;
        }
        else if(buffindex > 0)
        {
            buffindex -= i;
            DestroySelf();
            return true;
        }
        else
        {
            DestroySelf();
            return false;
        }
    }

    public void DestoryBuffScript()
    {
        switch (propsType)
        {
            case PropsType.LJF:
                levelManager_Script.buffScript.LJFBuff_Script = null;
                levelManager_Script.LJFBuffOpenOrClose = false;
                break;
            case PropsType.BHZ:
                levelManager_Script.buffScript.BHZ_Script = null;
                levelManager_Script.BHZBuffOpenOrClose = false;
                break;
            case PropsType.ZLP:
                levelManager_Script.buffScript.ZLP_Script = null;
                levelManager_Script.ZLPBuffOpenOrClose = false;
                break;
        }
    }

    public void ResetTime()
    {
        // Stopping zeroes oldTime before the coroutine restarts, so the countdown begins again
        // from full.
        StopDownTime();
        StartDownTime();
    }


    public override void DownTimeFunction(ref bool start)
    {
        // fillAmount falls from 1 to 0 as progress goes from 0 to 1; a 10 s buff is half drained
        // after 5 s. At 0 the timer stops and the base class destroys the object.
        selfimage.fillAmount = 1f - currentProgress;
        if(selfimage.fillAmount > 0f)
        {
            start = true;
        }
        else
        {
            start = false;
        }
    }

}

/*
 * Tracks the countdown UI for each active prop buff, and creates or refreshes it when a bubble is
 * tapped. Awake sets the static instance that props use to reach this object; Start caches the
 * game and level managers. QiPaoClick restarts an existing countdown of the same type. Otherwise
 * it prunes destroyed entries, finds the first empty timer slot and instantiates the matching UI
 * prefab there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class PropsManager_Script : MonoBehaviour
{
    public static PropsManager_Script instance;
    GameManager manager;
    LevelManager_Script levelManager;

    double oldTime;
    double newTime;
    //道具倒计时脚本
    [Header("道具倒计时脚本")]
    public List<PropsUI_Script> propsUI_Scripts;

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        manager = GameManager.manager;
        levelManager = LevelManager_Script.Instance;
    }
    public void GameStart()
    {
        // Gives milliseconds since the Unix epoch: .NET ticks are 100 ns, so subtracting the
        // epoch's tick count and dividing by 10000 yields ms.
        oldTime = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000L) / 10000;
    }

    //检测时间
    IEnumerator CreateSelfEffect()
    {
        while (levelManager.gameType == GameType.GameStart)
        {
            // This value is in seconds because of the extra division by 1000d; the loop runs only
            // while gameType is GameStart.
            newTime = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000L) / 10000 / 1000d;
            yield return new WaitForSeconds(0.001f);
            double currentTime = newTime - oldTime;
        }
    }

    //生成气泡点击分类
    public void QiPaoClick(PropsType propsType)
    {
        // Taps count only while gameType is GameStart; in any other state the tap does nothing.
        if(levelManager.gameType == GameType.GameStart)
        {
            Transform selfParent = null;
            List<int> selfList = new List<int>();
            for (int i = 0; i < propsUI_Scripts.Count; i++)
            {

                // Destroyed Unity objects compare equal to null, so their indices are recorded for
                // removal. A live entry of the same type only gets its timer reset, and no new UI
                // is made.
                if (propsUI_Scripts[i] != null)
                {
                    if (propsUI_Scripts[i].propsType == propsType)
                    {
                        propsUI_Scripts[i].ResetTime();
                        return;
                    }
                }
                else
                {
                    selfList.Add(i);
                }
            }

            // Indices were collected in ascending order, so each removal shifts later ones down by
            // one; subtracting removedCount corrects this. For example, recorded 1 and 3 remove
            // index 1 and then index 2.
            int removedCount = 0;
            for (int i = 0; i < selfList.Count; i++)
            {
                propsUI_Scripts.RemoveAt(selfList[i] - removedCount);
                removedCount++;
            }

            // Takes the first slot with no children. If every slot is occupied, selfParent stays
            // null and the prefab is instantiated with no parent.
            for (int i = 0; i < levelManager.propsDownTimeParent.Count; i++)
            {
                if (levelManager.propsDownTimeParent[i].childCount == 0)
                {
                    selfParent = levelManager.propsDownTimeParent[i];
                    break;
                }
            }

            PropsUI_Script selfPropsUI_Script = null;

            switch (propsType)
            {
                case PropsType.LJF:
                    selfPropsUI_Script = Instantiate(manager.propsSetting.propsUIObject.LJFPropsUI, selfParent).GetComponent<PropsUI_Script>();
                    selfPropsUI_Script.propsType = propsType;
                    break;
                case PropsType.BHZ:
                    selfPropsUI_Script = Instantiate(manager.propsSetting.propsUIObject.BHZPropsUI, selfParent).GetComponent<PropsUI_Script>();
                    selfPropsUI_Script.propsType = propsType;
                    break;
                case PropsType.ZLP:
                    selfPropsUI_Script = Instantiate(manager.propsSetting.propsUIObject.ZLPPropsUI, selfParent).GetComponent<PropsUI_Script>();
                    selfPropsUI_Script.propsType = propsType;
                    break;
            }
            Debug.Log(propsType);
            propsUI_Scripts.Add(selfPropsUI_Script);
        }
    }
}

/*
 * Polls LevelManager_Script every 0.01 s while the level is in GameStart and shows currentCarIndex
 * over carIndex as a percent label and fill bar. It switches among the level's three background
 * IDs at 33 % and 66 %. At 100 % it either wins the level or starts the boss stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelPlan_Script : MonoBehaviour
{
    public Text text;
    public LevelManager_Script levelManager_Script;
    public Image bgImage;
    public List<Image> JinDuImage;
    private void Start()
    {
        levelManager_Script = LevelManager_Script.Instance;
        StartCoroutine("UpdatePlanText");
    }

    IEnumerator UpdatePlanText()
    {
        while (levelManager_Script.gameType == GameType.GameStart)
        {
            yield return new WaitForSeconds(0.01f);
            // For example, 5 of 15 cars gives 33.33, shown as "33%" with the second background.
            float progress = ((float)levelManager_Script.currentCarIndex * 100) / levelManager_Script.carIndex;
            text.text = Mathf.Floor(progress).ToString() + "%";

            // JinDuImage needs at least two entries; entry 1 is the one whose fill tracks
            // progress.
            JinDuImage[1].fillAmount = Mathf.Floor(progress) / 100.0f;

            if (progress >= 33 && progress < 66)
            {
                SetBGSprite(1);
            }
            else if (progress >= 66)
            {
                SetBGSprite(2);
            }
            else
            {
                SetBGSprite(0);
            }

            // Once progress reaches 100, gameType leaves GameStart, so the loop exits after this
            // pass and the win or boss switch runs only once.
            if (progress >= 100)
            {

                if (!levelManager_Script.isOpenBoss)
                {
                    levelManager_Script.GameCloseOrGameSuncess(true);
                }
                else
                {
                    levelManager_Script.gameType = GameType.BossLevel;
                    levelManager_Script.OpenBossLevel();
                }
                for (int i = 0; i < JinDuImage.Count; i++)
                {
                    JinDuImage[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void SetBGSprite(int index)
    {
        // If the ID has no sprite, the current sprite stays.
        if (GameManager.manager.bgPhotoPairs.ContainsKey(levelManager_Script.bgId[index]))
        {
            bgImage.sprite = GameManager.manager.bgPhotoPairs[levelManager_Script.bgId[index]];
        }

    }
}

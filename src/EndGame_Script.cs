/*
 * Drives the end-of-level screen. Awake hides both panels. Start writes the score into every score
 * text, then shows the lose panel when GameManager.manager.WinOrDefate is above 0. Otherwise it
 * shows the win panel, lights stars by the time left and moves the level counters on in
 * GameManager and its save data. The button handlers save through Blogtest_Script before they call
 * GameManager's level transitions, so the file holds the updated level IDs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndGame_Script : MonoBehaviour
{
    /// <summary>
    /// Star images; the two-star branch indexes 0 and 1, so at least two entries are needed.
    /// </summary>
    public List < GameObject > xingxingObjects;
    public List<Text> socreText;
    public GameManager gameManager;
    public GameObject WinPanel;
    public GameObject ClosePanel;
    public Text addJoint;
    private void Awake()
    {
        
        ClosePanel.SetActive(false);
        WinPanel.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameManager.manager;
        for (int i = 0; i < socreText.Count; i++)
        {
            socreText[i].text = "x" + gameManager.scoreIndex;
        }
        if (GameManager.manager.WinOrDefate > 0)
        {
            ClosePanel.SetActive(true);
        }
        else
        {
           // endTime is the elapsed fraction from DownTimer_Script, so this is the fraction left.
           // Above 0.25 lights all stars, above 0.125 lights two, and anything else lights one:
           // endTime 0.8 leaves 0.2 and gives two stars.
           float judgeFloat = 1 - gameManager.endTime;
            Debug.LogError(judgeFloat + "   " + gameManager.endTime);
        
            WinPanel.SetActive(true);
            if (judgeFloat > 25f / 100f)
            {
                for (int i = 0; i < xingxingObjects.Count; i++)
                {
                    xingxingObjects[i].GetComponent<Image>().enabled = true;
                }
            }
            else if (judgeFloat > 12.5f / 100f)
            {
                xingxingObjects[0].GetComponent<Image>().enabled = true;
                xingxingObjects[1].GetComponent<Image>().enabled = true;
            }
            else
            {
                xingxingObjects[0].GetComponent<Image>().enabled = true;
            }
            // Level IDs only advance while the current levelID is within
            // levelMessageSettings.Count.
            if (gameManager.levelID <= gameManager.levelMessageSettings.Count)
            {
                if (UI_Manager._instance.JumpLeveltoggle.isOn)
                {

                    if (GameManager.manager.loadSaveData.LevelID+6 <= gameManager.levelMessageSettings.Count)
                    {
                        GameManager.manager.loadSaveData.LevelID +=6;
                        gameManager.levelID+=1;
                        // In both jump branches, CurrentMaxID is raised to LevelID whenever
                        // LevelID passes it.
                        if (gameManager.loadSaveData.LevelID > gameManager.loadSaveData.CurrentMaxID)
                        {
                            gameManager.loadSaveData.CurrentMaxID = GameManager.manager.loadSaveData.LevelID;
                        }
                    }
                    else
                    {
                        GameManager.manager.loadSaveData.LevelID = gameManager.levelID;
                        gameManager.loadSaveData.LevelID = gameManager.levelID;
                        if (gameManager.loadSaveData.LevelID > gameManager.loadSaveData.CurrentMaxID)
                        {
                            gameManager.loadSaveData.CurrentMaxID = GameManager.manager.loadSaveData.LevelID;
                        }
                    }

                }
                else
                {
                    // In normal mode, levelID 3 of 10 becomes 4 and CurrentMaxID becomes at least
                    // 4; on the last level, both saved IDs are set to that level.
                    if (gameManager.levelID + 1 <= gameManager.levelMessageSettings.Count)
                    {
                        if (gameManager.levelID + 1 > gameManager.loadSaveData.CurrentMaxID)
                        {
                            gameManager.loadSaveData.CurrentMaxID = gameManager.levelID + 1;
                        }
                        gameManager.levelID += 1;
                        gameManager.loadSaveData.LevelID = gameManager.levelID;
                    }
                    else
                    {
                        gameManager.loadSaveData.CurrentMaxID = gameManager.levelID;
                        gameManager.loadSaveData.LevelID = gameManager.levelID;
                    }
                }
            }
        }
       

    }
    /// <summary>
    /// Writes the save file before returning to the main menu, so the counters changed in Start are
    /// kept.
    /// </summary>
    void UnLoadLevel(bool closeOrWin)
    {   
        gameManager.GetComponent<Blogtest_Script>().SaveData();
        gameManager.ReturnMainLevelFunction(false);

    }


    public void ReturnDownLevel()
    {
        // Clearing clickJudge turns off the minus-5 step in ReturnMain and AddJoin.
        GameManager.manager.clickJudge = false;
        gameManager.GetComponent<Blogtest_Script>().SaveData();
        gameManager.ReturnDownLevelFunction();

    }

    public void ResetLevel()
    {
        gameManager.GetComponent<Blogtest_Script>().SaveData();
        gameManager.ResetLevelFunction();
    }

    public void ExitGame()
    {
        Debug.LogError("借宿");
        Application.Quit();
    }

  public void  ReturnMain(bool CloseORWin)
    {
     

            // With the jump toggle on and clickJudge set by GameClick_Script, levelID is lowered
            // by 5, which is the amount GameClick_Script added when it started the level.
            if (UI_Manager._instance.JumpLeveltoggle.isOn && !CloseORWin && GameManager.manager.clickJudge &&UI_Manager._instance.JumpLeveltoggle.isOn)
            {
                gameManager.levelID -= 5;
            }
            Debug.LogError("返回管卡");
            UnLoadLevel(CloseORWin);
            GameManager.manager.MainUIObject.SetActive(true);

    }
    public void AddJoin()
    {
        // On a loss this does what ReturnMain(false) does; on a win it passes true and skips the
        // minus-5 step.
        if (GameManager.manager.WinOrDefate > 0)
        {
            if (UI_Manager._instance.JumpLeveltoggle.isOn && GameManager.manager.clickJudge && UI_Manager._instance.JumpLeveltoggle.isOn)
            {
                gameManager.levelID -= 5;
            }
            Debug.LogError("返回管卡");
            UnLoadLevel(false);
            GameManager.manager.MainUIObject.SetActive(true);
        }
        else
        {
            Debug.LogError("返回管卡");
            UnLoadLevel(true);
            GameManager.manager.MainUIObject.SetActive(true);
        }

    }
    /// <summary>
    /// The panel shows five times the score: the score was added when the level ended, and four
    /// times more is added and saved here.
    /// </summary>
    public void OpenJoin( GameObject objects)
    {
        objects.SetActive(true);
        addJoint.text = "x" + (gameManager.scoreIndex * 5);
        GameManager.manager.jointNumber += gameManager.scoreIndex * 4;
        // The save record's Joint is synced to the new total before SaveData runs, because
        // SaveData reads loadSaveData and not jointNumber.
        GameManager.manager.loadSaveData.Joint = GameManager.manager.jointNumber;

        GameManager.manager.GetComponent<Blogtest_Script>().SaveData();

    }
}

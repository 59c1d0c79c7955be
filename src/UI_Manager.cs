/*
 * Holds the menu UI. On Awake it registers itself with GameManager, loads the two volume sliders
 * from saved settings and writes slider changes back. AddScrollRect builds one level button per
 * entry in the level data, and DestoryRect destroys them. Panels open with a scale-up animation
 * and close through their animation script.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_Manager : MonoBehaviour
{
    public static UI_Manager _instance;
    GameManager manager;

    [Header("弹窗界面")]
    public UIParent uIParent;
     
    public GameObject selfSceneUI;

    //音效和游戏背景音效
    public Slider BGMusicAudio;
    public Slider GameMusicAudio;

    public Animator AndroidStudio;
    public Animator AndroidStudio1;

    public Transform LevelUIParent;
    public GameObject LevelUI;

    public GameObject LevelSelect;
    public Toggle JumpLeveltoggle;

    public List<GameObject> UIObjects;

    /// <summary>
    /// Awake reads GameManager.manager, so GameManager must already be set when this object wakes.
    /// </summary>
    void Awake()//初始化
    {
        _instance = this;
        manager = GameManager.manager;
        manager.uI_Manager = this;

        BGMusicAudio.value = manager.loadSaveData.SettingMainAduio;
        // Each slider writes its value back to the saved settings.
        BGMusicAudio.onValueChanged.AddListener(BGMusicData);
        GameMusicAudio.value = manager.loadSaveData.SettingGameAudio;
        GameMusicAudio.onValueChanged.AddListener(GameMusicData);
    }

    //刷新UI
    public void AddScrollRect()
    {
        for (int i = 0; i < manager.SelfLevelExecldata.goods.Length; i++)
        {
            GameObject selfObject = Instantiate(LevelUI, LevelUIParent);
            selfObject.AddComponent<ButtonClick_Script>();
            selfObject.GetComponent<ButtonClick_Script>().SelfParent = LevelSelect;
            selfObject.transform.GetChild(0).GetComponent<Text>().text = (i + 1).ToString();
            // Buttons at or beyond CurrentMaxID are drawn at half opacity; CurrentMaxID 3 dims
            // labels 4 onward. Only their look changes here.
            if (i >= GameManager.manager.loadSaveData.CurrentMaxID)
            {
                Color selfColor;
                selfColor = selfObject.transform.GetChild(0).GetComponent<Text>().color;
                selfColor.a = 0.5f;
                selfObject.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                selfObject.transform.GetChild(0).GetComponent<Text>().color = selfColor;
            }
            UIObjects.Add(selfObject);
        }
    }

    //卸载UI
    public void DestoryRect()
    {
        // Destroys every tracked button and empties the list, so a later AddScrollRect starts
        // without duplicates.
        for(int i = 0; i < UIObjects.Count; i++)
        {
            Destroy(UIObjects[i]);
        }
        UIObjects.Clear();
    }

    #region UI数据存储

    //调节背景音乐数值
    void BGMusicData(float data)
    {
        GameManager.manager.loadSaveData.SettingMainAduio = data;
    }

    //调节游戏背景音乐数值
    void GameMusicData(float data)
    {
        GameManager.manager.loadSaveData.SettingGameAudio = data;
    }
    #endregion

    #region 打开关闭界面

    //打开界面
    public void OpenPanelClick(GameObject selfObject)
    {
        // Only an inactive panel that has PlaySelfAnimation_Script opens. Its first child is
        // scaled to zero if that child also has the script; otherwise the panel itself is.
        // PlayOpenAnimation then grows it from zero.
        if (!selfObject.activeInHierarchy)
        {
            if (selfObject.GetComponent<PlaySelfAnimation_Script>())
            {
                if (selfObject.transform.GetChild(0).GetComponent<PlaySelfAnimation_Script>())
                {
                    selfObject.transform.GetChild(0).localScale = Vector3.zero;
                }
                else
                {
                    selfObject.transform.localScale = Vector3.zero;
                }
                selfObject.SetActive(true);
                selfObject.GetComponent<PlaySelfAnimation_Script>().PlayOpenAnimation();

            }
        }
    }
    #endregion

    #region 关闭界面
    public void ClosePanel(GameObject selfObject)
    {
        // Does nothing for a panel without PlaySelfAnimation_Script; otherwise closing is left
        // entirely to its close animation.
        if (selfObject.GetComponent<PlaySelfAnimation_Script>())
            selfObject.GetComponent<PlaySelfAnimation_Script>().PlayCloseAnimation();
    }
    #endregion
}

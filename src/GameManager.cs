/*
 * Keeps one GameManager alive across scene loads. In Awake it turns each row of
 * SelfLevelExecldata.goods into a LevelMessageSetting and reads saved progress from loadSaveData.
 * From the saved upgrade levels it computes the prop tuning in propsSetting. Start loads the
 * "UIScenes" scene additively. The return, restart and next-level methods unload the "FirstLevel"
 * and "GameEnd" scenes and load "FirstLevel" again. The private start flag and the xiezai flag are
 * shared by these coroutines: a coroutine that finds start already set yields once and does
 * nothing, and xiezai turns away new requests until an unload sequence clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Prop tuning for the LJF, BHZ and ZLP props. SetBuffProperty overwrites the probability, duration
/// and count structs and the xJourney, probability and blood fields from saved levels, so Inspector
/// values for those last only until Awake. The prefab, UI, QiPaoDownTime and propsUpdateTime values
/// stay as set in the Inspector.
/// </summary>
[System.Serializable]
public class PropsSetting
{
    /// <summary>
    /// 道具生成概率
    /// </summary>
    [Header("道具生成概率")]
    public PropsProbability propsProbability;

    /// <summary>
    /// 道具物体
    /// </summary>
    [Header("道具物体")]
    public PropsObject propsObject;

    /// <summary>
    /// 道具持续时间
    /// </summary>
    [Header("道具持续时间")]
    public PropsSustainTime propsSustainTime;

    /// <summary>
    /// 道具UI
    /// </summary>
    [Header("道具UI")]
    public PropsUIObject propsUIObject;

    /// <summary>
    /// 道具次数
    /// </summary>
    [Header("道具次数")]
    public PropsIndex propsIndex;

    /// <summary>
    /// 正义之锤剩余路程百分比
    /// </summary>
    [Header("正义之锤剩余路程百分比")]
    public float xJourney;

    /// <summary>
    /// 正义之锤概率1为百分之百
    /// </summary>
    [Header("正义之锤概率1为百分之百")]
    public float probability;

    /// <summary>
    /// 正义之锤攻击血量
    /// </summary>
    [Header("正义之锤攻击血量")]
    public int blood;

    /// <summary>
    /// 气泡落地时间
    /// </summary>
    [Header("气泡落地时间")]
    public float QiPaoDownTime;

    /// <summary>
    /// 道具生成刷新时间
    /// </summary>
    [Header("道具生成刷新时间")]
    public float propsUpdateTime;

    /// <summary>
    /// Per-prop use counts, computed in SetBuffProperty as the floor of a value that grows linearly
    /// with the prop's saved level.
    /// </summary>
    [System.Serializable]
    public struct PropsIndex
    {
        [Header("龙卷风道具次数")]
        public int LJFIndex;
        [Header("保护罩道具次数")]
        public int BHZIndex;
        [Header("阻拦牌道具次数")]
        public int ZLPIndex;
    }


    [System.Serializable]
    public struct PropsObject
    {
        [Header("龙卷风道具")]
        public GameObject LJFProps;
        [Header("保护罩道具")]
        public GameObject BHZProps;
        [Header("阻拦牌道具")]
        public GameObject ZLPProps;
    }

    /// <summary>
    /// Chances on a 0 to 1 scale, where 1 means always.
    /// </summary>
    [System.Serializable]
    public struct PropsProbability
    {
        [Header("龙卷风道具生成概率 1为百分之百")]
        public float LJFProbability;
        [Header("保护罩道具生成概率 1为百分之百")]
        public float BHZProbability;
        [Header("阻拦牌道具生成概率 1为百分之百")]
        public float ZLPProbability;
    }

    [System.Serializable]
    public struct PropsSustainTime
    {
        [Header("龙卷风道具持续时间")]
        public float LJFSustainTime;
        [Header("保护罩道具持续时间")]
        public float BHZSustainTime;
        [Header("阻拦牌道具持续时间")]
        public float ZLPSustainTime;
    }

    [System.Serializable]
    public struct PropsUIObject
    {
        [Header("龙卷风道具倒计时UI")]
        public GameObject LJFPropsUI;
        [Header("保护罩道具倒计时UI")]
        public GameObject BHZPropsUI;
        [Header("阻拦牌道具倒计时UI")]
        public GameObject ZLPPropsUI;
    }
}
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Shared instance, set by the first GameManager whose Awake runs; any later one destroys its
    /// own GameObject.
    /// </summary>
    public static GameManager manager;
    public Camera MainCamera;
    public int levelID;
    [Header("是否隐藏车辆文字")]
    public bool hideenTextTip;
    [Header("关卡数据")]
    public List<LevelMessageSetting> levelMessageSettings;
    [Header("初始生成普通车辆数量")]
    public int NormalInitNumber;
    [Header("普通车辆间隔")]
    public float NormalInitInterval;
    [Header("放置所需要的普通车辆预制体")]
    public NormalCarType_Level normalCarType_Level;
    [Header("放置所需要的违规车辆预制体")]
    public ViolationsCar_Level violationsCar_Level;
    [Header("放置所需要的官方车辆预制体")]
    public OfficialCar_Level officialCar_Level;
    [Header("关卡特效对象")]
    public List<GameObject> levelEffectObject;
    [Header("Boss车辆")]
    public List<GameObject> bossCarParfab;

    /// <summary>
    /// 缓存数据
    /// </summary>
    [Header("缓存数据")]
    public LoadSaveData loadSaveData;

    public GameObject MainUIObject;

    /// <summary>
    /// Set at level end by LevelManager_Script.GameCloseOrGameSuncess: 0 for a win, 1 for a loss.
    /// </summary>
    public int WinOrDefate;
    /// <summary>
    /// Running score total. Awake loads it from loadSaveData.Joint, and each level end adds
    /// scoreIndex to it and saves it back.
    /// </summary>
    public int jointNumber;

    public float x1;
    public float x2;

    /// <summary>
    /// 道具设置
    /// </summary>
    [Header("buff设置")]
    public PropsSetting propsSetting;

    [Header("UI缩放速度")]
    public float UIScalseSpeed;

    /// <summary>
    /// 背景图
    /// </summary>
    [Header("背景图")]
    public List<Sprite> sprites = new List<Sprite>(); 
    /// <summary>
    /// Maps each sprite's position in sprites to that sprite. The background IDs in a level's bgId
    /// are looked up here, so they are 0-based positions in sprites.
    /// </summary>
    public Dictionary<int, Sprite> bgPhotoPairs = new Dictionary<int, Sprite>();

    public List<GameObject> startUI; //默认显示

    [HideInInspector]
    public UI_Manager uI_Manager;
    public float endTime;
    /// <summary>
    /// Written at level end as the level's currentCarIndex plus JointNumber.
    /// </summary>
    [HideInInspector]
    public int scoreIndex;
    public Data SelfLevelExecldata;
    /// <summary>
    /// Pause state toggled by the D key in Update.
    /// </summary>
    public bool stopGame;
    [Header("音效")]
    public AudioList audioList;
    public bool clickJudge;
    /// <summary>
    /// 技能最大等级
    /// </summary>
    [Header("技能最大等级")]
    public int SkillMax=50;
    private void Awake()
    {
        // Only the first instance registers itself; a duplicate destroys its own GameObject.
        if (manager == null)
        {
            manager = this;
        }
        else if (manager != this)
        {
            Destroy(gameObject);
        }
        // Keys are 0, 1, 2 and so on, in the order of the sprites list.
        for (int i = 0; i < sprites.Count; i++)
        {
            bgPhotoPairs.Add(i, sprites[i]);
        }
        // Keeps the manager, its level list and its save data alive while scenes are loaded and
        // unloaded around it.
        DontDestroyOnLoad(gameObject);
      
        // Appends one LevelMessageSetting per data row after any entries already in
        // levelMessageSettings. LevelManager_Script picks an entry by levelID - 1, so the list
        // order sets the level order.
        for (int i = 0; i < SelfLevelExecldata.goods.Length; i++)
        {
            LevelMessageSetting data = new LevelMessageSetting();
            data.throughTime = SelfLevelExecldata.goods[i].ThroughTime;
            data.instanceCarTime = SelfLevelExecldata.goods[i].InstanceCarTime;
            data.ViolationSprobaBilityLeft = SelfLevelExecldata.goods[i].ViolationSprobaBilityLeft;
            data.officialProbabilityLeft = SelfLevelExecldata.goods[i].OfficialProbabilityLeft;
            data.carIndex = (int)SelfLevelExecldata.goods[i].CarIndex;
            data.downTime = SelfLevelExecldata.goods[i].DownTime;
            // Three background IDs per level, one for each progress stage that LevelPlan_Script
            // shows.
            data.bgId = new List<int>();
            data.bgId.Add((int)SelfLevelExecldata.goods[i].Element0);
            data.bgId.Add((int)SelfLevelExecldata.goods[i].Element1);
            data.bgId.Add((int)SelfLevelExecldata.goods[i].Element2);
            data.clickSettingDataLeft.ClickOneProbability = SelfLevelExecldata.goods[i].ClickOneProbability;
            data.clickSettingDataLeft.ClickTwoProbability = SelfLevelExecldata.goods[i].ClickTwoProbability;
            data.clickSettingDataLeft.ClickThreeProbability = SelfLevelExecldata.goods[i].ClickThreeProbability;
            data.clickSettingDataLeft.ClickFourProbability = SelfLevelExecldata.goods[i].ClickFourProbability;
            data.clickSettingDataLeft.ClickFiveProbability = SelfLevelExecldata.goods[i].ClickFiveProbability;
            data.clickSettingDataLeft.DragSixProbability = SelfLevelExecldata.goods[i].DragSixProbability;
            data.clickSettingDataLeft.DragSevenProbability = SelfLevelExecldata.goods[i].DragSevenProbability;
            data.x1 = SelfLevelExecldata.goods[i].X1;
            data.x2 = SelfLevelExecldata.goods[i].X2;
            data.closeOrOpen = (int)SelfLevelExecldata.goods[i].CloseOrOpen;

            // LevelEffectID counts from 1 and 0 means no effect. For example, ID 2 picks
            // levelEffectObject[1].
            if (SelfLevelExecldata.goods[i].LevelEffectID>0)
            {
                data.levelEffectObject = levelEffectObject[(int)SelfLevelExecldata.goods[i].LevelEffectID - 1];
            }
            
            // Numeric flag: 0 gives false and any other value gives true.
            if (SelfLevelExecldata.goods[i].IsOpenBoss==0)
            {
                data.isOpenBoss = false;
            }
            else
            {
                data.isOpenBoss = true;
            }

            BossLevelSetting bossData = new BossLevelSetting();
            bossData.boosDownTime = SelfLevelExecldata.goods[i].BossDownTime;
            // Same 0-or-other rule as IsOpenBoss.
            if (SelfLevelExecldata.goods[i].BossIsClose==0)
            {
                bossData.boosIsClose = false;
            }
            else
            {
                bossData.boosIsClose = true;
            }

            bossData.createCarTime = SelfLevelExecldata.goods[i].CreateCarTime;
            bossData.createCarInterval = SelfLevelExecldata.goods[i].CreateCarInterval;
            bossData.createCarChance = SelfLevelExecldata.goods[i].CreateCarChance;

            bossData.bossCarClickIndex = (int)SelfLevelExecldata.goods[i].BossCarClickIndex;

            bossData.bossCarParfab = new List<GameObject>();
            // Boss IDs count from 1 and are used only when they fall in 1 to bossCarParfab.Count.
            // With 3 prefabs, ID 3 passes (3 + 1 > 3) and picks index 2, while ID 4 is skipped.
            // The list can therefore hold fewer than three prefabs.
            if (SelfLevelExecldata.goods[i].boss1ID>0&&bossCarParfab.Count+1 > SelfLevelExecldata.goods[i].boss1ID)
            {
                bossData.bossCarParfab.Add(bossCarParfab[(int)SelfLevelExecldata.goods[i].boss1ID - 1]);
            }
            if (SelfLevelExecldata.goods[i].boss2ID>0 && bossCarParfab.Count + 1 > SelfLevelExecldata.goods[i].boss2ID)
            {
                bossData.bossCarParfab.Add(bossCarParfab[(int)SelfLevelExecldata.goods[i].boss2ID - 1]);
            }
            if (SelfLevelExecldata.goods[i].boss3ID>0 && bossCarParfab.Count + 1 > SelfLevelExecldata.goods[i].boss3ID)
            {
                bossData.bossCarParfab.Add(bossCarParfab[(int)SelfLevelExecldata.goods[i].boss3ID - 1]);
            }
            data.bossLevelSetting = bossData;

            // Every level receives the same three prefab sets from this component.
            data.normalCarType_Level = normalCarType_Level;
            data.violationsCar_Level = violationsCar_Level;
            data.officialCar_Level = officialCar_Level;
            levelMessageSettings.Add(data);
        }
        // The lines after this call read loadSaveData for volume, score, level and upgrade levels.
        GetComponent<Blogtest_Script>().LoadStart();
        MainAudio.GetComponent<AudioSource>().volume = loadSaveData.SettingMainAduio;
        MainAudio.SetActive(true);
        jointNumber = loadSaveData.Joint;
        levelID = loadSaveData.LevelID;
        // Comes after the save data is read, because the buff values depend on the saved upgrade
        // levels.
        SetBuffProperty();
    }
    private bool start;
    // Start is called before the first frame update
    void Start()
    {

        GameStartUIScenes();
    }
    private void Update()
    {
        // Each D press flips the pause. The return stops the same press from running the unpause
        // lines below.
        if (Input.GetKeyDown(KeyCode.D))
        {
            if (!stopGame)
            {
                stopGame = true;
                Time.timeScale = 0f;
                return;
            }
            stopGame = false;
            Time.timeScale = 1f;
        }
    }
    public SliderAni sliderAni;
    /// <summary>
    /// Hides the slider, then shows the default UI objects and uI_Manager's scene UI.
    /// CloseDefaultUI undoes this.
    /// </summary>
    public void StartGame()
    {
        sliderAni.Close();

        for (int i = 0; i < startUI.Count; i++)
        {
            startUI[i].SetActive(true);
        }

        uI_Manager.selfSceneUI.SetActive(true);
    }
    public void GameStartUIScenes()
    {
        StartCoroutine(LoadLevel());
    }
    /// <summary>
    /// Loads "UIScenes" on top of the current scene. start stays set until the load reports isDone,
    /// which is checked once per frame.
    /// </summary>
    IEnumerator LoadLevel()
    {
        if (start)
        {
            yield return null;
        }
        else
        {
            start = true;
            //加载首页场景、然后加载首页入口脚本
            AsyncOperation operation = SceneManager.LoadSceneAsync("UIScenes", LoadSceneMode.Additive);
            while (!operation.isDone)
            {
                yield return null;
            }
            if (operation.isDone)
            {
                start = false;
                Debug.Log("场景加载完毕");
            }
        }
    }

    public GameObject Tip;
    public GameClick_Script gameClick_Script;
    public bool startFirstLevel;
    public void OpenTip()
    {
        Tip.SetActive(true);
        Tip.GetComponent<Teching_Script>().StartFunction();
    }
    /// <summary>
    /// Runs only once. startFirstLevel is never cleared by GameManager, so later calls return at
    /// once.
    /// </summary>
    public void OpenLevel()
    {
         if (startFirstLevel)
        {
            return;
        }
        startFirstLevel = true;
        gameClick_Script.FirstLoadLevel();
    }

    public void CloseDefaultUI()
    {
        // Also disables the two AndroidStudio components, which StartGame does not turn back on.
        uI_Manager.AndroidStudio.enabled = false;
        uI_Manager.AndroidStudio1.enabled = false;

        uI_Manager.selfSceneUI.SetActive(false);
        for (int i = 0; i < startUI.Count; i++)
        {
            startUI[i].SetActive(false);
        }
    }

    #region 游戏场景管理
    /// <summary>
    /// 卸载关卡返回首页
    /// </summary>
    public void ReturnMainLevelFunction(bool type=false)
    {
        // Turns away a second request while an unload is running. ReturnMainLevel clears xiezai
        // when it finishes.
        if (xiezai)
        {
            return;
        }
        xiezai = true;
        // true skips unloading "GameEnd".
        returnTypeLevel = type;
        StartCoroutine("ReturnMainLevel");
    }

    private bool xiezai;
    private bool returnTypeLevel;
    IEnumerator ReturnMainLevel()
    {
        if (start)
        {
            yield return null;
        }
        else
        {
            start = true;
            // Only the "FirstLevel" unload is awaited; the "GameEnd" unload runs alongside it
            // without being waited for.
            AsyncOperation operation = SceneManager.UnloadSceneAsync("FirstLevel");
            if (returnTypeLevel)
            {

            }
            else
            {
                SceneManager.UnloadSceneAsync("GameEnd");
            }
            
            while (!operation.isDone)
            {
                yield return null;
            }
            if (operation.isDone)
            {
                start = false;
                Debug.Log("场景加载完毕");
                // Brings back the menu UI and restarts the music from its beginning.
                for (int i = 0; i < startUI.Count; i++)
                {
                    startUI[i].SetActive(true);
                }
                MainAudio.GetComponent<AudioSource>().time = 0;
                MainAudio.GetComponent<AudioSource>().Play();
                MainAudio.SetActive(true);
                uI_Manager.selfSceneUI.SetActive(true);
                
                xiezai = false;
            }
        }
    }
    /// <summary>
    /// 卸载关卡重开
    /// </summary>
    public void ResetLevelFunction()
    {
        Debug.Log("新关卡");
        if (xiezai)
        {
            return;
        }
        // Music is turned off and rewound before the level is reloaded.
        manager.MainAudio.SetActive(false);
        manager.MainAudio.GetComponent<AudioSource>().time = 0;
        xiezai = true;
        StartCoroutine("ResetLevel");
    }
    /// <summary>
    /// Unloads both scenes, then loads "FirstLevel" again. xiezai is cleared as the new load
    /// starts, not when it ends. The reloaded LevelManager_Script reads levelID in its Awake, so
    /// the level played is whatever levelID holds at that point.
    /// </summary>
    IEnumerator ResetLevel()
    {
        if (start)
        {
            yield return null;
        }
        else
        {
            start = true;
            AsyncOperation operation = SceneManager.UnloadSceneAsync("FirstLevel");
            SceneManager.UnloadSceneAsync("GameEnd");
            while (!operation.isDone)
            {
                yield return null;
            }
            if (operation.isDone)
            {
                start = false;
                xiezai = false;
                SceneManager.LoadSceneAsync("FirstLevel", LoadSceneMode.Additive);
            }
        }
    }
    public GameObject MainAudio;

    ///返回下一关
    public void ReturnDownLevelFunction()
    {
        Debug.Log("新关卡");
        if (xiezai)
        {
            return;
        }
        MainAudio.SetActive(false);
        MainAudio.GetComponent<AudioSource>().time = 0;
        xiezai = true;
        StartCoroutine("ReturnDownLevel");
    }
    /// <summary>
    /// Same unload-and-reload steps as ResetLevel. Which level comes next depends only on levelID,
    /// for example after SetLevel.
    /// </summary>
    IEnumerator ReturnDownLevel()
    {
        if (start)
        {
            yield return null;
        }
        else
        {
            start = true;
            AsyncOperation operation = SceneManager.UnloadSceneAsync("FirstLevel");
            SceneManager.UnloadSceneAsync("GameEnd");
            while (!operation.isDone)
            {
                yield return null;
            }
            if (operation.isDone)
            {
                start = false;
                xiezai = false;
                SceneManager.LoadSceneAsync("FirstLevel", LoadSceneMode.Additive);
            }
        }
    }
    #endregion


    /// <summary>
    /// Linear scaling from the saved levels, where level 1 gives the base values. For example,
    /// LJFLevel 1 gives probability 0.155, 4.05 s and floor(1.08) = 1 use. LJFLevel 13 gives
    /// floor(1.08 + 12 × 0.08) = floor(2.04) = 2 uses. At level 50 (SkillMax), LJFProbability
    /// reaches 0.155 + 49 × 0.005 = 0.4.
    /// </summary>
    public void SetBuffProperty()
    {
        propsSetting.propsProbability.LJFProbability = 0.155f + ((loadSaveData.LJFLevel-1) * 0.005f);
        propsSetting.propsProbability.BHZProbability = 0.053f + ((loadSaveData.BHZLevel-1) * 0.003f);
        propsSetting.propsProbability.ZLPProbability = 0.053f + ((loadSaveData.ZLPLevel - 1) * 0.003f);

        propsSetting.propsSustainTime.LJFSustainTime = 4.05f +  ((loadSaveData.LJFLevel-1) * 0.05f);
        propsSetting.propsSustainTime.BHZSustainTime = 2.06f +  ((loadSaveData.BHZLevel - 1) * 0.06f);
        propsSetting.propsSustainTime.ZLPSustainTime = 3.07f +  ((loadSaveData.ZLPLevel - 1) * 0.07f);

        propsSetting.propsIndex.LJFIndex =(int)(Mathf.Floor(1.08f +  ((loadSaveData.LJFLevel - 1) * 0.08f)));
        propsSetting.propsIndex.BHZIndex = (int)(Mathf.Floor(1.04f +  ((loadSaveData.BHZLevel - 1) * 0.04f)));
        propsSetting.propsIndex.ZLPIndex = (int)(Mathf.Floor(1.04f +  ((loadSaveData.ZLPLevel - 1) * 0.04f)));

        // Falls by one point per level and is kept on a 0 to 100 scale: level 1 gives 74 and level
        // 11 gives 64. The probability below stays on a 0 to 1 scale.
        propsSetting.xJourney = (0.74f +  ((loadSaveData.ZYZCLevel - 1) * -0.01f))*100;
        propsSetting.probability = 0.105f +  ((loadSaveData.ZYZCLevel - 1) * 0.005f);
        propsSetting.blood =(int)(Mathf.Floor(1.04f +  ((loadSaveData.ZYZCLevel - 1) * 0.04f)));
    }
    /// <summary>
    /// Counts from 1, since LevelManager_Script reads entry levelID - 1. The value is saved and
    /// takes effect the next time a level scene wakes.
    /// </summary>
    public void SetLevel(int index)
    {
        levelID = index;
        loadSaveData.LevelID = index;
        GetComponent<Blogtest_Script>().SaveData();
    }
    public void OpenXieYi()
    {
        XieYi.SetActive(true);
    }
    public GameObject XieYi;
    public int XY;
    /// <summary>
    /// Hides the panel, sets XY to 1, initializes the SDK through Main_Script and then saves.
    /// </summary>
    public void XieYiTongYi()
    {
        XieYi.SetActive(false);
        XY = 1;
        manager.gameObject.GetComponent<Main_Script>().SDKInit();
        GetComponent<Blogtest_Script>().SaveData();
    }
    public Transform TipTextParent;
    public GameObject TipTextPrefab;
    public GameObject TipTextObjects;
    /// <summary>
    /// Keeps at most one tip on screen by destroying the previous instance before creating a new
    /// one under TipTextParent.
    /// </summary>
    public void SetTipText(string message)
    {
        if (TipTextObjects)
        {
            Destroy(TipTextObjects);
        }
        TipTextObjects =  Instantiate(TipTextPrefab, TipTextParent);
        TipTextObjects.GetComponent<TipText_Script>().Message = message;
    }
}

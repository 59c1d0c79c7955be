/*
 * Sets up and runs a single level inside the additively loaded level scene. Awake copies the
 * LevelMessageSetting at GameManager.levelID - 1 into this component, gives the right lane the
 * left lane's values, and turns the click and drag weights into arrays. ReturnCarType and
 * ReturnNormalType pick random variants from those arrays with GetRandomWeightedIndex.
 * OpenBossLevel stops normal traffic and plays a transition whose callback spawns the boss cars.
 * GameCloseOrGameSuncess ends the level once: it records and saves the score, then loads
 * "GameEnd". Each new level's Awake overwrites Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// 点击与拖拽类型的设置
/// </summary>
[System.Serializable]
public struct ClickSettingData
{
    /// <summary>
    ///需要点击1次的概率
    /// </summary>
    [Header("需要点击1次的概率")]
    public float ClickOneProbability;

    /// <summary>
    ///需要点击2次的概率
    /// </summary>
    [Header("需要点击2次的概率")]
    public float ClickTwoProbability;

    /// <summary>
    ///需要点击3次的概率
    /// </summary>
    [Header("需要点击3次的概率")]
    public float ClickThreeProbability;

    /// <summary>
    ///需要点击4次的概率
    /// </summary>
    [Header("需要点击4次的概率")]
    public float ClickFourProbability;

    /// <summary>
    ///需要点击5次的概率
    /// </summary>
    [Header("需要点击5次的概率")]
    public float ClickFiveProbability;


    /// <summary>
    /// 需要拖动6次的概率
    /// </summary>
    [Header("需要拖动6次的概率")]
    public float DragSixProbability;


    /// <summary>
    /// 需要拖动7次的概率
    /// </summary>
    [Header("需要拖动7次的概率")]
    public float DragSevenProbability;
}
/// <summary>
/// 车辆类型
/// </summary>
public enum VehicleType
{
    Normal,
    Violations,
    Official
}

public class LevelManager_Script : MonoBehaviour
{
    #region  关卡数据设置
    public static LevelManager_Script Instance;
    [Header("初始通过时间")]
    public float throughTime;
    [Header("每隔多少秒判断一次车辆产生")]
    public float instanceCarTime=0.5f; //每隔0.5秒
    [Header("每隔0.5秒违规概率 0-1之前 小于设定数值为正常，大于为违规 : 左侧车道")]
    public float ViolationSprobaBilityLeft;
    [Header("每隔0.5秒不产生违规车辆时 产生官方概率 左")]
    public float officialProbabilityLeft;

    [Header("每隔0.5秒违规概率 0-1之前 小于设定数值为正常，大于为违规 :右侧车道")]
    public float ViolationsprobaBilityRight;
    [Header("每隔0.5秒不产生违规车辆时 产生官方概率 右")]
    public float officialProbabilityRight;
    [Header("需要点击违规车辆的次数")]
    public int carIndex;
    /// <summary>
    /// Progress counter. LevelPlan_Script divides it by carIndex, and at 100 % the level is won or
    /// moves to the boss stage.
    /// </summary>
    public int currentCarIndex;
    [Header("关卡倒计时时长")]
    public float downTime;
    [Header("3个背景场地ID")]
    public List<int> bgId;
    [Header("当前关卡运行状态")]
    public GameType gameType;
    [Header("点击或拖拽车辆类型概率设置 左")]
    public ClickSettingData clickSettingDataLeft;
    [Header("点击或拖拽车辆类型概率设置 右")]
    public ClickSettingData clickSettingDataRight;
    [Header("0 代表违规车辆通过结束 1 代表通过不结束")]
    public int closeOrOpen;

    [Header("放置所需要的普通车辆预制体")]
    public NormalCarType_Level normalCarType_Level;
   
    [Header("放置所需要的违规车辆预制体")]
    public ViolationsCar_Level violationsCar_Level;

    [Header("放置所需要的官方车辆预制体")]
    public OfficialCar_Level officialCar_Level;
    [Header("关卡特效对象")]
    public GameObject levelEffectObject;

    [Header("是否打开进入boss阶段开关")]
    public bool isOpenBoss;

    [Header("Boss关卡数据设定")]
    public BossLevelSetting bossLevelSetting;

    public float x1;
    public float x2;
    #endregion
    public float LevelPlan;
    private GameManager gameManager;
    private LevelMessageSetting levelMessageSetting;

    

    /// <summary>
    /// The seven click and drag weights in GetProbabilData order. They do not need to sum to 1.
    /// </summary>
    public float[] returnDataLeft;
    public float[] returnDataRight;
    /// <summary>
    /// Added to currentCarIndex when the level's score is computed.
    /// </summary>
    public int JointNumber;
    private void Awake()
    {
        
        Instance = this;
        gameManager = GameManager.manager;
        // levelID counts from 1: level 1 reads entry 0. A levelID of 0 or one above the list count
        // has no entry.
        levelMessageSetting = gameManager.levelMessageSettings[gameManager.levelID - 1];

        throughTime = levelMessageSetting.throughTime;
        instanceCarTime = levelMessageSetting.instanceCarTime;
        ViolationSprobaBilityLeft = levelMessageSetting.ViolationSprobaBilityLeft;
        // The right-lane fields take the left-lane values, so both lanes use one set of odds.
        ViolationsprobaBilityRight = levelMessageSetting.ViolationSprobaBilityLeft;
        officialProbabilityLeft = levelMessageSetting.officialProbabilityLeft;
        officialProbabilityRight = levelMessageSetting.officialProbabilityLeft;
        
        x1 = levelMessageSetting.x1;
        x2 = levelMessageSetting.x2;

        carIndex = levelMessageSetting.carIndex;
        
        downTime = levelMessageSetting.downTime;
        bgId = levelMessageSetting.bgId;
        clickSettingDataLeft = levelMessageSetting.clickSettingDataLeft;
        clickSettingDataRight = levelMessageSetting.clickSettingDataLeft;
        closeOrOpen = levelMessageSetting.closeOrOpen;
        // Built after both structs are assigned, because the arrays copy their values.
        returnDataLeft = GetProbabilData(clickSettingDataLeft);
        returnDataRight = GetProbabilData(clickSettingDataRight);

        normalCarType_Level = levelMessageSetting.normalCarType_Level;
        violationsCar_Level = levelMessageSetting.violationsCar_Level;
        officialCar_Level = levelMessageSetting.officialCar_Level;
        levelEffectObject = levelMessageSetting.levelEffectObject;
        isOpenBoss = levelMessageSetting.isOpenBoss;

        bossLevelSetting = levelMessageSetting.bossLevelSetting;

        // One equal weight per official car prefab; with 4 prefabs, each gets 0.25. With no
        // prefabs the array is empty and GetRandomWeightedIndex returns 0.
        returnNormalType = new float[officialCar_Level.OfficialCarArray.Count];
        for (int i = 0; i < officialCar_Level.OfficialCarArray.Count; i++)
        {
            returnNormalType[i] = 1.0f / officialCar_Level.OfficialCarArray.Count;
        }
    }
    public Transform levelEffectParent;
    public CaptureMode_Script captureMode_Script;
    public DownTimer_Script downTimer_Script;
    public GameObject GuoChangDongHua;
    // Start is called before the first frame update
    void Start()
    {
        // Adds the prop spawner at runtime, so the level scene needs no prefab setup for it.
        gameObject.AddComponent<PropsCreateMove_Script>();
        if (levelEffectObject != null)
        {
            // Placed half the screen height from its anchor, then switched to looping so it keeps
            // playing all level.
            GameObject effectObj = Instantiate(levelEffectObject, levelEffectParent);
            effectObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Screen.height / 2);
            effectObj.GetComponent<ParticleSystem>().Play();
            var main = effectObj.GetComponent<ParticleSystem>().main;
            main.loop = true;  
        }
    }
    /// <summary>
    /// 浮动道具气泡Parent
    /// </summary>
    [Header("浮动道具气泡Parent")]
    public Transform QiPaoParent;

    /// <summary>
    /// 道具倒计时UIparent
    /// </summary>
    [Header("道具倒计时UIparent")]
    public List<Transform> propsDownTimeParent;

    public GameObject YouXiang;
    public GameObject YouXiangendPostion;

    public GameObject YouXiangParent;

    [HideInInspector]
    public bool LJFBuffOpenOrClose;
    [HideInInspector]
    public bool BHZBuffOpenOrClose;

    [HideInInspector]
    public bool ZLPBuffOpenOrClose;
    [HideInInspector]
    public BuffScript buffScript;
    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenBossLevel()
    {

        // Ends the countdown and stops car spawning on all four lanes before the transition, so no
        // normal cars appear during the boss stage.
        downTimer_Script.EndTime();

        captureMode_Script.uIObjectParent.LeftNormalLanes.GetComponent<Road_Script>().StopCreateCar();
        captureMode_Script.uIObjectParent.RightNormalLanes.GetComponent<Road_Script>().StopCreateCar();

        captureMode_Script.uIObjectParent.LeftEmergencyLane.GetComponent<Road_Script>().StopCreateCar();
        captureMode_Script.uIObjectParent.RightEmergencyLane.GetComponent<Road_Script>().StopCreateCar();

        GuoChangDongHua.SetActive(true);
        // The callback is assigned before Detection so that it is set when the animation check
        // runs.
        GuoChangDongHua.GetComponent<PlayAnimation_Script>().action = InitBossCar;
        GuoChangDongHua.GetComponent<PlayAnimation_Script>().Detection();

    }
    /// <summary>
    /// 左右应急车道各1辆车
    /// </summary>
    public void InitBossCar()
    {
        // Spawns boss cars on both emergency lanes and starts the boss timer.
        captureMode_Script.uIObjectParent.LeftEmergencyLane.GetComponent<Road_Script>().StartInitBossCar();
        captureMode_Script.uIObjectParent.RightEmergencyLane.GetComponent<Road_Script>().StartInitBossCar();
        downTimer_Script.StartBossTime();
      
    }
    public List<GameObject> luzhang;
    public GameObject longjuanfengRight;
    public GameObject longjuanfengLeft;
    public GameObject DwonCar;
    public Transform AudioParent;
    /// <summary>
    /// 游戏结束和结束
    /// </summary>
    public void GameCloseOrGameSuncess(bool Judge)
    {
        // Makes the level end run once; later wins or losses are ignored.
        if (gameType == GameType.GameEnd)
        {
            return;
        }
        AudioParent.gameObject.SetActive(false);
        // For example, 12 cars handled plus a JointNumber of 3 gives 15. That is added to the
        // running total and saved before "GameEnd" loads.
        gameManager.scoreIndex = Instance.currentCarIndex + Instance.JointNumber;
        gameType = GameType.GameEnd;
        gameManager.WinOrDefate = Judge ? 0 : 1;
        gameManager.jointNumber += gameManager.scoreIndex;
        gameManager.loadSaveData.Joint = gameManager.jointNumber;
        gameManager.GetComponent<Blogtest_Script>().SaveData();
        // Loaded additively. GameManager's return, restart and next-level methods unload it later.
        SceneManager.LoadSceneAsync("GameEnd", LoadSceneMode.Additive);
        Debug.Log(Judge ? "胜利" : "失败");
    }


    /// <summary>
    /// true selects the right lane's weights and false the left's. The result is a 0-based index
    /// into the seven click or drag weights, so index 0 is ClickOneProbability.
    /// </summary>
    public int ReturnCarType(bool leftOrRight)
    {
        int index = 0;
    
        if (leftOrRight)
        {
             index = GetRandomWeightedIndex(returnDataRight);
            Debug.Log(index);
        }
        else
        {
             index = GetRandomWeightedIndex(returnDataLeft);
            Debug.Log(index);
        }
        return index;
    }
  
    private float[] returnNormalType;
    /// <summary>
    /// 返回普通车辆类型 随机返回
    /// </summary>
    /// <returns></returns>
    public int ReturnNormalType()
    {
        
        return GetRandomWeightedIndex(returnNormalType);
    }


    /// <summary>
    /// Each index is tried against the untried weight. With {0.5, 0.3, 0.2}, index 0 wins when the
    /// roll is below 0.5. Otherwise the sum drops to 0.5 and index 1 wins with chance 0.3/0.5,
    /// which is 0.3 overall. Else it falls to index 2. With all weights zero, Random.Range(0, 0) is
    /// 0, no check passes, and the last index is returned.
    /// </summary>
    public static int GetRandomWeightedIndex(float[] weights)
    {
        // Get the total sum of all the weights.
        float weightSum = 0f;
        for (int i = 0; i < weights.Length; ++i)
        {
            weightSum += weights[i];
        }
        // Step through all the possibilities, one by one, checking to see if each one is selected.
        int index = 0;
        int lastIndex = weights.Length - 1;
        while (index < lastIndex)
        {
            // Do a probability check with a likelihood of weights[index] / weightSum.
            if (UnityEngine.Random.Range(0f, weightSum) < weights[index])
            {
                return index;
            }
            // Remove the last item from the sum of total untested weights and try again.
            weightSum -= weights[index++];
        }

        // No other item was selected, so return very last index.
        return index;
    }

    /// <summary>
    /// 返回判断数组
    /// </summary>
    private float[] GetProbabilData(ClickSettingData clickSettingData)
    {
        // Fixed order: indices 0 to 4 hold the five click weights and 5 to 6 the two drag weights.
        // ReturnCarType's result follows the same order.
        List<float> temp = new List<float>();
        temp.Add(clickSettingData.ClickOneProbability);
        temp.Add(clickSettingData.ClickTwoProbability);
        temp.Add(clickSettingData.ClickThreeProbability);
        temp.Add(clickSettingData.ClickFourProbability);
        temp.Add(clickSettingData.ClickFiveProbability);
        temp.Add(clickSettingData.DragSixProbability);
        temp.Add(clickSettingData.DragSevenProbability);
        float[] returnData = new float[temp.Count];
        for (int i = 0; i < temp.Count; i++)
        {
            returnData[i] = temp[i];
        }
        return returnData;
    }

}

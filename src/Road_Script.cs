/*
 * Runs one road lane. In Start, road_Type chooses a coroutine that spawns normal traffic or
 * emergency-lane cars as children of this lane; StartInitBossCar starts a boss-car spawner. Each
 * spawner loops while isopen is true and the level stays in its game mode. Every prefab list is
 * picked from with equal weights through LevelManager_Script.GetRandomWeightedIndex. Normal spawn
 * timing speeds up with progress (currentCarIndex over carIndex, as a percent). Update keeps
 * RoadSize current and lays out the emergency-lane objects; StopCreateCar halts the normal and
 * emergency spawners and removes every car on the lane.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Road_Script : MonoBehaviour
{
    [Header("车道类型设置")]
    public Road_Type road_Type;
    [Header("方向设置")]
    public CarDirection roadDirection;
    [HideInInspector]
    public Vector2 RoadSize;
    RectTransform selfRect;
    [Header("Y占比")]
    public float CarSizeAccountedY;

    /// <summary>
    /// oldTime is the elapsed-time counter for every spawner coroutine; each resets it to 0 when it
    /// starts and after each spawn.
    /// </summary>
    float newTime, oldTime;

    /// <summary>
    /// The spawners check isopen before their first wait, so if it is false when one starts, that
    /// coroutine ends at once.
    /// </summary>
    public bool isopen;


    public GameObject longjuanfeng;
    public GameObject luzhang;

    // Start is called before the first frame update
    void Start()
    {
        selfRect = gameObject.GetComponent<RectTransform>();
        // Only NormalRoad and EmergencyRoad start a spawner here; any other value starts none.
        switch (road_Type)
        {
            case Road_Type.NormalRoad:
                StartCoroutine("UpdateNormalCar_Function");
                break;
            case Road_Type.EmergencyRoad:
                StartCoroutine("UpdateEmergencyCar_Function");
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        RoadSize = selfRect.sizeDelta;
        if (road_Type == Road_Type.EmergencyRoad)
        {
            // The width follows the lane and the height is 33/32 of it.
            longjuanfeng.GetComponent<RectTransform>().sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().sizeDelta.x, gameObject.GetComponent<RectTransform>().sizeDelta.x * (33f / 32f));
            switch (roadDirection)
            {
                case CarDirection.Left:
                    // Left lanes pin luzhang to the top edge and right lanes to the bottom, inset
                    // by half its height; e.g. screen height 1920 and luzhang height 200 gives y
                    // 860.
                    luzhang.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, (Screen.height / 2) - (luzhang.GetComponent<RectTransform>().sizeDelta.y / 2));
                    break;
                case CarDirection.Right:
                    luzhang.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0 - (Screen.height / 2) + (luzhang.GetComponent<RectTransform>().sizeDelta.y / 2));
                    break;
            }
        }
    }

    //关闭创建车辆的协程
    public void StopCreateCar()
    {
        // Stopping by name works only because these coroutines were started with the string
        // overload of StartCoroutine.
        StopCoroutine("UpdateNormalCar_Function");
        StopCoroutine("UpdateEmergencyCar_Function");
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            // Only children that carry a Car_Script are removed, through their own DestroySelf.
            if (gameObject.transform.GetChild(i).gameObject.GetComponent<Car_Script>() != null)
            {
                gameObject.transform.GetChild(i).gameObject.GetComponent<Car_Script>().DestroySelf();
            }

        }
    }

    public void StartInitBossCar()
    {
        StartCoroutine("UpdateBossCar_Function");
    }



    IEnumerator UpdateNormalCar_Function()
    {
        // Start and end points lie half a lane height beyond the screen edges, so cars enter and
        // leave off screen. Left lanes run upward, right lanes downward. E.g. screen 1920 and lane
        // 1920 gives -1920 to 1920 for Left.
        float startPointY = 0f, coefficient = 0f, endPointY = 0f;
        switch (roadDirection)
        {
            case CarDirection.Left:
                startPointY = 0 - (Screen.height / 2) - (selfRect.sizeDelta.y / 2);
                coefficient = GameManager.manager.NormalInitInterval;
                endPointY = (Screen.height / 2) + (selfRect.sizeDelta.y / 2);
                break;
            case CarDirection.Right:
                startPointY = (Screen.height / 2) + (selfRect.sizeDelta.y / 2);
                coefficient = GameManager.manager.NormalInitInterval;
                endPointY = 0 - (Screen.height / 2) - (selfRect.sizeDelta.y / 2);
                break;
        }
        // Pre-fills NormalInitNumber cars, the i-th with coefficient i * NormalInitInterval, so
        // they start staggered; e.g. interval 0.5 gives 0, 0.5, 1.
        for (int i = 0; i < GameManager.manager.NormalInitNumber; i++)
        {
            CreateNormalCar(startPointY, i * coefficient, endPointY);
        }
        oldTime = 0;
        bool start = true;
        // StartTime is fixed when the coroutine starts: x1 * (1 - progress * x2), with progress 0
        // to 100. E.g. x1 2, x2 0.005 and 40% progress give 2 * 0.8 = 1.6.
        float StartTime = LevelManager_Script.Instance.x1 * (1 - (ReturnProgress() * LevelManager_Script.Instance.x2));
        // The loop ends when isopen goes false or the mode leaves GameStart, and must be
        // restarted.
        while (start && isopen && LevelManager_Script.Instance.gameType == GameType.GameStart)
        {
            oldTime += Time.deltaTime;
            yield return null;
            // The interval is StartTime / (progress + GameManager x1) * GameManager x2, re-read
            // each frame, so it shrinks as progress rises. E.g. 1.6 / 40 * 10 gives 0.4 s. With
            // both progress and GameManager x1 at 0, the interval is infinite and no car spawns.
            if (oldTime > StartTime / (ReturnProgress() + GameManager.manager.x1) * GameManager.manager.x2)
            {
                oldTime = 0;
                // Cars spawned in the loop get coefficient 0, unlike the staggered initial batch.
                CreateNormalCar(startPointY, 0, endPointY);
            }
        }
    }

    IEnumerator UpdateEmergencyCar_Function()
    {
        int first = 0;
        oldTime = 0;
        bool start = true;
        while (start && isopen && LevelManager_Script.Instance.gameType == GameType.GameStart)
        {
            oldTime += Time.deltaTime;
            yield return null;
            // first == 0 forces one car on the first pass after the initial yield; after that, one
            // car every instanceCarTime seconds.
            if (oldTime > LevelManager_Script.Instance.instanceCarTime || first == 0)
            {
                oldTime = 0;
                //开始出发
                CreateEmergencyCar();
                first++;
            }
        }
    }

    IEnumerator UpdateBossCar_Function()
    {
        int first = 0;
        oldTime = 0;
        bool start = true;
        while (start && isopen && LevelManager_Script.Instance.gameType == GameType.BossLevel)
        {
            oldTime += Time.deltaTime;
            yield return null;
            // Same pattern as the emergency spawner, timed by createCarInterval; ReturnBossCar may
            // still decline to create a car.
            if (oldTime > LevelManager_Script.Instance.bossLevelSetting.createCarInterval || first == 0)
            {
                oldTime = 0;
                //开始出发
                CreateBossCar();
                first++;
            }
        }

    }
    void CreateEmergencyCar()
    {
        Car_Script car_Script = null;
        // The first roll picks a violation car when it is below the side's violation probability;
        // otherwise a second roll picks an official car. E.g. violation 0.3 and official 0.5: 0.2
        // gives a violation car; 0.6 then 0.4 gives an official car; 0.6 then 0.7 spawns nothing.
        float RandomNum = UnityEngine.Random.Range(0f, 1f);
        switch (roadDirection)
        {
            case CarDirection.Left:
                if (RandomNum < LevelManager_Script.Instance.ViolationSprobaBilityLeft)
                {
                    //生成违规车辆
                    car_Script = SetCarProbabilType(false);

                    if (car_Script == null)
                    {
                        return;
                    }
                    car_Script.carType = CarType.ViolationsCar;
                }
                else
                {
                    float RandomNum1 = UnityEngine.Random.Range(0f, 1f);
                    if (LevelManager_Script.Instance.officialProbabilityLeft > RandomNum1)
                    {
                        //生成官方车辆
                        car_Script = ReturnCar(LevelManager_Script.Instance.officialCar_Level.OfficialCarArray);
                        if (car_Script == null)
                        {
                            return;
                        }
                        car_Script.carType = CarType.OfficialCar;
                    }
                }
                break;
            case CarDirection.Right:
                if (RandomNum < LevelManager_Script.Instance.ViolationsprobaBilityRight)
                {
                    //生成违规车辆
                    car_Script = SetCarProbabilType(true);

                    if (car_Script == null)
                    {
                        return;
                    }
                    car_Script.carType = CarType.ViolationsCar;
                }
                else
                {
                    float RandomNum1 = UnityEngine.Random.Range(0f, 1f);
                    if (LevelManager_Script.Instance.officialProbabilityRight > RandomNum1)
                    {
                        //生成官方车辆
                        car_Script = ReturnCar(LevelManager_Script.Instance.officialCar_Level.OfficialCarArray);
                        if (car_Script == null)
                        {
                            return;
                        }
                        car_Script.carType = CarType.OfficialCar;
                    }
                }

                break;
        }
        // The direction is set only when a car was created; the early returns leave nothing
        // behind.
        if (car_Script != null)
        {
            car_Script.carDirection = roadDirection;
        }
    }

    /// <summary>
    /// Maps the index from ReturnCarType to a prefab list. Indices 0 to 4 give Click cars with
    /// CliclIndex 1 to 5; 5 and 6 give Drag cars with CliclIndex 1 and 2. Any other index returns
    /// null. Only the two drag lists are checked for being empty.
    /// </summary>
    Car_Script SetCarProbabilType(bool leftOrRight)
    {
        Car_Script car = null;
        switch (LevelManager_Script.Instance.ReturnCarType(leftOrRight))
        {
            case 0:
                car = ReturnCar(LevelManager_Script.Instance.violationsCar_Level.ClickOneProbability_Array);
                if (car == null)
                {
                    return null;
                }
                car.clickType = ClickType.Click;
                car.CliclIndex = 1;
                break;
            case 1:
                car = ReturnCar(LevelManager_Script.Instance.violationsCar_Level.ClickTwoProbability_Array);
                if (car == null)
                {
                    return null;
                }
                car.clickType = ClickType.Click;
                car.CliclIndex = 2;
                break;
            case 2:
                car = ReturnCar(LevelManager_Script.Instance.violationsCar_Level.ClickThreeProbability_Array);
                if (car == null)
                {
                    return null;
                }
                car.clickType = ClickType.Click;
                car.CliclIndex = 3;
                break;
            case 3:
                car = ReturnCar(LevelManager_Script.Instance.violationsCar_Level.ClickFourProbability_Array);
                if (car == null)
                {
                    return null;
                }
                car.clickType = ClickType.Click;
                car.CliclIndex = 4;
                break;
            case 4:
                car = ReturnCar(LevelManager_Script.Instance.violationsCar_Level.ClickFiveProbability_Array);
                if (car == null)
                {
                    return null;
                }
                car.clickType = ClickType.Click;
                car.CliclIndex = 5;
                break;
            case 5:
                if (LevelManager_Script.Instance.violationsCar_Level.DragSixProbability_Array.Count == 0)
                {
                    return null;
                }
                car = ReturnCar(LevelManager_Script.Instance.violationsCar_Level.DragSixProbability_Array);
                if (car == null)
                {
                    return null;
                }
                car.clickType = ClickType.Drag;
                car.CliclIndex = 1;
                break;
            case 6:
                if (LevelManager_Script.Instance.violationsCar_Level.DragSevenProbability_Array.Count == 0)
                {
                    return null;
                }
                car = ReturnCar(LevelManager_Script.Instance.violationsCar_Level.DragSevenProbability_Array);
                if (car == null)
                {
                    return null;
                }
                car.clickType = ClickType.Drag;
                car.CliclIndex = 2;
                break;
        }
        return car;
    }

    //返回一个Car_Script
    Car_Script ReturnCar(List<GameObject> objects)
    {
        // Each prefab has equal weight. A null entry at the chosen index returns null and creates
        // nothing; otherwise the car is created as a child of this lane.
        int index = LevelManager_Script.GetRandomWeightedIndex(GetCarArrayData(objects));
        if (objects[index] == null)
        {
            return null;
        }
        GameObject game = Instantiate(objects[index], transform);
        return game.GetComponent<Car_Script>();
    }

    void CreateNormalCar(float YPoint, float coefficient, float YEndPoint)
    {
        Car_Script car_Script = ReturnCar(LevelManager_Script.Instance.normalCarType_Level.NormalCarArray);
        if (car_Script == null)
        {
            return;
        }
        car_Script.carDirection = roadDirection;
        car_Script.carType = CarType.NormalCar;
        // StartTime falls by 0.07 per progress percent: 10 at 0%, 6.5 at 50% and 3 at 100%.
        car_Script.StartTime = 10f - (ReturnProgress() * 0.07f);
        car_Script.normalStartPointY = YPoint;
        car_Script.coefficient = coefficient;
        car_Script.normalEndPointY = YEndPoint;
    }

    void CreateBossCar()
    {
        Car_Script car_Script = ReturnBossCar();
        if (car_Script != null)
        {
            car_Script.carType = CarType.BossCar;
            car_Script.CliclIndex = LevelManager_Script.Instance.bossLevelSetting.bossCarClickIndex;
            car_Script.carDirection = roadDirection;
        }
    }

    Car_Script ReturnBossCar()
    {
        // The roll lies in 0 to 0.1, so createCarChance is read on that scale: 0.05 spawns about
        // half the time, and 0.1 or more nearly always spawns.
        float RandomNum = UnityEngine.Random.Range(0f, 0.1f);
        List<GameObject> objects = LevelManager_Script.Instance.bossLevelSetting.bossCarParfab;
        if (RandomNum < LevelManager_Script.Instance.bossLevelSetting.createCarChance)
        {
            if (objects.Count > 0)
            {
                int index = LevelManager_Script.GetRandomWeightedIndex(GetCarArrayData(objects));
                GameObject game = Instantiate(objects[index], transform);
                return game.GetComponent<Car_Script>();
            }
            else
            {
                return null;
            }

        }
        return null;
    }

    //返回进度条计算数据
    float ReturnProgress()
    {
        // Progress as a percentage; e.g. 30 of 120 cars gives 25. A carIndex of 0 gives infinity
        // or NaN.
        return ((float)LevelManager_Script.Instance.currentCarIndex / LevelManager_Script.Instance.carIndex) * 100f;
    }

    float[] GetCarArrayData(List<GameObject> objects)
    {
        float[] floats = new float[objects.Count];
        for (int i = 0; i < objects.Count; i++)
        {
            // Every prefab gets 1/n, e.g. 0.25 each for four prefabs.
            floats[i] = 1.0f / objects.Count;
        }
        return floats;
    }
}

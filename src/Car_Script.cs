/*
 * Drives one UI car along a vertical road. Start sizes the car from its parent and sprite,
 * attaches a ClickCar_Script or DragCar_Script, moves it just past one screen edge, sets its
 * crossing time and starts one movement coroutine chosen by carType. Each coroutine steps the
 * RectTransform's y every frame: Left cars toward larger y, Right cars toward smaller y. It shows
 * the image after the first placed frame, and it destroys the car or reports false to
 * LevelManager_Script when the car passes the far edge or runs out of time. Update keeps the size
 * current and applies level buffs. Hits come from SubIndexFunction, DetectionBuff and ChuiZi: they
 * lower CliclIndex or destroy the car, step through the sprite and particle stages held in
 * setCarSize_Script, and several change LevelManager_Script.currentCarIndex, whose ratio to
 * carIndex (ReturnProgress) shortens later crossing times.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects a RectTransform, an Image, a SetCarSize_Script and a CarText_Script on the same object,
/// an assigned carImage_Script, and a parent with a RectTransform, because Start, SetCarScale and
/// the coroutines fetch all of these without null checks.
/// </summary>
public class Car_Script : MonoBehaviour
{

    public CarType carType;
    public ClickType clickType;
    /// <summary>
    /// Hits still needed to remove the car. A click subtracts one and a buff subtracts several;
    /// once a click or ChuiZi takes it to zero or below, the car is destroyed and keeps its
    /// particle effects.
    /// </summary>
    public int CliclIndex;
    public CarDirection carDirection;

    /// <summary>
    /// Seconds the car should take to cross. The emergency and normal coroutines recompute it every
    /// frame from level progress, so it shrinks as more cars are cleared; the boss coroutine keeps
    /// the value set in Start.
    /// </summary>
    public float StartTime;
    private LevelManager_Script levelManager_Script;
    /// <summary>
    /// Seconds since the movement coroutine began. Time.deltaTime is added before each yield, and
    /// the emergency and boss paths end the car once this exceeds StartTime.
    /// </summary>
    public float newTime;
    double oldTime;

    float xiaohaoTime;

    private RectTransform selfRect;

    public SetCarSize_Script setCarSize_Script;
    public CarImage_Script carImage_Script;
    [Header("是否开启旋转Y值而不是X值 ")]
    public bool RotationDetection;
    [Header("是否开启车辆点击动画 打勾为开启")]
    public bool isOpenAnimation;
    [Header("车辆动画设置")]
    public CarAnimationSetting carAnimationSetting;
    public GameObject bhz;
    public GameObject Audio;
    /// <summary>
    /// 记录运动管卡开始时的位置Y
    /// </summary>
    [HideInInspector]
    public float normalStartPointY;
    /// <summary>
    /// 记录运动管卡结束时的位置Y
    /// </summary>
    [HideInInspector]
    public float normalEndPointY;
    /// <summary>
    /// 记录运动管卡结束时的速度系数
    /// </summary>
    [HideInInspector]
    public float coefficient ;
    /// <summary>
    /// Fraction of the path, from 0 to 1, at which the car is placed on its first coroutine pass.
    /// Start computes it only for NormalCar; other types keep the serialized value.
    /// </summary>
    public float endCoefficient;
    public  int normalType;
    Image image;
    /// <summary>
    /// Chooses the looping siren of an OfficialCar: true plays audioList.JingChe, false plays
    /// audioList.JiuHuChe.
    /// </summary>
    public bool jiuhucheOrJingChe;
    System.Action action;
    /// <summary>
    /// Set on the first tornado hit so that DetectionBuff applies that buff only once per car, even
    /// while the car stays within range for several frames.
    /// </summary>
    bool ljfAttack;


    CarAnimation_Script carAnimation_Script;
    /// <summary>
    /// Effects spawned as children of the car. They are reparented to the car's parent before the
    /// car is destroyed, so they outlive it.
    /// </summary>
    List<Particle_Script> particle_Scripts = new List<Particle_Script>();
    /// <summary>
    /// Percentage of the path still ahead of a Left emergency car: 100 at startPos and 0 at endPos.
    /// </summary>
    public float number;
    /// <summary>
    /// Set once the car passes the journey window, so the hammer chance in Start_EmergencyCarMove
    /// is rolled at most once per car.
    /// </summary>
    bool subBlood;

    /// <summary>
    /// Step applied to y on the current frame. The end checks also use it, so a car is ended when
    /// it is more than one step past endPos.
    /// </summary>
    public float distance;
    public float distance1;
    public float distance2;
    /// <summary>
    /// Order matters here. SetCarScale reads both image and selfRect, so they must be cached first.
    /// Both Images start hidden, and the coroutine enables carImage_Script.selfImage only after the
    /// car has been moved to its start spot.
    /// </summary>
    private void Start()
    {
        gameObject.GetComponent<Image>().enabled = false;
        carImage_Script.selfImage.enabled = false;
        image = gameObject.GetComponent<Image>();
        levelManager_Script = LevelManager_Script.Instance;
        
        setCarSize_Script = transform.GetComponent<SetCarSize_Script>();
        selfRect = transform.GetComponent<RectTransform>();


        // Sizes the car before the positions below use selfRect.sizeDelta.y to push it fully past
        // the screen edge.
        SetCarScale();
        switch (carType)
        {
            case CarType.ViolationsCar:
                switch (clickType)
                {
                    case ClickType.Click:
                        gameObject.AddComponent<ClickCar_Script>();
                        break;
                    case ClickType.Drag:
                        gameObject.AddComponent<DragCar_Script>();
                        break;
                }

                switch (carDirection)
                {
                    case CarDirection.Left:
                        // Places the car half its height beyond the lower edge. Screen.height / 2
                        // is integer division: for a height of 1081 and a car 100 high, y = -540 -
                        // 50 = -590.
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, 0 - Screen.height / 2 - selfRect.sizeDelta.y / 2);
                        break;
                    case CarDirection.Right:
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, Screen.height / 2 + selfRect.sizeDelta.y / 2);
                        break;
                }
                // Shortens the crossing time as the level progresses, down to 0.75 of throughTime
                // at 100 % progress. Example: throughTime 8 and progress 40 give 8 × (1 − 0.1) =
                // 7.2 seconds.
                StartTime = levelManager_Script.throughTime * (1 - ReturnProgress() * 0.0025f);
                break;
            case CarType.OfficialCar:
                if (jiuhucheOrJingChe)
                {
                    // Looping siren parented to the car. Update silences it when the game ends,
                    // and it is destroyed along with the car.
                    InstanceAudio(GameManager.manager.audioList.JingChe, true);
                }
                else
                {
                    InstanceAudio(GameManager.manager.audioList.JiuHuChe, true);
                }
                // Start_EmergencyCarMove replaces this after its first yield with the same
                // progress-scaled formula used for ViolationsCar.
                StartTime = levelManager_Script.throughTime;
                gameObject.AddComponent<ClickCar_Script>();
                switch (carDirection)
                {
                    case CarDirection.Left:
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, 0 - Screen.height / 2 - selfRect.sizeDelta.y / 2);
                        break;
                    case CarDirection.Right:
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, Screen.height / 2 + selfRect.sizeDelta.y / 2);
                        break;
                }
                break;
            case CarType.NormalCar:
                // Start_NormalCarMove recomputes StartTime after its first yield as x1 × (1 −
                // progress × x2), so this value is never used for movement.
                StartTime = levelManager_Script.x1 - (1 - ReturnProgress() * levelManager_Script.x2);
                switch (carDirection)
                {
                    case CarDirection.Left:
                        // Turns the configured offset into a fraction of the start-to-end span.
                        // Example: coefficient 200, start −300 and end 500 give 200 / 800 = 0.25.
                        endCoefficient = coefficient / (normalEndPointY - normalStartPointY);
                        break;
                    case CarDirection.Right:
                        endCoefficient = coefficient / (normalStartPointY - normalEndPointY);
                        break;
                }
                // Clamped so the first placement stays between startPos and endPos. A reversed or
                // negative span yields a negative ratio, which becomes 0.
                if (endCoefficient > 1)
                {
                    endCoefficient = 1;
                }
                else if (endCoefficient < 0)
                {
                    endCoefficient = 0;
                }
                gameObject.AddComponent<ClickCar_Script>();
                break;
            case CarType.BossCar:
                StartTime = levelManager_Script.bossLevelSetting.createCarTime;
                gameObject.AddComponent<ClickCar_Script>();
                switch (carDirection)
                {
                    case CarDirection.Left:
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, 0 - Screen.height / 2 - selfRect.sizeDelta.y / 2);
                        break;
                    case CarDirection.Right:
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, Screen.height / 2 + selfRect.sizeDelta.y / 2);
                        break;
                }
                break;
        }

        // Called last, because the coroutines read StartTime, endCoefficient and the position set
        // above.
        SetCarMove();
    }
    private void Update()
    {
        // Re-run every frame so the car follows changes in its parent's width and in its sprite,
        // which SubIndexFunction and CarSubBlood swap between damage stages.
        SetCarScale();
        DetectionBuff();
        // The looping siren is only parented to the car, so it would keep playing after the game
        // ends unless it is switched off here.
        if (levelManager_Script.gameType == GameType.GameEnd)
        {
            if (Audio != null&&Audio.activeInHierarchy)
            {
                Audio.SetActive(false);
            }
        }
    }
    float ReturnProportion()
    {
        // Height-to-width ratio of the sprite's texture. The float cast avoids integer division: a
        // 128×256 texture gives 2, not 0.
        return (float)image.sprite.texture.height / image.sprite.texture.width;
    }
    void SetCarScale()
    {
        // Width is the parent's width × SizeProportionX, and height keeps the texture ratio.
        // Example: parent 400, proportion 0.25 and ratio 2 give a 100 × 200 car.
        selfRect.sizeDelta = new Vector2(gameObject.transform.parent.GetComponent<RectTransform>().sizeDelta.x * setCarSize_Script.SizeProportionX , gameObject.transform.parent.GetComponent<RectTransform>().sizeDelta.x 
            * setCarSize_Script.SizeProportionX * ReturnProportion());
        if (bhz != null)
        {
            // The protective overlay is twice the car's height wide, and its height is that width
            // scaled by a fixed factor.
            bhz.GetComponent<RectTransform>().sizeDelta = new Vector2(selfRect.sizeDelta.y * 2, selfRect.sizeDelta.y * 2 * 0.8470149f);
        }

    }
    /// <summary>
    /// Per-frame buff checks. ViolationsCar reacts to the tornado and to the road barrier,
    /// OfficialCar shows or hides its shield overlay, and the other types do nothing.
    /// </summary>
    void DetectionBuff()
    {
        int index;
        switch (carType)
        {
            case CarType.ViolationsCar:
                GameObject longjuanfeng = null;
                switch (carDirection)
                {
                    case CarDirection.Left:
                        // Each direction is paired with the tornado on the opposite side.
                        longjuanfeng = levelManager_Script.longjuanfengRight;
                        break;
                    case CarDirection.Right:
                        longjuanfeng = levelManager_Script.longjuanfengLeft;
                        break;
                }
                // Fires when the two anchored positions are within 30 units, the car has not
                // already been hit, and the tornado buff is enabled.
                if (Vector2.Distance(selfRect.anchoredPosition, longjuanfeng.GetComponent<RectTransform>().anchoredPosition) <= 30 && !ljfAttack && levelManager_Script.LJFBuffOpenOrClose)
                {
                    ljfAttack = true;
                    index = CliclIndex;
                    // Example: with buffindex 5 and CliclIndex 3 the car is closed and 3 is added
                    // to currentCarIndex. With buffindex 2 and CliclIndex 3 the car keeps 1 hit
                    // and shows the particles of its next damage stage.
                    if (levelManager_Script.buffScript.LJFBuff_Script.buffindex - CliclIndex >= 0)
                    {
                        CarClose(index);
                    }
                    else
                    {
                        index = levelManager_Script.buffScript.LJFBuff_Script.buffindex;
                        CarSubBlood(index,true);
                    }
                    // Played after DestroySelf may have run; Destroy only takes effect at the end
                    // of the frame, so the car's position is still valid for placing the sound.
                    InstanceAudio(GameManager.manager.audioList.LJFChuFa);
                }

                // Checked every frame while the barrier buff script exists. The car is removed
                // only if SubBuffIndex(1) returns true.
                if (levelManager_Script.buffScript.ZLP_Script != null)
                {
                    float farEdgeY = 0;

                    switch (carDirection)
                    {
                        case CarDirection.Left:
                            farEdgeY = Screen.height / 2 + selfRect.sizeDelta.y / 2;
                            // Because farEdgeY minus half the car's height is just Screen.height /
                            // 2, this fires once the car's leading edge plus one barrier height
                            // reaches the top edge.
                            if (selfRect.anchoredPosition.y + selfRect.sizeDelta.y / 2 + levelManager_Script.luzhang[0].GetComponent<RectTransform>().sizeDelta.y >= farEdgeY - selfRect.sizeDelta.y / 2)
                            {
                                if (levelManager_Script.buffScript.ZLP_Script.SubBuffIndex(1))
                                {
                                    DestroySelf();
                                    InstanceAudio(GameManager.manager.audioList.ZLPChuFa);
                                }
                            }
                            break;
                        case CarDirection.Right:
                            farEdgeY = 0 - Screen.height / 2 - selfRect.sizeDelta.y / 2;
                            // Mirror of the Left test: the car's lower edge minus one barrier
                            // height reaches −Screen.height / 2.
                            if (selfRect.anchoredPosition.y - selfRect.sizeDelta.y / 2 - levelManager_Script.luzhang[0].GetComponent<RectTransform>().sizeDelta.y <= farEdgeY + selfRect.sizeDelta.y / 2)
                            {
                                if (levelManager_Script.buffScript.ZLP_Script.SubBuffIndex(1))
                                {
                                    DestroySelf();
                                    InstanceAudio(GameManager.manager.audioList.ZLPChuFa);
                                }
                            }
                            break;
                    }
                }
                break;
            case CarType.OfficialCar:
                // The overlay is visible exactly while the shield buff script exists. bhz must
                // therefore be assigned on every OfficialCar.
                if (levelManager_Script.buffScript.BHZ_Script != null)
                {
                    bhz.SetActive(true);
                }
                else
                {
                    bhz.SetActive(false);
                }
                break;
            case CarType.NormalCar:
                break;
            case CarType.BossCar:
                break;
        }
    }

    /// <summary>
    /// Removes the car outright. All remaining hits are credited to currentCarIndex through index.
    /// </summary>
    void CarClose(int index)
    {
        CliclIndex = 0;

        levelManager_Script.currentCarIndex += index;
        DestroySelf();
    }
    /// <summary>
    /// Applies several hits at once. It drops index − 1 sprite and particle stages, while keeping
    /// at least one sprite, then plays the next particle stage if judge is true, credits index, and
    /// shows the new first sprite. Example: index 3 drops two stages and plays the third.
    /// </summary>
    void CarSubBlood(int index,bool judge=false)
    {
        CliclIndex -= index;
        for (int i = 0; i < index - 1; i++)
        {
            if (setCarSize_Script.sprites.Count > 1)
            {
                setCarSize_Script.sprites.RemoveAt(0);
                setCarSize_Script.paricles.RemoveAt(0);
            }
        }
        // The stage reached is played and removed only when judge is true; with judge false it
        // stays queued.
        if (setCarSize_Script.paricles.Count > 0)
        {
            if (judge)
            {
                for (int j = 0; j < setCarSize_Script.paricles[0].gameObjects.Count; j++)
                {
                    Particle_Script particle_Script = Instantiate(setCarSize_Script.paricles[0].gameObjects[j], this.transform).AddComponent<Particle_Script>();
                    particle_Scripts.Add(particle_Script);
                }
                setCarSize_Script.paricles.RemoveAt(0);
            }
        }
        levelManager_Script.currentCarIndex += index;
        // Assumes at least one sprite remains, which the Count > 1 guard in the loop preserves.
        gameObject.GetComponent<Image>().sprite = setCarSize_Script.sprites[0];
    }
    /// <summary>
    /// Handles one player hit. Nothing happens once the game has ended or while
    /// GameManager.manager.stopGame is set.
    /// </summary>
    public void SubIndexFunction()
    {
        if (levelManager_Script.gameType == GameType.GameEnd)
        {
            return;
        }
        if (GameManager.manager.stopGame)
        {
            return;
        }
        switch (carType)
        {
            case CarType.ViolationsCar:
                Debug.LogError("违规车辆点击");
                CliclIndex--;
                InstanceAudio(GameManager.manager.audioList.WeiGuiCheLiangDianJi);
                // Hits remain: show the next damage sprite and play the next particle stage,
                // consuming both from the front of their lists.
                if (CliclIndex > 0)
                {
                    if (setCarSize_Script.sprites.Count > 0)
                    {
                        gameObject.GetComponent<Image>().sprite = setCarSize_Script.sprites[0];
                        setCarSize_Script.sprites.RemoveAt(0);
                    }
                    if (setCarSize_Script.paricles.Count > 0)
                    {
                        for (int i = 0; i < setCarSize_Script.paricles[0].gameObjects.Count; i++)
                        {
                            Particle_Script particle_Script = Instantiate(setCarSize_Script.paricles[0].gameObjects[i], this.transform).AddComponent<Particle_Script>();
                            particle_Scripts.Add(particle_Script);
                        }
                        setCarSize_Script.paricles.RemoveAt(0);
                    }
                }
                else
                {
                    // On the last hit the car is destroyed, but the rest of this case still runs,
                    // because Destroy is deferred to the end of the frame.
                    CarDestroy();
                }
                // A flying icon starts at the car and is sent to YouXiangendPostion. Every
                // ViolationsCar hit also adds one to currentCarIndex.
                GameObject youXiangObject = Instantiate(levelManager_Script.YouXiang, levelManager_Script.YouXiangParent.transform);
                youXiangObject.transform.position = this.gameObject.transform.position;
                YouXiangDongHua_Script dongHua_Script = youXiangObject.GetComponent<YouXiangDongHua_Script>();
                dongHua_Script.destination = levelManager_Script.YouXiangendPostion.transform.position;
                dongHua_Script.OldObject = levelManager_Script.YouXiangendPostion;
                levelManager_Script.currentCarIndex++;
                break;
            case CarType.OfficialCar:
                // Without the shield buff, the hit costs points. With it, a successful
                // SubBuffIndex(1) absorbs the hit and only plays the shield sound; a failed one
                // costs points as if there were no shield.
                if (!levelManager_Script.BHZBuffOpenOrClose)
                {
                    OffCarClickFunction();
                    InstanceAudio(GameManager.manager.audioList.WuBaoHuZhaoCheliang);
                }
                else if (levelManager_Script.buffScript.BHZ_Script.SubBuffIndex(1))
                {
                    InstanceAudio(GameManager.manager.audioList.BaoHuZhaoCheLiang);
                }
                else
                {
                    InstanceAudio(GameManager.manager.audioList.WuBaoHuZhaoCheliang);
                    OffCarClickFunction();
                }
                break;
            case CarType.NormalCar:
                break;
            case CarType.BossCar:
                // A boss hit advances its damage stage like a violation hit, but it counts into
                // JointNumber instead of currentCarIndex.
                CliclIndex--;
                if (CliclIndex > 0)
                {
                    if (setCarSize_Script.sprites.Count > 0)
                    {
                        gameObject.GetComponent<Image>().sprite = setCarSize_Script.sprites[0];
                        setCarSize_Script.sprites.RemoveAt(0);
                    }
                    if (setCarSize_Script.paricles.Count > 0)
                    {
                        for (int i = 0; i < setCarSize_Script.paricles[0].gameObjects.Count; i++)
                        {
                            Particle_Script particle_Script = Instantiate(setCarSize_Script.paricles[0].gameObjects[i], this.transform).AddComponent<Particle_Script>();
                            particle_Scripts.Add(particle_Script);
                        }
                        setCarSize_Script.paricles.RemoveAt(0);
                    }
                }
                else
                {
                    // Final boss hit: play the next particle stage, remove the click handler,
                    // reparent the effects so they survive, then destroy the car.
                    if (setCarSize_Script.paricles.Count > 0)
                    {
                        for (int i = 0; i < setCarSize_Script.paricles[0].gameObjects.Count; i++)
                        {
                            Particle_Script particle_Script = Instantiate(setCarSize_Script.paricles[0].gameObjects[i], this.transform).AddComponent<Particle_Script>();
                            particle_Scripts.Add(particle_Script);
                        }
                        setCarSize_Script.paricles.RemoveAt(0);
                    }
                    Destroy(gameObject.GetComponent<ClickCar_Script>());
                    for (int j = 0; j < particle_Scripts.Count; j++)
                    {
                        if (particle_Scripts[j] != null)
                        {
                            particle_Scripts[j].transform.SetParent(this.transform.parent);
                        }
                    }
                    Destroy(this.gameObject);
                }
                levelManager_Script.JointNumber++;
                break;
        }
        // Removing and re-adding CarAnimation_Script restarts the click animation on every hit.
        if(isOpenAnimation)
        {
            if (carAnimation_Script != null)
            {
                Destroy(gameObject.GetComponent<CarAnimation_Script>());
            }
            carAnimation_Script = gameObject.AddComponent<CarAnimation_Script>();
        }
    }
    /// <summary>
    /// Spawns a sound object from AudioPrefab at the car's position. With closeOrOpen true the
    /// sound loops as a child of the car and is kept in Audio; otherwise it plays once under
    /// AudioParent, so it survives the car, and gets an AudioPlay_Script.
    /// </summary>
    private void InstanceAudio(AudioClip audioClip, bool closeOrOpen = false)
    {
        GameObject audio = null;
        if (closeOrOpen)
        {
            audio = Instantiate(GameManager.manager.audioList.AudioPrefab, this.transform);
            Audio = audio;
        }
        else
        {
            audio = Instantiate(GameManager.manager.audioList.AudioPrefab, levelManager_Script.AudioParent);
        }
        audio.transform.position = this.gameObject.transform.position;

        AudioSource audio_Source = audio.GetComponent<AudioSource>();
        audio_Source.enabled = true;
        if (closeOrOpen)
        {
            audio_Source.clip = audioClip;
            audio_Source.loop = true;
        }
        else
        {
            audio_Source.clip = audioClip;
            audio_Source.loop = false;
            audio.AddComponent<AudioPlay_Script>();
        }
        audio_Source.Play();
    }
    /// <summary>
    /// Final removal. It plays the last particle stage, clears the stage list, removes the click or
    /// drag handler, reparents the spawned effects and destroys the car. DestroySelf and the last
    /// ViolationsCar hit both end here.
    /// </summary>
    private void CarDestroy()
    {
        if (setCarSize_Script.paricles.Count > 0)
        {
            // Uses the last stage rather than the first, so a car destroyed early still shows the
            // final effect.
            for (int i = 0; i < setCarSize_Script.paricles[setCarSize_Script.paricles.Count - 1].gameObjects.Count; i++)
            {
                Particle_Script particle_Script = Instantiate(setCarSize_Script.paricles[setCarSize_Script.paricles.Count - 1].gameObjects[i], this.transform).AddComponent<Particle_Script>();
                particle_Scripts.Add(particle_Script);
            }
            setCarSize_Script.paricles.Clear();
        }
        if (gameObject.GetComponent<ClickCar_Script>() != null)
        {
            Destroy(gameObject.GetComponent<ClickCar_Script>());
        }
        else
        {
            Destroy(gameObject.GetComponent<DragCar_Script>());
        }
        // Null entries are skipped because spawned effects may already be destroyed.
        for (int k = 0; k < particle_Scripts.Count; k++)
        {
            if (particle_Scripts[k] != null)
            {
                particle_Scripts[k].transform.SetParent(this.transform.parent);
            }
        }
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Penalty for hitting an unshielded OfficialCar. The first particle stage plays each time
    /// without being removed, and progress drops by a tenth of carIndex, rounded down.
    /// </summary>
    private void OffCarClickFunction()
    {
        CliclIndex--;
        if (setCarSize_Script.paricles.Count > 0)
        {
            for (int i = 0; i < setCarSize_Script.paricles[0].gameObjects.Count; i++)
            {
                Particle_Script particle_Script = Instantiate(setCarSize_Script.paricles[0].gameObjects[i], this.transform).AddComponent<Particle_Script>();
                particle_Scripts.Add(particle_Script);
            }
        }

        // Example: carIndex 45 gives a deduction of 4, so currentCarIndex 10 becomes 6. A value of
        // 4 or less becomes 0 rather than going negative.
        int Deductions = (int)Mathf.Floor(levelManager_Script.carIndex * 0.1f);
        if (levelManager_Script.currentCarIndex - Deductions > 0)
        {
            levelManager_Script.currentCarIndex = levelManager_Script.currentCarIndex - Deductions;
        }
        else
        {
            levelManager_Script.currentCarIndex = 0;
        }

    }
    /// <summary>
    /// Starts the coroutine by name, which is what lets OnDestroy stop it by name. ViolationsCar
    /// and OfficialCar share the emergency routine.
    /// </summary>
    public void SetCarMove()
    {
        oldTime = 0;

        switch (carType)
        {
            case CarType.NormalCar:
                StartCoroutine("Start_NormalCarMove");
                break;
            case CarType.ViolationsCar:
                StartCoroutine("Start_EmergencyCarMove");
                break;
            case CarType.OfficialCar:
                StartCoroutine("Start_EmergencyCarMove");
                break;
            case CarType.BossCar:
                StartCoroutine("Start_BossCarMove");
                break;
        }
    }

    public void DestroySelf()
    {
        CarDestroy();
    }
    /// <summary>
    /// Runs only while gameType is GameStart; any other state ends the loop and leaves the car
    /// where it is.
    /// </summary>
    IEnumerator Start_EmergencyCarMove()
    {
        bool start = true;
        double data = 0;
        while (start && levelManager_Script.gameType == GameType.GameStart)
        {

            // Time accumulates before the yield, while the movement below runs in the frame after
            // it.
            newTime += Time.deltaTime;
            yield return null;
            float startPos = 0;
            float endPos = 0;
            StartTime = levelManager_Script.throughTime * (1 - ReturnProgress() * 0.0025f);
            

            switch (carDirection)
            {
                case CarDirection.Left:
                    startPos = 0 - Screen.height / 2 - selfRect.sizeDelta.y / 2;
                    endPos = Screen.height / 2 + selfRect.sizeDelta.y / 2;

                    // Remaining distance divided by remaining time, times the frame time, so the
                    // car arrives when newTime reaches StartTime even as StartTime shrinks.
                    // Example: 600 units left, StartTime 10, newTime 4 and Time.deltaTime 0.02
                    // give 600 / 6 × 0.02 = 2.
                    distance = (endPos - startPos -(selfRect.anchoredPosition.y - startPos) )/ (StartTime -newTime) * Time.deltaTime;
                    // data is 0 only on the first pass, when the car is placed at its start
                    // fraction instead of being stepped; the loops only ever compare it with zero.
                    if (data != 0)
                    {
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, selfRect.anchoredPosition.y + distance);

                        number = ((endPos - selfRect.anchoredPosition.y) / (endPos - startPos)) * 100;




                        if (carType == CarType.ViolationsCar && !subBlood)
                        {
                           // Rolls the hammer chance once, when the travelled percentage is
                           // strictly within 5 of xJourney. Example: xJourney 50 opens the window
                           // between 45 % and 55 % travelled.
                           if (100-((endPos - selfRect.anchoredPosition.y) / (endPos - startPos)) * 100 < GameManager.manager.propsSetting.xJourney+5&&
                                100 - ((endPos - selfRect.anchoredPosition.y) / (endPos - startPos)) * 100> GameManager.manager.propsSetting.xJourney-5)
                            {
                                subBlood = true;
                                if (Random.Range(0, 1f) < GameManager.manager.propsSetting.probability)
                                {
                                    // The spawned hammer calls back ChuiZi through its action
                                    // field.
                                    Instantiate(levelManager_Script.DwonCar, transform).GetComponent<ChuiZi_Script>().action = ChuiZi;
                                    InstanceAudio(GameManager.manager.audioList.ZYZCChuFa);
                                }
                               
                            }



                        }
                    }
                    else
                    {
                        // First pass: startPos + span × endCoefficient. With 0 the car starts
                        // fully hidden past the lower edge.
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, startPos + (endPos - startPos) * endCoefficient);
                    }
                    // Ends the car once it is more than one step past endPos or its time is up. An
                    // escaping ViolationsCar reports false to the level manager only when
                    // closeOrOpen is 0.
                    if ((selfRect.anchoredPosition.y- distance>endPos && data != 0) || StartTime < newTime)
                    {
                        switch (carType)
                        {
                            case CarType.NormalCar:
                                Destroy(this.gameObject);
                                break;
                            case CarType.ViolationsCar:
                                if (levelManager_Script.closeOrOpen == 0)
                                {
                                    levelManager_Script.GameCloseOrGameSuncess(false);
                                }
                                Destroy(this.gameObject);
                                break;
                            case CarType.OfficialCar:
                                Destroy(this.gameObject);
                                break;
                        }
                        start = false;
                    }
                    break;
                case CarDirection.Right:
                    startPos = Screen.height / 2 + selfRect.sizeDelta.y / 2;
                    endPos = 0 - Screen.height / 2 - selfRect.sizeDelta.y / 2;
                    // Right cars move at a constant speed: span × Time.deltaTime / StartTime.
                    // Example: a 1100-unit span, StartTime 10 and Time.deltaTime 0.02 give 2.2
                    // units per frame.
                    distance = (startPos - endPos) * (Time.deltaTime / StartTime);


                    if (data != 0)
                    {
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, selfRect.anchoredPosition.y - distance);

                        if (carType == CarType.ViolationsCar&&!subBlood)
                        {
                            // (y − endPos) / span is the fraction still ahead for a Right car, so
                            // this is the same travelled-percentage window as for Left.
                            if (100-((selfRect.anchoredPosition.y -endPos) / (startPos - endPos)) * 100 < GameManager.manager.propsSetting.xJourney+5 &&
                                100-((selfRect.anchoredPosition.y - endPos) / (startPos - endPos)) * 100 > GameManager.manager.propsSetting.xJourney-5)
                            {
                                subBlood = true;
                                if (Random.Range(0, 1f) < GameManager.manager.propsSetting.probability)
                                {
                                    GameObject chuiZi = Instantiate(levelManager_Script.DwonCar, transform);
                                    // Flips the hammer vertically to match a car moving toward
                                    // smaller y.
                                    chuiZi.transform.localScale = new Vector3(1, -1);
                                    chuiZi.GetComponent<ChuiZi_Script>().action = ChuiZi;
                                    InstanceAudio(GameManager.manager.audioList.ZYZCChuFa);
                                }
                                    
                            }


                        }
                    }
                    else
                    {
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, startPos - (startPos - endPos) * endCoefficient);
                    }

                    if ((selfRect.anchoredPosition.y + distance < endPos && data != 0) || StartTime < newTime)
                    {
                        switch (carType)
                        {
                            case CarType.NormalCar:
                                Destroy(this.gameObject);
                                break;
                            case CarType.ViolationsCar:
                                if (levelManager_Script.closeOrOpen == 0)
                                {
                                    levelManager_Script.GameCloseOrGameSuncess(false);
                                }
                                Destroy(this.gameObject);
                                break;
                            case CarType.OfficialCar:
                                Destroy(this.gameObject);
                                break;
                        }
                        start = false;
                    }
                    break;
            }
            // Runs once, on the first pass after placement. Right cars are turned 180° about Y
            // when RotationDetection is set and about Z otherwise; then the image and the text are
            // shown.
            if (!carImage_Script.selfImage.enabled && data != 0)
            {
                if (carDirection == CarDirection.Right)
                {
                    if (RotationDetection)
                    {
                        selfRect.rotation= Quaternion.Euler(0,-180,0); 
                    }
                    else
                    {
                        selfRect.rotation = Quaternion.Euler(0, 0, -180);
                    }
                    
                }
                carImage_Script.selfImage.enabled = true;
                gameObject.GetComponent<CarText_Script>().OpenText();
            }
            // Recorded after the first pass so that every later pass steps the car instead of
            // placing it.
            data = (System.DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000;
        }
    }
    /// <summary>
    /// Hammer damage. If hits remain after blood, the stages advance with particles; otherwise the
    /// car is closed. Example: CliclIndex 5 and blood 2 leave 3, while CliclIndex 2 and blood 2
    /// close the car and credit 2.
    /// </summary>
    public void ChuiZi()
    {
        if (CliclIndex - GameManager.manager.propsSetting.blood > 0)
        {
            CarSubBlood(GameManager.manager.propsSetting.blood, true);
        }
        else
        {
            CarClose(CliclIndex);
        }
    }
    /// <summary>
    /// 正常管卡
    /// </summary>
    /// <returns></returns>
    IEnumerator Start_NormalCarMove()
    {
        // Normal cars move at a constant speed and are simply destroyed at the far edge; they
        // never affect the outcome of the game.
        bool start = true;
        double data = 0;
        
        while (start && levelManager_Script.gameType == GameType.GameStart)
        {
            float startPos = 0;
            float endPos = 0;

            newTime += Time.deltaTime;
            yield return null;
          
            // Example: x1 6, x2 0.004 and progress 50 give 6 × (1 − 0.2) = 4.8 seconds per
            // crossing.
            StartTime = levelManager_Script.x1 * (1 - ReturnProgress() * levelManager_Script.x2);

            
            switch (carDirection)
            {
                case CarDirection.Left:
                    startPos = 0 - Screen.height / 2 - selfRect.sizeDelta.y / 2;
                    endPos = Screen.height / 2 + selfRect.sizeDelta.y / 2;
                    distance = (endPos - startPos) * (Time.deltaTime / StartTime);

                    if (data != 0)
                    {
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, selfRect.anchoredPosition.y +distance);
                    }
                    else
                    {
                        // The first pass places the car at endCoefficient along the path, so
                        // normal cars can begin partway along the road.
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, startPos + (endPos - startPos) * endCoefficient);
                    }

                    // Destroyed only once the car's lower edge has passed endPos, so it leaves the
                    // view fully.
                    if (selfRect.anchoredPosition.y - selfRect.sizeDelta.y/2 > endPos && data != 0)
                    {
                        Destroy(this.gameObject);
                    }
                    break;
                case CarDirection.Right:
                    startPos = Screen.height / 2 + selfRect.sizeDelta.y / 2;
                    endPos = 0 - Screen.height / 2 - selfRect.sizeDelta.y / 2;
                    if (endCoefficient != 0)
                    {
                       
                        distance = ((startPos - endPos) * (Time.deltaTime / StartTime));
                    }
                    else
                    {
                        distance = (startPos - endPos) * (Time.deltaTime / StartTime);
                    }

                    distance2 = startPos - endPos;
                    distance1 = Time.deltaTime * StartTime;
                    if (data != 0)
                    {
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, selfRect.anchoredPosition.y - distance);
                    }
                    else
                    {
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, startPos - (startPos - endPos) * endCoefficient);
                    }

                    // No first-pass guard here; a car placed with endCoefficient 1 sits exactly at
                    // endPos, and the test fails for any positive distance.
                    if ((selfRect.anchoredPosition.y + distance < endPos))
                    {
                        Destroy(this.gameObject);
                    }
                    break;
            }
            if (!carImage_Script.selfImage.enabled && data != 0)
            {
                if (carDirection == CarDirection.Right)
                {
                    if (RotationDetection)
                    {
                        selfRect.rotation = Quaternion.Euler(0, -180, 0);
                    }
                    else
                    {
                        selfRect.rotation = Quaternion.Euler(0, 0, -180);
                    }
                }

                carImage_Script.selfImage.enabled = true;
                gameObject.GetComponent<CarText_Script>().OpenText();
            }
            data = (System.DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000;
        }
    }

    /// <summary>
    /// 当车辆种类为 车辆种类为:BossCar时
    /// </summary>
    /// <returns></returns>
    IEnumerator Start_BossCarMove()
    {
        // Loops only while gameType is BossLevel. StartTime keeps the createCarTime set in Start.
        bool start = true;
        double data = 0;
        while (start && levelManager_Script.gameType == GameType.BossLevel)
        {
            // Each pass waits for WaitForSeconds and then one more frame, so a pass spans at least
            // two frames, while newTime and distance each use a single Time.deltaTime.
            yield return new WaitForSeconds(0.001f);
            float startPos = 0;
            float endPos = 0;
           
            newTime += Time.deltaTime;
            yield return null;
            switch (carDirection)
            {
                case CarDirection.Left:
                    startPos = 0 - Screen.height / 2 - selfRect.sizeDelta.y / 2;
                    endPos = Screen.height / 2 + selfRect.sizeDelta.y / 2;
                    // Same remaining-distance over remaining-time step as the emergency Left case.
                    distance = ((endPos - startPos) - (selfRect.anchoredPosition.y - startPos)) / (StartTime - newTime) * Time.deltaTime;

                    if (data != 0)
                    {
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, selfRect.anchoredPosition.y + distance);
                    }
                    else
                    {
                        // Boss cars always start exactly at startPos and ignore endCoefficient.
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, startPos);
                    }
                    if ((selfRect.anchoredPosition.y - distance > endPos && data != 0) || StartTime < newTime)
                    {
                        Destroy(this.gameObject);
                        // Passing the top edge loses only when boosIsClose is set.
                        if (levelManager_Script.bossLevelSetting.boosIsClose)
                        {
                            levelManager_Script.GameCloseOrGameSuncess(false);
                        }
                        Destroy(this.gameObject);
                    }
                    break;
                case CarDirection.Right:
                    startPos = Screen.height / 2 + selfRect.sizeDelta.y / 2;
                    endPos = 0 - Screen.height / 2 - selfRect.sizeDelta.y / 2;
                    // Constant speed, as in the emergency Right case.
                    distance = (startPos - endPos) / (StartTime ) * Time.deltaTime;

                    if (data != 0)
                    {
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, selfRect.anchoredPosition.y - distance);
                    }
                    else
                    {
                        selfRect.anchoredPosition = new Vector2(selfRect.anchoredPosition.x, startPos);
                    }

                    // Only passing endPos ends a Right boss; it has no time-based check.
                    if ((selfRect.anchoredPosition.y + distance < endPos))
                    {
                        Destroy(this.gameObject);
                        if (levelManager_Script.bossLevelSetting.boosIsClose)
                        {
                            levelManager_Script.GameCloseOrGameSuncess(false);
                        }
                    }
                    break;
            }
            if (!carImage_Script.selfImage.enabled && data != 0)
            {
                if (carDirection == CarDirection.Right)
                {
                    // Right bosses always turn about Z; RotationDetection is not consulted here.
                    selfRect.rotation = Quaternion.Euler(0, 0, -180);
                }
                carImage_Script.selfImage.enabled = true;
                gameObject.GetComponent<CarText_Script>().OpenText();
            }
            
            data = (System.DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000;
        }
    }
    /// <summary>
    /// Stops the movement coroutines by the names they were started with.
    /// </summary>
    private void OnDestroy()
    {
        StopCoroutine("Start_NormalCarMove");
        StopCoroutine("Start_CarMove");
    }
    float ReturnProgress()
    {
        // Percentage of the level's cars already counted. Example: currentCarIndex 30 of carIndex
        // 120 gives 25.
        return ((float)LevelManager_Script.Instance.currentCarIndex / LevelManager_Script.Instance.carIndex) * 100;
    }
}

/*
 * Drives a tappable bubble that falls from the top edge to the bottom while swaying sideways
 * between the emergency lanes. When pressed, it hands its prop type to PropsManager_Script. Start
 * randomises fall time, sway width and phase, and picks a start x inside the lane bounds. The base
 * timer then calls DownTimeFunction each frame with the fall progress. A tap, or the level leaving
 * GameStart, destroys the bubble.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PropsMove_Script : Props_Script, IPointerDownHandler
{
    bool destroySelf;
    //上一帧的屏幕高和宽
    int oldHeight;
    int oldWidth;
    //最大跟最小的x
    float maxX;
    float minX;
    /// <summary>
    /// Sway amplitude: half of spacing, or less when the start x is too close to a lane edge.
    /// </summary>
    float sinX;
    float oldX;
    float addTime;

    //间距
    float spacing;

    /// <summary>
    /// Makes repeated presses before destruction count only once.
    /// </summary>
    bool clicked;

    // Start is called before the first frame update
    void Start()
    {
        //获取要下落的时间
        time = propsSetting.QiPaoDownTime - Random.Range(0f, 5f);
        //获取间距
        spacing = Random.Range(150f, 500f);
        //获取上一帧的屏幕高宽
        oldHeight = Screen.height;
        oldWidth = Screen.width;
        //设置收到气泡后触发的回调
        action = DestroySelf;
        //获取随机时间，防止入看起来气泡一样
        addTime = Random.Range(0f, 2.5f);
        //获取最大最小边界
        GetMinXAndMaxX();
        //为气泡赋予初始位置
        rectSelf.anchoredPosition = new Vector2(Random.Range((minX+100), (maxX -100)), (oldHeight / 2) + rectSelf.sizeDelta.y / 2);
        //赋值给上一帧的中心位置
        oldX = rectSelf.anchoredPosition.x;
        //根据边界获取移动位置
        GetSinX();
        //开启下落
        StartDownTime();
    }

    // Update is called once per frame
    void Update()
    {
        // Leaving GameStart removes the bubble once; destroySelf stops repeated calls.
        if (levelManager_Script.gameType != GameType.GameStart && !destroySelf)
        {
            destroySelf = true;
            DestroySelf();
        }
    }

    /// <summary>
    /// Progress 0 puts the bubble just above the top edge and progress 1 just below the bottom. For
    /// example, a 1080-high screen and a 100-high bubble lerp y from 590 to -590. The timer stops
    /// once y is within 2 units of the bottom, and the base class then destroys the bubble.
    /// </summary>
    public override void DownTimeFunction(ref bool start)
    {
        //判断屏幕大小是否发生更新
        if (oldWidth != Screen.width || oldHeight != Screen.height)
        {
            oldHeight = Screen.height;
            oldWidth = Screen.width;
            //重新计算最大最小值跟sinx
            GetMinXAndMaxX();
            GetSinX();
        }
        
        //让气泡多一个位置的偏移
        addTime += Time.deltaTime * 1f;
        //最上面的位置，就是跟屏幕顶部对齐
        float startY = (oldHeight / 2) + rectSelf.sizeDelta.y / 2 ;
        //最下面的位置
        float endY = -(oldHeight / 2) - rectSelf.sizeDelta.y / 2 ;

        //让x增加偏移量
        float x = (oldX + Mathf.Sin(addTime) * sinX) ;
        //根据实时进度百分比进行运算
        float y = Mathf.Lerp(startY,endY, currentProgress);
        //设置位置
        rectSelf.anchoredPosition = new Vector2(x, y);

        //判断是是达到底边，如果百分百到底，就停止
        if (Vector2.Distance(rectSelf.anchoredPosition, new Vector2(x, endY)) <= 2f)
        {
            start = false;
        }
        else
        {
            start = true;
        }

        if (!selfimage.enabled)
        {
            selfimage.enabled = true;
        }

        
    }

    //获取最大最小边界
    void GetMinXAndMaxX()
    {
        //转换边界
        maxX = ((levelManager_Script.captureMode_Script.uIObjectParent.RightEmergencyLane.
            GetComponent<RectTransform>().anchoredPosition.x +
            levelManager_Script.captureMode_Script.uIObjectParent.RightEmergencyLane.
            GetComponent<RectTransform>().sizeDelta.x / 2) - rectSelf.sizeDelta.x / 2);

        // minX is the left lane's left edge plus half the bubble width, so the whole bubble stays
        // inside. For example, a lane at -400 that is 100 wide, with an 80-wide bubble, gives -400
        // - 50 + 40 = -410.
        minX = ((levelManager_Script.captureMode_Script.uIObjectParent.LeftEmergencyLane.
            GetComponent<RectTransform>().anchoredPosition.x -
            levelManager_Script.captureMode_Script.uIObjectParent.LeftEmergencyLane.
            GetComponent<RectTransform>().sizeDelta.x / 2) + rectSelf.sizeDelta.x / 2 );
    }

    //获取sinX
    void GetSinX()
    {
        //判断最大不能超过最大边界
        if (oldX  + spacing / 2 >= maxX)
        {
            // Near the right bound, the amplitude is the room left to maxX minus up to 50; oldX
            // 300 and maxX 400 give 50 to 100.
            sinX = (maxX - oldX) - Random.Range(0f, 50f);
        }
        //判断最小小于最小边界
        else if (oldX - spacing / 2 <= minX)
        {
            // Near the left bound, the same rule uses the room to minX, taken as an absolute
            // value.
            sinX = Mathf.Abs(oldX - minX - Random.Range(0f, 50f));
        }
        //如果在可以移动的范围，就用间距
        else
        {
            sinX = spacing / 2;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (clicked)
        { return; }
        clicked = true;


        // Destroy takes effect at the end of the frame, so the sound and buff calls below still
        // run.
        DestroySelf();
        InstanceAudio(gameManager.audioList.Buff);
        propsManager_Script.QiPaoClick(propsType);
    }

    /// <summary>
    /// Spawns a separate audio object under AudioParent at the bubble's position, so the sound can
    /// outlive the bubble.
    /// </summary>
    void InstanceAudio(AudioClip audioClip, bool closeOrOpen = false)
    {
        GameObject audio = Instantiate(GameManager.manager.audioList.AudioPrefab, levelManager_Script.AudioParent);
        //定义其在场景中所处位置
        audio.transform.position = this.gameObject.transform.position;
        //获取该组件
        AudioSource audioSource = audio.GetComponent<AudioSource>();
        audioSource.enabled = true;
        // With closeOrOpen true the clip is looped. Otherwise it plays once and AudioPlay_Script
        // is added.
        if (closeOrOpen)
        {
            audioSource.clip = audioClip;
            audioSource.loop = true;
        }
        else
        {
            audioSource.clip = audioClip;
            audioSource.loop = false;
            audio.AddComponent<AudioPlay_Script>();
        }

        //开始播放
        audioSource.Play();
    }

}

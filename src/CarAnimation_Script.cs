/*
 * Plays a two-stage scale pulse on a car's image. It grows from startscale to Maxscale over time
 * seconds, then goes from Maxscale to endscale over twotime seconds, and then removes this
 * component. Start copies all five values from the Car_Script's carAnimationSetting, so those
 * values replace whatever is set in the inspector. first marks the switch to the second stage.
 */
using UnityEngine;


public class CarAnimation_Script : MonoBehaviour
{
    //设置第一段缩放时长
    [Header("0.9-1.1 花费所需时间")]
    public float time;
    //设置第二段缩放时长
    [Header("1.1-1 花费所需时间")]
    public float twotime;
    //开始缩放值
    [Header("起始缩放值")]
    public float startscale = 0.9f;
    //正中缩放值
    [Header("最大缩放值")]
    public float Maxscale = 1.1f;
    //最终缩放值
    [Header("最终缩放值")]
    public float endscale = 0.9f;
    RectTransform selfRect;
    CarImage_Script carImage_Script;
    CarAnimationSetting carAnimationSetting;
    float lerp;
    bool first;
    bool two;
    bool start;

    
    void Start()
    {
        carImage_Script = gameObject.GetComponent<Car_Script>().carImage_Script;
        carAnimationSetting = gameObject.GetComponent<Car_Script>().carAnimationSetting;

        time = carAnimationSetting.time;
        twotime = carAnimationSetting.twotime;
        startscale = carAnimationSetting.startscale;
        Maxscale = carAnimationSetting.Maxscale;
        endscale = carAnimationSetting.endscale;
        
        // The scale is applied to the CarImage_Script's image, not to this object's own
        // RectTransform.
        selfRect = carImage_Script.selfImage.gameObject.GetComponent<RectTransform>();
        start = true;

    }

    // Update is called once per frame
    void Update()
    {
        if (first == false && start)
        {
            // lerp is the fraction of the current stage that has passed; e.g. with time 0.2 and a
            // 0.05 s frame it grows by 0.25. A zero duration makes lerp infinite, so the stage
            // snaps straight to its end.
            lerp += Time.deltaTime / time;
            if (lerp <= 1)
            {
                selfRect.localScale = new Vector3(Mathf.Lerp(startscale, Maxscale, lerp), Mathf.Lerp(startscale, Maxscale, lerp));
            }
            else
            {
                // On overshoot the scale is set exactly to Maxscale, and lerp is reset so the
                // second stage starts from 0 next frame.
                selfRect.localScale = new Vector3(Mathf.Lerp(startscale, Maxscale, 1), Mathf.Lerp(startscale, Maxscale, 1));
                lerp = 0;
                first = true;
            }

        }
        else
        {
            if (start)
            {
                lerp += Time.deltaTime / twotime;
                if (lerp <= 1)
                {
                    selfRect.localScale = new Vector3(Mathf.Lerp(Maxscale, endscale, lerp), Mathf.Lerp(Maxscale, endscale, lerp));
                }
                else
                {
                    selfRect.localScale = new Vector3(Mathf.Lerp(Maxscale, endscale, 1), Mathf.Lerp(Maxscale, endscale, 1));
                    // Destroy removes the component only at the end of the frame, so the two
                    // assignments after it still run, but no further frames animate.
                    Destroy(this);
                    lerp = 1;
                    first = true;
                }
            }

        }
    }
}

/*
 * Fakes a loading bar that fills in three timed stages, with random durations and short random
 * pauses between them, while a label shows the value as a percentage. Each stage ends by
 * scheduling the next through Invoke, so the stages run strictly in order. All three share the
 * durations and breakpoints computed in the first stage. Once full, the bar hands off to
 * GameManager according to the platform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class SliderAni : MonoBehaviour
{
    private Slider slider;

    private float zhanbi1;

    private float zhanbi2;

    private float zhanbi3;

    private float max;

    private float random1;

    private float random2;

    private float random3;

    public Text text;
    private void Start()
    {
        slider = gameObject.GetComponent<Slider>();

        StartCoroutine(IE_Slider());
    }

    private void Update()
    {
        // Truncates rather than rounds, so 0.999 shows as 99%.
        text.text = ((int)(slider.value * 100)).ToString() + "%";
    }

    public void Close()
    {
        // Hides the parent, taking the whole loading panel with it.
        this.gameObject.transform.parent.gameObject.SetActive(false);
    }

    IEnumerator IE_Slider()
    {
        bool start = true;
        random1 = UnityEngine.Random.Range(0.3f, 1.2f);
        // The second stage always lasts longer than the first, because it adds 0.3 to 1 s on top
        // of random1.
        random2 = random1 + UnityEngine.Random.Range(0.3f, 1f);
        random3 = UnityEngine.Random.Range(0.3f, 1.2f);

        bool first = false;
        max = random1 + random2 + random3;
        // Breakpoints are fractions of the total time, so each stage fills in proportion to its
        // duration; for example, durations 0.5, 1.0 and 0.5 give max 2 and breakpoints 0.25 and
        // 0.75.
        zhanbi1 = random1 / max;
        zhanbi2 = (random1 + random2) / max;
        zhanbi3 = 1;
        float lerp = 0;
        while (start)
        {
            lerp += Time.deltaTime;
            yield return null;
            // When elapsed time reaches the stage duration, the loop exits without a final write;
            // the next stage's Lerp then starts exactly at the breakpoint.
            if (!first && lerp < random1)
            {
                slider.value = Mathf.Lerp(0, zhanbi1, lerp / random1);
            }
            else
            {
                first = true;
                start = false;
            }
        }
        Invoke("Start2", UnityEngine.Random.Range(0.1f, 0.5f));

    }

    IEnumerator IE_Slider1()
    {
        bool start = true;
        bool first = false;
        float lerp = 0;
        while (start)
        {
            lerp += Time.deltaTime;
            yield return null;
            if (!first && lerp < random2)
            {
                slider.value = Mathf.Lerp(zhanbi1, zhanbi2, lerp / random2);
            }
            else
            {
                first = true;
                start = false;
            }
        }
        Invoke("Start3", UnityEngine.Random.Range(0.1f, 0.5f));
    }

    private void Start2()
    {
        StartCoroutine(IE_Slider1());
    }

    private void Start3()
    {
        StartCoroutine(IE_Slider2());
    }

    IEnumerator IE_Slider2()
    {
        bool start = true;
        bool first = false;
        float lerp = 0;
        while (start)
        {
            lerp += Time.deltaTime;
            yield return null;
            if (!first && lerp < random3)
            {
                slider.value = Mathf.Lerp(zhanbi2, zhanbi3, lerp / random3);
            }
            else
            {
                first = true;
                start = false;
            }
        }
        // Sets the bar to exactly full, since the loop's last write stops short of zhanbi3.
        slider.value = 1;
        Invoke("GameLoadingOver", 0.1f);
    }

    private void GameLoadingOver()
    {
        // Android and Windows return from their own cases, while iPhone and any other platform
        // fall through to the shared check below. A nonzero XY leads to SDKInit (or StartGame on
        // Windows), and zero calls OpenXieYi.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                print("Android");
                if (GameManager.manager.XY != 0)
                {
                    GameManager.manager.gameObject.GetComponent<Main_Script>().SDKInit();
                }
                else
                {
                    GameManager.manager.OpenXieYi();
                }


                return;

            case RuntimePlatform.WindowsPlayer:
                print("Windows");

                if (GameManager.manager.XY != 0)
                {
                    GameManager.manager.StartGame();
                }
                else
                {
                    GameManager.manager.OpenXieYi();
                }
                return;

            case RuntimePlatform.IPhonePlayer:
                print("Iphone");
                break;

        }

        if (GameManager.manager.XY != 0)
        {
            GameManager.manager.gameObject.GetComponent<Main_Script>().SDKInit();
        }
        else
        {
            GameManager.manager.OpenXieYi();
        }
    }
}

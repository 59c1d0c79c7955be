/*
 * Runs a two-step tutorial: StartFunction shows Tip1 and starts a timer, and ButtonClick does
 * nothing until more than two seconds have passed. The first accepted click swaps to Tip2 and
 * restarts the timer; the next accepted click asks the manager to open the level and hides both
 * tips and the object itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Teching_Script : MonoBehaviour
{
    private float time=2.0f;
    public GameObject Tip1;
    public GameObject Tip2;
    private float lerp;
    public bool end;
    public int index;
    private bool click;

    public void StartFunction()
    {
        click = false;
        Tip1.SetActive(true);
        Tip2.SetActive(false);
        StartCoroutine("DownTimeFuction");
        // Set after StartCoroutine, so the increment the coroutine made before its first yield is
        // discarded.
        lerp = 0;
        index = 0;
    }

    IEnumerator DownTimeFuction()
    {
        bool start = true;
        while (start)
        {
            lerp += Time.deltaTime;
            yield return null;
            // lerp / time > 1 needs more than the full 2 seconds to pass before clicks are
            // accepted.
            if (lerp/time>1)
            {
                click = true;
                start = false;
            }
        }
    }

    public void ButtonClick()
    {
        if (click==true&&index==0)
        {
            click = false;
            StartCoroutine("DownTimeFuction");
            lerp = 0;
            Tip1.SetActive(false);
            Tip2.SetActive(true);
            index++;
            return;
        }
        if (click == true)
        {
            StopCoroutine("DownTimeFuction");
            GameManager.manager.OpenLevel();
            lerp = 0;
            Tip1.SetActive(false);
            Tip2.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}

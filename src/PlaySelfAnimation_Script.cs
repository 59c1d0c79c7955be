/*
 * Animates a UI element in one of two modes. With isButtonOrPanel set, a click restarts the
 * Animator clip named aniName; otherwise open and close requests grow or shrink the element's
 * scale in the ScaleAnimation coroutine, or are passed to the first child when that child has this
 * same component. The lerp progress is shared by the requests and the coroutine, so a request
 * during a running animation reverses it in place, and a finished close hides the element or its
 * parent through Disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PlaySelfAnimation_Script : MonoBehaviour
{
    [Header("需要播放的动画名称")]
    public string aniName;
    [Header("需要关闭的动画名称")]
    public string aniName1;
    public bool isButtonOrPanel;
    public StateType stateType;
    private float lerp;
    private float closeLerp;
    private float openLerp;
    public ScrollRect scrollRect;
    private bool first;
    private Vector2 OlaPostion;
    // Start is called before the first frame update
    void Start()
    {
        // The Animator stays off until PlayAnimation turns it on, so the clip does not play when
        // the scene loads.
        if (gameObject.GetComponent<Animator>())
        {
            gameObject.GetComponent<Animator>().enabled = false;
        }
        if (isButtonOrPanel)
        {
            gameObject.GetComponent<Button>().onClick.AddListener(PlayAnimation);
        }
        
    }

    private void PlayAnimation()
    {
        if (gameObject.GetComponent<Animator>() && aniName != null)
        {
            gameObject.GetComponent<Animator>().enabled = true;
            // Layer 0 at normalized time 0 restarts the clip from its beginning on every click.
            gameObject.GetComponent<Animator>().Play(aniName, 0, 0);
        }
    }

    public void PlayOpenAnimation()
    {
        
        if (isButtonOrPanel == false)
        {
            // A panel whose first child has this component hands the request down; the object
            // needs at least one child, as GetChild(0) throws otherwise.
            if(gameObject.transform.GetChild(0).GetComponent<PlaySelfAnimation_Script>())
            {
                gameObject.transform.GetChild(0).GetComponent<PlaySelfAnimation_Script>().PlayOpenAnimation();
                return;
            }
            // lerp is 0 only when no animation is running, so a new coroutine starts; a running
            // close is reversed in place, and a running open goes on.
            if (lerp ==0)
            {
                stateType = StateType.Open;
                StartCoroutine("ScaleAnimation");
            }
            else if (stateType == StateType.Close)
            {
                // Keeps the scale continuous: a close stopped at lerp 0.3 shows scale 0.7, and the
                // open resumes at lerp 0.7, which is also scale 0.7.
                lerp = 1 - closeLerp;
                stateType = StateType.Open;
            }
        }
        
    }

    public void PlayCloseAnimation()
    {
        Debug.Log("close");
        if (gameObject.transform.GetChild(0).GetComponent<PlaySelfAnimation_Script>())
        {
            gameObject.transform.GetChild(0).GetComponent<PlaySelfAnimation_Script>().PlayCloseAnimation();
            return;
        }
        // stateType stays Close after a close ends, so repeated close requests do nothing until an
        // open has set it back.
        if (stateType!=StateType.Close)
        {
            if (lerp == 0)
            {
                stateType = StateType.Close;
                StartCoroutine("ScaleAnimation");
            }
            else
            {
                // Mirror of the open case: an open at 0.4 (scale 0.4) becomes a close at 0.6, and
                // Lerp(1, 0, 0.6) is also 0.4.
                lerp = 1 - openLerp;
                stateType = StateType.Close;
            }
        }
    }

    public void Disable()
    {
        // The outer panel delegated its request to this child, so hiding the parent takes the
        // whole panel down together with the child.
        if (transform.parent.GetComponent<PlaySelfAnimation_Script>()==null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("guanbi");
            transform.parent.gameObject.SetActive(false);
        }
        
    }

    IEnumerator ScaleAnimation()
    {
        bool start = true;
        while (start)
        {
            // WaitForSeconds resumes no sooner than the next frame, so each tick lasts at least
            // one frame and the speed is a per-tick step: with UIScalseSpeed 0.1 an animation
            // takes about ten ticks.
            yield return new WaitForSeconds(0.001f);
            lerp += GameManager.manager.UIScalseSpeed;
            float startFloat = 0;
            float endFloat = 1;
            if (lerp < 1)
            {
                switch (stateType)
                {
                    case StateType.Close:
                        startFloat = 1;
                        endFloat = 0;
                        // Progress is stored per direction so a later reversal can start from 1
                        // minus it.
                        closeLerp = lerp;
                        break;
                    case StateType.Open:
                        startFloat = 0;
                        endFloat = 1;
                        openLerp = lerp;
                        break;
                }
                gameObject.transform.gameObject.GetComponent<RectTransform>().localScale = new Vector3(Mathf.Lerp(startFloat, endFloat, lerp), Mathf.Lerp(startFloat, endFloat, lerp));
            }
            else
            {
                // The switch above does not run in this branch, so startFloat and endFloat are 0
                // and 1 and the scale ends at 1 in either direction; a close then hides the object
                // through Disable.
                gameObject.transform.gameObject.GetComponent<RectTransform>().localScale = new Vector3(Mathf.Lerp(startFloat, endFloat, 1), Mathf.Lerp(startFloat, endFloat, 1));
                start = false;
                // lerp back at 0 tells the open and close requests that no animation is running,
                // so the next request starts a fresh coroutine.
                lerp = 0;
                Debug.Log("动画播放结束");
                switch (stateType)
                {
                    case StateType.Close:
                        Disable();
                        break;
                    case StateType.Open:
                        break;
                }
            }
        }
        yield return null;
    }

    private void OnEnable()
    {
        // AddScrollRect here and DestoryRect in OnDisable pair up on each enable and disable of an
        // element that has scrollRect set.
        if (scrollRect!=null)
        {
            UI_Manager._instance.AddScrollRect();
        }
    }

    private void OnDisable()
    {
        if (scrollRect != null)
        {
            UI_Manager._instance.DestoryRect();
        }
    }
}

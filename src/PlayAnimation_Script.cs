/*
 * Detection starts a coroutine that polls an Animator until its current state on layer 0 completes
 * one pass. It then invokes the optional callback and hides the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayAnimation_Script : MonoBehaviour
{

    public System.Action action;

    public void Detection()
    {
        StartCoroutine("PlaySpriteAnimation");
    }

    IEnumerator PlaySpriteAnimation()
    {
        bool start = true;

        while (start)
        {
            yield return new WaitForSeconds(0.001f);

            Animator animation = null;

            // Uses the Animator on this object, or else the one on the first child, and looks it
            // up again on every poll.
            if (gameObject.transform.GetComponent<Animator>() == null)
            {
                animation = this.transform.GetChild(0).GetComponent<Animator>();
            }
            else {
                animation = this.transform.GetComponent<Animator>();
    
            }

            if (animation.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                if (action != null) action();
                this.gameObject.SetActive(false);
                start = false;
            }
        }

        yield return null;


    }
}

/*
 * A button press starts a coroutine that sums frame time into time and, once the total reaches 5
 * seconds, turns the button's Image red.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Test_Script : MonoBehaviour
{
    /// <summary>
    /// Never reset, so a later press continues from the stored sum and turns the Image red on its
    /// first frame if the sum already reached 5.
    /// </summary>
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(StartDownTime);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void StartDownTime()
    {
        StartCoroutine(IE_DownTime());
    }

    private IEnumerator IE_DownTime()
    {
        bool start = true;
        while (start)
        {
            time += Time.deltaTime;
            yield return null;
            if (time >= 5)
            {
                start = false;
                this.gameObject.GetComponent<Image>().color = Color.red;
            }
        }
    }
}

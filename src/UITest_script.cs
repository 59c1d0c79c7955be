using System.Collections;
using UnityEngine;

public class UITest_script : MonoBehaviour
{
    public Vector3 vector3;
    public bool judge;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        // Runs only on the first enable. The 0.1 s delay lets the layout settle before y is reset
        // to 0, which would otherwise overwrite the reset.
        if (judge==false)
        {
            
            StartCoroutine(DelaySet());
            judge = true;
        }
    }

    IEnumerator DelaySet()
    {
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(gameObject.GetComponent<RectTransform>().anchoredPosition.x, 0);
    }
}

using UnityEngine;
using UnityEngine.UI;
public class SetLevelXZHight_Script : MonoBehaviour
{
    private RectTransform rect;
    // Start is called before the first frame update
    void Start()
    {
        rect = gameObject.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Below a height/width ratio of 1.45 the top inset is fixed at -270; above it grows with
        // the ratio, e.g. 2.0 gives -200.
        if ((float)Screen.height/Screen.width<1.45f)
        {
            rect.offsetMax = new Vector2(0,-270);
        }
        else
        {
            rect.offsetMax = new Vector2(0, -(float)Screen.height / Screen.width* 100);
        }
    }
}

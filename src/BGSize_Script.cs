/*
 * Scales this object's RectTransform so its height always matches the screen height and its
 * width-to-height ratio is kept; Start records the original size and Update rescales from it
 * whenever Screen.height changes.
 */
using UnityEngine;

public class BGSize_Script : MonoBehaviour
{
    public Vector2 oldSize;
    public RectTransform selfRectTransfrom;
    public float currentFBL;
    public float oldCurrentFBL;
    // Start is called before the first frame update
    void Start()
    {
        selfRectTransfrom = gameObject.GetComponent<RectTransform>();
        oldSize = selfRectTransfrom.sizeDelta;
        oldCurrentFBL = Screen.height;
        // The factor is screen height over original height: a 1920x1080 rect on a 720-pixel-high
        // screen is scaled by 720/1080 to 1280x720.
        selfRectTransfrom.sizeDelta = new Vector2(oldSize.x * (oldCurrentFBL / oldSize.y) , oldSize.y * (oldCurrentFBL / oldSize.y));



    }


    void Update()
    {
        if (oldCurrentFBL != Screen.height)
        {
            oldCurrentFBL = Screen.height;
            selfRectTransfrom.sizeDelta = new Vector2(oldSize.x * (oldCurrentFBL / oldSize.y), oldSize.y * (oldCurrentFBL / oldSize.y));
        }
    }
}

/*
 * Chooses the CanvasScaler match mode against a 1080x1920 reference, and gives the canvas the main
 * camera so it renders through it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MainCanvas_Script : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        //设置Canvas匹配缩放比例
        float standardWidth = 1080;
        float standardHeight = 1920;
        float scalevel = 0f;
        float standarvel = 0f;
        float curWidth = Screen.width;
        float curHeight = Screen.height;
        float stand = standardWidth / standardHeight;
        float cur = curWidth / curHeight;
        // Screens narrower than 9:16 make standarvel nonzero, so the scaler matches width; e.g.
        // 1080x2400 has ratio 0.45 < 0.5625. Any other screen matches height.
        if (cur < stand)
        {
            standarvel = stand / cur;
        }
        CanvasScaler cas = this.transform.GetComponent<CanvasScaler>();
        if (standarvel == 0)
        {
            cas.matchWidthOrHeight = 1;
        }
        else
        {
            cas.matchWidthOrHeight = 0;
        }
        
        this.gameObject.GetComponent<Canvas>().worldCamera = GameManager.manager.MainCamera;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;
using UnityEngine.UI;

public class SetLevelTipText : MonoBehaviour
{
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame so the label follows level changes; skipped until GameManager
        // exists.
        if (GameManager.manager)
        {
            text.text = "当前第"+GameManager.manager.levelID+"关";
        }
    }
}

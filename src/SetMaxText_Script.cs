using UnityEngine;
using UnityEngine.UI;
public class SetMaxText_Script : MonoBehaviour
{
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        text = gameObject.GetComponent<Text>();
        Debug.Log(GameManager.manager.levelID + 1+"     "+ GameManager.manager.SelfLevelExecldata.goods.Length);
        
    }

    // Update is called once per frame
    void Update()
    {
        // Past the last level entry the button reads replay instead of next level.
        if (GameManager.manager.levelID+1> GameManager.manager.SelfLevelExecldata.goods.Length)
        {
            
            text.text = "重玩本关";
        }
        else
        {
            
            text.text = "下一关";
        }
    }
}

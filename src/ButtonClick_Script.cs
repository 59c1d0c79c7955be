/*
 * Turns a level button's label into a level choice: the number in its first child's Text is
 * checked against the highest unlocked ID, and SelfParent closes whether the level is set or
 * refused.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClick_Script : MonoBehaviour
{
    private UI_Manager uI_Manager;
    public GameObject SelfParent;
    // Start is called before the first frame update
    void Start()
    {
        uI_Manager = UI_Manager._instance;
        gameObject.GetComponent<Button>().onClick.AddListener(ButtonClick);
    }

    public void ButtonClick()
    {
        // Equal counts as allowed, so label 3 with CurrentMaxID 3 sets level 3; a label that is
        // not an integer makes int.Parse throw.
        if (int.Parse(gameObject.transform.GetChild(0).GetComponent<Text>().text)<= GameManager.manager.loadSaveData.CurrentMaxID)
        {
            GameManager.manager.SetLevel(int.Parse(gameObject.transform.GetChild(0).GetComponent<Text>().text));
            uI_Manager.ClosePanel( SelfParent);
        }
        else
        {
            uI_Manager.ClosePanel(SelfParent);
            GameManager.manager.SetTipText("您当前最多可以选择第" + GameManager.manager.loadSaveData.CurrentMaxID + "关");
            Debug.LogError("超出范围");
        }
    }
}

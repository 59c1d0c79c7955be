/*
 * Shows the reward for the highest unlocked level as "x" followed by a number, and through AddJoin
 * credits that same amount to the manager's count and saves it.
 */
using UnityEngine;
using UnityEngine.UI;
public class QuantityText_Script : MonoBehaviour
{
    private Text text;
    // Start is called before the first frame update
    void Start()
    {
        text = gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// OnEnable can run before Start on the first activation, so text may still be null and is
    /// fetched here.
    /// </summary>
    private void OnEnable()
    {
        if (text!=null)
        {
            // CurrentMaxID is 1-based, hence the -1: ID 3 reads goods[2], and a CarIndex of 4
            // shows "x20".
            text.text = "x" + ((int)GameManager.manager.SelfLevelExecldata.goods[GameManager.manager.loadSaveData.CurrentMaxID-1].CarIndex * 5);
            Debug.Log("开启");
        }
        else
        {
            text = gameObject.GetComponent<Text>();
            text.text = "x" + ((int)GameManager.manager.SelfLevelExecldata.goods[GameManager.manager.loadSaveData.CurrentMaxID - 1].CarIndex * 5);
            Debug.Log("开启");
        }
        
    }

    public void AddJoin()
    {
        // The count is copied into the save data before SaveData so the stored value matches the
        // new total.
        GameManager.manager.jointNumber += (int)GameManager.manager.SelfLevelExecldata.goods[GameManager.manager.loadSaveData.CurrentMaxID - 1].CarIndex * 5;
        GameManager.manager.loadSaveData.Joint = GameManager.manager.jointNumber;
        GameManager.manager.GetComponent<Blogtest_Script>().SaveData();
    }
}

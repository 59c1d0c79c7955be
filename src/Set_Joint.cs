using UnityEngine;
using UnityEngine.UI;

public class Set_Joint : MonoBehaviour
{
    public Text text;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame because GameManager.manager may not exist yet.
        if (GameManager.manager)
        {
            text.text = GameManager.manager.jointNumber.ToString();
        }
    }
}

using UnityEngine;
using UnityEngine.UI;
public class GetVersion_Script : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Shows the application version as set in the player settings.
        gameObject.GetComponent<Text>().text = Application.version;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

/*
 * Works as a popup near the cursor: SetMessage moves its first child to the mouse, fills both
 * texts and shows the object, and CloseSelf hides it.
 */
using UnityEngine;
using UnityEngine.UI;
public class GetClick_Point : MonoBehaviour
{
    public Text text;
    public Text text1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CloseSelf()
    {
        gameObject.SetActive(false);
    }

    public void SetMessage(string upText,string downText)
    {
        // Mouse y counts up from the bottom, so y 700 on a 1000-pixel screen becomes -300, an
        // offset down from the top.
        Vector2 vector2 = new Vector2(Input.mousePosition.x, -(Screen.height - Input.mousePosition.y));
        gameObject.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = vector2;
        Debug.Log(vector2);
        text.text = upText;
        text1.text = downText;
        gameObject.SetActive(true);
    }
}

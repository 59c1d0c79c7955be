/*
 * Opens one of five fixed web pages in the default browser, picked by the index given to
 * JumpHtmlFunction.
 */
using UnityEngine;

public class JumpHtml : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void JumpHtmlFunction(int index)
    {
        // Indices 0 to 4 each open their own page; any other value matches no case and opens
        // nothing.
        switch (index)
        {
            case 0:
                Application.OpenURL("https://docs.example/pages/page0.html");
                break;
            case 1:
                Application.OpenURL("https://docs.example/pages/page1.html");
                break;
            case 2:
                Application.OpenURL("https://docs.example/pages/page2.html");
                break;
            case 3:
                Application.OpenURL("https://docs.example/pages/page3.html");
                break;
            case 4:
                Application.OpenURL("https://docs.example/pages/page4.html");
                break;
        }
    }
}

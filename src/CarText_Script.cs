/*
 * Each frame, writes a car's type, click type and CliclIndex into two labels. If GameManager's
 * hideenTextTip is set at Start, both labels are hidden and this component is disabled, so they
 * are never updated.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarText_Script : MonoBehaviour
{
    public Text text;
    public Text text1;

    // Start is called before the first frame update
    void Start()
    {
        if (GameManager.manager.hideenTextTip)
        {
            this.enabled = false;
            text.gameObject.SetActive(false);
            text1.gameObject.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        text.text =
            transform.GetComponent<Car_Script>().carType.ToString() +
            transform.GetComponent<Car_Script>().clickType;
        text1.text = "当前车辆血量：" + transform.GetComponent<Car_Script>().CliclIndex.ToString();
    }

    /// <summary>
    /// Shows the labels again only when hideenTextTip is off.
    /// </summary>
    public void OpenText()
    {
        if (!GameManager.manager.hideenTextTip)
        {
            text.gameObject.SetActive(true);
            text1.gameObject.SetActive(true);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;
public class AmbulanceLamp_Script : MonoBehaviour
{
    private Image image;
    private float time;
    private bool judge;
    // Start is called before the first frame update
    void Start()
    {
        image = gameObject.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Waits until the parent car's image is shown before showing the lamp; judge makes this
        // fire once, so the lamp is never re-enabled after being hidden.
        if (transform.parent.GetComponent<Car_Script>().carImage_Script.enabled == true&&image.enabled==false&&judge==false)
        {
            judge = true;
            Invoke("OpenEnable", 0.1f);
        }
    }

    private void OpenEnable()
    {
        image.enabled = transform.parent.GetComponent<Car_Script>().carImage_Script.enabled;
    }
}

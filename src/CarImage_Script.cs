/*
 * Copies the parent car Image's sprite onto this Image every frame. In Awake it registers itself
 * with the parent's Car_Script, before any Start method reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarImage_Script : MonoBehaviour
{
    public Image parentImage;
    public Image selfImage;

    private void Awake()
    {
        selfImage = gameObject.GetComponent<Image>();
        parentImage.gameObject.GetComponent<Car_Script>().carImage_Script = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        selfImage.sprite = parentImage.sprite;
    }
}

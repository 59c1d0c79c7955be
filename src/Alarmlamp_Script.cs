/*
 * Spins a lamp image around its z axis and keeps its size tied to the car it sits on. Each frame
 * it shows the image once the parent car's image is enabled, resizes, and rotates unless the game
 * is stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class Alarmlamp_Script : MonoBehaviour
{
    [Header("每秒旋转多少量")]
    public float lerp;

    Image image;

    // Start is called before the first frame update
    void Start()
    {
        image = this.gameObject.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.transform.parent.GetComponent<Car_Script>().carImage_Script.enabled)
        {
            if (!image.enabled)
            {
                image.enabled = true;
            }
        }

        // Width is the grandparent's width times the parent's SizeProportionX; height is that
        // width times the sprite's height/width ratio, so a 200-wide grandparent, 0.1 and a 64x128
        // texture give 20 by 40.
        this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.transform.parent.parent.GetComponent<RectTransform>().sizeDelta.x * this.gameObject.transform.parent.GetComponent<SetCarSize_Script>().SizeProportionX, this.gameObject.transform.parent.parent.GetComponent<RectTransform>().sizeDelta.x * this.gameObject.transform.parent.GetComponent<SetCarSize_Script>().SizeProportionX * ReturnProportion());

        if (GameManager.manager.stopGame)
        {
            return;
        }
        this.gameObject.transform.rotation = Quaternion.Euler(0, 0, this.gameObject.transform.rotation.eulerAngles.z + lerp * Time.deltaTime);
    }



    //返回这个图片的宽高比例
    private float ReturnProportion()
    {
        return (float)image.sprite.texture.height / image.sprite.texture.width;
    }
}

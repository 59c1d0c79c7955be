/*
 * Treats a press and release on this object that end within 0.3 world units of each other as a
 * click and calls Car_Script.SubIndexFunction; both points come from ReturnMousePos.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickCar_Script : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    private Car_Script car_Script;
    private Vector3 oldPosition;
    // Start is called before the first frame update
    void Start()
    {
        car_Script = this.gameObject.GetComponent<Car_Script>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        oldPosition = ReturnMousePos();
    }

    public void OnPointerUp(PointerEventData eventData)
    {

            if (Vector3.Distance(ReturnMousePos(),oldPosition) < 0.3f)
            {
                Debug.Log("点击了");
                car_Script.SubIndexFunction();
            }



    }


    /// <summary>
    /// Projects the pointer onto this object's depth from the camera, so the press and release
    /// positions are compared on the plane the object sits in.
    /// </summary>
    public Vector3 ReturnMousePos()
    {
        //获取物体的屏幕坐标（世界坐标转屏幕坐标）
        Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
        //获取鼠标的屏幕坐标
        Vector3 curScreenPos = Input.mousePosition;
        //保证物体只移动平面的坐标
        curScreenPos.z = screenPos.z;
        //屏幕坐标转世界坐标
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(curScreenPos);

         return    worldPos;
    }
}

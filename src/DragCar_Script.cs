/*
 * Mirrors the click handler: a press and release on this object that are more than 0.65 world
 * units apart count as a drag and call Car_Script.SubIndexFunction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragCar_Script : MonoBehaviour,IPointerDownHandler, IPointerUpHandler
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
        // Vector2.Distance converts both Vector3 positions by dropping z, so only x and y movement
        // counts.
        if (Vector2.Distance(ReturnMousePos() , oldPosition ) > 0.65f)
        {
            car_Script.SubIndexFunction();

        }
    }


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

        return worldPos;
    }
}

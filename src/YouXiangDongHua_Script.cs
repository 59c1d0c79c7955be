/*
 * Moves a UI object toward a destination with a speed that grows over time, curving its path and
 * destroying itself on arrival. Start fixes a ±20 degree heading offset, and Update aims at the
 * destination, applies that offset and moves forward. Update does nothing while
 * GameManager.manager.stopGame is set.
 */
using UnityEngine;

public class YouXiangDongHua_Script : MonoBehaviour
{
    [Header("车辆加速系数")]
    public float Accelerationcoefficient = 5;
    private float moveSpeed;
    [HideInInspector]
    public Vector3 destination;
    public Vector3 moveDir;
    [HideInInspector]
    public GameObject OldObject;
    private float targetAngle;
    private float circleAngle;
    [HideInInspector]
    public double oldTime;
    [HideInInspector]
    public double newTime;
    private void Start()
    {
        Debug.Log(gameObject.transform.position + "   " + OldObject.transform.position);
        // Above OldObject, a positive anchored x gives +20; below it the signs flip, so the arc
        // bends the other way.
        if (gameObject.transform.position.y > OldObject.transform.position.y)
        {
            if (gameObject.GetComponent<RectTransform>().anchoredPosition.x > 0)
            {
                circleAngle = 20;
            }
            else
            {
                circleAngle = -20;
            }
        }
        else
        {
            if (gameObject.GetComponent<RectTransform>().anchoredPosition.x > 0)
            {
                circleAngle = -20;
            }
            else
            {
                circleAngle = 20;
            }
        }


        moveSpeed = 2;
        moveDir = Vector3.right;
    }

    private void Update()
    {
        if (GameManager.manager.stopGame == false)
        {
            // Elapsed time only accumulates while the game is running, so pauses add no speed.
            oldTime += Time.deltaTime;

            moveDir = destination - this.transform.position;
            // Rad2Deg converts radians to degrees. Atan2(x, y) measures from +Y, and the 90 added
            // below points local +X, the axis Translate uses, at the destination.
            targetAngle = 360 - Mathf.Atan2(moveDir.x, moveDir.y) * Mathf.Rad2Deg;
            transform.eulerAngles = new Vector3(0, 0, 90 + targetAngle);
            transform.rotation = transform.rotation * Quaternion.Euler(0, 0, circleAngle);
            // Speed is moveSpeed × (elapsed × Accelerationcoefficient + 1); with the defaults,
            // after 1 s that is 2 × (1 × 5 + 1) = 12 units per second.
            transform.Translate(Vector3.right * Time.deltaTime * (moveSpeed * ((float)oldTime * Accelerationcoefficient + 1)));

            // Arrival counts within 0.5 units, since the offset heading makes the path curve in
            // rather than land exactly.
            if (Vector3.Distance(transform.position, destination) < 0.5f)
            {
                Destroy(this.gameObject);
            }
        }
    }
}

/*
 * Runs the assigned callback, then destroys its own game object.
 */
using UnityEngine;

public class ChuiZi_Script : MonoBehaviour
{
    //通知另一个脚本移动到最后位置
    public System.Action action;

    //告诉另一个车
    public void DownCar()
    {
        this.action();
        Destroy(this.gameObject);
    }


}

using UnityEngine;
using UnityEngine.UI;

public class TipText_Script : MonoBehaviour
{
    /// <summary>
    /// 传入的文本信息
    /// </summary>
    public string Message;
    // Start is called before the first frame update
    void Start()
    {
        // Message must be set before Start runs, since the text is filled only once.
        transform.GetChild(0).GetComponent<Text>().text = Message;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 外部物体播放完动画后通过帧事件删除自己
    /// </summary>
    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}

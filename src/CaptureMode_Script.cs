/*
 * Lays out six strips every frame: a normal lane, an emergency lane and scenery on each side of
 * the centre. Their widths are scaled from the background width, and each strip is placed outward
 * from its inner neighbour. Start gives the level canvas the main camera and registers this
 * component with LevelManager_Script. UnLoadLevel returns to the main level and shows the main UI.
 */
using DG.Tweening;
using UnityEngine;



public class CaptureMode_Script : MonoBehaviour
{
    public UIObjectParent uIObjectParent;

    public Canvas selfLevelCanvas;

    public GameObject camera1;

    public double lerp;
    public RectTransform bgSize;

    private void Start()
    {
        selfLevelCanvas.worldCamera = GameManager.manager.MainCamera;
        LevelManager_Script.Instance.captureMode_Script = this;
    }

    private void Update()
    {
        SettingUIScale();
    }

    private void SettingUIScale()
    {
        // lerp is the background width over 89, and each side uses 9, 13 and 22.5 parts of it
        // (44.5 per side, 89 in all), so the six strips together match the background width.
        lerp = bgSize.sizeDelta.x / 89d;
        float xLength = ReturnQZ((float)lerp * 9f);
        ReturnObjectRect(uIObjectParent.LeftNormalLanes).sizeDelta = new Vector2(xLength, Screen.height);
        // The left normal lanes are shifted left by half their width; the left strips that follow
        // are placed relative to this position.
        ReturnObjectRect(uIObjectParent.LeftNormalLanes).anchoredPosition = new Vector2(- (ReturnObjectRect(uIObjectParent.LeftNormalLanes).sizeDelta.x / 2), 0);

        xLength = ReturnQZ((float)lerp * 13f);
        uIObjectParent.LeftEmergencyLane.GetComponent<RectTransform>().sizeDelta = new Vector2(xLength, Screen.height);

        // The emergency lane x is minus half its own width plus twice the normal lanes' x; e.g.
        // lerp 10 gives normal lanes 90 wide at -45, and emergency 130 wide at -65 - 90 = -155.
        uIObjectParent.LeftEmergencyLane.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(ReturnObjectRect(uIObjectParent.LeftEmergencyLane).sizeDelta.x / 2) + (ReturnObjectRect(uIObjectParent.LeftNormalLanes).anchoredPosition.x * 2), 0);

        xLength = ReturnQZ((float)lerp * 22.5f);
        ReturnObjectRect(uIObjectParent.LeftScenery).sizeDelta = new Vector2(xLength, Screen.height);
        // The scenery sits past the emergency lane's outer edge: the emergency x, minus half the
        // emergency width, minus half the scenery's own width.
        uIObjectParent.LeftScenery.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(ReturnObjectRect(uIObjectParent.LeftScenery).sizeDelta.x / 2 )+  ReturnObjectRect(uIObjectParent.LeftEmergencyLane).sizeDelta.x / -2f + ReturnObjectRect(uIObjectParent.LeftEmergencyLane).anchoredPosition.x, 0);

        xLength = ReturnQZ((float)lerp * 9f);
        // The right side mirrors the left with positive offsets, using the same 9, 13 and 22.5
        // parts.
        ReturnObjectRect(uIObjectParent.RightNormalLanes).sizeDelta = new Vector2(xLength, Screen.height);
        uIObjectParent.RightNormalLanes.GetComponent<RectTransform>().anchoredPosition = new Vector2((ReturnObjectRect(uIObjectParent.RightNormalLanes).sizeDelta.x / 2) , 0);

        xLength = ReturnQZ((float)lerp * 13f);
        ReturnObjectRect(uIObjectParent.RightEmergencyLane).sizeDelta = new Vector2(xLength, Screen.height);
        uIObjectParent.RightEmergencyLane.GetComponent<RectTransform>().anchoredPosition = new Vector2((ReturnObjectRect(uIObjectParent.RightEmergencyLane).sizeDelta.x / 2) + ReturnObjectRect(uIObjectParent.RightNormalLanes).anchoredPosition.x * 2, 0);

        xLength = ReturnQZ((float)lerp * 22.5f);
        ReturnObjectRect(uIObjectParent.RightScenery).sizeDelta = new Vector2(xLength, Screen.height);
        uIObjectParent.RightScenery.GetComponent<RectTransform>().anchoredPosition = new Vector2((ReturnObjectRect(uIObjectParent.RightScenery).sizeDelta.x / 2 )+ ReturnObjectRect(uIObjectParent.RightEmergencyLane).sizeDelta.x/2 +  ReturnObjectRect(uIObjectParent.RightEmergencyLane).anchoredPosition.x, 0);

    }

    RectTransform ReturnObjectRect(GameObject game)
    {
        return game.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Rounds up to the next whole number, e.g. 40.5 gives 41 and 90 stays 90, so strip widths
    /// never fall short of the scaled value.
    /// </summary>
    float ReturnQZ(float data)
    {
        if (data > (int)data)
        {
            return (int)data + 1;
        }
        return (int)data;
    }

    public void UnLoadLevel()
    {
        // When the jump-level toggle is on and clickJudge is set, levelID is stepped back by 5
        // before the main level is loaded.
        if (UI_Manager._instance.JumpLeveltoggle.isOn && GameManager.manager.clickJudge && UI_Manager._instance.JumpLeveltoggle.isOn == true)
        {
            GameManager.manager.levelID = GameManager.manager.levelID - 5;
        }
        GameManager.manager.ReturnMainLevelFunction(true);
        GameManager.manager.MainUIObject.SetActive(true);
    }

}

/*
 * Drives one skill's upgrade row, chosen by skillType. Start finds the row's text, slider and
 * button among the direct children by tag, fills them from the saved level, and wires the upgrade
 * button and SkillButton. Upgrading reads its cost back from ConsumeText, spends it from the
 * manager's count, raises the saved level, refreshes the row, reapplies the buffs and saves.
 * SkillButton instead computes the effect values at the current level and at level 50 and shows
 * both as text in the getClick_Point popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillBuff_Script : MonoBehaviour
{
    /// <summary>
    /// Cached from GameManager.manager in Start; every other method reads it, so none of them may
    /// run before Start.
    /// </summary>
    private GameManager manager;
    /// <summary>
    /// 等级文本
    /// </summary>
    public Text LevelText;
    /// <summary>
    /// 消耗文本
    /// </summary>
    public Text ConsumeText;
    /// <summary>
    /// 等级滑动器
    /// </summary>
    public Slider LevelSlider;
    /// <summary>
    /// 升级技能
    /// </summary>
    public Button LevelUPSkill;
    /// <summary>
    /// 技能类别
    /// </summary>
    public SkillType skillType;
    /// <summary>
    /// Popup that SetSkillMessage fills; it must be set in the Inspector, because nothing here
    /// assigns it.
    /// </summary>
    public GetClick_Point getClick_Point;
    /// <summary>
    /// Also Inspector-only, unlike the four fields above, which Start overwrites from tagged
    /// children.
    /// </summary>
    public Button SkillButton;
    // Start is called before the first frame update
    void Start()
    {
        manager = GameManager.manager;
        // Only direct children are checked; a tag with no match keeps the Inspector value, and
        // when several children share a tag the last one wins.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).tag=="LevelText")
            {
                LevelText = transform.GetChild(i).gameObject.GetComponent<Text>();
            }
            if (transform.GetChild(i).tag == "ConsumeText")
            {
                ConsumeText = transform.GetChild(i).gameObject.GetComponent<Text>();
            }
            if (transform.GetChild(i).tag == "LevelSlider")
            {
                LevelSlider = transform.GetChild(i).gameObject.GetComponent<Slider>();
            }
            if (transform.GetChild(i).tag == "LevelUPSkill")
            {
                LevelUPSkill = transform.GetChild(i).gameObject.GetComponent<Button>();
            }
        }
        // SetBuffPlan runs before the listeners are wired, so ConsumeText already holds the cost
        // that LevelUPFunction parses.
        SetBuffPlan();
        LevelUPSkill.onClick.AddListener(LevelUPFunction);
        SkillButton.onClick.AddListener(SetSkillMessage);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 设置升级数据
    /// </summary>
    private void SetBuffPlan()
    {
        // For every type the float cast keeps level / SkillMax from integer division, so level 10
        // of 50 gives 0.2, and the cost is 50 + 2 × level, which is 70 at level 10.
        switch (skillType)
        {
            case SkillType.LJF:
                LevelSlider.value = (float)manager.loadSaveData.LJFLevel / manager.SkillMax;
                LevelText.text = manager.loadSaveData.LJFLevel+ "  /  " + manager.SkillMax;
                ConsumeText.text = (50 + manager.loadSaveData.LJFLevel*2).ToString();
                break;
            case SkillType.BHZ:
                LevelSlider.value = (float)manager.loadSaveData.BHZLevel / manager.SkillMax;
                LevelText.text = manager.loadSaveData.BHZLevel + "  /  " + manager.SkillMax;
                ConsumeText.text = (50 + manager.loadSaveData.BHZLevel *2).ToString();
                break;
            case SkillType.ZLP:
                LevelSlider.value = (float)manager.loadSaveData.ZLPLevel / manager.SkillMax;
                LevelText.text = manager.loadSaveData.ZLPLevel + "  /  " + manager.SkillMax;
                ConsumeText.text = (50 + manager.loadSaveData.ZLPLevel*2).ToString();
                break;
            case SkillType.ZYZC:
                LevelSlider.value = (float)manager.loadSaveData.ZYZCLevel / manager.SkillMax;
                LevelText.text = manager.loadSaveData.ZYZCLevel + "  /  " + manager.SkillMax;
                ConsumeText.text = (50 + manager.loadSaveData.ZYZCLevel*2).ToString();
                break;
        }
    }

    /// <summary>
    /// Builds both value lists through ReturnSkillData, then passes two texts, current and maximum,
    /// to the popup; the third value is cast to int so it shows without decimals.
    /// </summary>
    public void SetSkillMessage()
    {
        List<float> getDataList = new List<float>();
        List<float> MaxdataList = new List<float>();
        switch (skillType)
        {
            case SkillType.LJF:
                // 50 is the top level, the same limit LevelUPFunction enforces.
                MaxdataList = ReturnSkillData(50);
                getDataList = ReturnSkillData(manager.loadSaveData.LJFLevel);
                getClick_Point.SetMessage(ReturnLJFText("当前效果", getDataList[0].ToString(), getDataList[1].ToString(), ((int)getDataList[2]).ToString()), ReturnLJFText("满级效果", MaxdataList[0].ToString(), MaxdataList[1].ToString(), ((int)MaxdataList[2]).ToString()));
                break;
            case SkillType.BHZ:
                MaxdataList = ReturnSkillData(50);
                getDataList = ReturnSkillData(manager.loadSaveData.BHZLevel);
                getClick_Point.SetMessage(ReturnBHZText("当前效果", getDataList[0].ToString(), getDataList[1].ToString(), ((int)getDataList[2]).ToString()), ReturnBHZText("满级效果", MaxdataList[0].ToString(), MaxdataList[1].ToString(), ((int)MaxdataList[2]).ToString()));
                break;
            case SkillType.ZLP:
                MaxdataList = ReturnSkillData(50);
                getDataList = ReturnSkillData(manager.loadSaveData.ZLPLevel);
                getClick_Point.SetMessage(ReturnZLPText("当前效果", getDataList[0].ToString(), getDataList[1].ToString(), ((int)getDataList[2]).ToString()), ReturnZLPText("满级效果", MaxdataList[0].ToString(), MaxdataList[1].ToString(), ((int)MaxdataList[2]).ToString()));
                break;
            case SkillType.ZYZC:
                MaxdataList = ReturnSkillData(50);
                getDataList = ReturnSkillData(manager.loadSaveData.ZYZCLevel);
                getClick_Point.SetMessage(ReturnZYZCText("当前效果", getDataList[0].ToString(), getDataList[1].ToString(), ((int)getDataList[2]).ToString()), ReturnZYZCText("满级效果", MaxdataList[0].ToString(), MaxdataList[1].ToString(), ((int)MaxdataList[2]).ToString()));
                break;
        }
    }

    /// <summary>
    /// 通过等级获得当前技能数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private List<float> ReturnSkillData(int index)
    {
        // Each skill yields three values, each linear in the level and equal to its base at level
        // 1; the chance values are multiplied by 100 to read as percentages. A saved level of 0
        // gives one step below the base.
        List<float> list = new List<float>();
        switch (skillType)
        {
            case SkillType.LJF:
                // At level 1 this gives 15.5 percent, 4.05 seconds and floor(1.08) = 1; each level
                // adds 0.5, 0.05 and 0.08, so level 10 gives 20, 4.5 and floor(1.8) = 1.
                list.Add((0.155f + ((index - 1) * 0.005f)) * 100);
                list.Add(4.05f + (index - 1) * 0.05f);
                // Because of the floor, the count rises only when the sum reaches a whole number,
                // roughly once every 12 to 13 levels.
                list.Add(Mathf.Floor(1.08f + ((index - 1) * 0.08f)));
                break;
            case SkillType.BHZ:
                // 5.3 percent at level 1 plus 0.3 per level, so 8 at level 10.
                list.Add((0.053f + ((index - 1) * 0.003f)) * 100);
                list.Add(2.06f + (index - 1) * 0.06f);
                list.Add(Mathf.Floor(1.04f + ((index - 1) * 0.04f)));
                break;
            case SkillType.ZLP:
                list.Add(( 0.053f + ((index - 1) * 0.003f)) * 100);
                // Chance and count follow the BHZ rules; only the duration differs, 3.07 seconds
                // plus 0.07 per level.
                list.Add(3.07f + (index - 1) * 0.07f);
                list.Add(Mathf.Floor(1.04f + ((index - 1) * 0.04f)));
                break;
            case SkillType.ZYZC:
                // The first value falls as the level rises: 74 at level 1, one point less per
                // level, about 25 at level 50; the second rises from 10.5 by 0.5 per level to
                // about 35.
                list.Add(( 0.74f + ((index - 1) * -0.01f)) * 100);
                list.Add(( 0.105f + ((index - 1) * 0.005f)) * 100);
                list.Add(Mathf.Floor(1.04f + ((index - 1) * 0.04f)));
                break;
        }
        return list;
    }

    /// <summary>
    /// Each builder drops the header, chance, duration and count into a fixed sentence; the numbers
    /// arrive already formatted, and the chance is already a percentage.
    /// </summary>
    private string ReturnLJFText(string header, string GaiLv, string ShiJian, string damage)
    {
        return header + "：\n每过3秒，有" + GaiLv + "%的几率出现龙卷风气泡，拾取后，产生持续" + ShiJian + "秒的龙卷风，使经过的违规车辆受到相当于" + damage + "次点击的伤害。";
    }

    private string ReturnBHZText(string header, string GaiLv, string ShiJian, string damage)
    {
        return header + "：\n每过3秒，有" + GaiLv + "%的几率出现保护罩气泡，拾取后，为所有官方车辆提供持续" + ShiJian + "秒的保护罩，每个保护罩最多能够抵消" + damage + "次点击的伤害。";
    }

    private string ReturnZLPText(string header, string GaiLv, string ShiJian, string damage)
    {
        return header + "：\n每过3秒，有" + GaiLv + "%的几率出现阻拦牌气泡，拾取后，在应急车道上各放置1块持续" + ShiJian + "秒的阻拦牌，每块阻拦牌最多能阻挡" + damage + "辆违规车辆通过。";
    }

    private string ReturnZYZCText(string header, string GaiLv, string ShiJian, string damage)
    {
        // For this skill the first two slots hold two percentages, a share of the route and a
        // chance, rather than a chance and a duration.
        return header + "：\n【被动】当违规车辆行驶了当前" + GaiLv + "%路程时，有当前" + ShiJian + "%的几率出现正义之锤，对违规车辆造成" + damage + "点伤害。";
    }

    /// <summary>
    /// 技能升级函数
    /// </summary>
    public void LevelUPFunction()
    {
        switch (skillType)
        {
            case SkillType.LJF:
                // The cost is parsed from ConsumeText, so it is whatever SetBuffPlan last wrote,
                // and the level must also be below 50. With 100 held at level 10 the cost is 70,
                // leaving 30 at level 11, whose next cost is 72.
                if (manager.jointNumber - int.Parse(ConsumeText.text) >= 0 && manager.loadSaveData.LJFLevel < 50)
                {
                    // The spend is copied into the save data and the level raised before
                    // SetBuffPlan shows the new cost; SetBuffProperty runs after the level change,
                    // and SaveData writes both values.
                    manager.jointNumber -= int.Parse(ConsumeText.text);
                    manager.loadSaveData.Joint = manager.jointNumber;
                    manager.loadSaveData.LJFLevel++;
                    SetBuffPlan();
                    manager.SetBuffProperty();
                    manager.GetComponent<Blogtest_Script>().SaveData();
                }
                else
                {
                    // The same message is logged for both refusals, too few points or a level
                    // already at 50.
                    Debug.LogError("金币不足");
                }
                break;
            case SkillType.BHZ:
                // The other skill types follow the same flow, each with its own saved level field.
                if (manager.jointNumber - int.Parse(ConsumeText.text) >= 0 && manager.loadSaveData.BHZLevel < 50)
                {
                    manager.jointNumber -= int.Parse(ConsumeText.text);
                    manager.loadSaveData.Joint = manager.jointNumber;
                    manager.loadSaveData.BHZLevel++;
                    SetBuffPlan();
                    manager.SetBuffProperty();
                    manager.GetComponent<Blogtest_Script>().SaveData();
                }
                else
                {
                    Debug.LogError("金币不足");
                }
                break;
            case SkillType.ZLP:
                if (manager.jointNumber - int.Parse(ConsumeText.text) >= 0 && manager.loadSaveData.ZLPLevel < 50)
                {
                    manager.jointNumber -= int.Parse(ConsumeText.text);
                    manager.loadSaveData.Joint = manager.jointNumber;
                    manager.loadSaveData.ZLPLevel++;
                    SetBuffPlan();
                    manager.SetBuffProperty();
                    manager.GetComponent<Blogtest_Script>().SaveData();
                }
                else
                {
                    Debug.LogError("金币不足");
                }
                break;
            case SkillType.ZYZC:
                if (manager.jointNumber - int.Parse(ConsumeText.text) >= 0 && manager.loadSaveData.ZYZCLevel < 50)
                {
                    manager.jointNumber -= int.Parse(ConsumeText.text);
                    manager.loadSaveData.Joint = manager.jointNumber;
                    manager.loadSaveData.ZYZCLevel++;
                    SetBuffPlan();
                    manager.SetBuffProperty();
                    manager.GetComponent<Blogtest_Script>().SaveData();
                }
                else
                {
                    Debug.LogError("金币不足");
                }
                break;

        }
    }
}

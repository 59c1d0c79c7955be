/*
 * Spawns floating prop bubbles at random on a fixed interval. Start sets the interval from
 * propsUpdateTime and makes CreateFuDongProps the callback the base timer fires each time the
 * interval passes. It then starts that timer and also spawns once right away. Each call rolls
 * separately for each of the three prop types, so one call can create zero to three bubbles.
 */
using UnityEngine;

public class PropsCreateMove_Script : Props_Script
{

    // Start is called before the first frame update
    void Start()
    {
        //获取要下落的时间
        time = propsSetting.propsUpdateTime;
        //设置收到气泡后触发的回调
        action = CreateFuDongProps;
        //开启下落
        StartDownTime();

        CreateFuDongProps();
    }

    void CreateFuDongProps()
    {
        JudgeIsCreateProps(propsSetting.propsProbability.LJFProbability, PropsType.LJF);
        JudgeIsCreateProps(propsSetting.propsProbability.BHZProbability, PropsType.BHZ);
        JudgeIsCreateProps(propsSetting.propsProbability.ZLPProbability, PropsType.ZLP);
    }

    void JudgeIsCreateProps(float probability,PropsType propsType)
    {
        float randomValue = Random.Range(0f,1f);
        // The roll lies in [0,1], so a probability of 0.3 spawns in about 30% of calls, and 0
        // never spawns.
        if (probability > randomValue)
        {
            switch (propsType)
            {
                case PropsType.LJF:
                    GameObject ljf = Instantiate(propsSetting.propsObject.LJFProps, levelManager_Script.QiPaoParent);
                    ljf.GetComponent<PropsMove_Script>().propsType = PropsType.LJF;
                    break;
                case PropsType.BHZ:
                    GameObject bhz = Instantiate(propsSetting.propsObject.BHZProps, levelManager_Script.QiPaoParent);
                    bhz.GetComponent<PropsMove_Script>().propsType = PropsType.BHZ;
                    break;
                case PropsType.ZLP:
                    GameObject zlp = Instantiate(propsSetting.propsObject.ZLPProps, levelManager_Script.QiPaoParent);
                    zlp.GetComponent<PropsMove_Script>().propsType = PropsType.ZLP;
                    break;
            }
        }
    }
}

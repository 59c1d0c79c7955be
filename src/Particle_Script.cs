using UnityEngine;

public class Particle_Script : MonoBehaviour
{
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        time = ParticleSystemLength();
        // -1 means a looping system, which plays on until its object goes.
        if (time >= 0)
        {
            Invoke("DestroySelf", time);
        }
    }

    private void DestroySelf()
    {
        Destroy(gameObject);
    }

    float ParticleSystemLength()
    {
        // GetComponentsInChildren includes this object's own ParticleSystem as well as all
        // children.
        ParticleSystem[] particleSystems = transform.GetComponentsInChildren<ParticleSystem>();  //获取自身和所有子物体的粒子系统
        float maxTime = 0;   //记录粒子系统的最厂周期，需在最后一个粒子系统销毁

        foreach (ParticleSystem pSys in particleSystems)
        {
            //暂停或没开循环的粒子系统     loop字段也可以代表是否暂停了
            if (pSys.emission.enabled)
            {
                //有一个没关循环就返回
                if (pSys.main.loop)
                {
                    // Any looping system returns -1, so the effect is not timed out.
                    return -1;
                }
                //总时长 = 发射延迟 + （持续时间 或者 生命周期）
                float systemTime = 0;
                // With no rate over time only the burst matters, so length is delay plus lifetime;
                // otherwise emission lasts for the duration, so the larger of duration and
                // lifetime is used.
                if (pSys.emission.rateOverTimeMultiplier <= 0)
                    systemTime = pSys.main.startDelayMultiplier + pSys.main.startLifetimeMultiplier;  //开始延迟倍数 + 生命周期倍数
                else
                    systemTime = pSys.main.startDelayMultiplier + Mathf.Max(pSys.main.duration, pSys.main.startLifetimeMultiplier);  //开始延迟倍数 + 生命周期倍数 ( 最大值 持续时间 or 生命周期倍数)
                // The object is destroyed only after the longest system ends; an object with no
                // enabled systems gets 0 and is destroyed right away.
                if (systemTime > maxTime) maxTime = systemTime;
            }
        }
        return maxTime;
    }
}

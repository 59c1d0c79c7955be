using System;

namespace FenvaDex.Union
{
    /// <summary>
    /// 防沉迷限制类型
    /// </summary>
    public enum LGAntiAddictionLimitType
    {
        /// <summary>
        /// 无违规行为
        /// </summary>
        None=0,
        /// <summary>
        /// 超出限制（周五至周日） 
        /// </summary>
        TeenagerOnlineTimeLimit=1,
        /// <summary>
        /// 超出时长限制（周一至周五）
        /// </summary>
        TeenagerInLimitDuration=2,
        /// <summary>
        /// 游客重玩限制
        /// </summary>
        GuestRecreate=3,
        /// <summary>
        /// 游客体验时长超过限制
        /// </summary>
        GuestExperienceTimeLimit=4,
        /// <summary>
        /// 游戏内防沉迷患活
        /// </summary>
        PreReminder=5,
        

    }
    
    /// <summary>
    /// 平台实名错误码-1098 青少年游戏开放时段（5:00~21:00），本时段内可体验游戏
    /// </summary>
    public class LGAntiAddictionResult
    {
        /// <summary>
        /// 可继续体验游戏时长，单位分钟 
        /// </summary>
        public int CanPlayTime;
        /// <summary>
        /// 是否出弹窗
        /// </summary>
        public bool AutoPopup;
    }
    
    /// <summary>
    /// 实名认证相关。
    /// </summary>
    public abstract class LGAbsRealName : IDisposable
    {
       
        /// <summary>
        /// Static handlers shared by all instances. They are read when the native event arrives and
        /// run on the Unity main thread.
        /// </summary>
        public static Action<LGAntiAddictionResult> GlobalAntiAddictionCallback;
       
        public static Action<bool> GlobalRealNameSuccessCallback;
      
        public static Action<int,string> GlobalRealNameFailCallback;
        
        /// <summary>
        /// 校验设备是否已通过实名认证
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="onFail"></param>
        public abstract void CheckDeviceRealName(Action<bool, bool> onSuccess = null, Action<int, string> onFail = null);

        /// <summary>
        /// 弹起实名认证对话框
        /// </summary>
        public abstract void RealNameAuth();

       /// <summary>
       /// Registers the global native callbacks; it must run before the global handlers can fire.
       /// </summary>
       public abstract void Init();
        
        
        /// <summary>
        /// 释放实名认证实例内容
        /// </summary>
        public abstract void Dispose();
    }
}

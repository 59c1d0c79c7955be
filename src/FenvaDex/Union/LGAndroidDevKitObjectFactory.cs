/*
 * Central place for the Android bridge handles. It holds one static AndroidJavaClass for the SDK's
 * LGSDKDevKit class, the Java interface names that the C# AndroidJavaProxy callbacks implement,
 * and two helpers that fetch service objects from that class.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// Android LGSDKDevKit 对象工厂类
    /// </summary>
    public static class LGAndroidDevKitObjectFactory
    {
           
        // 获取设备信息相关实例
        public static readonly AndroidJavaClass LGSDKDevKit = new AndroidJavaClass("com.ss.union.game.sdk.core.LGSDKDevKit");
        
        
        /// <summary>
        /// Fully qualified Java interface names. Each one is passed to an AndroidJavaProxy base
        /// constructor, so a wrong name breaks the creation of that proxy.
        /// </summary>
        public const string Interface_Query_Device_Info_Callback = "com.ss.union.game.sdk.core.deviceInfo.callback.IQueryDevicePrivacyInfoCallback";
        public const string Interface_Close_Device_Info = "com.ss.union.game.sdk.core.deviceInfo.callback.ICloseDeviceInfoCallback";
        public const string Interface_DeepLink_Callback = "com.ss.union.game.sdk.core.valueAdded.callback.IDeeplinkInnerCallback";
        public const string Interface_RealName_Callback = "com.ss.union.game.sdk.core.realName.callback.LGRealNameCallback";
        public const string Interface_AntiAddiction_Global_Callback = "com.ss.union.game.sdk.core.antiAddiction.callback.LGAntiAddictionGlobalCallback";
        public const string Interface_Ad_Volume_Reward_Callback = "com.ss.union.game.sdk.core.vapp.callback.LGAdVolumeRewardCallBack";

        // 获取单例
        public static AndroidJavaObject GetAddedService()
        {
            // Calls the static Java method getAddedService on every call and returns its result;
            // nothing is cached on the C# side.
            return LGSDKDevKit.CallStatic<AndroidJavaObject>("getAddedService");
        }

        public static AndroidJavaObject GetDeviceInfoService()
        {
            return LGSDKDevKit.CallStatic<AndroidJavaObject>("getDeviceInfoService");
        }
    }
}

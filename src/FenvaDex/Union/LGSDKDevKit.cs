/*
 * Static entry point to the dev-kit services. Init must run first: it runs the base service's Init
 * and then registers the real-name global callbacks. DeviceInfoService builds a new instance, and
 * with it a new Android backend, on every read, while the other service properties return shared
 * singletons.
 */
namespace FenvaDex.Union
{
    public static class LGSDKDevKit
    {
        public static void Init()
        {
            DevKitBaseService.Init();
            RealNameService.Init();
        }

        /// <summary>
        /// 实名认证相关服务
        /// </summary>
        public static LGRealNameService RealNameService => LGRealNameService.Instance;
        
        
         public static LGDevKitBaseService DevKitBaseService => LGDevKitBaseService.Instance;
        /// <summary>
        /// 设备信息采集服务
        /// </summary>
        public static LGDeviceInfoService DeviceInfoService => new LGDeviceInfoService();

        /// <summary>
        /// 浮球服务
        /// </summary>
        public static LGFloatBallService FloatBallService => LGFloatBallService.Instance;

        /// <summary>
        /// APM 服务
        /// </summary>
        public static void TriggerCrash()
        {
            // APM calls go directly through LGApmService.Instance rather than through a service
            // property.
            LGApmService.Instance.TriggerCrash();
        }

        public static void AddApmTags(string key, string value)
        {
            LGApmService.Instance.AddApmTags(key, value);
        }
        
    }
}

/*
 * Device-info facade that builds an LGAndroidDeviceInfo in its constructor and passes both the
 * query and the close requests, with their callbacks, straight to it.
 */
using System;
using System.Collections.Generic;

namespace FenvaDex.Union
{
    /// <summary>
    /// 设备信息采集服务
    /// </summary>
    public class LGDeviceInfoService : Singeton<LGDeviceInfoService>
    {
        private readonly LGAbsDeviceInfo _deviceInfo;

        public LGDeviceInfoService()
        {
            _deviceInfo = new LGAndroidDeviceInfo();
        }

        public void QueryDevicePrivacyInfo(Action<Dictionary<String, object>> onSuccess, Action<int, string> onFail)
        {
            // Unlike the other services, this one makes no null check; the readonly field is
            // always set by the constructor.
            _deviceInfo.QueryDevicePrivacyInfo(onSuccess,onFail);
        }
        
        public void CloseDeviceInfo(Action<string> onSuccess, Action<int, string> onFail)
        {
            _deviceInfo.CloseDeviceInfo(onSuccess,onFail);
        }
    }
}

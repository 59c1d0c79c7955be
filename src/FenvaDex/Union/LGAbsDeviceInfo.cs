using System;
using System.Collections.Generic;

namespace FenvaDex.Union
{
    /// <summary>
    /// 第三方平台开发套件
    /// </summary>
    public abstract class LGAbsDeviceInfo
    {
        //-------------------------------------设备信息采集--------------------------------------
        //-------------------------------------DeviceInfoService--------------------------------------
        
        /// <summary>
        /// 查询设备信息：广告、数据安全、隐私政策等信息
        /// </summary>
        /// <param name="onSuccess"> 返回具体参数内容</param>
        /// <param name="onFail"> 返回错误编码和信息</param>
        public abstract void QueryDevicePrivacyInfo(Action<Dictionary<String, object>> onSuccess, Action<int, string> onFail);
        
        /// <summary>
        /// 关闭设备信息
        /// </summary>
        /// <param name="onSuccess"> 返回具体参数内容</param>
        /// <param name="onFail"> 返回错误编码和信息</param>
        public abstract void CloseDeviceInfo(Action<string> onSuccess, Action<int, string> onFail);
        
    }
}

/*
 * Device-info implementation whose two overrides have empty bodies, so neither onSuccess nor
 * onFail is ever called and no data comes back.
 */
using System;
using System.Collections.Generic;

namespace FenvaDex.Union.DevKit.Scripts.Dummy.DeviceInfo
{
    public class LGEditorDeviceInfo : LGAbsDeviceInfo
    {
        public override void QueryDevicePrivacyInfo(Action<Dictionary<string, object>> onSuccess, Action<int, string> onFail)
        {
        }
        
        public override void CloseDeviceInfo(Action<string> onSuccess, Action<int, string> onFail)
        {
        }
    }
}

// Stands in for the publisher SDK's Android back ends that src/FenvaDex creates: LGAndroidApm,
// LGAndroidDevKitBase and LGAndroidDeviceInfo. Each call only writes a log line.
using System;
using System.Collections.Generic;

namespace FenvaDex.Union
{
    public class LGAndroidApm : LGAbsApm
    {
        public override void ReportException(string stackTrace)
        {
            Log.D("Apm ReportException: " + stackTrace);
        }

        public override void TriggerCrash()
        {
            Log.D("Apm TriggerCrash");
        }

        public override void AddApmTags(string key, string value)
        {
            Log.D("Apm AddApmTags: " + key + " = " + value);
        }

        public override void Dispose()
        {
            Log.D("Apm Dispose");
        }
    }

    public class LGAndroidDevKitBase : LGAbsDevKitBase
    {
        public override void VerifySensitiveWords(string sensitiveWords, Action<SensitiveWordsEnum> verifyResult)
        {
            Log.D("DevKitBase VerifySensitiveWords: " + sensitiveWords);
        }

        public override void Android_StartBrowser(string url)
        {
            Log.D("DevKitBase Android_StartBrowser: " + url);
        }

        public override void Android_RegisterDeepLinkInnerCallBack(Action<string> deeplinkFromInnerCallback)
        {
            Log.D("DevKitBase Android_RegisterDeepLinkInnerCallBack");
        }

        public override void OpenUserProtocol()
        {
            Log.D("DevKitBase OpenUserProtocol");
        }

        public override void OpenPrivacyProtocol()
        {
            Log.D("DevKitBase OpenPrivacyProtocol");
        }

        public override void OpenIdentifyProtocol()
        {
            Log.D("DevKitBase OpenIdentifyProtocol");
        }

        public override void Dispose()
        {
            Log.D("DevKitBase Dispose");
        }
    }

    public class LGAndroidDeviceInfo : LGAbsDeviceInfo
    {
        public override void QueryDevicePrivacyInfo(Action<Dictionary<string, object>> onSuccess, Action<int, string> onFail)
        {
            Log.D("DeviceInfo QueryDevicePrivacyInfo");
        }

        public override void CloseDeviceInfo(Action<string> onSuccess, Action<int, string> onFail)
        {
            Log.D("DeviceInfo CloseDeviceInfo");
        }
    }
}

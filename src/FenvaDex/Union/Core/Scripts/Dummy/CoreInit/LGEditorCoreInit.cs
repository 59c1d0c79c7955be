/*
 * Editor-side core init that reports success at once with a fixed device ID text, without calling
 * any native SDK.
 */
using System;

namespace FenvaDex.Union.Core.Scripts.Dummy.CoreInit
{
    public class LGEditorCoreInit : LGAbsCoreInit
    {
        public override void Init(Action<LGInitSuccessInfo> successCallBack, Action<int, string> failCallBack)
        {
            var info = new LGInitSuccessInfo
            {
                DeviceID = "Editor 模拟测试,以真机为准"
            };

            // A null success callback is skipped; failCallBack is never invoked here.
            if (successCallBack != null)
            {
                successCallBack(info);
            }
        }
    }
}

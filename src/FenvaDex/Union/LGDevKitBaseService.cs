/*
 * Singleton facade for the base dev-kit features: sensitive-word checks, browser launch, deep-link
 * callback registration and the three protocol pages. It creates an LGAndroidDevKitBase in its
 * constructor and forwards each call to it, throwing NotImplementedException if that field is
 * null. LGSDKDevKit.Init calls Init here before the real-name service's Init.
 */
using System;

namespace FenvaDex.Union
{
    /// <summary>
    /// 基础功能服务
    /// </summary>
    public class LGDevKitBaseService : Singeton<LGDevKitBaseService>
    {
        private LGAbsDevKitBase lgAbsDevKitBase;

        public LGDevKitBaseService()
        {
            // No platform check is made, so the Android implementation is used wherever this
            // singleton is created.
            lgAbsDevKitBase = new LGAndroidDevKitBase();
        }
        
        public void Init()
        {
            // Init does not call into lgAbsDevKitBase. It only checks the field for null and then
            // runs ApmAgent.Init().
            if (lgAbsDevKitBase != null)
            {
                ApmAgent.Init();
                return;
            }
            throw new NotImplementedException();
        }

        public void VerifySensitiveWords(string sensitiveWords, Action<SensitiveWordsEnum> verifyResult)
        {
            if (lgAbsDevKitBase != null)
            {
                // verifyResult is passed through unchanged; when it is called, and on which
                // thread, is up to the LGAndroidDevKitBase implementation.
                lgAbsDevKitBase.VerifySensitiveWords( sensitiveWords,  verifyResult);
                return;
            }
            throw new NotImplementedException();
        }
        
        public void Android_StartBrowser(string url)
        {
            if (lgAbsDevKitBase != null)
            {
                lgAbsDevKitBase.Android_StartBrowser(url);
                return;
            }
            throw new NotImplementedException();
        }

        public void Android_RegisterDeepLinkInnerCallBack(Action<string> deeplinkFromInnerCallback)
        {
            if (lgAbsDevKitBase != null)
            {
                lgAbsDevKitBase.Android_RegisterDeepLinkInnerCallBack( deeplinkFromInnerCallback);
                return;
            }
            throw new NotImplementedException();
        }
        public void OpenUserProtocol()
        {
            if (lgAbsDevKitBase != null)
            {
                lgAbsDevKitBase.OpenUserProtocol();
                return;
            }
            throw new NotImplementedException();
        }

        
        public void OpenPrivacyProtocol()
        {
            if (lgAbsDevKitBase != null)
            {
                lgAbsDevKitBase.OpenPrivacyProtocol();
                return;
            }
            throw new NotImplementedException();
        }

        public void OpenIdentifyProtocol()
        {
            if (lgAbsDevKitBase != null)
            {
                lgAbsDevKitBase.OpenIdentifyProtocol();
                return;
            }
            throw new NotImplementedException();
        }
        
        public void Dispose()
        {
            if (lgAbsDevKitBase != null)
            {
                // Disposes the backend but keeps the reference, so later calls still reach the
                // disposed object.
                lgAbsDevKitBase.Dispose();
                return;
            }
            throw new NotImplementedException();
        }

    }
}

/*
 * Android real-name and anti-addiction backend built on the SDK's real-name manager object.
 * CheckDeviceRealName passes in a new proxy for each call, and that proxy queues its results to
 * the C# callbacks. The static Global*Callback delegates on LGAbsRealName can only fire after
 * Init, because Init is what registers the two global proxies with the Java manager. Every proxy
 * forwards through UnityDispatcher.PostTask rather than invoking C# delegates inside the Java
 * call.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGAndroidRealName : LGAbsRealName
    {
        /// <summary>
        /// Fetched once, through a static Java call, when this class is first initialized, and then
        /// shared by all instances.
        /// </summary>
        private static AndroidJavaObject RealNameManager =
            LGAndroidDevKitObjectFactory.LGSDKDevKit.CallStatic<AndroidJavaObject>("getRealNameManager");

        /// <summary>
        /// Proxy for the Java real-name callback interface, created once per request. Either
        /// delegate may be null, and then the matching event is dropped.
        /// </summary>
        private class LGRealNameCallback : AndroidJavaProxy
        {
            private System.Action<bool, bool> _onSuccess;
            private System.Action<int, string> _onFail;

            private const string InterfacePath = LGAndroidDevKitObjectFactory.Interface_RealName_Callback;

            public LGRealNameCallback(System.Action<bool, bool> onSuccess = null, System.Action<int, string> onFail = null) : base(InterfacePath)
            {
                _onSuccess = onSuccess;
                _onFail = onFail;
            }

           // ReSharper disable once InconsistentNaming
            public void onSuccess(bool isRealNameValid, bool isAdult)
            {
                if (_onSuccess != null)
                {
                    // The argument order is swapped: Java passes (isRealNameValid, isAdult), but
                    // the C# delegate receives (isAdult, isRealNameValid). For example, a valid
                    // non-adult arrives as (false, true).
                    UnityDispatcher.PostTask((() => { _onSuccess(isAdult, isRealNameValid); }));
                }
            }
           // ReSharper disable once InconsistentNaming
            public void onFail(int errorCode, string errorMsg)
            {
                if (_onFail != null)
                {
                    UnityDispatcher.PostTask((() => { _onFail(errorCode, errorMsg); }));
                }
            }
        }

        public override void CheckDeviceRealName(System.Action<bool, bool> onSuccess = null,
            System.Action<int, string> onFail = null)
        {
            RealNameManager.Call("checkDeviceRealName", new LGRealNameCallback(onSuccess, onFail));
        }

        public override void RealNameAuth()
        {
            RealNameManager.Call("realNameAuth", LGAndroidCoreObjectFactory.GetActivity());
        }

        /// <summary>
        /// Receives anti-addiction triggers from Java once Init has registered it. Nothing is
        /// forwarded while GlobalAntiAddictionCallback is null.
        /// </summary>
        private sealed class AntiAddictionGlobalCallback : AndroidJavaProxy
        {
            private const string InterfacePath = LGAndroidDevKitObjectFactory.Interface_AntiAddiction_Global_Callback;

            public AntiAddictionGlobalCallback() : base(InterfacePath)
            {
            }

            // ReSharper disable once InconsistentNaming
            public void onTriggerAntiAddiction(AndroidJavaObject authGlobalResult)
            {
                if (GlobalAntiAddictionCallback != null)
                {
                    authGlobalResult.Call<int>("getErrNo");
                    // Reads the autoPopup and canPlayTime fields of the Java result and copies
                    // them into a C# LGAntiAddictionResult before queuing. The queued task
                    // captures only that C# object, not the Java one.
                    var autoPopup = authGlobalResult.Get<bool>("autoPopup");
                    var canPlayTime = authGlobalResult.Get<int>("canPlayTime");
                    var antiAddictionResult = new LGAntiAddictionResult
                    {
                        CanPlayTime = canPlayTime,
                        AutoPopup = autoPopup
                    };

                    // The static delegate is read again when the queued task runs, so if it is
                    // reassigned in between, the new value is the one called.
                    UnityDispatcher.PostTask((() => { GlobalAntiAddictionCallback(antiAddictionResult); }));
                }
            }
        }

        private sealed class LGRealNameGlobalCallback : AndroidJavaProxy
        {
            private const string InterfacePath = LGAndroidDevKitObjectFactory.Interface_RealName_Callback;

            public LGRealNameGlobalCallback() : base(InterfacePath)
            {
            }
            // ReSharper disable once InconsistentNaming
            public void onSuccess(bool isRealNameValid, bool isAdult)
            {
                if (GlobalRealNameSuccessCallback != null)
                {
                    // Only isAdult reaches GlobalRealNameSuccessCallback; isRealNameValid is
                    // dropped.
                    UnityDispatcher.PostTask((() => { GlobalRealNameSuccessCallback(isAdult); }));
                }
            }
            // ReSharper disable once InconsistentNaming
            public void onFail(int errorCode, string errorMsg)
            {
                if (GlobalRealNameFailCallback != null)
                {
                    UnityDispatcher.PostTask((() => { GlobalRealNameFailCallback(errorCode, errorMsg); }));
                }
            }
        }


        public override void Init()
        {
            // Each Init call registers fresh proxy instances with the Java manager.
            RealNameManager.Call("setAntiAddictionGlobalCallback", new AntiAddictionGlobalCallback());
            RealNameManager.Call("setGlobalRealNameAuthCallback", new LGRealNameGlobalCallback());
        }

        public override void Dispose()
        {
        }
    }
}

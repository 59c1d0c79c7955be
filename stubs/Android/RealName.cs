// Stands in for the real-name and anti-addiction side of the publisher SDK's Android half, which
// is not rebuilt here. As a sign-in stand-in it verifies nobody. The global callbacks are kept in
// static fields so that a test can fire them.
using android.app;
using UnityEngine;

namespace com.ss.union.game.sdk.core.realName
{
    public class RealNameManager
    {
        public static AndroidJavaProxy antiAddictionGlobalCallback;

        public static AndroidJavaProxy realNameAuthGlobalCallback;

        public void checkDeviceRealName(AndroidJavaProxy callback)
        {
            // isRealNameValid, isAdult
            callback.Invoke("onSuccess", false, false);
        }

        public void realNameAuth(Activity activity)
        {
            if (realNameAuthGlobalCallback != null)
            {
                realNameAuthGlobalCallback.Invoke("onFail", -1, "real-name authentication is not available");
            }
        }

        public void setAntiAddictionGlobalCallback(AndroidJavaProxy callback)
        {
            antiAddictionGlobalCallback = callback;
        }

        public void setGlobalRealNameAuthCallback(AndroidJavaProxy callback)
        {
            realNameAuthGlobalCallback = callback;
        }
    }
}

namespace com.ss.union.game.sdk.core.antiAddiction
{
    // What the anti-addiction global callback is answered with.
    public class AntiAddictionGlobalResult
    {
        public int errNo;
        public bool autoPopup;
        public int canPlayTime;

        public int getErrNo()
        {
            return errNo;
        }
    }
}

// Stands in for the Java classes com.unity3d.player.UnityPlayer (its currentActivity) and
// android.app.Activity (runOnUiThread) of the Android player, which is not rebuilt here.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();
    }
}

namespace android.app
{
    public class Activity
    {
        // There is one thread here, so the runnable runs at once.
        public void runOnUiThread(AndroidJavaRunnable action)
        {
            action();
        }
    }
}

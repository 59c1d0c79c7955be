// Stands in for the Java class com.ss.union.game.sdk.core.vapp.LGFloatBallUtils on the publisher
// SDK's Android side, which is not rebuilt here. There is no screen for a ball and no ad, so it
// gives no ad reward; each call only writes a log line.
using android.app;
using UnityEngine;

namespace com.ss.union.game.sdk.core.vapp
{
    public class LGFloatBallUtils
    {
        public static void tryShowAdVolumeInRewardVideoScene(Activity activity, AndroidJavaProxy callback)
        {
            Debug.Log("LGFloatBallUtils tryShowAdVolumeInRewardVideoScene");
        }

        public static void exitAdVolumeMode()
        {
            Debug.Log("LGFloatBallUtils exitAdVolumeMode");
        }

        public static void createBall(Activity activity)
        {
            Debug.Log("LGFloatBallUtils createBall");
        }

        public static void createBall(Activity activity, int x, int y)
        {
            Debug.Log("LGFloatBallUtils createBall " + x + "," + y);
        }
    }
}

/*
 * Android float-ball backend. Each call builds an AndroidJavaRunnable that invokes a static method
 * on the SDK's LGFloatBallUtils class, then posts it to the current activity's runOnUiThread, so
 * the Java work runs on the Android UI thread rather than on Unity's. Any exception inside the
 * runnable is caught and discarded, so failures are silent to the caller. Reward events from Java
 * come back through a nested AndroidJavaProxy, which forwards them to UnityDispatcher.PostTask.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGAndroidFloatBall : LGAbsFloatBall
    {
        public static readonly AndroidJavaClass LGFloatBallUtils =
            new AndroidJavaClass("com.ss.union.game.sdk.core.vapp.LGFloatBallUtils");

        public override void TryShowAdVolumeInRewardVideoScene(System.Action onRewardCallback)
        {
            var ajr = new AndroidJavaRunnable(() =>
            {
                try
                {
                    // The activity is fetched again inside the runnable. The proxy wraps
                    // onRewardCallback so that Java can report the reward later.
                    LGFloatBallUtils.CallStatic("tryShowAdVolumeInRewardVideoScene",
                        LGAndroidCoreObjectFactory.GetActivity(),
                        new AndroidAdVolumeRewardCallback(onRewardCallback));
                }
                catch
                {
                    //ignored
                }
            });

            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", ajr);
        }

        public override void ExitAdVolumeMode()
        {
            var ajr = new AndroidJavaRunnable(() =>
            {
                try
                {
                    LGFloatBallUtils.CallStatic("exitAdVolumeMode");
                }
                catch
                {
                    //ignored
                }
            });

            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", ajr);
        }


        public override void CreateBall()
        {
            var ajr = new AndroidJavaRunnable(() =>
            {
                try
                {
                    LGFloatBallUtils.CallStatic<AndroidJavaObject>("createBall",
                        LGAndroidCoreObjectFactory.GetActivity());
                }
                catch
                {
                    //Ignored
                }
            });

            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", ajr);
        }

        public override void CreateBall(int x, int y)
        {
            var ajr = new AndroidJavaRunnable(() =>
            {
                try
                {
                    // x and y are captured by the lambda and passed as Java ints after the
                    // activity.
                    LGFloatBallUtils.CallStatic<AndroidJavaObject>("createBall",
                        LGAndroidCoreObjectFactory.GetActivity(), x, y);
                }
                catch
                {
                    //Ignored
                }
            });

            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", ajr);
        }

        /// <summary>
        /// Nothing to release, because every Java call in this class is static.
        /// </summary>
        public override void Dispose()
        {
        }

        /// <summary>
        /// Java proxy for the ad-volume reward interface.
        /// </summary>
        private sealed class AndroidAdVolumeRewardCallback : AndroidJavaProxy
        {
            /// <summary>
            /// Null is allowed; in that case onReward does nothing.
            /// </summary>
            private System.Action _OnRewardCallback;

            public AndroidAdVolumeRewardCallback(System.Action onRewardCallback) : base(
                LGAndroidDevKitObjectFactory.Interface_Ad_Volume_Reward_Callback)
            {
                _OnRewardCallback = onRewardCallback;
            }

            // ReSharper disable once InconsistentNaming
            public void onReward()
            {
                // The callback is queued with UnityDispatcher.PostTask instead of running inside
                // the proxy method that Java invokes.
                if (_OnRewardCallback != null)
                {
                    UnityDispatcher.PostTask((() => { _OnRewardCallback(); }));
                }
            }
            
        }
    }
}

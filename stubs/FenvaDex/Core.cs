// Stands in for the publisher SDK's core classes that src/FenvaDex uses: the init result and
// init entry point, the APM agent and the Android core object factory.
using System;
using FenvaDex.Union.Core.Scripts.Dummy.CoreInit;
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGInitSuccessInfo
    {
        public string DeviceID;
        public string InstallID;
        public string SsID;
        public string UserUniqueID;
    }

    public abstract class LGAbsCoreInit
    {
        public abstract void Init(Action<LGInitSuccessInfo> successCallBack, Action<int, string> failCallBack);
    }

    public static class LGSDKCore
    {
        /// <summary>
        /// The core init for this platform: this is no Android device, so the project's own
        /// editor init. A test may put another platform's in its place.
        /// </summary>
        public static LGAbsCoreInit CoreInit = new LGEditorCoreInit();

        public static void Init(Action<LGInitSuccessInfo> successCallBack, Action<int, string> failCallBack)
        {
            CoreInit.Init(successCallBack, failCallBack);
        }
    }

    public static class ApmAgent
    {
        public static void Init()
        {
            Log.D("ApmAgent Init");
        }
    }

    public static class LGAndroidCoreObjectFactory
    {
        public static AndroidJavaObject GetActivity()
        {
            return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }
    }
}

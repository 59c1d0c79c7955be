/*
 * Checks the LGSDKDevKit facade by capturing what its services print and by watching the
 * LGAbsRealName global callbacks. Printed swaps Console.Out for a StringWriter around an action,
 * so a test can assert on the exact printed lines. The callback tests show that SDK results reach
 * the global callbacks only on a later frame, and that cleared callbacks or null results produce
 * no errors.
 */
using System;
using System.IO;
using com.ss.union.game.sdk.core.antiAddiction;
using com.ss.union.game.sdk.core.realName;
using FenvaDex.Union;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SdkTests
    {
        /// <summary>
        /// Returns everything the action wrote; the finally restores the previous writer even when
        /// the action throws, so later tests do not keep printing into this buffer.
        /// </summary>
        public static string Printed(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void DevKitInitRegistersTheGlobalRealNameCallbacks()
        {
            Play.Boot(Play.NewSave());
            // Clearing both manager callbacks first means any non-null value afterwards must have
            // been set by Init.
            RealNameManager.antiAddictionGlobalCallback = null;
            RealNameManager.realNameAuthGlobalCallback = null;
            Assert.Contains("ApmAgent Init", Printed(LGSDKDevKit.Init));
            bool? adult = null;
            LGAntiAddictionResult limit = null;
            LGAbsRealName.GlobalRealNameSuccessCallback = a => adult = a;
            LGAbsRealName.GlobalAntiAddictionCallback = r => limit = r;
            // The raw manager callbacks must reach the LGAbsRealName callbacks only after a frame,
            // so nothing is set straight after these two calls.
            RealNameManager.realNameAuthGlobalCallback.Invoke("onSuccess", false, true);
            RealNameManager.antiAddictionGlobalCallback.Invoke("onTriggerAntiAddiction", new AntiAddictionGlobalResult { errNo = 7, autoPopup = true, canPlayTime = 30 });
            Assert.True(adult == null && limit == null);
            Play.Wait(0.02f);
            Assert.True(adult == true && limit.AutoPopup && limit.CanPlayTime == 30);

            // With the global callback cleared and a null result, the later dispatch must run
            // without errors.
            LGAbsRealName.GlobalAntiAddictionCallback = null;
            RealNameManager.antiAddictionGlobalCallback.Invoke("onTriggerAntiAddiction", (object)null);
            Play.Wait(0.02f);
            Play.NoErrors();
        }

        [Fact]
        public void RealNameAnswersThroughTheDispatcherOnTheNextFrame()
        {
            Play.Boot(Play.NewSave());
            LGSDKDevKit.Init();
            string answer = null;
            // The check answers through the success callback with adult and valid both false, one
            // frame later.
            LGSDKDevKit.RealNameService.CheckDeviceRealName((adult, valid) => answer = "adult " + adult + " valid " + valid, (code, message) => answer = "fail");
            LGAbsRealName.GlobalRealNameFailCallback = (code, message) => answer = "auth " + code;
            Assert.Null(answer);
            Play.Wait(0.02f);
            Assert.Equal("adult False valid False", answer);
            // RealNameAuth reports failure code -1 through the global fail callback, again only on
            // the next frame, so answer is unchanged right after the call.
            LGSDKDevKit.RealNameService.RealNameAuth();
            Assert.Equal("adult False valid False", answer);
            Play.Wait(0.02f);
            Assert.Equal("auth -1", answer);

            // Repeating both calls with no callbacks attached must finish without errors.
            LGAbsRealName.GlobalRealNameFailCallback = null;
            LGSDKDevKit.RealNameService.CheckDeviceRealName();
            LGSDKDevKit.RealNameService.RealNameAuth();
            Play.Wait(0.1f);
            Play.NoErrors();
        }

        [Fact]
        public void FloatBallReachesJavaThroughTheActivityWithoutReward()
        {
            Play.Boot(Play.NewSave());
            bool rewarded = false;
            string java = Printed(() =>
            {
                // Each call prints its Java method name after a LGFloatBallUtils prefix; the
                // Replace calls strip that prefix and turn lines into | separators. The reward
                // callback must not fire, even a second later.
                LGSDKDevKit.FloatBallService.TryShowAdVolumeInRewardVideoScene(() => rewarded = true);
                LGSDKDevKit.FloatBallService.CreateBall();
                LGSDKDevKit.FloatBallService.CreateBall(10, 20);
                LGSDKDevKit.FloatBallService.ExitAdVolumeMode();
            });
            Assert.Equal("tryShowAdVolumeInRewardVideoScene|createBall|createBall 10,20|exitAdVolumeMode|", java.Replace("LGFloatBallUtils ", "").Replace('\n', '|'));
            Play.Wait(1);
            Assert.False(rewarded);
            Play.NoErrors();
        }

        [Fact]
        public void BaseDeviceAndApmServicesRunThroughTheStandIns()
        {
            // No boot is needed here; each service call prints one line naming its service, its
            // method and any arguments.
            string log = Printed(() =>
            {
                LGSDKDevKit.DevKitBaseService.VerifySensitiveWords("word", r => { });
                LGSDKDevKit.DevKitBaseService.OpenPrivacyProtocol();
                LGSDKDevKit.DeviceInfoService.QueryDevicePrivacyInfo(d => { }, (c, m) => { });
                LGSDKDevKit.TriggerCrash();
                LGSDKDevKit.AddApmTags("level", "3");
            });
            Assert.Equal("DevKitBase VerifySensitiveWords: word|DevKitBase OpenPrivacyProtocol|DeviceInfo QueryDevicePrivacyInfo|Apm TriggerCrash|Apm AddApmTags: level = 3|", log.Replace('\n', '|'));
        }
    }
}

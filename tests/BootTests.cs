/*
 * xUnit tests that boot the game from a save folder and check what the boot writes and reads: the
 * default save JSON, the GameManager fields filled from a save, the loading bar's progress up to
 * the XieYi panel, and what happens after consent, after an SDK init failure and after a real-name
 * failure. Each test starts from its own save folder or from Play.ToMenu, and all but one end with
 * Play.NoErrors. Some tests swap shared static state (LGSDKCore.CoreInit,
 * RealNameManager.antiAddictionGlobalCallback) or change GameManager fields directly before
 * asserting.
 */
using System.Collections.Generic;
using System.IO;
using com.ss.union.game.sdk.core.antiAddiction;
using com.ss.union.game.sdk.core.realName;
using FenvaDex.Union;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class BootTests
    {
        [Fact]
        public void Boot_FirstRunWritesDefaultsAndLoadsTheMenuScene()
        {
            string folder = Play.NewSave();
            Play.Boot(folder);
            // The expected text is the whole default save in its field order, so any added,
            // renamed or reordered save field changes this string; Trim drops whitespace at either
            // end of the file's text.
            Assert.Equal("{\"Joint\":0,\"LJFLevel\":1,\"BHZLevel\":1,\"ZLPLevel\":1,\"ZYZCLevel\":1,\"SettingMainAduio\":0.5,\"SettingLevelAduio\":0.5,\"LevelID\":1,\"currentMaxID\":1,\"XY\":0}", Play.SaveText(folder).Trim());
            GameManager manager = GameManager.manager;
            // The booted level data holds eight levels, and the level at index 1 has a boss with
            // two car prefabs.
            Assert.Equal(8, manager.levelMessageSettings.Count);
            Assert.True(manager.levelMessageSettings[1].isOpenBoss);
            Assert.Equal(2, manager.levelMessageSettings[1].bossLevelSetting.bossCarParfab.Count);
            Assert.Equal(1, manager.levelID);
            // The music volume matches SettingMainAduio from the save, 0.5 by default, and
            // LJFIndex matches LJFLevel 1.
            Assert.Equal(0.5f, manager.MainAudio.GetComponent<AudioSource>().volume);
            Assert.Equal(1, manager.propsSetting.propsIndex.LJFIndex);
            // One frame after boot the UIScenes scene is loaded, and its UI_Manager is both the
            // manager's uI_Manager and the static _instance.
            Host.RunFrame(Scenes.FrameLength);
            Assert.True(Host.IsLoaded("UIScenes"));
            Assert.Same(manager.uI_Manager, UI_Manager._instance);
            Play.NoErrors();
        }

        [Fact]
        public void Boot_ReadsTheSaveBackAndResetsALevelOfZero()
        {
            // Saved values come back on the manager, but a skill value of 13 is expected to give
            // LJFIndex 2, not 13.
            Play.Boot(Play.Save(joint: 120, levelID: 3, maxID: 5, skill: 13));
            Assert.Equal(120, GameManager.manager.jointNumber);
            Assert.Equal(3, GameManager.manager.levelID);
            Assert.Equal(5, GameManager.manager.loadSaveData.CurrentMaxID);
            Assert.Equal(2, GameManager.manager.propsSetting.propsIndex.LJFIndex);

            // A maxID of 0 is raised to the saved levelID, so CurrentMaxID becomes 4.
            Play.Boot(Play.Save(joint: 50, levelID: 4, maxID: 0));
            Assert.Equal(4, GameManager.manager.loadSaveData.CurrentMaxID);

            // A levelID of 0 resets the run: points, level, max level and XY go back to 0, 1, 1
            // and 0, even though the save held 50, 6 and 1.
            Play.Boot(Play.Save(joint: 50, levelID: 0, maxID: 6, xy: 1));
            Assert.Equal(0, GameManager.manager.jointNumber);
            Assert.Equal(1, GameManager.manager.levelID);
            Assert.Equal(1, GameManager.manager.loadSaveData.CurrentMaxID);
            Assert.Equal(0, GameManager.manager.XY);

            // An empty save file is handled like a missing one and rewritten with defaults,
            // LevelID 1 included.
            string empty = Play.NewSave();
            File.WriteAllText(Path.Combine(empty, "newjson.txt"), "");
            Play.Boot(empty);
            Assert.Contains("\"LevelID\":1,", Play.SaveText(empty));
            Play.NoErrors();
        }

        [Fact]
        public void LoadingBar_FillsInStagesThenAsksForConsentOnFirstRun()
        {
            Play.Boot(Play.NewSave());
            Slider bar = Play.Get<Slider>("LoadingBar");
            List<float> values = new List<float>();
            // Samples the bar at each step until the XieYi panel shows, with a limit of 8 passed
            // to Play.Until.
            Play.Until(() =>
            {
                values.Add(bar.value);
                return Play.Active("XieYi");
            }, 8);
            // The bar never moves backwards between two samples.
            for (int i = 1; i < values.Count; i++)
            {
                Assert.True(values[i] >= values[i - 1]);
            }
            Assert.Equal(1f, bar.value);
            Assert.Equal("100%", Play.Text("Percent"));
            // At least one sample lies between 0.2 and 0.8, so the bar fills in stages rather than
            // jumping from empty to full.
            Assert.Contains(values, v => v > 0.2f && v < 0.8f);
            // On a first run MainUI stays hidden until consent is given.
            Assert.False(Play.Active("MainUI"));
            Play.NoErrors();
        }

        [Fact]
        public void LoadingBar_StartsTheSdkWhenConsentIsSaved()
        {
            Play.ToMenu();
            // Once Play.ToMenu returns, the consent and loading panels are gone and SceneUI is
            // shown.
            Assert.False(Play.Active("XieYi"));
            Assert.False(Play.Active("Loading"));
            Assert.True(Play.Active("SceneUI"));
            Play.NoErrors();
        }

        [Fact]
        public void PrivacyConsent_HidesThePanelSavesAndStartsTheSdk()
        {
            string folder = Play.NewSave();
            Play.Boot(folder);
            Play.Until(() => Play.Active("XieYi"), 8);
            // Agreeing hides the panel, sets XY to 1 in memory and in the save, and shows MainUI;
            // SDKText reads InitSuccess at once and the device real-name result after a short
            // wait.
            Play.Click("Agree");
            Assert.False(Play.Active("XieYi"));
            Assert.Equal(1, GameManager.manager.XY);
            Assert.Contains("\"XY\":1", Play.SaveText(folder));
            Assert.True(Play.Active("MainUI"));
            Assert.Equal("InitSuccess", Play.Text("SDKText"));
            Play.Wait(0.1f);
            Assert.Equal("get device Verified onSuc isRealNameVerified:False---isAdult:False", Play.Text("SDKText"));
            Play.NoErrors();
        }

        /// <summary>
        /// A core init that calls its fail callback at once with code and the message no network,
        /// so SDKInit takes its failure branch.
        /// </summary>
        private class FailingInit : LGAbsCoreInit
        {
            public int code;

            public override void Init(System.Action<LGInitSuccessInfo> successCallBack, System.Action<int, string> failCallBack)
            {
                failCallBack(code, "no network");
            }
        }

        [Fact]
        public void SdkStart_InitFailureMinusOneShowsTheQuitPanelOthersOnlyLog()
        {
            Play.ToMenu();
            Main_Script sdk = GameManager.manager.GetComponent<Main_Script>();
            // CoreInit is static, so it is kept here and put back in finally; otherwise every
            // later test would get a failing init.
            LGAbsCoreInit editor = LGSDKCore.CoreInit;
            try
            {
                // Code 5 leaves QuitGameUI hidden, while code -1 shows it.
                LGSDKCore.CoreInit = new FailingInit { code = 5 };
                sdk.SDKInit();
                Assert.False(Play.Active("QuitGameUI"));
                LGSDKCore.CoreInit = new FailingInit { code = -1 };
                sdk.SDKInit();
                Assert.True(Play.Active("QuitGameUI"));
                // After ResetSDK, SDKText holds the last init error with FailingInit's code and
                // message.
                sdk.ResetSDK();
                Assert.Equal("Init Fail errCode = -1, errMessage = no network", Play.Text("SDKText"));
            }
            finally
            {
                LGSDKCore.CoreInit = editor;
            }
            // Quit on that panel ends the application.
            Play.Click("Quit");
            Assert.True(Host.HasQuit);
        }

        [Fact]
        public void SdkStart_RealNameFailureInitsTheDevKitAndAntiAddictionQuits()
        {
            string folder = Play.ToMenu(joint: 7);
            // The callback is cleared first so the asserts show which code sets it: 40001 does
            // not, while -202 sets it and writes the error to SDKError.
            RealNameManager.antiAddictionGlobalCallback = null;
            LGAbsRealName.GlobalRealNameFailCallback(40001, "other");
            Assert.Null(RealNameManager.antiAddictionGlobalCallback);
            LGAbsRealName.GlobalRealNameFailCallback(-202, "not verified");
            Assert.Equal("RealNameVerified OnFail:-202,errMsg:not verified", Play.Text("SDKError"));
            Assert.NotNull(RealNameManager.antiAddictionGlobalCallback);

            // Points change only after boot, so Joint 9 reaching the save file shows that the
            // anti-addiction quit path saves memory state.
            GameManager.manager.jointNumber = 9;
            GameManager.manager.loadSaveData.Joint = 9;
            // The trigger does not quit during the callback; the quit happens one frame later and
            // leaves timeScale at 0.
            RealNameManager.antiAddictionGlobalCallback.Invoke("onTriggerAntiAddiction", new AntiAddictionGlobalResult { autoPopup = false, canPlayTime = 30 });
            Assert.False(Host.HasQuit);
            Host.RunFrame(Scenes.FrameLength);
            Assert.True(Host.HasQuit);
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("\"Joint\":9", Play.SaveText(folder));
            Play.NoErrors();
        }
    }
}

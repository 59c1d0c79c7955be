/*
 * xUnit tests for the end of a level: winning by tapping cars or by a direct
 * GameCloseOrGameSuncess call, stars from the time used, points and level progress written to the
 * save, the win and lose panel buttons, the fuel reward panel, leaving by Back, pausing with D,
 * and saving on quit. Start goes to the menu with the given points and levels, sets the skip
 * toggle and starts a level; TapToWin keeps clicking violation cars until the win panel shows.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class EndTests
    {
        static GameManager Game
        {
            get { return GameManager.manager; }
        }

        /// <summary>
        /// Skip is set on JumpToggle before the start button is pressed, and the level counts as
        /// started once Timer is active.
        /// </summary>
        static void Start(int level, int maxID, int joint = 0, bool skip = false)
        {
            Play.ToMenu(joint, level, maxID);
            Play.Get<Toggle>("JumpToggle").isOn = skip;
            Play.Click("StartButton");
            Play.Until(() => Play.Active("Timer"), 1);
        }

        static void TapToWin()
        {
            // At most 800 tries of 0.04 each, about 32 seconds of game time; the car is looked up
            // before the wait and clicked only if it is still active after it.
            for (int i = 0; i < 800 && !Play.Active("WinPanel"); i++)
            {
                GameObject car = Host.Find("ViolationCar(Clone)");
                Play.Wait(0.04f);
                if (car != null && car.activeInHierarchy)
                {
                    Host.Click(car);
                }
            }
            Assert.True(Play.Active("WinPanel"));
        }

        static string NextLabel()
        {
            // The label is the Text on the first child of the Next button.
            return Play.Find("Next").transform.GetChild(0).GetComponent<Text>().text;
        }

        [Fact]
        public void TappedLevelWinsWithStarsAndNextLoadsTheNextLevel()
        {
            // Level 5 of 5 with 7 points: winning adds scoreIndex to the points, moves level and
            // max level to 6, and after a short wait shows on Next the label used when the level
            // moves on.
            Start(5, 5, 7);
            string save = Application.persistentDataPath;
            TapToWin();
            for (int i = 0; i < 3; i++)
            {
                Assert.True(Play.Get<Image>("Star" + i).enabled);
            }
            Assert.Equal("x" + Game.scoreIndex, Play.Text("WinScore"));
            Assert.Contains("\"Joint\":" + (7 + Game.scoreIndex) + ",", Play.SaveText(save));
            Assert.Equal(6, Game.levelID);
            Assert.Equal(6, Game.loadSaveData.CurrentMaxID);
            Play.Wait(0.1f);
            Assert.Equal("下一关", NextLabel());
            Play.Click("Next");
            Play.Until(() => !Play.Active("GameEnd Canvas") && Play.Active("Timer"), 1);
            // The next level starts with carIndex 15 and without the menu music.
            Assert.Equal(15, LevelManager_Script.Instance.carIndex);
            Assert.False(Play.Active("MainAudio"));
            Assert.Contains("\"LevelID\":6,\"currentMaxID\":6,", Play.SaveText(save));
            Play.NoErrors();
        }

        /// <summary>
        /// Used times of 0.7, 0.75 and 0.875 give 3, 2 and 1 stars, so 0.75 already costs a star
        /// and 0.875 still earns one.
        /// </summary>
        [Theory]
        [InlineData(0.7f, 3)]
        [InlineData(0.75f, 2)]
        [InlineData(0.875f, 1)]
        public void StarsFollowTheTimeLeftAndTheFirstEndCallCounts(float used, int stars)
        {
            Start(6, 6, 4);
            Play.Wait(0.5f);
            // The win call comes first and endTime is set after it yet still decides the stars;
            // the later losing call is ignored, so the points stay and only one GameEnd Canvas
            // exists.
            LevelManager_Script.Instance.GameCloseOrGameSuncess(true);
            Game.endTime = used;
            int points = Game.jointNumber;
            LevelManager_Script.Instance.GameCloseOrGameSuncess(false);
            Play.Until(() => Play.Active("WinPanel"), 1);
            Play.Wait(0.1f);
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(i < stars, Play.Get<Image>("Star" + i).enabled);
            }
            Assert.Equal(points, Game.jointNumber);
            Assert.Single(Host.Roots().FindAll(go => go.name == "GameEnd Canvas"));
            Play.NoErrors();
        }

        /// <summary>
        /// Level 8 of 8 stays at 8 with the replay label and 5 of 8 moves to 6 keeping max 8; skip
        /// adds five, so 2 becomes 7 and wins to 8, and 3 becomes 8 and stays there.
        /// </summary>
        [Theory]
        [InlineData(8, 8, false, 8, 8, "重玩本关")]
        [InlineData(5, 8, false, 6, 8, "下一关")]
        [InlineData(2, 2, true, 8, 8, "重玩本关")]
        [InlineData(3, 3, true, 8, 8, "重玩本关")]
        public void WinMovesTheLevelOnAndMenuSavesIt(int level, int maxID, bool skip, int next, int max, string label)
        {
            Start(level, maxID, 0, skip);
            string save = Application.persistentDataPath;
            LevelManager_Script.Instance.GameCloseOrGameSuncess(true);
            Play.Until(() => Play.Active("WinPanel"), 1);
            Play.Wait(0.1f);
            Assert.Equal(label, NextLabel());
            Play.Click("WinMenu");
            Play.Until(() => !Host.IsLoaded("FirstLevel") && Play.Active("SceneUI"), 1);
            Assert.False(Host.IsLoaded("GameEnd"));
            Assert.Equal(next, Game.levelID);
            Assert.Contains("\"LevelID\":" + next + ",\"currentMaxID\":" + max + ",", Play.SaveText(save));
            Play.NoErrors();
        }

        [Fact]
        public void SkippedLossBackToMenuTakesTheFiveLevelsBack()
        {
            Start(2, 2, 0, true);
            // Skip moves level 2 to 7; losing and going back to the menu returns to 2, and
            // LevelTip shows level 2 one frame later.
            Assert.Equal(7, Game.levelID);
            LevelManager_Script.Instance.GameCloseOrGameSuncess(false);
            Play.Until(() => Play.Active("LosePanel"), 1);
            Play.Click("LoseMenu");
            Play.Until(() => Play.Active("SceneUI"), 1);
            Assert.Equal(2, Game.levelID);
            Play.Wait(Scenes.FrameLength);
            Assert.Equal("当前第2关", Play.Text("LevelTip"));
            Play.NoErrors();
        }

        [Fact]
        public void CarThroughLosesRetryReplaysAndExitQuits()
        {
            Start(3, 3, 3);
            string save = Application.persistentDataPath;
            // Without taps a car gets through and the level is lost within 30; the loss still adds
            // scoreIndex to the points while level and max stay at 3.
            Play.Until(() => Play.Active("LosePanel"), 30);
            Assert.False(Play.Active("WinPanel"));
            Assert.Equal("x" + Game.scoreIndex, Play.Text("LoseScore"));
            Assert.Contains("\"Joint\":" + (3 + Game.scoreIndex) + ",\"LJFLevel\":1,\"BHZLevel\":1,\"ZLPLevel\":1,\"ZYZCLevel\":1,\"SettingMainAduio\":0.5,\"SettingLevelAduio\":0.5,\"LevelID\":3,\"currentMaxID\":3,", Play.SaveText(save));
            // Retry reloads the level, so the wait looks for a different LevelManager_Script
            // instance with Timer active.
            LevelManager_Script old = LevelManager_Script.Instance;
            Play.Click("Retry");
            Play.Until(() => LevelManager_Script.Instance != old && Play.Active("Timer"), 1);
            Assert.False(Host.IsLoaded("GameEnd"));
            Assert.Equal(GameType.GameStart, LevelManager_Script.Instance.gameType);
            Assert.Equal(3, Game.levelID);
            // A second loss is then used to leave the game through ExitGame.
            LevelManager_Script.Instance.GameCloseOrGameSuncess(false);
            Play.Until(() => Play.Active("ExitGame"), 1);
            Play.Click("ExitGame");
            Assert.True(Host.HasQuit);
            Play.NoErrors();
        }

        [Fact]
        public void RewardAddsFiveFoldOnceAndCollectGoesToMenu()
        {
            Start(5, 5, 2);
            string save = Application.persistentDataPath;
            TapToWin();
            int score = Game.scoreIndex;
            // Reward multiplies the score by five and adds it to the points in memory and in the
            // save, giving 2 + 5 × score; Collect returns to the menu, whose Points shows that
            // total one frame later.
            Play.Click("Reward");
            Assert.Equal("x" + score * 5, Play.Text("RewardPoints"));
            Assert.Equal(2 + score * 5, Game.jointNumber);
            Assert.Contains("\"Joint\":" + (2 + score * 5) + ",", Play.SaveText(save));
            Play.Click("Collect");
            Play.Until(() => !Host.IsLoaded("FirstLevel") && Play.Active("SceneUI"), 1);
            Assert.False(Host.IsLoaded("GameEnd"));
            Play.Wait(Scenes.FrameLength);
            Assert.Equal((2 + score * 5).ToString(), Play.Text("Points"));
            Play.NoErrors();
        }

        [Fact]
        public void FuelPanelShowsAndAddsFiveTimesTheUnlockedLevelsCars()
        {
            // With 5 points at level 6 of 6, the panel offers 75, and collecting puts 5 + 75 = 80
            // in the save and on Points.
            string save = Play.ToMenu(5, 6, 6);
            Play.Click("JiaYouButton");
            Play.Wait(0.5f);
            Assert.Equal("x75", Play.Text("Reward"));
            Play.Click("Collect");
            Assert.Contains("\"Joint\":80,", Play.SaveText(save));
            Play.Wait(0.1f);
            Assert.Equal("80", Play.Text("Points"));
            Play.NoErrors();
        }

        [Fact]
        public void BackLeavesTheLevelForTheMenuAndItsMusic()
        {
            // The menu music is off inside a level; after Back is clicked twice the menu returns
            // and its music plays again from the start.
            Start(5, 5);
            Play.Wait(1);
            Assert.False(Play.Active("MainAudio"));
            Play.Click("Back");
            Play.Click("Back");
            Play.Until(() => Play.Active("SceneUI"), 1);
            Assert.False(Host.IsLoaded("FirstLevel"));
            Assert.True(Play.Active("StartButton"));
            AudioSource music = Play.Get<AudioSource>("MainAudio");
            Assert.True(music.isPlaying);
            Assert.True(music.time < 0.1f);
            Play.NoErrors();
        }

        [Fact]
        public void KeyDPausesCarsAndTimerAndResumes()
        {
            Start(5, 5);
            // An extra source with the Buff clip is set up so the test can check it is not playing
            // after resuming.
            AudioSource idle = Object.Instantiate(Game.audioList.AudioPrefab).GetComponent<AudioSource>();
            idle.enabled = true;
            idle.clip = Game.audioList.Buff;
            Play.Wait(3);
            // D sets timeScale to 0; while paused, the car's position, the timer text and the
            // done-car count stay put even when the car is clicked.
            Host.PressKey(KeyCode.D);
            Play.Wait(0.02f);
            Assert.Equal(0f, Time.timeScale);
            GameObject car = Play.Find("ViolationCar(Clone)");
            Vector3 at = car.transform.position;
            string timer = Play.Text("Timer");
            int done = LevelManager_Script.Instance.currentCarIndex;
            Play.Click("ViolationCar(Clone)");
            Play.Wait(5);
            Assert.Equal(at, car.transform.position);
            Assert.Equal(timer, Play.Text("Timer"));
            Assert.Equal(done, LevelManager_Script.Instance.currentCarIndex);
            // A second D resumes: timeScale is back to 1 within a second and the car moves again.
            Host.PressKey(KeyCode.D);
            Play.Wait(0.1f);
            Assert.False(idle.isPlaying);
            Play.Wait(0.9f);
            Assert.Equal(1f, Time.timeScale);
            Assert.NotEqual(at, car.transform.position);
            Play.NoErrors();
        }

        [Fact]
        public void QuitSavesWhatIsOnlyInMemory()
        {
            string save = Play.ToMenu();
            Play.Click("SettingButton");
            Play.Wait(1);
            // The slider change stays in memory, so the save still holds 0.5 until
            // Application.Quit writes 0.25.
            Play.Get<Slider>("MusicSlider").value = 0.25f;
            Assert.Contains("\"SettingMainAduio\":0.5,", Play.SaveText(save));
            Application.Quit();
            Assert.True(Host.HasQuit);
            Assert.Contains("\"SettingMainAduio\":0.25,", Play.SaveText(save));
        }
    }
}

/*
 * Exercises the start screen: saves are written with chosen points, level, max level and skill
 * level, the game is booted to the menu, and clicks on named buttons are checked against
 * GameManager state, UI_Manager's objects, on-screen texts and the save file on disk. The settings
 * test reboots on the same folder to show that values written by one run are read by the next, and
 * every test checks the error log.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        static GameManager Manager
        {
            get { return GameManager.manager; }
        }

        /// <summary>
        /// Waits 0.5 s for the panel to open and returns UI_Manager's list itself, not a copy,
        /// which is why a list taken earlier is later seen empty.
        /// </summary>
        static List<GameObject> LevelButtons()
        {
            Play.Click("LevelButton");
            Play.Wait(0.5f);
            return UI_Manager._instance.UIObjects;
        }

        /// <summary>
        /// Counts tips by the children of TipTextParent, so an expired tip no longer counts.
        /// </summary>
        static int Tips()
        {
            return Manager.TipTextParent.childCount;
        }

        /// <summary>
        /// Reads the first tip's text, so at least one tip must be showing.
        /// </summary>
        static string TipText()
        {
            return Manager.TipTextObjects.transform.GetChild(0).GetComponent<Text>().text;
        }

        // The sliders change and save both volumes, SetAudio_Script applies them, panels grow
        // open and shrink shut, buttons play their clip and click sound.
        [Fact]
        public void SettingsSaveVolumesAndPanelsAnimate()
        {
            string folder = Play.ToMenu();
            GameObject panel = Manager.uI_Manager.uIParent.SettingTanChuang;
            Play.Wait(0.02f);
            Play.Click("SettingButton");
            // Just after the click the panel is at scale 0; it is between 0.2 and 0.8 at 0.1 s and
            // at 1 by 0.4 s.
            Assert.Equal(0f, panel.transform.localScale.x);
            // Child 1 of a clicked button holds its click sound playing UIClick; it is destroyed
            // by 0.4 s, which Unity's == null detects.
            Transform sound = Play.Find("SettingButton").transform.GetChild(1);
            Assert.Equal(Manager.audioList.UIClick, sound.GetComponent<AudioSource>().clip);
            Assert.True(Play.Get<Animator>("SettingButton").enabled);
            Play.Wait(0.1f);
            Assert.InRange(panel.transform.localScale.x, 0.2f, 0.8f);
            Play.Wait(0.3f);
            Assert.Equal(1f, panel.transform.localScale.x);
            Assert.True(sound == null);
            // After dragging both sliders, both volumes read 0.95, the music at once and a button
            // sound made afterwards.
            Host.Drag(Play.Find("MusicSlider"));
            Host.Drag(Play.Find("SoundSlider"));
            Play.Wait(0.1f);
            Assert.Equal(0.95f, Manager.MainAudio.GetComponent<AudioSource>().volume, 3);
            Play.Click("CloseSetting");
            Play.Wait(0.02f);
            Assert.Equal(0.95f, Play.Find("CloseSetting").transform.GetChild(1).GetComponent<AudioSource>().volume, 3);
            Play.Wait(0.5f);
            Assert.False(panel.activeSelf);
            // The save is read after Application.Quit and must hold both volumes in this order and
            // format.
            Application.Quit();
            Assert.Contains("\"SettingMainAduio\":0.95,\"SettingLevelAduio\":0.95", Play.SaveText(folder));
            Play.NoErrors();
            // Setting both saved volumes to 0 and booting the same folder shows they are loaded
            // into the music and into new button sounds.
            File.WriteAllText(Path.Combine(folder, "newjson.txt"), Play.SaveText(folder).Replace("0.95", "0"));
            Play.ToMenu(folder);
            Play.Click("SettingButton");
            Play.Wait(0.02f);
            Assert.Equal(0f, Play.Find("SettingButton").transform.GetChild(1).GetComponent<AudioSource>().volume);
            Assert.Equal(0f, Manager.MainAudio.GetComponent<AudioSource>().volume);
        }

        [Fact]
        public void PanelClosedMidOpenShrinksFromReachedScaleAndReopensFromZero()
        {
            Play.ToMenu();
            GameObject panel = Manager.uI_Manager.uIParent.SkillTanChuang;
            Play.Click("SkillButton");
            Play.Wait(0.06f);
            // Scale reached after 0.06 s of opening; closing shrinks from there, and the next open
            // starts again from 0.
            float reached = panel.transform.localScale.x;
            Play.Click("CloseSkill");
            Play.Wait(0.02f);
            Assert.True(panel.transform.localScale.x < reached);
            Play.Until(() => !panel.activeSelf, 0.5f);
            Play.Click("SkillButton");
            Assert.Equal(0f, panel.transform.localScale.x);
            Play.Wait(0.5f);
            Assert.Equal(1f, panel.transform.localScale.x);
            Play.NoErrors();
        }

        // One button per sheet row, dimmed past CurrentMaxID; a level up to it is chosen and
        // saved; closing clears the list.
        [Fact]
        public void LevelSelectChoosesAndSavesALevel()
        {
            // Level 1 with max 3: index 2 is level 3 at full alpha, while index 3 onwards sit at
            // 0.5 alpha on image and text.
            string folder = Play.ToMenu(0, 1, 3);
            List<GameObject> buttons = LevelButtons();
            Assert.Equal(8, buttons.Count);
            Assert.Equal("3", buttons[2].transform.GetChild(0).GetComponent<Text>().text);
            Assert.Equal(1f, buttons[2].GetComponent<Image>().color.a);
            Assert.Equal(0.5f, buttons[3].GetComponent<Image>().color.a);
            Assert.Equal(0.5f, buttons[7].transform.GetChild(0).GetComponent<Text>().color.a);
            // Choosing level 3 sets and saves it at once, before the close animation ends.
            Host.Click(buttons[2]);
            Assert.Equal(3, Manager.levelID);
            Assert.Contains("\"LevelID\":3,", Play.SaveText(folder));
            Play.Wait(0.5f);
            Assert.False(Manager.uI_Manager.LevelSelect.activeSelf);
            // Closing empties the shared list and destroys the buttons; reopening builds all 8
            // again.
            Assert.Empty(buttons);
            Assert.Equal(0, Manager.uI_Manager.LevelUIParent.childCount);
            Assert.Equal("当前第3关", Play.Text("LevelTip"));
            Assert.Equal(8, LevelButtons().Count);
            Play.NoErrors();
        }

        [Fact]
        public void LevelPastMaxShowsOneTipAndKeepsTheLevel()
        {
            Play.ToMenu(0, 1, 2);
            // With max 2, index 2 (level 3) closes the panel but levelID stays 1; index 7 then
            // leaves one tip, carrying the max of 2, gone 2.1 s later.
            Host.Click(LevelButtons()[2]);
            Play.Wait(0.5f);
            Assert.False(Manager.uI_Manager.LevelSelect.activeSelf);
            Assert.Equal(1, Manager.levelID);
            Host.Click(LevelButtons()[7]);
            Play.Wait(0.1f);
            Assert.Equal(1, Tips());
            Assert.Equal("您当前最多可以选择第2关", TipText());
            Play.Wait(2.1f);
            Assert.Equal(0, Tips());
            Play.NoErrors();
        }

        // Each card shows level, cost and bar; an upgrade spends the cost, raises the level,
        // recomputes the buffs and saves; the effect button shows both texts.
        [Fact]
        public void SkillUpgradeSpendsCostAndSaves()
        {
            string folder = Play.ToMenu(100, 1, 1, 10);
            Play.Click("SkillButton");
            Play.Wait(0.5f);
            Transform card = Play.Find("LJFCard").transform;
            // 100 points, skills at 10: level 10 of 50, cost 70, bar 10 / 50 = 0.2; upgrading
            // leaves 100 - 70 = 30 points, level 11, cost 72 and a tornado probability of 0.205.
            Assert.Equal("10  /  50", card.GetChild(0).GetComponent<Text>().text);
            Assert.Equal("70", card.GetChild(1).GetComponent<Text>().text);
            Assert.Equal(0.2f, card.GetChild(2).GetComponent<Slider>().value, 3);
            Play.Click("LJFUpgrade");
            Assert.Equal(30, Manager.jointNumber);
            Assert.Equal("11  /  50", card.GetChild(0).GetComponent<Text>().text);
            Assert.Equal("72", card.GetChild(1).GetComponent<Text>().text);
            Assert.Equal(0.205f, Manager.propsSetting.propsProbability.LJFProbability, 4);
            // The save records the points and the new level in this key order.
            Assert.Contains("\"Joint\":30,\"LJFLevel\":11,\"BHZLevel\":10,", Play.SaveText(folder));
            Play.Click("ZLPEffect");
            // The effect tip fills both its current and full-level texts; CloseTip hides it.
            Assert.StartsWith("当前效果：\n每过3秒，有8", Play.Text("Current"));
            Assert.Contains("阻拦牌", Play.Text("Full"));
            Assert.StartsWith("满级效果：\n每过3秒，有20%", Play.Text("Full"));
            Play.Click("CloseTip");
            Assert.False(Play.Active("EffectTip"));
            Play.NoErrors();
        }

        [Fact]
        public void SkillUpgradeWithTooFewPointsOrAtLevel50ChangesNothing()
        {
            string folder = Play.ToMenu(69, 1, 1, 10);
            Play.Click("SkillButton");
            Play.Wait(0.1f);
            Play.Click("BHZUpgrade");
            // 69 is one short of the 70 cost at level 10, so points and level stay.
            Assert.Equal(69, Manager.jointNumber);
            Assert.Equal(10, Manager.loadSaveData.BHZLevel);
            folder = Play.ToMenu(1000, 1, 1, 50);
            string saved = Play.SaveText(folder);
            Play.Click("SkillButton");
            Play.Wait(0.1f);
            Play.Click("ZYZCUpgrade");
            Assert.Equal(1000, Manager.jointNumber);
            Assert.Equal("50  /  50", Play.Find("ZYZCCard").transform.GetChild(0).GetComponent<Text>().text);
            // At level 50 an upgrade with 1000 points changes nothing and the save file stays
            // exactly as written.
            Assert.Equal(saved, Play.SaveText(folder));
            Play.NoErrors();
        }

        // On level 1 the start button runs the two-step tutorial, 2 s per tip, then loads
        // FirstLevel.
        [Fact]
        public void Level1StartRunsTutorialThenLoadsLevel()
        {
            Play.ToMenu();
            Play.Click("StartButton");
            // On level 1 the start click hides the menu UI and its music.
            Assert.False(Play.Active("MainUI") || Play.Active("SceneUI") || Play.Active("MainAudio"));
            Play.Wait(1);
            // A tip click after 1 s is ignored; after 2.1 s it moves on to Tip2, whose own click
            // only counts once Tip2 has shown for 2 s.
            Play.Click("Tip1");
            Assert.True(Play.Active("Tip1"));
            Play.Wait(1.1f);
            Play.Click("Tip1");
            Assert.True(Play.Active("Tip2") && !Play.Active("Tip1"));
            Play.Click("Tip2");
            Assert.False(Host.IsLoaded("FirstLevel"));
            Play.Wait(2.1f);
            Play.Click("Tip2");
            Play.Wait(0.1f);
            Assert.True(Host.IsLoaded("FirstLevel"));
            Assert.False(Play.Active("Tutorial") || Play.Active("Menu"));
            // The tutorial path keeps levelID at 1.
            Assert.Equal(1, Manager.levelID);
            Play.NoErrors();
        }

        [Fact]
        public void OtherLevelLoadsAtOnceAndStartsAgainAfterReturn()
        {
            Play.ToMenu(0, 2, 2);
            Play.Click("StartButton");
            Play.Wait(0.1f);
            // Level 2 skips the tutorial, and Back returns to a start button that works again.
            Assert.True(Host.IsLoaded("FirstLevel"));
            Assert.False(Play.Active("Tutorial") || Play.Active("Menu") || Play.Active("SceneUI"));
            Play.Click("Back");
            Play.Until(() => Play.Active("StartButton"), 1);
            Play.Click("StartButton");
            Play.Wait(0.1f);
            Assert.True(Host.IsLoaded("FirstLevel"));
            Assert.False(Play.Active("StartButton"));
            Play.NoErrors();
        }

        [Fact]
        public void SkipToggleMovesFiveAheadOnlyWhenThatLevelExists()
        {
            Play.ToMenu(0, 4, 4);
            // With the skip toggle on at level 4, 4 + 5 = 9 is past the 8 rows, so start shows a
            // tip, loads nothing and keeps level 4; a second click still leaves one tip.
            Play.Click("JumpToggle");
            Assert.True(Manager.uI_Manager.JumpLeveltoggle.isOn);
            Play.Click("StartButton");
            Play.Wait(0.1f);
            Assert.Equal("最新关卡尚在制作中", TipText());
            Play.Click("StartButton");
            Play.Wait(0.1f);
            Assert.Equal(1, Tips());
            Assert.False(Host.IsLoaded("FirstLevel"));
            Assert.True(Play.Active("StartButton"));
            Assert.Equal(4, Manager.levelID);
            Play.Click("LevelButton");
            Play.Wait(0.5f);
            // Choosing level 3 makes the skip land on 8, which exists, so the level loads as 8
            // with clickJudge set.
            Host.Click(UI_Manager._instance.UIObjects[2]);
            Play.Wait(0.5f);
            Play.Click("StartButton");
            Play.Wait(0.1f);
            Assert.True(Host.IsLoaded("FirstLevel"));
            Assert.Equal(8, Manager.levelID);
            Assert.True(Manager.clickJudge);
            Play.NoErrors();
        }
    }
}

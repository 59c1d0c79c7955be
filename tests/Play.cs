/*
 * Gives the tests their save files and their hold on the running game: Save writes a JSON save
 * into a new temp folder, Boot seeds Random and starts the game on that folder, ToMenu boots and
 * waits for the menu, and the rest wait, look objects up by name, click, read texts and the save
 * back, and check Host's error log.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the game from the example's start, as the player would, on a fresh save folder.
    /// </summary>
    public static class Play
    {
        /// <summary>
        /// A new GUID folder per call keeps each test's save apart.
        /// </summary>
        public static string NewSave()
        {
            string folder = Path.Combine(Path.GetTempPath(), "traffic-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A save as Blogtest_Script writes it.
        /// </summary>
        public static string Save(int joint = 0, int levelID = 1, int maxID = 1, int xy = 1, int skill = 1)
        {
            string folder = NewSave();
            // Tests later replace and search substrings of this text, such as "LJFLevel":1, so key
            // order and spacing matter; all four skills get the same level.
            File.WriteAllText(Path.Combine(folder, "newjson.txt"), "{\"Joint\":" + joint + ",\"LJFLevel\":" + skill + ",\"BHZLevel\":" + skill + ",\"ZLPLevel\":" + skill + ",\"ZYZCLevel\":" + skill
                + ",\"SettingMainAduio\":0.5,\"SettingLevelAduio\":0.5,\"LevelID\":" + levelID + ",\"currentMaxID\":" + maxID + ",\"XY\":" + xy + "}\n");
            return folder;
        }

        public static void Boot(string folder)
        {
            // A fixed seed makes UnityEngine.Random draws repeat from run to run.
            UnityEngine.Random.InitState(1);
            Scenes.Boot(folder);
            // One frame runs so the booted game starts.
            Host.RunFrame(Scenes.FrameLength);
        }

        /// <summary>
        /// Boots on a save with consent given and waits for the start screen.
        /// </summary>
        public static string ToMenu(int joint = 0, int levelID = 1, int maxID = 1, int skill = 1)
        {
            return ToMenu(Save(joint, levelID, maxID, 1, skill));
        }

        public static string ToMenu(string folder)
        {
            Boot(folder);
            Until(() => Active("SceneUI"), 8);
            return folder;
        }

        public static void Wait(float seconds)
        {
            Scenes.Wait(seconds);
        }

        /// <summary>
        /// Runs frames until the condition holds; fails after the given seconds.
        /// </summary>
        public static void Until(Func<bool> condition, float seconds)
        {
            // t sums frame lengths, not wall time; the condition is checked before each frame, so
            // one already true runs none, and a false one fails once t reaches seconds.
            for (float t = 0; !condition(); t += Scenes.FrameLength)
            {
                Assert.True(t < seconds, "timed out");
                Host.RunFrame(Scenes.FrameLength);
            }
        }

        public static bool Active(string name)
        {
            return Host.Find(name) != null;
        }

        public static GameObject Find(string name)
        {
            GameObject found = Host.Find(name);
            // Fails with the name when nothing is found, where Active just returns false.
            Assert.True(found != null, "no active " + name);
            return found;
        }

        public static void Click(string name)
        {
            Host.Click(Find(name));
        }

        public static T Get<T>(string name)
        {
            return Find(name).GetComponent<T>();
        }

        public static string Text(string name)
        {
            return Get<UnityEngine.UI.Text>(name).text;
        }

        public static string SaveText(string folder)
        {
            return File.ReadAllText(Path.Combine(folder, "newjson.txt"));
        }

        public static void NoErrors()
        {
            Assert.Empty(Host.Errors);
        }
    }
}

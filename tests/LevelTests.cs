/*
 * Drives whole levels as a player would: Start writes a save at a chosen level with chosen skill
 * levels, boots, applies any tweak to the live settings and presses start, then the tests find
 * cars by name and lane, tap or drag them, and assert on LevelManager_Script's progress, game
 * state and result. The helpers chain: Tap waits briefly after each click, Next polls Car until a
 * match shows, TapTo repeats Next and Tap until progress reaches a target, and Ended checks the
 * GameEnd scene and outcome.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LevelTests
    {
        static LevelManager_Script Level => LevelManager_Script.Instance;

        static PropsSetting Props => GameManager.manager.propsSetting;

        /// <summary>
        /// Boots on a save at that level (skills at 1, or the tornado, shield and barrier levels given),
        /// runs change on the booted game, then starts the level.
        /// </summary>
        static void Start(int id, int ljf = 1, int bhz = 1, int zlp = 1, System.Action change = null)
        {
            string folder = Play.Save(levelID: id, maxID: 8);
            // Play.Save writes every skill as 1, so replacing the exact text LJFLevel":1 and its
            // two siblings sets the three skill levels; passing 1 leaves the text as it was.
            File.WriteAllText(Path.Combine(folder, "newjson.txt"), Play.SaveText(folder).Replace("LJFLevel\":1", "LJFLevel\":" + ljf)
                .Replace("BHZLevel\":1", "BHZLevel\":" + bhz).Replace("ZLPLevel\":1", "ZLPLevel\":" + zlp));
            Play.Boot(folder);
            // After boot, frames run for up to 8 s until the start button exists.
            Play.Until(() => Play.Active("StartButton"), 8);
            // change runs between boot and the start click, so edits to the live settings, such as
            // a bubble probability of 1, are in place when the level begins.
            change?.Invoke();
            Play.Click("StartButton");
            // The level counts as started once its Timer shows, allowed up to 3 s; the short wait
            // after lets its first frames run.
            Play.Until(() => Play.Active("Timer"), 3);
            Play.Wait(0.04f);
        }

        /// <summary>
        /// A car on screen in an emergency lane, with at least that many hits left.
        /// </summary>
        static Car_Script Car(string name, int hits = 0, params string[] lanes)
        {
            // With no lanes given, both emergency lanes are searched, left first, so a match in
            // the left lane wins.
            foreach (string lane in lanes.Length > 0 ? lanes : new[] { "LeftEmergencyLane", "RightEmergencyLane" })
            {
                foreach (Car_Script car in Play.Find(lane).GetComponentsInChildren<Car_Script>())
                {
                    // name.Contains(car.name) lets one call accept several names, as with
                    // "PoliceCar(Clone) Ambulance(Clone)"; a destroyed car tests false in Unity;
                    // the car needs at least hits left, its car image enabled and its own Image
                    // disabled.
                    if (car && name.Contains(car.name) && car.CliclIndex >= hits && car.carImage_Script.selfImage.enabled && !car.GetComponent<Image>().enabled)
                    {
                        return car;
                    }
                }
            }
            return null;
        }

        static Car_Script Next(string name, int hits = 0, params string[] lanes)
        {
            Car_Script car = null;
            // The assignment inside the condition keeps the car found on the passing frame; no
            // match within 15 s fails the test.
            Play.Until(() => (car = Car(name, hits, lanes)) != null, 15);
            return car;
        }

        static void Tap(Car_Script car)
        {
            // The 0.02 s wait lets the tap's effects run before the caller asserts.
            Host.Click(car.gameObject);
            Play.Wait(0.02f);
        }

        static void TapTo(int progress)
        {
            // Each pass taps whichever violation car shows next, possibly the same multi-hit car
            // again; since a tap adds one hit, the loop stops exactly at progress.
            while (Level.currentCarIndex < progress)
            {
                Tap(Next("ViolationCar(Clone)"));
            }
            Play.Wait(0.04f);
        }

        static void Ended(int winOrDefate)
        {
            // Allows 1 s for the GameEnd scene; the tests pass 0 after a win and 1 after a loss.
            Play.Until(() => Host.IsLoaded("GameEnd"), 1);
            Assert.Equal(GameType.GameEnd, Level.gameType);
            Assert.Equal(winOrDefate, GameManager.manager.WinOrDefate);
        }

        // The level takes its row, lays out the strips, spawns and drives cars, shows
        // progress and its background, and is won at 100%.
        [Fact]
        public void LevelPlaysFromItsRowToAWin()
        {
            Start(5);
            // Level 5's row gives 10 cars to 100% and 60 s on the clock; the lane size and
            // positions asserted next are the layout for that level.
            Assert.Equal(10, Level.carIndex);
            Assert.Equal(60f, Level.downTime);
            Assert.Equal(new Vector2(110, 1920), ((RectTransform)Play.Find("LeftNormalLanes").transform).sizeDelta);
            Assert.Equal(new Vector3(-189, 0), Play.Find("LeftEmergencyLane").transform.localPosition);
            Assert.Equal(new Vector3(405, 0), Play.Find("RightScenery").transform.localPosition);
            Assert.True(Play.Find("RainEffect(Clone)").GetComponent<ParticleSystem>().main.loop);
            Car_Script car = Next("NormalCar(Clone)", 0, "LeftNormalLanes", "RightNormalLanes");
            // The y taken before a 1 s wait must differ after it, showing the car is being driven.
            float y = car.transform.localPosition.y;
            Assert.Equal("60s", Play.Text("Timer"));
            Play.Wait(1);
            Assert.NotEqual(y, car.transform.localPosition.y);
            Image background = Play.Get<Image>("BG");
            TapTo(4);
            // Progress text is currentCarIndex times 10 for carIndex 10, so 4 hits show 40%.
            Assert.Equal(Level.currentCarIndex * 10 + "%", Play.Text("Progress"));
            // The background has moved to sprites[1] by 4 hits and to sprites[2] by 7.
            Assert.Same(GameManager.manager.sprites[1], background.sprite);
            TapTo(7);
            Assert.Same(GameManager.manager.sprites[2], background.sprite);
            // Reaching 10 of 10 ends this level won.
            TapTo(10);
            Ended(0);
            Play.NoErrors();
        }

        [Fact]
        public void TimerRunningOutLosesAndCarsGettingThroughDoNotWhenCloseOrOpenIs1()
        {
            Start(8);
            // No car is tapped, yet after 38.5 s the game still runs with 2 s left, so cars
            // passing do not end level 8; the timer reaching 0 loses it.
            Play.Wait(38.5f);
            Assert.Equal(GameType.GameStart, Level.gameType);
            Assert.Equal("2s", Play.Text("Timer"));
            Play.Until(() => Level.gameType == GameType.GameEnd, 2);
            Ended(1);
            Assert.Equal("0s", Play.Text("Timer"));
            Play.NoErrors();
        }

        [Fact]
        public void ARuleBreakingCarGettingThroughLosesWhenCloseOrOpenIs0()
        {
            // Level 3 is lost within 10 s without any tap, by a rule-breaking car getting through.
            Start(3);
            Play.Until(() => Level.gameType == GameType.GameEnd, 10);
            Ended(1);
            Play.NoErrors();
        }

        // A tap takes one hit with the next damage sprite, particles and a mail icon that
        // flies to the mail box and is removed there; the last removes the car; an official car
        // costs 10% of carIndex, floored, never below 0.
        [Fact]
        public void TapsTakeHitsAndAnOfficialCarCostsTenPercent()
        {
            Start(8);
            // A car tapped in the frame it first shows, before it has had its Start, takes the hit.
            Car_Script fresh = null;
            Play.Until(() => (fresh = System.Array.Find(Play.Find("LeftEmergencyLane").GetComponentsInChildren<Car_Script>(), c => c.name == "ViolationCar(Clone)" && c.GetComponent<ClickCar_Script>() == null)) != null, 15);
            Tap(fresh);
            Assert.Equal(1, Level.currentCarIndex);
            Transform mail = Play.Find("Mail(Clone)").transform;
            // The mail icon made by the hit is measured against MailBox, closer after 0.5 s and
            // destroyed within another 0.5 s.
            float far = Vector3.Distance(mail.position, Play.Find("MailBox").transform.position);
            Play.Wait(0.5f);
            Assert.True(Vector3.Distance(mail.position, Play.Find("MailBox").transform.position) < far);
            Play.Until(() => mail == null, 0.5f);
            Car_Script car = Next("ViolationCar(Clone)", 2);
            int hits = car.CliclIndex;
            Sprite next = car.GetComponent<SetCarSize_Script>().sprites[0];
            Tap(car);
            // A hit lowers CliclIndex by one and raises progress by one, here from 1 to 2.
            Assert.Equal(hits - 1, car.CliclIndex);
            Assert.Equal(2, Level.currentCarIndex);
            Assert.Same(next, car.carImage_Script.selfImage.sprite);
            Assert.Equal("当前车辆血量：" + (hits - 1), car.GetComponent<CarText_Script>().text1.text);
            // After the tap the car image is scaled below 1 and particles sit under the car.
            Assert.True(car.carImage_Script.transform.localScale.x < 1);
            Assert.NotEmpty(car.GetComponentsInChildren<Particle_Script>());
            // Tapping until the car is destroyed shows the last hit removes it.
            while (car)
            {
                Tap(car);
            }
            TapTo(5);
            Car_Script official = Next("PoliceCar(Clone) Ambulance(Clone)");
            // The Lamp image is enabled by the time the official car is found.
            Assert.True(Play.Get<Image>("Lamp").enabled);
            Tap(official);
            // Progress is exactly 5 here, and 5 to 3 means this level's official cost is 2, so
            // carIndex is in the twenties; then 3 to 1, and the third tap gives 0 rather than -1.
            Assert.Equal(3, Level.currentCarIndex);
            Tap(official);
            Tap(official);
            Assert.Equal(0, Level.currentCarIndex);
            Play.NoErrors();
        }

        [Fact]
        public void DragCarsCountASwipeAndClickCarsATap()
        {
            Start(4);
            Car_Script drag = Next("DragCar(Clone)", 2);
            Assert.Equal(ClickType.Drag, drag.clickType);
            Tap(drag);
            // The drag car was found with at least 2 hits and still has exactly 2 after a tap, so
            // only a drag takes a hit.
            Assert.Equal(2, drag.CliclIndex);
            Host.Drag(drag.gameObject);
            Assert.Equal(1, drag.CliclIndex);
            Car_Script click = Next("ViolationCar(Clone)");
            int hits = click.CliclIndex;
            Host.Drag(click.gameObject);
            // The reverse holds for a click car: a drag leaves its hits unchanged.
            Assert.Equal(hits, click.CliclIndex);
            Play.NoErrors();
        }

        // Bubbles come at once and every propsUpdateTime; a tap plays the buff sound and
        // makes the countdown icon, or restarts the running one.
        [Fact]
        public void BubblesMakeBuffIconsThatRestartAndRunOut()
        {
            // Probability 1 makes the bubble certain, and Click fails unless it is already present
            // right after start.
            Start(6, change: () => Props.propsProbability.LJFProbability = 1);
            Play.Click("LJFBubble(Clone)");
            Play.Wait(0.04f);
            Assert.Same(GameManager.manager.audioList.Buff, Play.Find("Sounds").transform.GetChild(0).GetComponent<AudioSource>().clip);
            PropsUI_Script icon = Play.Get<PropsUI_Script>("LJFIcon(Clone)");
            // The first icon takes the first slot, BuffSlot0.
            Assert.Equal("BuffSlot0", icon.transform.parent.name);
            Assert.True(Level.LJFBuffOpenOrClose && Play.Active("Tornado"));
            Play.Wait(3);
            // The icon still exists at 3 s with fill under 0.4 and is gone 4.1 s after a restart,
            // so one run of the buff lasts between 3 and about 4.1 s.
            Assert.True(icon.GetComponent<Image>().fillAmount < 0.4f);
            Play.Click("LJFBubble(Clone)");
            Play.Wait(0.04f);
            // A second bubble refills the running icon instead of adding one in BuffSlot1.
            Assert.True(icon.GetComponent<Image>().fillAmount > 0.9f);
            Assert.Empty(Play.Find("BuffSlot1").GetComponentsInChildren<PropsUI_Script>());
            Play.Wait(4.1f);
            Assert.False(icon);
            // When the icon runs out, the flag and the Tornado object go with it.
            Assert.False(Level.LJFBuffOpenOrClose || Play.Active("Tornado"));
            Play.NoErrors();
        }

        [Fact]
        public void TornadoTakesAsManyHitsAsItsOwnSkillGives()
        {
            // Tornado skill level 13; the last y recorded for a car with at least 2 hits before it
            // vanishes must lie in -60 to 60.
            Start(6, ljf: 13, change: () => Props.propsProbability.LJFProbability = 1);
            Play.Click("LJFBubble(Clone)");
            Car_Script car = Next("ViolationCar(Clone)", 2);
            float y = 0;
            Play.Until(() => { if (car) y = car.transform.localPosition.y; return !car; }, 4);
            Assert.InRange(y, -60, 60);
            Play.NoErrors();
        }

        [Fact]
        public void ShieldAbsorbsAnOfficialTapPerUse()
        {
            Start(6, change: () => Props.propsProbability.BHZProbability = 1);
            TapTo(2);
            Car_Script official = Next("PoliceCar(Clone) Ambulance(Clone)");
            Play.Click("BHZBubble(Clone)");
            Play.Wait(0.04f);
            // The shield shows on the official car as its bhz object.
            Assert.True(official.bhz.activeSelf);
            Tap(official);
            // The shielded tap costs nothing and uses the shield up; the next one costs 1 on this
            // level, from 2 to 1.
            Assert.Equal(2, Level.currentCarIndex);
            Assert.False(official.bhz.activeSelf);
            Tap(official);
            Assert.Equal(1, Level.currentCarIndex);
            Play.NoErrors();
        }

        [Fact]
        public void BarrierStopsAsManyCarsAsItsOwnSkillGives()
        {
            Start(3, zlp: 30, change: () => Props.propsProbability.ZLPProbability = 1);
            // The 2.5 s wait lets the bubble appear before Click looks it up.
            Play.Wait(2.5f);
            Play.Click("ZLPBubble(Clone)");
            Play.Wait(0.04f);
            PropsUI_Script barrier = Play.Get<PropsUI_Script>("ZLPIcon(Clone)");
            // At barrier skill 30 the icon counts 2, then 1, while the level keeps running; once
            // the icon is gone the Barrier object goes too and the level is lost as usual.
            Assert.Equal(2, barrier.buffindex);
            Play.Until(() => barrier.buffindex == 1, 5);
            Assert.True(Play.Active("Barrier") && Level.gameType == GameType.GameStart);
            Play.Until(() => !barrier, 5);
            Assert.False(Play.Active("Barrier"));
            Play.Until(() => Level.gameType == GameType.GameEnd, 5);
            Ended(1);
            Play.NoErrors();
        }

        [Fact]
        public void HammerStrikesInsideItsWindowAndTakesItsHits()
        {
            Start(6, change: () => Props.probability = 1);
            Car_Script car = Next("ViolationCar(Clone)", 2, "RightEmergencyLane");
            Play.Until(() => car.GetComponentsInChildren<ChuiZi_Script>().Length > 0, 4);
            // The car's number is checked against the 21 to 31 window once a hammer has appeared
            // on it.
            Assert.InRange(car.number, 21, 31);
            Play.Wait(0.6f);
            // 0.6 s later the hammer has left the car at 1 hit.
            Assert.Equal(1, car.CliclIndex);

            // With blood set to 9, the single hammer found on a car with more than 1 hit must
            // remove it within 1 s, raising progress by exactly the hits it had.
            Props.blood = 9;
            ChuiZi_Script[] hammers = null;
            Play.Until(() => (hammers = Play.Find("LevelCanvas").GetComponentsInChildren<ChuiZi_Script>()).Length == 1 && hammers[0].transform.parent.GetComponent<Car_Script>().CliclIndex > 1, 8);
            car = hammers[0].transform.parent.GetComponent<Car_Script>();
            int hits = car.CliclIndex, done = Level.currentCarIndex;
            Play.Until(() => !car, 1);
            Assert.Equal(done + hits, Level.currentCarIndex);
            Play.NoErrors();
        }

        // At 100% OpenBossLevel stops the lanes, the transition plays, boss cars come, taps
        // on them count, and the stage ends won by its timer.
        [Fact]
        public void BossStageOpensAtFullProgressAndIsWonByItsTimer()
        {
            Start(2);
            // Level 2 opens the boss stage at 10 of 10: the state turns BossLevel, GuoChangDongHua
            // shows and no normal or violation car is left.
            TapTo(10);
            Assert.Equal(GameType.BossLevel, Level.gameType);
            Assert.True(Play.Active("GuoChangDongHua"));
            Assert.Null(Car("NormalCar(Clone)", 0, "LeftNormalLanes", "RightNormalLanes") ?? Car("ViolationCar(Clone)"));
            Play.Wait(1.1f);
            Assert.False(Play.Active("GuoChangDongHua"));
            // Two taps leave the boss car at 1, so it came with 3 hits.
            Car_Script boss = Next("BossCar(Clone)");
            Tap(boss);
            Tap(boss);
            Assert.Equal(1, boss.CliclIndex);
            Play.Wait(9);
            Assert.Null(Car("NormalCar(Clone)", 0, "LeftNormalLanes", "RightNormalLanes"));
            Ended(0);
            // 12 is the 10 hits before the stage plus the two on the boss.
            Assert.Equal(12, GameManager.manager.scoreIndex);
            Play.NoErrors();
        }

        [Fact]
        public void ABossGettingThroughLoses()
        {
            Start(7);
            // Level 7 needs 20 hits to reach its boss stage; the untapped boss is in the left
            // emergency lane after 4 s and the level is then lost.
            TapTo(20);
            Play.Wait(4);
            Assert.NotNull(Car("BossCar(Clone)", 0, "LeftEmergencyLane"));
            Play.Until(() => Level.gameType == GameType.GameEnd, 10);
            Ended(1);
            Play.NoErrors();
        }
    }
}

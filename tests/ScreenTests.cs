/*
 * Drives the game through the Play and Host helpers to check menu texts, canvas scaling, level
 * layout, car effects, particle lifetimes and menu panels. Each test boots a save or goes to the
 * menu, acts by clicking named objects or changing Screen.height, and waits real time so the
 * game's frame updates run before it asserts on components. Timed behaviour is bracketed by one
 * wait just before the expected moment and one just after it. Every test ends by calling
 * Play.NoErrors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ScreenTests
    {
        /// <summary>
        /// Returns the Image on the car's child at the given index; the tests below treat index 0
        /// as the sprite overlay and index 4 as the lamp.
        /// </summary>
        static Image Child(GameObject car, int index)
        {
            return car.transform.GetChild(index).GetComponent<Image>();
        }

        [Fact]
        public void MenuShowsPointsLevelAndVersionOnAFittedCanvas()
        {
            Play.ToMenu(joint: 120, levelID: 2, maxID: 3);
            Play.Wait(0.02f);
            // Joining the three texts with spaces lets one assertion cover points, level tip and
            // app version together.
            Assert.Equal("120 当前第2关 " + Application.version, Play.Text("Points") + " " + Play.Text("LevelTip") + " " + Play.Text("Version"));
            // 1 means the scaler matches height at the default screen size, in contrast to the 0
            // expected on the tall screen in the next test.
            Assert.Equal(1, Play.Get<CanvasScaler>("Canvas").matchWidthOrHeight);
            Assert.Same(GameManager.manager.MainCamera, Play.Get<Canvas>("Canvas").worldCamera);
            // Changing the field after the menu is shown must still reach the Points text, so the
            // text follows later changes and not only the value at start.
            GameManager.manager.jointNumber = 80;
            Play.Wait(0.02f);
            Assert.Equal("80", Play.Text("Points"));
            Play.NoErrors();
        }

        [Fact]
        public void CanvasMatchesWidthOnlyOnNarrowerScreens()
        {
            Play.Boot(Play.NewSave());
            // Raising the height before the canvas appears makes the screen narrower in
            // proportion, which must switch the scaler to width matching (0).
            Screen.height = 2400;
            Play.Until(() => Play.Active("UIScenes Canvas"), 1);
            Play.Wait(0.02f);
            Assert.Equal(0, Play.Get<CanvasScaler>("UIScenes Canvas").matchWidthOrHeight);
            Play.NoErrors();
        }

        [Fact]
        public void PolicyButtonsOpenTheirPagesAndOtherIndexesNothing()
        {
            Play.Boot(Play.NewSave());
            Play.Until(() => Play.Active("XieYi"), 8);
            // Printed captures the console, where each page opening is written; indexes 5 and -1
            // must add nothing to it.
            string opened = SdkTests.Printed(() =>
            {
                Play.Click("Policy3");
                Play.Click("Policy0");
                Play.Get<JumpHtml>("XieYi").JumpHtmlFunction(5);
                Play.Get<JumpHtml>("XieYi").JumpHtmlFunction(-1);
            });
            // Exactly two openings, in click order, and nothing from the two out-of-range calls.
            Assert.Equal("OpenURL https://docs.example/pages/page3.html\nOpenURL https://docs.example/pages/page0.html\n", opened);
            Play.NoErrors();
        }

        [Fact]
        public void LevelFitsBackgroundAndTopBarToTheScreen()
        {
            Play.ToMenu(levelID: 2, maxID: 2);
            Screen.height = 2400;
            Play.Click("StartButton");
            Play.Until(() => Play.Active("TopBar"), 1);
            Play.Wait(0.02f);
            // BG keeps a 1350:2400 aspect, so at height 1350 its width is 1350 * 1350 / 2400 =
            // 759.375, shown as 759.38.
            Assert.Equal("(1350.00, 2400.00)", Play.Get<RectTransform>("BG").sizeDelta.ToString());
            // Compared to two decimals because this offset is not a whole number.
            Assert.Equal(-222.22f, Play.Get<RectTransform>("TopBar").offsetMax.y, 2);
            // Changing the height while the level runs must resize BG and TopBar again, so the
            // fitting is not done only once at level start.
            Screen.height = 1350;
            Play.Wait(0.02f);
            Assert.Equal("(759.38, 1350.00)", Play.Get<RectTransform>("BG").sizeDelta.ToString());
            Assert.Equal("(0.00, -270.00)", Play.Get<RectTransform>("TopBar").offsetMax.ToString());
            Play.NoErrors();
        }

        [Fact]
        public void CarsShowTheirLampsMirrorTheirSpriteAndClearTheirHitEffects()
        {
            Play.ToMenu(levelID: 2, maxID: 2);
            Play.Click("StartButton");
            Play.Until(() => Play.Active("Ambulance(Clone)"), 20);
            GameObject ambulance = Play.Find("Ambulance(Clone)");
            // The lamp is still off 0.06 s after the ambulance is found and on by 0.16 s, so it
            // lights shortly after spawning, not at once.
            Play.Wait(0.06f);
            Assert.False(Child(ambulance, 4).enabled);
            Play.Wait(0.1f);
            Assert.True(Child(ambulance, 4).enabled);

            Play.Until(() => Play.Active("PoliceCar(Clone)"), 20);
            GameObject police = Play.Find("PoliceCar(Clone)");
            Play.Wait(0.02f);
            // Waits for the police car's overlay before reading its lamp, since the lamp checks
            // below need it showing.
            Play.Until(() => Child(police, 0).enabled, 1);
            Image lamp = Child(police, 4);
            Assert.True(lamp.enabled);
            float lane = police.transform.parent.GetComponent<RectTransform>().sizeDelta.x;
            // Lamp size is 0.8 by 0.4 of the lane width, the lane being the car's parent;
            // comparing ToString output rounds both sides to two decimals.
            Assert.Equal(new Vector2(lane * 0.8f, lane * 0.4f).ToString(), lamp.GetComponent<RectTransform>().sizeDelta.ToString());
            float angle = lamp.transform.eulerAngles.z;
            Play.Wait(0.1f);
            // A turn of 36 degrees in 0.1 s is 360 degrees per second, checked to one decimal.
            Assert.Equal(angle + 36, lamp.transform.eulerAngles.z, 1);

            Car_Script hurt = null;
            // Picks any car with CliclIndex above 1 whose overlay is showing; the assignment
            // inside the condition keeps that car for the steps below.
            Play.Until(() => (hurt = Play.Find("LevelCanvas").GetComponentsInChildren<Car_Script>().FirstOrDefault(c => c.CliclIndex > 1 && Child(c.gameObject, 0).enabled)) != null, 10);
            GameObject car = hurt.gameObject;
            Sprite before = Child(car, 0).sprite;
            Host.Click(car);
            Play.Wait(0.02f);
            // Clicking swaps the overlay sprite and copies it onto the car's own Image, so both
            // must end up holding the same sprite object.
            Assert.NotSame(before, Child(car, 0).sprite);
            Assert.Same(car.GetComponent<Image>().sprite, Child(car, 0).sprite);
            GameObject hit = Play.Find("HitEffect(Clone)");
            // A time of 0.5 s means the effect must still exist 0.46 s after the click and be
            // destroyed by 0.56 s; Unity's == reports a destroyed object as null.
            Assert.Equal(0.5f, hit.GetComponent<Particle_Script>().time);
            Play.Wait(0.44f);
            Assert.True(hit != null);
            Play.Wait(0.1f);
            Assert.True(hit == null);
            Play.NoErrors();
        }

        [Fact]
        public void ParticleScriptWaitsForTheLongestSystemAndKeepsALoopingOne()
        {
            Play.Boot(Play.NewSave());
            GameObject hit = new GameObject("Hit");
            EffectTests.Particles(hit, 1, 0.5f);
            // Hit must outlive 2.44 s yet be gone by 2.64 s, which fits Burst's 0.5 s start delay
            // plus the 2 passed for it, not Off's 9, because Off emits nothing.
            ParticleSystem burst = EffectTests.Particles(EffectTests.Under(hit, "Burst"), 5, 2);
            burst.startDelay = 0.5f;
            burst.rateOverTime = 0;
            ParticleSystem idle = EffectTests.Particles(EffectTests.Under(hit, "Off"), 9, 9);
            idle.emissionEnabled = false;
            idle.loop = true;
            GameObject fire = new GameObject("Fire");
            // Fire's looping, emitting system must keep Fire alive, while Off loops too but does
            // not hold Hit because its emission is disabled.
            EffectTests.Particles(fire, 1, 1).loop = true;
            hit.AddComponent<Particle_Script>();
            fire.AddComponent<Particle_Script>();
            Play.Wait(2.44f);
            Assert.True(hit != null);
            Play.Wait(0.2f);
            Assert.True(hit == null && fire != null);
            Play.NoErrors();
        }

        [Fact]
        public void TestButtonTurnsRedOnceItsClicksHaveCountedFiveSeconds()
        {
            Play.ToMenu();
            Play.Wait(0.02f);
            Image image = Play.Get<Image>("Test");
            Play.Click("Test");
            Play.Wait(2);
            Play.Click("Test");
            Play.Wait(1.4f);
            // Clicks come at 0 s and 2 s; the colour is still white 3.4 s after the first click
            // and red by 3.6 s.
            Assert.Equal(Color.white, image.color);
            Play.Wait(0.2f);
            Assert.Equal(Color.red, image.color);
            Play.NoErrors();
        }

        [Fact]
        public void LevelListMovesToTheTopOnceAfterItsFirstOpening()
        {
            Play.ToMenu(maxID: 2);
            RectTransform content = (RectTransform)UI_Manager._instance.LevelUIParent;
            // The list is scrolled away from the top first; x = 5 must survive the reset, so only
            // y moves to 0.
            content.anchoredPosition = new Vector2(5, 300);
            Play.Click("LevelButton");
            Play.Wait(0.06f);
            // Still at 300 after 0.06 s and at the top by 0.16 s, so the reset comes a short while
            // after opening.
            Assert.Equal(300, content.anchoredPosition.y);
            Play.Wait(0.1f);
            Assert.Equal("(5.00, 0.00)", content.anchoredPosition.ToString());
            Play.Click("CloseLevel");
            Play.Until(() => !Play.Active("LevelPanel"), 2);
            // On the second opening the scroll position must stay at 300, because the reset
            // happens only after the first opening.
            content.anchoredPosition = new Vector2(5, 300);
            Play.Click("LevelButton");
            Play.Wait(0.3f);
            Assert.Equal(300, content.anchoredPosition.y);
            Play.NoErrors();
        }

        [Fact]
        public void TipTextShowsItsMessageUntilItsAnimationEnds()
        {
            Play.ToMenu(maxID: 1);
            Play.Click("LevelButton");
            Play.Wait(0.04f);
            // With maxID 1, clicking this entry spawns a TipText instead of starting a level.
            Host.Click(UI_Manager._instance.UIObjects[2]);
            Play.Wait(0.02f);
            GameObject tip = Play.Find("TipText(Clone)");
            Assert.Equal("您当前最多可以选择第1关", tip.transform.GetChild(0).GetComponent<Text>().text);
            // The tip must still exist 1.92 s after the click and be destroyed by 2.12 s.
            Play.Wait(1.9f);
            Assert.True(tip != null);
            Play.Wait(0.2f);
            Assert.True(tip == null);
            Play.NoErrors();
        }
    }
}

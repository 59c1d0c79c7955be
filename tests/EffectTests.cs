using UnityEngine;
using Xunit;

namespace Tests
{
    public class EffectTests
    {
        static ParticleSystem Particles(GameObject go, float duration, float lifetime)
        {
            ParticleSystem system = go.GetComponent<ParticleSystem>() ?? go.AddComponent<ParticleSystem>();
            system.duration = duration;
            system.startLifetime = lifetime;
            return system;
        }

        [Fact]
        public void ShurikenEffectIsDestroyedOnceItsParticlesDie()
        {
            Play.Boot(Play.NewSave());
            GameObject effect = new GameObject("Effect");
            GameObject sparks = new GameObject("Sparks");
            sparks.transform.SetParent(effect.transform);
            Particles(sparks, 0.3f, 1f);
            effect.AddComponent<CFX_AutoDestructShuriken>();
            Particles(effect, 0.3f, 0.3f);
            Play.Wait(1.4f);
            Assert.True(effect != null);
            Play.Wait(0.2f);
            Assert.True(effect == null);
            Assert.True(sparks == null);
            Play.NoErrors();
        }

        [Fact]
        public void OnlyDeactivateHidesTheEffectInstead()
        {
            Play.Boot(Play.NewSave());
            GameObject effect = new GameObject("Effect");
            effect.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
            Particles(effect, 0.2f, 0.2f);
            Play.Wait(0.4f);
            Assert.True(effect.activeSelf);
            Play.Wait(0.2f);
            Assert.False(effect.activeSelf);
            Assert.True(effect != null);
            Play.NoErrors();
        }

        [Fact]
        public void RotatorsTurnBySpeedTimesTime()
        {
            Play.Boot(Play.NewSave());
            GameObject spinner = new GameObject("Spinner");
            spinner.AddComponent<CFX_AutoRotate>().rotation = new Vector3(0, 0, 90);
            GameObject center = new GameObject("Center");
            center.transform.position = new Vector3(5, 0, 0);
            GameObject eye = new GameObject("Eye");
            eye.transform.position = new Vector3(5, 0, -10);
            CFX_Demo_RotateCamera orbit = eye.AddComponent<CFX_Demo_RotateCamera>();
            orbit.speed = 90;
            orbit.rotationCenter = center.transform;
            Play.Wait(1);
            Assert.Equal(90, spinner.transform.eulerAngles.z, 1);
            Assert.Equal(-5, eye.transform.position.x, 1);
            Assert.Equal(0, eye.transform.position.z, 1);
            Assert.Equal(90, eye.transform.eulerAngles.y, 1);

            CFX_Demo_RotateCamera.rotating = false;
            Play.Wait(0.5f);
            CFX_Demo_RotateCamera.rotating = true;
            Assert.Equal(-5, eye.transform.position.x, 1);
            Play.NoErrors();
        }

        [Fact]
        public void LoopedEffectStopsAfterItsDurationAndHaltsItsTranslate()
        {
            Play.Boot(Play.NewSave());
            GameObject effect = new GameObject("Effect");
            effect.SetActive(false);
            CFX_Demo_Translate move = effect.AddComponent<CFX_Demo_Translate>();
            move.speed = 10;
            move.rotation = Vector3.zero;
            move.axis = Vector3.right;
            effect.AddComponent<CFX_AutoStopLoopedEffect>().effectDuration = 1;
            ParticleSystem system = Particles(effect, 0.2f, 0.5f);
            system.loop = true;
            effect.SetActive(true);
            Play.Wait(0.9f);
            Assert.True(move.enabled);
            Assert.Equal(9, effect.transform.position.x, 0);
            Play.Wait(0.2f);
            Assert.False(move.enabled);
            Assert.True(system.IsAlive());
            Play.Wait(0.5f);
            Assert.False(system.IsAlive());
            Assert.Equal(10, effect.transform.position.x, 0);
            Play.NoErrors();
        }

        [Fact]
        public void RandomDirectionsStayWithinTheirBounds()
        {
            Play.Boot(Play.NewSave());
            CFX_Demo_RandomDir turn = new GameObject("Turn").AddComponent<CFX_Demo_RandomDir>();
            turn.min = new Vector3(10, 20, 30);
            turn.max = new Vector3(20, 40, 60);
            CFX_Demo_RandomDirectionTranslate drift = new GameObject("Drift").AddComponent<CFX_Demo_RandomDirectionTranslate>();
            drift.speed = 1;
            drift.axis = new Vector3(1, 1, 0);
            drift.baseDir = new Vector3(0, 0, 2);
            drift.gravity = true;
            CFX_Demo_Translate move = new GameObject("Move").AddComponent<CFX_Demo_Translate>();
            Play.Wait(1);
            Vector3 angles = turn.transform.eulerAngles;
            Assert.InRange(angles.x, 10, 20);
            Assert.InRange(angles.y, 20, 40);
            Assert.InRange(angles.z, 30, 60);
            Vector3 drifted = drift.transform.position - Physics.gravity;
            Assert.InRange(drifted.x, 0, 1);
            Assert.InRange(drifted.y, 0, 1);
            Assert.InRange(drifted.x * drifted.x + drifted.y * drifted.y, 0, 1.001f);
            Assert.Equal(2, drifted.z, 2);
            Assert.Equal(new Vector3(0, 0, 30).ToString(), move.transform.position.ToString());
            Assert.Equal(0, move.transform.localEulerAngles.x, 2);
            Play.NoErrors();
        }
    }
}

/*
 * xUnit tests for the CFX effect components, each run on a freshly booted game and advanced with
 * Play.Wait: auto-destruct or deactivate once the particles die, rotation and orbiting at speed
 * times elapsed time, a looped effect stopped after its duration along with its translate, and
 * random rotations and directions kept within bounds. Under and Particles build the objects the
 * tests need.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EffectTests
    {
        /// <summary>
        /// Creates a named object parented under another, so it is destroyed together with its
        /// parent.
        /// </summary>
        public static GameObject Under(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go;
        }

        /// <summary>
        /// Reuses an existing ParticleSystem or adds one, then sets how long it emits and how long
        /// each particle lives; the last particle dies at about duration plus lifetime.
        /// </summary>
        public static ParticleSystem Particles(GameObject go, float duration, float lifetime)
        {
            ParticleSystem system = go.GetComponent<ParticleSystem>() ?? go.AddComponent<ParticleSystem>();
            system.duration = duration;
            system.startLifetime = lifetime;
            return system;
        }

        [Fact]
        public void ShurikenEffectIsDestroyedOrDeactivatedOnceItsParticlesDie()
        {
            Play.Boot(Play.NewSave());
            GameObject effect = new GameObject("Effect");
            GameObject sparks = Under(effect, "Sparks");
            // The child outlives its parent: 0.3 + 1 keeps it alive until about 1.3, against 0.6
            // for the parent's own particles, so the effect has to wait for its children.
            Particles(sparks, 0.3f, 1f);
            effect.AddComponent<CFX_AutoDestructShuriken>();
            Particles(effect, 0.3f, 0.3f);
            GameObject pooled = new GameObject("Pooled");
            pooled.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
            Particles(pooled, 0.3f, 0.3f);
            // At 0.9 the pooled object is still active although its particles ended near 0.6, so
            // the component does not act the moment they die; by 1.4 it is inactive while the
            // effect still exists, and by 1.6 the effect and its child are destroyed but the
            // pooled object is not.
            Play.Wait(0.9f);
            Assert.True(pooled.activeSelf);
            Play.Wait(0.5f);
            Assert.True(effect != null);
            Assert.False(pooled.activeSelf);
            Play.Wait(0.2f);
            Assert.True(effect == null && sparks == null && pooled != null);
            Play.NoErrors();
        }

        [Fact]
        public void RotatorsTurnBySpeedTimesTime()
        {
            Play.Boot(Play.NewSave());
            GameObject spinner = new GameObject("Spinner");
            // 90 degrees per second about z for one second gives 90.
            spinner.AddComponent<CFX_AutoRotate>().rotation = new Vector3(0, 0, 90);
            GameObject center = new GameObject("Center");
            center.transform.position = new Vector3(5, 0, 0);
            GameObject eye = new GameObject("Eye");
            eye.transform.position = new Vector3(5, 0, -10);
            // Orbiting at 90 degrees per second around (5,0,0) from (5,0,-10) turns the offset
            // (0,0,-10) a quarter turn to (-10,0,0), so after one second the eye is at x -5, z 0
            // and turned 90 about y.
            CFX_Demo_RotateCamera orbit = eye.AddComponent<CFX_Demo_RotateCamera>();
            orbit.speed = 90;
            orbit.rotationCenter = center.transform;
            Play.Wait(1);
            Assert.Equal(90, spinner.transform.eulerAngles.z, 1);
            Assert.Equal(-5, eye.transform.position.x, 1);
            Assert.Equal(0, eye.transform.position.z, 1);
            Assert.Equal(90, eye.transform.eulerAngles.y, 1);

            // rotating is static and shared by every orbiting camera; while it is false the eye
            // stays at x -5, and it is set back to true so later tests still orbit.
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
            // Components are added while the object is inactive so every setting is in place
            // before it is enabled.
            effect.SetActive(false);
            CFX_Demo_Translate move = effect.AddComponent<CFX_Demo_Translate>();
            move.speed = 10;
            move.rotation = Vector3.zero;
            move.axis = Vector3.right;
            effect.AddComponent<CFX_AutoStopLoopedEffect>().effectDuration = 1;
            ParticleSystem system = Particles(effect, 0.2f, 0.5f);
            // Looping keeps the system emitting until the stop component ends it after
            // effectDuration 1.
            system.loop = true;
            effect.SetActive(true);
            Play.Wait(0.9f);
            Assert.True(move.enabled);
            // At 10 units a second along x, 0.9 seconds gives x 9.
            Assert.Equal(9, effect.transform.position.x, 0);
            Play.Wait(0.2f);
            // At 1.1 the translate is disabled, yet particles already emitted, living 0.5, are
            // still alive; by 1.6 they are gone and x has stopped at 10.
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
            Transform move = new GameObject("Move").AddComponent<CFX_Demo_Translate>().transform;
            Play.Wait(1);
            Vector3 angles = turn.transform.eulerAngles;
            // Every Euler angle of the random turn must fall between min and max on its axis.
            Assert.True(angles.x >= 10 && angles.x <= 20 && angles.y >= 20 && angles.y <= 40 && angles.z >= 30 && angles.z <= 60, angles.ToString());
            // With gravity on, the position after one second minus Physics.gravity must lie in the
            // x-y quarter disc of radius 1 allowed by axis (1,1,0), with z equal to baseDir's 2.
            Vector3 dir = drift.transform.position - Physics.gravity;
            Assert.True(dir.x >= 0 && dir.y >= 0 && dir.x * dir.x + dir.y * dir.y <= 1.001f, dir.ToString());
            Assert.Equal(2, dir.z, 2);
            // A translate left at its defaults ends one second later at z 30 with no x tilt.
            Assert.Equal("(0.00, 0.00, 30.00) 0", move.position + " " + move.localEulerAngles.x);
            Play.NoErrors();
        }
    }
}

// Stand-in for the Unity engine's camera, canvas, sprites, audio, Animator and ParticleSystem. No
// picture or sound is made: each part keeps the state and time the scripts read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking along +z: Screen.height pixels span 2 × orthographicSize
    /// world units, centred on the camera.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (Component component in Host.all)
                {
                    if (component is Camera camera && camera.tag == "MainCamera" && camera.gameObject.IsLive && camera.gameObject.activeInHierarchy)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = (position - transform.position) * (Screen.height / (2 * orthographicSize));
            return new Vector3(offset.x + Screen.width / 2f, offset.y + Screen.height / 2f, position.z - transform.position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 offset = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f) * (2 * orthographicSize / Screen.height);
            return transform.position + new Vector3(offset.x, offset.y, position.z);
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera
    }

    /// <summary>
    /// A root canvas covers the screen: in camera space with a camera, it stands the default plane
    /// distance (100) in front of it, scaled so that Screen.height canvas units span the camera's
    /// view; otherwise one world unit is one pixel from the screen's bottom left.
    /// </summary>
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        private Camera view;

        public Camera worldCamera
        {
            get { return view; }
            set
            {
                view = value;
                Place();
            }
        }

        internal override void Wake()
        {
            Place();
        }

        private void Place()
        {
            if (transform.parent != null)
            {
                return;
            }
            Camera camera = renderMode == RenderMode.ScreenSpaceCamera ? view : null;
            transform.position = camera != null ? camera.transform.position + new Vector3(0, 0, 100) : new Vector3(Screen.width / 2f, Screen.height / 2f);
            transform.localScale = Vector3.one * (camera != null ? 2 * camera.orthographicSize / Screen.height : 1);
        }
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// Plays for the clip's length (or on, when looping); time runs unscaled, as audio does.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float time;
        public bool playOnAwake = true;
        [NonSerialized] private bool playing;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || time < clip.length); }
        }

        public void Play()
        {
            if (enabled && gameObject.activeInHierarchy)
            {
                time = 0;
                playing = true;
            }
        }

        public void Stop()
        {
            playing = false;
            time = 0;
        }

        internal override void TurnedOn()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        internal override void Sleep()
        {
            base.Sleep();
            playing = false;
        }

        internal override void Tick(float deltaTime)
        {
            if (playing && enabled)
            {
                time += Host.frameLength;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>
    /// One clip of a set length, played from the start each time the Animator comes on. When it
    /// ends, the method named by endEvent is called on the object's behaviours, as an animation
    /// event at the clip's last frame would be.
    /// </summary>
    public class Animator : Behaviour
    {
        public float length = 1f;
        public string endEvent;
        [NonSerialized] private float time;
        [NonSerialized] private bool ended;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            time = normalizedTime * length;
            ended = false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = time / length };
        }

        internal override void TurnedOn()
        {
            Play(null, 0, 0);
        }

        internal override void Tick(float deltaTime)
        {
            if (!enabled)
            {
                return;
            }
            time += deltaTime;
            if (!ended && time >= length)
            {
                ended = true;
                if (endEvent != null)
                {
                    Host.SendMessage(gameObject, endEvent);
                }
            }
        }
    }

    /// <summary>
    /// Emits from Play for startDelay + duration (until Stop when looping); particles live
    /// startLifetime longer. The modules are views whose setters write through.
    /// </summary>
    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        public bool loop;
        public float duration = 5f;
        public float startDelay;
        public float startLifetime = 5f;
        public bool emissionEnabled = true;
        public float rateOverTime = 10f;
        [NonSerialized] private bool playing;
        [NonSerialized] private float time;
        [NonSerialized] private float stoppedAt = -1f;

        public struct MainModule
        {
            internal ParticleSystem system;

            public bool loop { get { return system.loop; } set { system.loop = value; } }
            public float duration { get { return system.duration; } }
            public float startDelayMultiplier { get { return system.startDelay; } set { system.startDelay = value; } }
            public float startLifetimeMultiplier { get { return system.startLifetime; } set { system.startLifetime = value; } }
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }
            public float rateOverTimeMultiplier { get { return system.rateOverTime; } set { system.rateOverTime = value; } }
        }

        public MainModule main
        {
            get { return new MainModule { system = this }; }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule { system = this }; }
        }

        public void Play()
        {
            playing = true;
            time = 0;
            stoppedAt = -1f;
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                if (system.playing && system.stoppedAt < 0)
                {
                    system.stoppedAt = Math.Min(system.time, system.loop ? system.time : system.startDelay + system.duration);
                }
            }
        }

        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                float end = system.stoppedAt >= 0 ? system.stoppedAt : system.loop ? float.MaxValue : system.startDelay + system.duration;
                if (system.playing && system.time < end + system.startLifetime)
                {
                    return true;
                }
            }
            return false;
        }

        private IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }

        internal override void Wake()
        {
            if (playOnAwake && !playing)
            {
                Play();
            }
        }

        internal override void Tick(float deltaTime)
        {
            if (playing)
            {
                time += deltaTime;
            }
        }
    }
}

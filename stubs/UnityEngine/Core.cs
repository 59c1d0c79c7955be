// Stand-in for the Unity engine's static services and small types: Time, Screen, Input,
// Application, Debug, JsonUtility, yield instructions, scene loading, attributes and the web
// request that Main_Script names (there is no network here). The host sets the screen size,
// the mouse position and the save folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime
        {
            get { return Host.frameLength * timeScale; }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields that the host sets, with a 1080 by 1920 portrait screen by default; Unity's
        /// Screen.width and height are read-only properties that give the real window size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum KeyCode
    {
        None,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space,
        Escape
    }

    public static class Input
    {
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keysDown.Contains(key);
        }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static string persistentDataPath = ".";
        public static string version = "1.0";

        public static RuntimePlatform platform
        {
            // This is fixed at LinuxPlayer, so code that branches on Android or iPhone always
            // takes its other path here.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        /// <summary>
        /// Sends OnApplicationQuit to the live behaviours, then the player stops.
        /// </summary>
        public static void Quit()
        {
            Host.Quit();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public fields, as Unity writes them.
        /// </summary>
        public static string ToJson(object obj)
        {
            List<string> parts = new List<string>();
            foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Field values go through System.Text.Json, which by default writes only public
                // properties. A nested [Serializable] class that keeps its data in public fields
                // comes out as {}, where Unity writes those fields; FromJson fills such fields no
                // better.
                parts.Add(JsonSerializer.Serialize(field.Name) + ":" + JsonSerializer.Serialize(field.GetValue(obj), field.FieldType));
            }
            return "{" + string.Join(",", parts) + "}";
        }

        /// <summary>
        /// Fills the public fields the text names; no constructor runs.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            object obj = RuntimeHelpers.GetUninitializedObject(typeof(T));
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (document.RootElement.TryGetProperty(field.Name, out JsonElement value))
                    {
                        field.SetValue(obj, value.Deserialize(field.FieldType));
                    }
                }
            }
            return (T)obj;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool started;
        internal bool done;
        internal int frame;
        internal float waited;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type type)
        {
            m_Type0 = type;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>
    /// Builds the scene that the host registered under the name on the next frame.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>
        /// The mode is ignored: scenes are always added, and the first one loaded stays active.
        /// Unity's Single mode unloads the other scenes and makes the new one active.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Host.LoadScene(sceneName);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return Host.UnloadScene(sceneName);
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    /// <summary>
    /// No network here: every request ends at once with an error.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        public string url;
        public bool isDone;
        public string error;
        public DownloadHandler downloadHandler;

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// A GET request with a download handler attached, as Unity's Get gives.
        /// </summary>
        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri) { downloadHandler = new DownloadHandler() };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            isDone = true;
            error = "Cannot connect to destination host";
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        public Dictionary<string, string> GetResponseHeaders()
        {
            return null;
        }

        public void Dispose()
        {
        }
    }
}

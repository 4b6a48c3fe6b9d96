// Stand-in for the Unity engine, not the engine itself: the frame loop the host calls, time, input,
// scenes, quitting and logging. Gizmos and rays draw nothing, since there is no renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's side: the objects of the loaded scene and one frame at a time.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();

        /// <summary>
        /// 0.02 s of play: Start once for behaviours new to the loop, then FixedUpdate and the physics
        /// step while time runs, Update, LateUpdate, and the end of the frame.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = Physics.step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Step();
            }
            Each("Update");
            Each("LateUpdate");
            EndFrame();
        }

        /// <summary>Destroyed objects leave, then a requested scene is loaded.</summary>
        public static void EndFrame()
        {
            foreach (var obj in destroying)
            {
                obj.SetActive(false);
                objects.Remove(obj);
            }
            destroying.Clear();
            SceneManager.LoadRequested();
        }

        internal static List<T> All<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                behaviour.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    ?.Invoke(behaviour, args);
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

        static void Each(string message)
        {
            foreach (var behaviour in Behaviours().Where(b => b.started))
                Call(behaviour, message);
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1f;
    }

    public enum KeyCode { E, Q, LeftShift, LeftControl, Escape }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The host's side: the keys and buttons held during this frame and the axes' values.</summary>
        public static void Set(IEnumerable<string> keysAndButtons, Dictionary<string, float> axisValues)
        {
            before = held;
            held = new HashSet<string>(keysAndButtons);
            axes = axisValues;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !before.Contains(buttonName);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;
    }

    public static class Application
    {
        /// <summary>The host's side: the game asked to quit.</summary>
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The host's side: the names of the scenes in the build, by build index.</summary>
        public static List<string> scenesInBuild = new List<string>();
        /// <summary>Raised once the old scene's objects are gone; the host then creates the new scene's.</summary>
        public static event Action<Scene> sceneLoaded;
        static Scene active;
        static int? requested;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => requested = scenesInBuild.IndexOf(sceneName);
        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;

        internal static void LoadRequested()
        {
            if (requested is not int index)
                return;
            requested = null;
            active = new Scene { name = scenesInBuild[index], buildIndex = index };
            Engine.objects.Clear();
            Physics.contacts.Clear();
            sceneLoaded?.Invoke(active);
        }
    }
}

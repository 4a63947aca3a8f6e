// Stand-in for the Unity engine, not Unity: only what the card game's scripts call, and the little that a host
// needs to drive them (build and load a scene, run frames with Start, Update and due Invokes, read what is shown).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        // False once destroyed, as Unity's objects compare.
        public static implicit operator bool(Object exists)
        {
            return exists is not null && !exists.destroyed;
        }

        /// <summary>
        /// The object is marked at once and stays in the scene's list here, while Unity destroys it
        /// at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only a name and the position go to the copy here; Unity's Instantiate also copies
            // the original's components, children and active state.
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = position;
            return clone;
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform = new Transform();
        public readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        // A new object goes into the active scene.
        public GameObject(string name)
        {
            this.name = name;
            SceneManager.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform
    {
        public Vector3 position;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity;
    }

    public class MonoBehaviour : Component
    {
        static float time;
        bool started;
        readonly List<(string methodName, float time)> invokes = new List<(string, float)>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add((methodName, MonoBehaviour.time + time));
        }

        // One frame of the active scene: game time advances, new behaviours Start, all Update, then due Invokes run.
        public static void RunFrame(float deltaTime)
        {
            time += deltaTime;
            MonoBehaviour[] behaviours = SceneManager.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            // Update runs on inactive objects too here, while Unity skips objects that are not
            // active.
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.Call("Update");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                foreach ((string methodName, float time) call in behaviour.invokes.Where(c => c.time <= time).ToList())
                {
                    behaviour.invokes.Remove(call);
                    behaviour.Call(call.methodName);
                }
            }
        }

        void Call(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    // Kept between runs in a key=value text file, as Unity keeps them between sessions.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> prefs = File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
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
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            // Only raises the event here; Unity's Quit also ends the running player.
            quitting?.Invoke();
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Image : MonoBehaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scenes in the build, each built in code by the host; the active scene's name and objects.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string activeScene;

        // Names match whatever their case, as in Unity; the old scene's objects are dropped.
        public static void LoadScene(string sceneName)
        {
            string name = scenes.Keys.FirstOrDefault(key => string.Equals(key, sceneName, StringComparison.OrdinalIgnoreCase));
            if (name == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in the build");
                return;
            }
            // The new scene is built at once here, while Unity completes LoadScene in the next
            // frame.
            objects.Clear();
            activeScene = name;
            scenes[name]();
        }
    }
}

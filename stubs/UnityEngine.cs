// A stand-in for the Unity engine: only the members that src/ and the example call; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static List<GameObject> inPlay = new();
        internal static HashSet<GameObject> kept = new();
        public string name;

        /// <summary>
        /// Removal is immediate here and anything but a GameObject is ignored, while Unity also
        /// destroys components and defers destruction to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => inPlay.Remove(obj as GameObject);

        public static void DontDestroyOnLoad(Object target) => kept.Add(target as GameObject);

        public static T[] FindObjectsOfType<T>() =>
            inPlay.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform = new() { position = position, rotation = rotation };
            foreach (var component in original.components)
            {
                var clone = copy.Add((Component)component.MemberwiseClone());
                foreach (var field in clone.GetType().GetFields())
                    if (field.GetValue(clone) == original)
                        field.SetValue(clone, copy);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf = true;
        public Transform transform = new();
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            inPlay.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => Add(new T());

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>())
            {
                var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(behaviour, value == null ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 down => new() { y = -1 };
        public static Vector3 operator *(Vector3 v, float f) => new() { x = v.x * f, y = v.y * f, z = v.z * f };
    }

    public struct Quaternion
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Random
    {
        static System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = enabled;
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new();
        /// <summary>
        /// Values live only in memory for this process, while Unity's PlayerPrefs keep them on disk
        /// between runs.
        /// </summary>
        public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name, int buildIndex);

    public static class SceneManager
    {
        public static string[] scenes;
        public static event Action<Scene> sceneLoaded;
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string name) => LoadScene(Array.IndexOf(scenes, name));

        public static void LoadScene(int buildIndex)
        {
            active = new Scene(scenes[buildIndex], buildIndex);
            // The load is synchronous here, clearing objects and raising sceneLoaded at once,
            // while Unity's LoadScene completes in a later frame and also passes a load mode to
            // sceneLoaded.
            Object.inPlay.RemoveAll(o => !Object.kept.Contains(o));
            sceneLoaded(active);
        }
    }
}

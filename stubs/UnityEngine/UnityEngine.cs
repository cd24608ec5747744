// A plain stand-in for the Unity engine: only the members that Program's scripts and its host
// (example/) call. The host sets Time.time, calls Start and Update, and builds the next scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return new T { gameObject = this };
        }
    }

    public class Component
    {
        public GameObject gameObject;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// A blank placeholder for a picture, known by its name.
    /// </summary>
    public class Sprite
    {
        public string name;
    }

    public static class Time
    {
        /// <summary>
        /// Seconds since the start, set by the host at each frame.
        /// </summary>
        public static float time;
    }

    public static class Random
    {
        private static System.Random rndShared = new System.Random();

        /// <summary>
        /// A whole number from min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return rndShared.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> dicInts = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            dicInts[key] = value;
        }

        public static int GetInt(string key)
        {
            return dicInts.TryGetValue(key, out int value) ? value : 0;
        }
    }

    public static class Application
    {
        public static bool bQuitAsked;

        public static void Quit()
        {
            bQuitAsked = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene asked for, which the host builds after the frame; -1 when none is.
        /// </summary>
        public static int iSceneAsked = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            iSceneAsked = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> lstListeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            lstListeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in lstListeners)
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Image image;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

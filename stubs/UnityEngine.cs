// A plain stand-in for the parts of Unity's engine that the game's scripts call; it is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Sees only objects that are on.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Only a GameObject is taken here, and a component fails the cast; Unity accepts a
        /// component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        /// <summary>
        /// Any string is accepted here; Unity throws when a tag that is not defined in the project
        /// is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        /// <summary>
        /// On an object that is on, the new behaviour's Awake and OnEnable run at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf)
                (component as MonoBehaviour)?.Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            activeSelf = value;
            // Coroutines stay queued while the object is off and resume when it is on again; Unity
            // stops a behaviour's coroutines when its GameObject is deactivated.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (value)
                    behaviour.Wake();
                else
                    behaviour.Send("OnDisable");
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Only appends to the parent's list: no parent link is kept and a parent switched off
        /// leaves its children running, unlike Unity, where behaviours under an inactive parent
        /// stop.
        /// </summary>
        public void SetParent(Transform parent)
        {
            parent.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    /// <summary>
    /// Messages (Awake, OnEnable, Start, OnDisable) and invoked methods are found by name, private
    /// ones too.
    /// </summary>
    public class MonoBehaviour : Component
    {
        private readonly List<(string name, double due, float repeat)> invokes = new List<(string, double, float)>();
        private readonly List<Coroutine> coroutines = new List<Coroutine>();
        private bool awake;
        private bool started;

        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        /// <summary>
        /// Start before the first frame, then every invoke that game time has reached.
        /// </summary>
        internal void Tick()
        {
            if (!started)
            {
                started = true;
                Send("Start");
            }
            foreach (var pending in invokes.ToList())
            {
                if (pending.due > Host.time || !invokes.Remove(pending))
                    continue;
                if (pending.repeat > 0)
                    invokes.Add((pending.name, pending.due + pending.repeat, pending.repeat));
                Send(pending.name);
            }
        }

        internal void StepCoroutines()
        {
            foreach (var coroutine in coroutines.ToList())
            {
                if (!coroutine.Step())
                    coroutines.Remove(coroutine);
            }
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add((methodName, Host.time + time, repeatRate));
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(pending => pending.name == methodName);
        }

        /// <summary>
        /// Runs the body up to its first yield at once; each later frame takes one more step.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            if (coroutine.Step())
                coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null)
                return;
            coroutines.Remove(routine);
            routine.routine = null;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;

        /// <summary>
        /// Whatever the routine yields resumes next frame here; Unity waits out a WaitForSeconds or
        /// a yielded AsyncOperation first.
        /// </summary>
        internal bool Step()
        {
            if (routine != null && !routine.MoveNext())
                routine = null;
            return routine != null;
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out var value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Collider2D : Component
    {
    }

    /// <summary>
    /// A scene load; the host moves it on once a frame.
    /// </summary>
    public class AsyncOperation
    {
        internal string scene;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Slider : Component
    {
        /// <summary>
        /// Not clamped here; Unity's Slider keeps value between minValue and maxValue.
        /// </summary>
        public float value { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Takes effect at the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName).progress = 0.9f;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Host.loading = new AsyncOperation { scene = sceneName };
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene };
        }
    }
}

// Named only in the scripts' using directives; a namespace is seen from another assembly only
// through a type in it.
namespace UnityEngine.Animations
{
    internal class Placeholder
    {
    }
}

namespace Cinemachine
{
    internal class Placeholder
    {
    }
}

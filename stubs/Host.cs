// A plain stand-in for Unity's part as the host, not Unity: it holds the scene's objects, plays
// frames and performs input actions as a device would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double time;
        internal static AsyncOperation loading;
        internal static string activeScene = "";

        /// <summary>
        /// Game time moves on by seconds times Time.timeScale; then Start and due invokes run, the
        /// scene load moves on (up to 0.9 while activation waits, then done) and every running
        /// coroutine takes one step.
        /// </summary>
        public static void Frame(float seconds)
        {
            time += seconds * Time.timeScale;
            foreach (var behaviour in Behaviours())
                behaviour.Tick();
            if (loading != null && loading.progress < 0.9f)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            }
            else if (loading != null && loading.allowSceneActivation)
            {
                loading.progress = 1f;
                loading.isDone = true;
                activeScene = loading.scene;
                Unload(false);
            }
            foreach (var behaviour in Behaviours())
                behaviour.StepCoroutines();
        }

        /// <summary>
        /// Raises the action's performed only while its map is on.
        /// </summary>
        public static void Perform(InputAction action)
        {
            if (action.actionMap.enabled)
                action.handlers?.Invoke(default);
        }

        public static bool Running(Coroutine coroutine)
        {
            return coroutine.routine != null;
        }

        /// <summary>
        /// Destroys the scene's objects (OnDisable runs), or only those not kept on load, and drops
        /// any pending load.
        /// </summary>
        public static void Unload(bool all = true)
        {
            foreach (var gameObject in objects.Where(o => all || !o.kept).ToList())
            {
                gameObject.SetActive(false);
                objects.Remove(gameObject);
            }
            loading = null;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }
    }
}

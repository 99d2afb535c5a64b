/*
 * Collects static helpers for scene flow and timing that work with PlayerInputManager. Death and
 * plain scene loads call Restart, so the next scene gets a fresh input instance. AsyncLoad shows a
 * loading panel, switches input to the Load map and freezes time until the new scene is ready to
 * activate. The two RemoveLapseTime helpers cancel a pending Invoke or coroutine before starting
 * it again, so only the latest request runs.
 */
using System.Collections;
using Assets.InputSystem;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;
namespace Assets.Static
{
    internal static class GeneralFunctions
    {
        public static void ActivateDeathScene()
        {
            PlayerInputManager.Restart();
            // Expects an object tagged death whose first child is the panel to show.
            GameObject.FindGameObjectWithTag("death").transform.GetChild(0).gameObject.SetActive(true);
        }

        public static void TakingDamageFromPlayer(Collider2D collider)
        {
            TakingDamage taking = collider.GetComponent<TakingDamage>();
            if (taking != null)
                taking.ReceiveDamage();
        }

        /// <summary>
        /// Restarting the timer on each call means the method runs once, time seconds after the
        /// last call; with the 0.1 default, calls at 0 and 0.05 fire once at 0.15.
        /// </summary>
        public static void InvokeRemoveLapseTime(MonoBehaviour objectToRun, string name, float time = 0.1f)
        {
            objectToRun.CancelInvoke(name);
            objectToRun.Invoke(name, time);
        }

        /// <summary>
        /// The caller's field is updated through ref, so the next call stops the coroutine started
        /// here.
        /// </summary>
        public static void CoroutineRemoveLapseTime(MonoBehaviour objectToRun, ref Coroutine coroutine, IEnumerator enumerator, float time = 0.1f)
        {
            objectToRun.StopCoroutine(coroutine);
            coroutine = objectToRun.StartCoroutine(enumerator);
        }

        public static void LoadScene(string scene)
        {
            SceneManager.LoadScene(scene);
            PlayerInputManager.Restart();
        }

        public static IEnumerator AsyncLoad(string scene, GameObject loadPanel, Slider bar)
        {
            PlayerInputManager.OpenLoad();
            // The coroutine keeps advancing with time frozen, because yield return null waits for
            // frames, not scaled time.
            Time.timeScale = 0f;
            loadPanel.SetActive(true);
            AsyncOperation async = SceneManager.LoadSceneAsync(scene);
            // With activation held back, progress stops at 0.9 until it is allowed, and the loop
            // uses that as its ready signal.
            async.allowSceneActivation = false;
            while (!async.isDone)
            {
                bar.value = async.progress;
                // Checking allowSceneActivation makes this block run only once.
                if (async.progress>=0.9f && async.allowSceneActivation==false)
                    
                {
                    Time.timeScale = 1;
                    PlayerInputManager.Restart();
                    async.allowSceneActivation=true;
                }
                yield return null;
            }
        }
    }
}

// A plain stand-in for the Unity engine's player loop, for the host (the example and the tests):
// it runs frames, takes input and clears the world between runs.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double now;

        /// <summary>
        /// One frame: the physics step moves bodies to their MovePosition targets, then Awake and
        /// Start where due, Updates, due coroutines; then one-frame input is cleared, time moves on
        /// and a pending scene load happens.
        /// </summary>
        public static void Frame(float length)
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                gameObject.GetComponent<Rigidbody>()?.Step();
            }
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Call("Awake");
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("Update");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
                {
                    if (!coroutine.stopped && coroutine.due <= now + 1e-6)
                    {
                        coroutine.Step(behaviour);
                    }
                }
            }
            Input.buttonsDown.Clear();
            Input.mouseButtonsDown.Clear();
            now += length;
            if (SceneManager.pending != null)
            {
                Clear();
                SceneManager.FinishLoad();
            }
        }

        /// <summary>
        /// Runs frames of frameLength until the given seconds have passed.
        /// </summary>
        public static void Run(float seconds, float frameLength = 0.02f)
        {
            double end = now + seconds - 1e-6;
            while (now < end)
            {
                Frame(frameLength);
            }
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        public static void PressButton(string buttonName)
        {
            Input.buttonsDown.Add(buttonName);
        }

        public static void PressMouseButton(int button)
        {
            Input.mouseButtonsDown.Add(button);
        }

        /// <summary>
        /// Clears the world, the clock, input and engine state for the next run.
        /// </summary>
        public static void Reset()
        {
            Clear();
            now = 0;
            Input.axes.Clear();
            Input.buttonsDown.Clear();
            Input.mouseButtonsDown.Clear();
            Cursor.lockState = CursorLockMode.None;
            Screen.fullScreen = false;
            Application.Reset();
            SceneManager.Reset();
        }

        static void Clear()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                StopAll(behaviour);
            }
            objects.Clear();
        }

        internal static void DropInactiveCoroutines()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.gameObject.activeInHierarchy)
                {
                    StopAll(behaviour);
                }
            }
        }

        static void StopAll(MonoBehaviour behaviour)
        {
            foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
            {
                coroutine.Stop(behaviour);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            return behaviours;
        }
    }
}

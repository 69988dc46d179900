// A plain stand-in for the Unity engine: GameObject, Component, Transform, MonoBehaviour and
// WaitForSeconds, with only the members that src/ and its host call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Activation runs nothing here; Unity calls Awake, if not yet called, and OnEnable at
            // once, while the loop here calls Awake with Start on the next frame.
            active = value;
            if (!value)
            {
                PlayerLoop.DropInactiveCoroutines();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent { get; private set; }

        /// <summary>
        /// Keeps the world position and rotation, as Unity does by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent = newParent;
            position = worldPosition;
            localRotation = parent == null ? worldRotation : Quaternion.Inverse(parent.rotation) * worldRotation;
        }

        public Vector3 position
        {
            // Parent scale is left out here; Unity also multiplies localPosition by the parent's
            // scale.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0f, 0f, 1f); }
        }

        public Vector3 right
        {
            get { return rotation * new Vector3(1f, 0f, 0f); }
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        MethodInfo Method(string methodName)
        {
            return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes);
        }

        internal void Call(string methodName)
        {
            Method(methodName)?.Invoke(this, null);
        }

        /// <summary>
        /// Runs the named IEnumerator method at once up to its first yield.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            Coroutine coroutine = new Coroutine(methodName, (IEnumerator)Method(methodName).Invoke(this, null));
            coroutines.Add(coroutine);
            coroutine.Step(this);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.name == methodName)
                {
                    coroutine.Stop(this);
                }
            }
        }
    }

    internal class Coroutine
    {
        internal readonly string name;
        readonly IEnumerator body;
        internal double due;
        internal bool stopped;

        internal Coroutine(string name, IEnumerator body)
        {
            this.name = name;
            this.body = body;
        }

        internal void Stop(MonoBehaviour owner)
        {
            stopped = true;
            owner.coroutines.Remove(this);
        }

        internal void Step(MonoBehaviour owner)
        {
            if (!body.MoveNext())
            {
                Stop(owner);
                return;
            }
            // Only WaitForSeconds may be yielded here: yield return null throws on .seconds, where
            // Unity waits one frame.
            due = PlayerLoop.now + ((WaitForSeconds)body.Current).seconds;
        }
    }
}

// Stand-in for the Unity engine: its objects, components and the messages it sends them by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal readonly List<(string method, float due, float rate)> invokes = new();

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add((methodName, Time.time + time, repeatRate));
        }

        internal void RunInvokes()
        {
            for (var i = 0; i < invokes.Count; i++)
            {
                var (method, due, rate) = invokes[i];
                if (due > Time.time)
                {
                    continue;
                }
                if (rate > 0f)
                {
                    invokes[i] = (method, due + rate, rate);
                }
                else
                {
                    invokes.RemoveAt(i--);
                }
                Call(method);
            }
        }

        internal void Call(string message, object value = null)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class GameObject : Object
    {
        internal bool kept;
        readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal MonoBehaviour[] behaviours => components.OfType<MonoBehaviour>().ToArray();

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.CompareTag(tag));

        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake runs at once here even on an inactive object, unlike Unity, which delays it
            // until the object becomes active.
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        /// <summary>
        /// Like the engine, calls the method of that name on each script of an active object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (var behaviour in behaviours)
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new();
        internal float angle;

        /// <summary>
        /// Stored per object and not moved with the parent, unlike Unity, where a child's world
        /// position follows its parent.
        /// </summary>
        public Vector3 position { get; set; }
        public Transform parent { get; private set; }

        /// <summary>
        /// The object's own x axis, turned with it and with its parents.
        /// </summary>
        public Vector3 right
        {
            get
            {
                var radians = worldAngle * MathF.PI / 180f;
                return new Vector3(MathF.Cos(radians), MathF.Sin(radians), 0f);
            }
        }

        float worldAngle => angle + (parent?.worldAngle ?? 0f);

        public void SetParent(Transform parent)
        {
            this.parent = parent;
            parent.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }
}

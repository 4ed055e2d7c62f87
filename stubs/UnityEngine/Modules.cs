// Stand-in for the Unity engine: its events, scene loading and Input System values.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase<TCall> where TCall : Delegate
    {
        protected readonly List<TCall> calls = new();

        public void AddListener(TCall call) => calls.Add(call);
        public void RemoveListener(TCall call) => calls.Remove(call);
    }

    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() => calls.ToList().ForEach(call => call());
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) => calls.ToList().ForEach(call => call(arg0));
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            return Engine.objects.Where(o => !o.kept && o.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        static Scene activeScene;
        static string pending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => activeScene;

        /// <summary>
        /// Like the engine, loads at the end of the frame: the objects of the scene it leaves end,
        /// except those kept with DontDestroyOnLoad, and the new scene becomes the active one.
        /// </summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void loadPending()
        {
            if (pending == null)
            {
                return;
            }
            foreach (var ended in Engine.objects.Where(o => !o.kept).ToArray())
            {
                Engine.objects.Remove(ended);
                Array.ForEach(ended.behaviours, behaviour => behaviour.Call("OnDestroy"));
            }
            // Any name is accepted here and gives an empty scene, unlike Unity, which loads only
            // scenes in the build settings and logs an error for any other name.
            activeScene = new Scene { name = pending };
            pending = null;
            sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class InputValue
    {
        readonly object value;

        public InputValue(object value)
        {
            this.value = value;
        }

        public T Get<T>() where T : struct => (T)value;
    }
}

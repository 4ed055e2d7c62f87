// Stand-in for the Unity engine: its frame loop, clock, log and random numbers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The engine's player loop. RunFrame is the stand-in's one addition to the engine's surface,
    /// for the example and the tests.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();

        public static void RunFrame()
        {
            Time.time += Time.deltaTime;
            start();
            foreach (var behaviour in active())
            {
                behaviour.Call("FixedUpdate");
            }
            foreach (var behaviour in active())
            {
                behaviour.Call("Update");
            }
            foreach (var behaviour in objects.SelectMany(o => o.behaviours).ToArray())
            {
                behaviour.RunInvokes();
            }
            SceneManager.loadPending();
            start();
        }

        /// <summary>
        /// Starts the scripts that have not run a frame yet, those of a scene just loaded among them.
        /// </summary>
        static void start()
        {
            foreach (var behaviour in active().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
        }

        static MonoBehaviour[] active() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.behaviours).ToArray();
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random generator = new();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }
}

// Stand-in for the game engine's player loop (UnityEngine). This is the host's part, not the
// engine's API: Engine.RunFrame is the one entry that runs a frame, and Engine.NewScene starts an
// empty scene. Awake, OnEnable, OnDisable, Start and Update are found by name, as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static int suspended;
        static List<Behaviour> behaviours = new List<Behaviour>();
        static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        /// <summary>Forgets every object of the scene before, as loading a scene does.</summary>
        public static void NewScene()
        {
            behaviours.Clear();
            Time.timeSinceLevelLoad = 0f;
        }

        /// <summary>Runs one frame: Start for behaviours that have not started, then Update on
        /// every active and enabled behaviour, after moving Time on by the step.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            Behaviour[] list = behaviours.ToArray();
            foreach (Behaviour b in list)
            {
                if (b.running && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (Behaviour b in list)
                if (b.running && b.started) Call(b, "Update");
        }

        internal static void Forget(GameObject go)
        {
            behaviours.RemoveAll(b => b.gameObject == go);
        }

        internal static void Refresh(GameObject go)
        {
            if (suspended > 0) return;
            foreach (Component c in go.components.ToArray()) Refresh(c);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Refresh(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (suspended > 0 || b == null) return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                behaviours.Add(b);
                Call(b, "Awake");
            }
            bool run = active && b.enabled && b.awoken;
            if (run && !b.running)
            {
                b.running = true;
                Call(b, "OnEnable");
            }
            else if (!run && b.running)
            {
                b.running = false;
                Call(b, "OnDisable");
            }
        }

        /// <summary>Calls the most derived method of that name taking no arguments, private or not.</summary>
        internal static void Call(object target, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(target.GetType(), name);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = key.Key; method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }
}

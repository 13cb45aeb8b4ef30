// Stand-in only, no part of the engine's surface: what the engine does around the scripts, for the
// example that plays its part. It holds the scene, runs frames (starts, updates, fixed updates,
// coroutines, then the end-of-frame destroys and scene load), takes the input and the headset's
// state, and registers how each scene is built.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.VR;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator it;
            public double at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneToLoad;
        static double time;

        /// <summary>True once the game has asked to quit.</summary>
        public static bool quit { get; internal set; }

        /// <summary>The scene's objects, active or not.</summary>
        public static IEnumerable<GameObject> SceneObjects => objects.Where(g => g.inScene && !g.destroyed);

        internal static IEnumerable<GameObject> Live() => SceneObjects.Where(g => g.activeInHierarchy).ToList();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Sets whether a headset is present, with its model name and the device loaded.</summary>
        public static void SetHeadset(bool present)
        {
            VRDevice.isPresent = OVRManager.isHmdPresent = present;
            VRDevice.model = present ? "Rift CV1" : "";
            VRSettings.loadedDevice = present ? VRDeviceType.Oculus : VRDeviceType.None;
        }

        /// <summary>Takes an object and its children out of the scene: the scene only references it.</summary>
        public static GameObject Prefab(GameObject g)
        {
            g.inScene = false;
            foreach (Transform child in g.transform) Prefab(child.gameObject);
            return g;
        }

        public static void PressKey(KeyCode key) => Input.keys.Add(key);
        public static void MouseButton(int button, bool down) => (down ? Input.buttonsDown : Input.buttonsUp)[button] = true;
        public static void MoveMouse(Vector3 screenPoint) => Input.mousePosition = screenPoint;
        public static void TurnWheel(float delta) => Input.wheel = delta;

        /// <summary>Runs one frame with the input set since the last one, then clears that input.</summary>
        public static void Frame()
        {
            time += Time.deltaTime;
            List<MonoBehaviour> live = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in live)
            {
                if (!m.started && Runs(m))
                {
                    m.started = true;
                    Call(m, "Start");
                }
            }
            foreach (string method in new[] { "Update", "FixedUpdate" })
            {
                foreach (MonoBehaviour m in live.Where(m => m.started)) if (Runs(m)) Call(m, method);
            }
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (time >= r.at - 1e-6)
                {
                    routines.Remove(r);
                    Step(r);
                }
            }
            foreach (Object o in toDestroy.ToList()) Kill(o);
            toDestroy.Clear();
            Input.keys.Clear();
            Array.Clear(Input.buttonsDown);
            Array.Clear(Input.buttonsUp);
            Input.wheel = 0;
            if (sceneToLoad != null) Load(sceneToLoad);
        }

        /// <summary>Clears the scene and builds the named one; an unknown name is an error on the output.</summary>
        public static void Load(string name)
        {
            sceneToLoad = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Console.WriteLine($"Error: scene '{name}' couldn't be loaded: it is not registered");
                return;
            }
            objects.ToList().ForEach(Kill);
            objects.Clear();
            routines.Clear();
            toDestroy.Clear();
            quit = false;
            build();
        }

        static bool Runs(MonoBehaviour m) => !m.destroyed && m.enabled && m.gameObject.inScene && m.gameObject.activeInHierarchy;

        /// <summary>Calls a script's method if it has one; an exception is written out and the frame goes on.</summary>
        static void Call(MonoBehaviour m, string method)
        {
            try
            {
                m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(m, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        public static void Report(Exception e) => Console.WriteLine($"{e.GetType().Name}: {e.Message}");

        internal static void Step(Routine r)
        {
            try
            {
                if (!r.it.MoveNext()) return;
            }
            catch (Exception e)
            {
                Report(e);
                return;
            }
            r.at = time + (r.it.Current is WaitForSeconds w ? w.seconds : 1e-3);
            routines.Add(r);
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g)
            {
                g.components.ForEach(c => c.destroyed = true);
                foreach (Transform child in g.transform) Kill(child.gameObject);
                g.transform.SetParent(null);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }
    }
}

// Stand-in for the Unity player loop and scene manager: frames of game time, Awake/Start/Update,
// coroutines and scene loading through builders that the host registers. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Step advances game time by exactly this amount, unlike Unity, where deltaTime
        /// follows real elapsed time.
        /// </summary>
        public const float frameTime = 1f / 60f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;

        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        private static void Call(MonoBehaviour _mb, string _method)
        {
            (Type, string) key = (_mb.GetType(), _method);
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                m = key.Item1.GetMethod(_method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            // Only parameterless methods are found, and their result is discarded, so an
            // IEnumerator Start does not run as a coroutine here, unlike in Unity.
            if (m != null) m.Invoke(_mb, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        private static IEnumerable<MonoBehaviour> Behaviours(Func<GameObject, bool> _which)
        {
            return objects.Where(_which).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Awake(MonoBehaviour _mb)
        {
            if (_mb.awoken) return;
            _mb.awoken = true;
            Call(_mb, "Awake");
        }

        // An object that starts inactive gets Awake on its first activation.
        internal static void Activated(GameObject _obj)
        {
            if (loading) return;
            foreach (MonoBehaviour mb in Behaviours(o => o.activeInHierarchy && SelfAndParents(o).Contains(_obj))) Awake(mb);
        }

        private static IEnumerable<GameObject> SelfAndParents(GameObject _obj)
        {
            for (GameObject o = _obj; o != null; o = o.parent) yield return o;
        }

        internal static void StopCoroutinesOfInactive()
        {
            coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        // Runs a coroutine up to its next yield.
        internal static void Resume(Coroutine _co)
        {
            coroutines.Remove(_co);
            if (!_co.routine.MoveNext()) return;
            if (!_co.owner.gameObject.activeInHierarchy) return;
            WaitForSeconds wait = _co.routine.Current as WaitForSeconds;
            _co.resumeAt = wait == null ? Time.time : Time.time + wait.seconds;
            coroutines.Add(_co);
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in Behaviours(o => o.activeInHierarchy))
            {
                if (mb.awoken && !mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        // One frame: Start, Update, coroutines, then a requested scene load.
        public static void Step()
        {
            // This stub never calls FixedUpdate or LateUpdate, which Unity calls every frame.
            Time.time += frameTime;
            Time.deltaTime = frameTime;
            RunStarts();
            foreach (MonoBehaviour mb in Behaviours(o => o.activeInHierarchy))
            {
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (coroutines.Contains(co) && co.resumeAt < Time.time) Resume(co);
            }
            if (SceneManager.pending != null) Load();
        }

        private static void Load()
        {
            string scene = SceneManager.pending;
            SceneManager.pending = null;
            Destroy(o => !SelfAndParents(o).Any(p => p.keepOnLoad));
            Console.WriteLine("scene " + scene);
            loading = true;
            SceneManager.builders[scene]();
            loading = false;
            SceneManager.current = scene;
            foreach (MonoBehaviour mb in Behaviours(o => o.activeInHierarchy)) Awake(mb);
            RunStarts();
        }

        private static void Destroy(Func<GameObject, bool> _which)
        {
            List<GameObject> gone = objects.Where(_which).ToList();
            foreach (MonoBehaviour mb in Behaviours(gone.Contains)) { if (mb.awoken) Call(mb, "OnDestroy"); }
            foreach (GameObject o in gone)
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
                objects.Remove(o);
            }
            StopCoroutinesOfInactive();
        }

        // Ends the running game as quitting the player would, so that a new one can start.
        public static void Reset()
        {
            Destroy(o => true);
            SceneManager.pending = null;
            SceneManager.current = null;
            Time.time = 0;
            PlayerPrefs.Reload();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers a builder for each scene, as Unity's scene files would be.
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static string pending;
        public static string current;

        // The scene changes at the end of the frame.
        public static void LoadScene(string _name)
        {
            pending = _name;
        }
    }
}

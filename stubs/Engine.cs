// Stand-in for the Unity player loop, run by the host: Awake/OnEnable on activation, Start before the
// first Update, Update, coroutines, Invoke, tweens, OnGUI and deferred Destroy, 30 frames a second.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const int framesPerSecond = 30;
        internal static int frame;
        internal static bool loading;
        internal static List<GameObject> sceneObjects = new List<GameObject>();
        internal static List<(Object obj, int due)> destroyQueue = new List<(Object, int)>();
        internal static List<(MonoBehaviour owner, string method, int due)> invokes = new List<(MonoBehaviour, string, int)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Action> nextFrame = new List<Action>();
        public static bool quit;

        internal static int Frames(float seconds) { return (int)Math.Ceiling(seconds * framesPerSecond - 1e-4); }

        /// <summary>While loading, objects are built and wired without Awake or OnEnable, as a scene or prefab on disk.</summary>
        public static void BeginLoading() { loading = true; }
        public static void EndLoading()
        {
            loading = false;
            foreach (var go in sceneObjects.ToList())
                if (go.transform.parent == null && go.activeInHierarchy) Activate(go);
        }

        /// <summary>Takes an object out of the scene as a prefab; Resources.Load finds it under the path.</summary>
        public static GameObject Register(string path, GameObject prefab)
        {
            MakePrefab(prefab);
            Resources.prefabs[path] = prefab;
            return prefab;
        }
        public static GameObject MakePrefab(GameObject prefab)
        {
            prefab.isPrefab = true;
            foreach (var t in prefab.GetComponentsInChildrenAll()) sceneObjects.Remove(t.gameObject);
            return prefab;
        }
        static IEnumerable<Transform> GetComponentsInChildrenAll(this GameObject go)
        {
            yield return go.transform;
            foreach (var c in go.transform.children.ToList())
                foreach (var t in c.gameObject.GetComponentsInChildrenAll()) yield return t;
        }

        internal static void Activate(GameObject go)
        {
            if (loading) return;
            foreach (var c in go.GetComponentsInChildren<MonoBehaviour>()) Awaken(c);
        }

        internal static void Awaken(Component c)
        {
            if (loading || !(c is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            // OnEnable is called here even when the script's enabled flag is off, while Unity
            // calls it only for enabled scripts (Awake runs either way).
            Call(mb, "OnEnable");
        }

        static void Call(MonoBehaviour mb, string method, params object[] args)
        {
            var m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            if (m == null) return;
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        static IEnumerable<MonoBehaviour> LiveScripts()
        {
            return sceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
        }

        /// <summary>Start order: scene roots in turn, each hierarchy children first.</summary>
        static List<MonoBehaviour> StartOrder()
        {
            var order = new List<MonoBehaviour>();
            foreach (var root in Roots()) ChildrenFirst(root, order);
            return order;
        }
        static void ChildrenFirst(GameObject go, List<MonoBehaviour> order)
        {
            foreach (var child in go.transform.children.ToList()) if (child.gameObject.active) ChildrenFirst(child.gameObject, order);
            order.AddRange(go.components.OfType<MonoBehaviour>().Where(m => m.enabled));
        }

        internal static void Step(Coroutine co)
        {
            Guard(() =>
            {
                if (!co.routine.MoveNext()) { coroutines.Remove(co); return; }
                // Any other yielded value, including a Coroutine, resumes after one frame here,
                // while Unity waits for a yielded Coroutine to finish.
                co.dueFrame = co.routine.Current is WaitForSeconds w ? frame + Frames(w.seconds) : frame + 1;
                if (!coroutines.Contains(co)) coroutines.Add(co);
            });
        }

        /// <summary>Runs one frame in Unity's order.</summary>
        public static void RunFrame()
        {
            frame++;
            foreach (var action in nextFrame.ToList()) { nextFrame.Remove(action); Guard(action); }
            Input.DispatchMouse();
            List<MonoBehaviour> pending;
            while ((pending = StartOrder().Where(m => !m.started).ToList()).Count > 0)
                foreach (var mb in pending) { mb.started = true; Call(mb, "Start"); }
            foreach (var mb in LiveScripts()) if (mb.started && mb.gameObject.activeInHierarchy && mb.enabled) Call(mb, "Update");
            foreach (var co in coroutines.ToList())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.dueFrame <= frame) Step(co);
            }
            foreach (var inv in invokes.ToList())
            {
                if (inv.due > frame) continue;
                invokes.Remove(inv);
                if (!inv.owner) continue;
                var m = inv.owner.GetType().GetMethod(inv.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                Guard(() => m.Invoke(inv.owner, null));
            }
            DG.Tweening.DOTween.UpdateAll();
            // OnGUI runs once a frame here; Unity calls it once per GUI event, which is several
            // times a frame.
            foreach (var mb in LiveScripts()) if (mb.started) Call(mb, "OnGUI");
            foreach (var d in destroyQueue.ToList())
            {
                if (d.due > frame) continue;
                destroyQueue.Remove(d);
                Kill(d.obj);
            }
            Input.EndFrame();
        }

        /// <summary>
        /// Destroyed scripts get no OnDisable or OnDestroy call here, unlike Unity.
        /// </summary>
        static void Kill(Object obj)
        {
            // Destroying a Transform is silently ignored here; Unity refuses it and logs an error.
            if (obj is Transform) return;
            if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
            if (!(obj is GameObject go)) { obj.destroyed = true; return; }
            foreach (var t in go.GetComponentsInChildrenAll().ToList())
            {
                t.gameObject.destroyed = true;
                foreach (var comp in t.gameObject.components) comp.destroyed = true;
                sceneObjects.Remove(t.gameObject);
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        public static void RunFrames(int count) { for (int i = 0; i < count && !quit; i++) RunFrame(); }
        public static void RunSeconds(float seconds) { RunFrames(Frames(seconds)); }

        /// <summary>Active scene objects without a parent, for the host to print.</summary>
        public static IEnumerable<GameObject> Roots()
        {
            return sceneObjects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList();
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one thirtieth of a second here; Unity's deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime { get { return 1f / Engine.framesPerSecond; } }
    }
}

// Stand-in for Unity (UnityEngine): the frame loop, the life cycle of scripts, coroutines, invokes and destroys.
// The host (the example, the tests) calls Engine.Frame; scripts never do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double resumeAt;
        internal int frame;
        internal bool done;
    }

    public static class Engine
    {
        private const double Epsilon = 1e-4;
        private static bool loading;
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invoke> invokes = new List<Invoke>();
        private static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        private sealed class Invoke
        {
            public MonoBehaviour owner;
            public string method;
            public double next;
            public float rate;
        }

        // One frame: a pending scene load, Start, Update, coroutines and invokes, LateUpdate, then the destroys that are due.
        public static void Frame(float deltaTime)
        {
            SceneManager.LoadPending();
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.now += Time.deltaTime;
            Input.BeginFrame();
            var behaviours = ActiveObjects().SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started && Live(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate is never called here; Unity calls it on its fixed time step as well as
            // Update.
            foreach (var b in behaviours.Where(Live))
                Call(b, "Update");
            StepCoroutines();
            StepInvokes();
            foreach (var b in behaviours.Where(Live))
                Call(b, "LateUpdate");
            foreach (var (obj, _) in destroys.Where(d => d.due <= Time.now + Epsilon).ToList())
                DestroyNow(obj);
            destroys.RemoveAll(d => d.obj.destroyed);
            Input.EndFrame();
        }

        // The scene's objects active in their hierarchy, parents first.
        public static IEnumerable<GameObject> ActiveObjects()
        {
            IEnumerable<GameObject> Walk(GameObject go) =>
                go.active ? new[] { go }.Concat(go.transform.children.ToArray().SelectMany(c => Walk(c.gameObject))) : Enumerable.Empty<GameObject>();
            return SceneManager.roots.ToArray().SelectMany(Walk);
        }

        internal static void Build(Action builder)
        {
            foreach (var root in SceneManager.roots.ToArray())
                DestroyNow(root);
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            loading = true;
            try { builder(); }
            finally { loading = false; }
            foreach (var root in SceneManager.roots.ToArray())
                Activate(root);
        }

        private static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy;

        private static void Call(Behaviour b, string name)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            if (method == null)
                return;
            try { method.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Activate(GameObject go)
        {
            if (loading || go.destroyed || !go.activeInHierarchy)
                return;
            foreach (var b in go.components.OfType<Behaviour>().ToArray())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled && !b.onEnabled && !b.destroyed && go.activeInHierarchy)
                {
                    b.onEnabled = true;
                    Call(b, "OnEnable");
                }
            }
            foreach (var child in go.transform.children.ToArray())
                Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (var b in go.components.OfType<Behaviour>().Where(b => b.onEnabled).ToArray())
                Disable(b);
            foreach (var child in go.transform.children.ToArray())
                Deactivate(child.gameObject);
        }

        private static void Disable(Behaviour b)
        {
            b.onEnabled = false;
            Call(b, "OnDisable");
            foreach (var c in coroutines.Where(c => ReferenceEquals(c.owner, b)))
                c.done = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is not null)
                destroys.Add((obj, Time.now + t));
        }

        /// <summary>
        /// No OnDestroy message is sent here; Unity calls OnDestroy on a destroyed script that had
        /// been awoken.
        /// </summary>
        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                Deactivate(go);
                go.transform.SetParent(null, false);
                SceneManager.roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component component)
            {
                if (component is Behaviour b && b.onEnabled)
                    Disable(b);
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else
                obj.destroyed = true;
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var component in go.components)
                component.destroyed = true;
            foreach (var child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.wait is WaitForSeconds w)
                c.resumeAt = Time.now + w.seconds;
        }

        private static bool Ready(Coroutine c) => Time.frameCount > c.frame && c.wait switch
        {
            WaitForSeconds _ => Time.now + Epsilon >= c.resumeAt,
            WaitUntil w => w.predicate(),
            _ => true
        };

        private static void StepCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner == null)
                    c.done = true;
                if (!c.done && Ready(c))
                    Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new Invoke { owner = owner, method = method, next = Time.now + time, rate = rate });

        internal static void CancelInvoke(MonoBehaviour owner) => invokes.RemoveAll(i => ReferenceEquals(i.owner, owner));

        private static void StepInvokes()
        {
            invokes.RemoveAll(i => i.owner == null);
            foreach (var i in invokes.ToArray())
            {
                if (Time.now + Epsilon < i.next || !invokes.Contains(i))
                    continue;
                i.next += i.rate;
                Call(i.owner, i.method);
            }
        }
    }
}

// Stand-in for the Unity engine's player loop: the scene's root objects, the lifecycle calls
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines,
// Invoke, and Destroy at the end of the frame. The host (a test or the example) drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static int assetDepth;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invocations = new List<Invocation>();
        internal static readonly Queue<Action> mainThread = new Queue<Action>();
        static float fixedAccumulator;

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static GameObject[] Roots() { return roots.ToArray(); }

        /// <summary>Unloads the scene: every object is destroyed.</summary>
        internal static void Reset()
        {
            foreach (GameObject root in Roots()) DestroyNow(root);
            roots.Clear();
            destroys.Clear();
            coroutines.Clear();
            invocations.Clear();
            lock (mainThread) mainThread.Clear();
            fixedAccumulator = 0;
            assetDepth = 0;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argCount = -1)
        {
            var key = (type, name + "/" + argCount);
            if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && (argCount < 0 ? mi.GetParameters().Length <= 1 : mi.GetParameters().Length == argCount)) { m = mi; break; }
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls a method by name, as the engine's messages do; returns whether one was found.</summary>
        internal static bool CallMethod(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            object ret;
            try { ret = m.Invoke(c, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (ret is IEnumerator en && c is MonoBehaviour mb) mb.StartCoroutine(en);
            return true;
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!b.awoken) { b.awoken = true; CallMethod(b, "Awake", null); }
            if (b.enabledField && !b.enabledCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enabledCalled = true;
                CallMethod(b, "OnEnable", null);
            }
        }

        /// <summary>Runs Awake/OnEnable or OnDisable for every object below go whose active state changed.</summary>
        internal static void RefreshActive(GameObject go)
        {
            foreach (GameObject g in go.transform.Walk())
            {
                bool now = g.activeInHierarchy;
                if (now == g.wasActive) continue;
                g.wasActive = now;
                foreach (Component c in g.components.ToArray())
                {
                    if (c.destroyed || !(c is Behaviour b)) continue;
                    if (now) Wake(b);
                    else if (b.enabledCalled)
                    {
                        b.enabledCalled = false;
                        CallMethod(b, "OnDisable", null);
                    }
                }
                if (!now) coroutines.RemoveAll(co => co.owner.gameObject == g);
            }
        }

        internal static void ScheduleDestroy(Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in go.transform.Walk())
                    foreach (Component c in g.components.ToArray()) EndComponent(c, g.activeInHierarchy);
                foreach (GameObject g in go.transform.Walk()) g.destroyed = true;
                if (go.transform.parent != null) go.transform.SetParentRaw(null);
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                // Unity refuses to destroy a Transform and reports an error. Here destroying one
                // destroys its whole GameObject.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                EndComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void EndComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (active && b.enabledCalled) { b.enabledCalled = false; CallMethod(b, "OnDisable", null); }
                if (b.awoken) CallMethod(b, "OnDestroy", null);
                coroutines.RemoveAll(co => co.owner == b);
                invocations.RemoveAll(i => i.owner == b);
            }
            c.destroyed = true;
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject root in Roots())
                foreach (GameObject g in root.transform.Walk())
                {
                    if (!g.activeInHierarchy) continue;
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.destroyed && mb.enabledField && mb.awoken && g.activeInHierarchy) yield return mb;
                }
        }

        /// <summary>One frame of dt seconds.</summary>
        internal static void Frame(float dt)
        {
            RunMainThread();
            Time.deltaTime = dt;
            Time.time += dt;
            // realtimeSinceStartup advances by the simulated dt here, while in Unity it follows
            // the wall clock.
            Time.realtimeSinceStartup += dt;
            Time.frameCount++;
            fixedAccumulator += dt;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                float saved = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in Live()) { RunStart(mb); if (!mb.destroyed) CallMethod(mb, "FixedUpdate", null); }
                Time.deltaTime = saved;
            }
            foreach (MonoBehaviour mb in Live()) RunStart(mb);
            foreach (MonoBehaviour mb in Live()) CallMethod(mb, "Update", null);
            RunInvocations();
            RunCoroutines();
            foreach (MonoBehaviour mb in Live()) CallMethod(mb, "LateUpdate", null);
            RunDestroys();
        }

        static void RunStart(MonoBehaviour mb)
        {
            if (mb.started) return;
            mb.started = true;
            CallMethod(mb, "Start", null);
        }

        internal static void RunMainThread()
        {
            while (true)
            {
                Action a;
                lock (mainThread) { if (mainThread.Count == 0) return; a = mainThread.Dequeue(); }
                a();
            }
        }

        static void RunInvocations()
        {
            foreach (Invocation inv in invocations.ToArray())
            {
                if (Time.time + 1e-5f < inv.at || !invocations.Contains(inv)) continue;
                if (inv.repeat > 0) inv.at += inv.repeat; else invocations.Remove(inv);
                if (inv.owner != null && inv.owner.gameObject.activeInHierarchy) CallMethod(inv.owner, inv.method, null);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.startedFrame == Time.frameCount) continue;
                if (co.Waiting()) continue;
                co.Step();
            }
        }

        static void RunDestroys()
        {
            foreach (var pair in destroys.ToArray())
            {
                if (pair.Value > Time.time + 1e-5f) continue;
                destroys.Remove(pair);
                DestroyNow(pair.Key);
            }
        }
    }

    internal class Invocation
    {
        public MonoBehaviour owner;
        public string method;
        public float at;
        public float repeat;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object current;
        internal bool done;
        internal int startedFrame;
        internal string methodName;

        internal bool Waiting()
        {
            switch (current)
            {
                case WaitForSeconds w: return Time.time + 1e-5f < w.until;
                case Coroutine c: return !c.done;
                case WWW www: return !www.isDone;
                case AsyncOperation op: return !op.isDone;
                default: return false;
            }
        }

        /// <summary>Runs the routine until its next yield.</summary>
        internal void Step()
        {
            current = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
                current = y;
                return;
            }
            done = true;
            Engine.coroutines.Remove(this);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }


    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// A new AsyncOperation is already done here with progress 1, so yielding one never waits.
        /// Unity's operations finish only when their work does.
        /// </summary>
        public bool isDone = true;
        public float progress = 1f;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, startedFrame = Time.frameCount };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            IEnumerator en = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            var co = new Coroutine { owner = this, startedFrame = Time.frameCount, methodName = methodName };
            co.stack.Push(en);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.coroutines.Remove(routine); }


        public void Invoke(string methodName, float time)
        {
            Engine.invocations.Add(new Invocation { owner = this, method = methodName, at = Time.time + time });
        }


        public void CancelInvoke() { Engine.invocations.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { Engine.invocations.RemoveAll(i => i.owner == this && i.method == methodName); }

    }
}

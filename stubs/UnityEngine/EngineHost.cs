// The host's side of the engine stand-in: what the engine itself does around the scripts. A test or the
// example drives frames, registers prefabs under the paths the code loads, and clicks objects.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 0.02f;

        /// <summary>A fresh scene at time 0 with no registered prefabs; saved preferences are read again from disk.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Resources.Reset();
            PlayerPrefs.Reload();
            Time.time = Time.realtimeSinceStartup = 0;
            Time.frameCount = 0;
        }

        /// <summary>Forgets the preferences in memory, as a new run of the program would.</summary>
        public static void Restart() { PlayerPrefs.Reload(); }

        public static void Frame(float dt = FrameTime) { Engine.Frame(dt); }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Engine.Frame(FrameTime);
        }

        /// <summary>Runs frames until the given seconds have passed.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds - 1e-4f;
            while (Time.time < end) Engine.Frame(FrameTime);
        }

        /// <summary>Runs frames until the condition holds or the seconds run out; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds = 10f)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds) return false;
                Engine.Frame(FrameTime);
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Queues an action to run on the main thread at the start of the next frame.</summary>
        public static void Post(Action action) { lock (Engine.mainThread) Engine.mainThread.Enqueue(action); }

        public static void Register(string path, Object asset) { Resources.registered[path] = asset; }

        /// <summary>Builds a prefab (objects made in build are assets: no lifecycle runs) and registers it.</summary>
        public static GameObject Prefab(string path, Func<GameObject> build)
        {
            Engine.assetDepth++;
            GameObject go;
            try { go = build(); }
            finally { Engine.assetDepth--; }
            Register(path, go);
            return go;
        }

        /// <summary>
        /// A prefab carrying T, as the engine would deserialize it: each null public field of a GameObject or
        /// component type gets a child of that name (arrays get arrayLength children), then setup runs.
        /// </summary>
        public static T Prefab<T>(string path, int arrayLength = 1, Action<T> setup = null) where T : Component
        {
            T comp = null;
            Prefab(path, () =>
            {
                var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                comp = (T)Fill(go, typeof(T), arrayLength, 3);
                setup?.Invoke(comp);
                return go;
            });
            return comp;
        }

        /// <summary>Adds a component of the type to go and gives its null public object fields children.</summary>
        public static Component Fill(GameObject go, Type type, int arrayLength = 1, int depth = 3)
        {
            Component comp = go.GetComponent(type) ?? go.AddComponent(type);
            if (depth <= 0) return comp;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(comp) != null && !(f.GetValue(comp) is Object o && o == null)) continue;
                Type ft = f.FieldType;
                if (ft.IsArray && IsObjectType(ft.GetElementType()))
                {
                    Array arr = Array.CreateInstance(ft.GetElementType(), arrayLength);
                    for (int i = 0; i < arrayLength; i++) arr.SetValue(Child(go, f.Name + i, ft.GetElementType(), arrayLength, depth), i);
                    f.SetValue(comp, arr);
                }
                else if (IsObjectType(ft)) f.SetValue(comp, Child(go, f.Name, ft, arrayLength, depth));
            }
            return comp;
        }

        static bool IsObjectType(Type t)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Component));
        }

        static object Child(GameObject parent, string name, Type type, int arrayLength, int depth)
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            if (type == typeof(GameObject)) return child;
            if (type == typeof(Transform)) return child.transform;
            return Fill(child, type, arrayLength, type.Assembly == typeof(GameObject).Assembly ? 0 : depth - 1);
        }

        /// <summary>What NGUI makes of a touch on the object: an OnClick message to it, unless its collider is off.</summary>
        public static void Click(GameObject go)
        {
            Collider collider = go.GetComponent<Collider>();
            if (collider != null && !collider.enabled) return;
            go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>The root objects of the scene.</summary>
        public static GameObject[] Roots() { return Engine.Roots(); }
    }
}

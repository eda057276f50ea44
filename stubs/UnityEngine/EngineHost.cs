// The stand-in's engine loop: what Unity's player does between frames. It keeps the scene,
// runs one frame at a time (Awake, OnEnable and Start once per component, then Update,
// FixedUpdate, due coroutines, due Destroys, time advanced), loads scenes, hands the SDKs'
// answers to the game at the start of a frame, and delivers what a device and the physics
// engine would: touches, taps, collisions and triggers. There is no physics solver and no
// renderer; the caller sets a body's pose where physics would move it. As in Unity, an exception
// thrown by a script's message or coroutine step is logged as an error and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static readonly List<Action> posted = new List<Action>();
        static int frame;
        static bool inFrame;
        static object pendingScene;

        /// <summary>Scene names by build index, read from BuildScenes.txt beside the program.</summary>
        public static readonly List<string> BuildScenes = new List<string>();
        public static bool QuitCalled { get; internal set; }
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> Log = new List<string>();
        /// <summary>The exceptions that scripts threw and the engine logged, in order.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        static EngineHost() { Reset(); }

        /// <summary>A fresh engine: empty scene 0, time 0, no input, no saved prefs.</summary>
        public static void Reset()
        {
            scene.Clear();
            coroutines.Clear();
            destroys.Clear();
            posted.Clear();
            frame = 0;
            inFrame = false;
            pendingScene = null;
            QuitCalled = false;
            OpenedUrls.Clear();
            Log.Clear();
            Exceptions.Clear();
            BuildScenes.Clear();
            string settings = Path.Combine(AppContext.BaseDirectory, "BuildScenes.txt");
            if (File.Exists(settings)) BuildScenes.AddRange(File.ReadAllLines(settings));
            SceneManager.active = new Scene(BuildScenes.Count > 0 ? BuildScenes[0] : "", 0);
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.current = new Touch[0];
            Input.keys.Clear();
            Input.buttonsDown.Clear();
            PlayerPrefs.values.Clear();
            Application.targetFrameRate = -1;
            QualitySettings.vSyncCount = 1;
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
            RenderSettings.skybox = null;
            Resources.assets.Clear();
            AudioListener.pause = false;
            WebCamTexture.cameras.Clear();
        }

        /// <summary>Runs one frame that lasts the given seconds of game time.</summary>
        public static void Frame(float seconds = 1f / 30f)
        {
            frame++;
            inFrame = true;
            try
            {
                Time.deltaTime = seconds * Time.timeScale;
                Action[] callbacks = posted.ToArray();
                posted.Clear();
                foreach (Action callback in callbacks) callback();
                Wake();
                foreach (MonoBehaviour b in Behaviours())
                {
                    if (!b.started && b.awoken && Live(b))
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                }
                foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Send(b, "Update");
                foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Send(b, "FixedUpdate");
                foreach (Coroutine c in coroutines.ToArray()) Resume(c);
                coroutines.RemoveAll(c => c.done);
                foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                {
                    if (d.Value <= Time.time)
                    {
                        destroys.Remove(d);
                        DestroyNow(d.Key);
                    }
                }
                if (pendingScene != null) LoadPendingScene();
            }
            finally
            {
                inFrame = false;
                Input.current = new Touch[0];
                Input.buttonsDown.Clear();
                Time.time += Time.deltaTime;
            }
        }

        /// <summary>Runs frames of the given length until the given seconds of game time have passed.</summary>
        public static void Run(float seconds, float frameSeconds = 1f / 30f)
        {
            float end = Time.time + seconds * Time.timeScale - 1e-4f;
            do Frame(frameSeconds); while (Time.time < end);
        }

        /// <summary>The touches that the next frame reads from Input.</summary>
        public static void Touches(params Touch[] touches) { Input.current = touches; }

        /// <summary>The named input button goes down in the next frame.</summary>
        public static void PressButton(string name) { Input.buttonsDown.Add(name); }

        public static void HoldKey(KeyCode key, bool down)
        {
            if (down) Input.keys.Add(key); else Input.keys.Remove(key);
        }

        /// <summary>A tap on the object's collider: OnMouseDown on its scripts.</summary>
        public static void Tap(GameObject target) { SendAll(target, "OnMouseDown"); }

        /// <summary>Two bodies touch: OnCollisionEnter on both, each told of the other.</summary>
        public static void Collide(GameObject a, GameObject b, Vector3 point)
        {
            SendAll(a, "OnCollisionEnter", new Collision(b, point));
            SendAll(b, "OnCollisionEnter", new Collision(a, point));
        }

        public static void EndCollision(GameObject a, GameObject b)
        {
            SendAll(a, "OnCollisionExit", new Collision(b, b.transform.position));
            SendAll(b, "OnCollisionExit", new Collision(a, a.transform.position));
        }

        /// <summary>Two colliders overlap, one a trigger: OnTriggerEnter on both.</summary>
        public static void Trigger(GameObject a, GameObject b)
        {
            SendAll(a, "OnTriggerEnter", b.GetComponent<Collider>());
            SendAll(b, "OnTriggerEnter", a.GetComponent<Collider>());
        }

        /// <summary>An SDK's answer, delivered on the main thread at the start of the next frame.</summary>
        internal static void Post(Action callback) { posted.Add(callback); }

        /// <summary>Every object of the scene, active or not.</summary>
        public static IEnumerable<GameObject> SceneObjects() { return scene.ToArray(); }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in scene.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b) yield return b;
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static void AddToScene(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
        }

        /// <summary>Awake and OnEnable for components that became live; at once inside a frame, else at the next one.</summary>
        static void Wake()
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) continue;
                b.awoken = true;
                Send(b, "Awake");
                RefreshEnabled(b);
            }
        }

        internal static void RefreshEnabled(GameObject go)
        {
            if (!go.inScene) return;
            foreach (Component c in go.components.ToArray()) if (c is Behaviour b) RefreshEnabled(b);
            foreach (Transform child in go.transform.children.ToArray()) RefreshEnabled(child.gameObject);
            if (inFrame) Wake();
        }

        internal static void RefreshEnabled(Behaviour b)
        {
            if (!(b is MonoBehaviour m) || !m.awoken || m.destroyed) return;
            bool live = Live(m);
            if (live == m.enableNotified) return;
            m.enableNotified = live;
            Send(m, live ? "OnEnable" : "OnDisable");
            if (!m.gameObject.activeInHierarchy) coroutines.ForEach(c => { if (c.owner == m) c.done = true; });
        }

        static void SendAll(GameObject target, string message, params object[] args)
        {
            foreach (Component c in target.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && b.awoken) Send(b, message, args);
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            string key = b.GetType().FullName + "." + message;
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == message && m.GetParameters().Length <= 1) method = m;
                }
                messages[key] = method;
            }
            if (method == null) return;
            try
            {
                object result = method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        static void LogException(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            if (c.done) return;
            if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
            {
                c.done = true;
                return;
            }
            if (frame < c.resumeFrame || (c.waitingOn is WaitForSeconds && Time.time < c.resumeAt)) return;
            if (c.waitingOn is Coroutine other && !other.done) return;
            if (c.waitingOn is AsyncOperation op && !op.isDone) return;
            Step(c);
        }

        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    LogException(e);
                    break;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingOn = top.Current;
                c.resumeFrame = frame + 1;
                if (top.Current is WaitForSeconds wait) c.resumeAt = Time.time + wait.seconds;
                return;
            }
            c.done = true;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj == null) return;
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                scene.Remove(go);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.enableNotified) Send(b, "OnDisable");
                if (b.awoken) Send(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        /// <summary>Copies an object tree into the scene, pointing references inside the tree at the copies.</summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                for (Type t = o.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(o) is Object v && map.TryGetValue(v, out Object mapped))
                            f.SetValue(o, mapped);
                    }
                }
            }
            if (inFrame) Wake();
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, active = src.active };
            if (src.transform is RectTransform) dst.transform.ReplaceWith(new RectTransform());
            dst.transform.CopyPose(src.transform);
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component clone = c.Clone();
                clone.gameObject = dst;
                dst.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in src.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(dst.transform, false);
            return dst;
        }

        internal static void LoadScene(object nameOrIndex) { pendingScene = nameOrIndex; }

        /// <summary>The scene load that Unity makes at the end of the frame: the old scene's objects go, the new one is empty.</summary>
        static void LoadPendingScene()
        {
            object target = pendingScene;
            pendingScene = null;
            foreach (GameObject go in scene.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            coroutines.Clear();
            destroys.Clear();
            int index = target is int i ? i : BuildScenes.IndexOf((string)target);
            string name = target as string ?? (index < BuildScenes.Count ? BuildScenes[index] : "");
            SceneManager.active = new Scene(name, index);
            SceneManager.loading?.Complete();
            SceneManager.loading = null;
        }
    }
}

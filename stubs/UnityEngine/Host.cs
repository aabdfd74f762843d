// Stand-in for the Unity engine: the host API (frame loop, world reset, scene building), Time and the world's bookkeeping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static event Action Tick;
        public static event Action Resetting;
        public static bool QuitRequested { get; internal set; }
        public static string PrefsFile { get => PlayerPrefs.file; set => PlayerPrefs.Open(value); }

        public static void Frame()
        {
            World.frame++;
            Time.Advance();
            Input.NextFrame();
            World.RunStarts();
            Time.fixedAccum += Time.deltaTime;
            // At most 100 fixed steps run in one frame, and any time still accumulated after that
            // is dropped; Unity instead bounds the catch-up through Time.maximumDeltaTime.
            for (int steps = 0; Time.fixedDeltaTime > 0 && Time.fixedAccum + 1e-7 >= Time.fixedDeltaTime; steps++)
            {
                Time.fixedAccum -= Time.fixedDeltaTime;
                if (steps >= 100) { Time.fixedAccum = 0; break; }
                Time.inFixed = true;
                World.Each("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                Time.inFixed = false;
            }
            World.RunStarts();
            World.Each("Update");
            World.RunCoroutines(false);
            World.RunInvokes();
            Animator.AdvanceAll();
            ParticleSystem.AdvanceAll();
            try { Tick?.Invoke(); }
            catch (Exception e) { World.LogException(e); }
            World.Each("LateUpdate");
            World.RunCoroutines(true);
            World.RunDestroys();
            World.LoadPendingScene();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60.0); i > 0; i--) Frame();
        }

        public static void Reset()
        {
            World.holding = 0;
            foreach (GameObject g in World.objects.ToArray()) if (g.transform._parent == null) World.DestroyNow(g);
            World.objects.Clear();
            World.behaviours.Clear();
            World.coroutines.Clear();
            World.invokes.Clear();
            World.pendingDestroy.Clear();
            World.scenes.Clear();
            World.pendingScene = null;
            World.pendingOps.Clear();
            World.sceneName = "";
            World.sceneIndex = -1;
            World.frame = 0;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Physics2D.Reset();
            Random.InitState(0);
            PlayerPrefs.Open(null);
            QuitRequested = false;
            Resetting?.Invoke();
        }

        public static void Build(Action build)
        {
            World.holding++;
            try { build(); }
            finally { World.holding--; }
            if (World.holding > 0) return;
            foreach (MonoBehaviour mb in World.behaviours.ToArray()) World.Activate(mb);
            World.RunDestroys(); // an object destroyed in its Awake gets no Start
        }

        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject g in go.Subtree()) g.prefab = true;
            return go;
        }

        public static void AddScene(string name, Action builder) => World.scenes.Add((name, builder));

        /// <summary>Every object of the scenes, active or not (no prefabs): for the host's looks.</summary>
        public static IEnumerable<GameObject> Objects
        {
            get { foreach (GameObject g in World.objects.ToArray()) if (!g.prefab && g) yield return g; }
        }

        public static void Pointer(Vector2 screenPosition, bool pressed) => Input.SetPointer(screenPosition, pressed);
        public static void Key(KeyCode key, bool pressed) => Input.SetKey(key, pressed);
    }

    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<(Object obj, double due)> pendingDestroy = new List<(Object, double)>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        internal static string pendingScene, sceneName = "";
        internal static int frame, holding, sceneIndex = -1;

        internal sealed class Timer
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly double due;
            internal bool cancelled;
            internal Timer(MonoBehaviour owner, string method, float delay)
            {
                this.owner = owner; this.method = method; due = Time.timeD + delay;
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            return methods[(type, name)] = found;
        }

        // calls a message on one script; false when it has no such method
        internal static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e && !mb.destroyed) mb.StartCoroutine(e);
            }
            catch (Exception e) { LogException(e is TargetInvocationException t ? t.InnerException : e); }
            return true;
        }

        internal static void LogException(Exception e) => Console.WriteLine($"{e.GetType().Name}: {e.Message}\n{e.StackTrace}");

        /// <summary>
        /// hasArg is not used, and a message that no script on the object handles passes silently,
        /// whereas Unity's GameObject.SendMessage logs an error by default when there is no
        /// receiver.
        /// </summary>
        internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, name, arg);
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (holding > 0 || mb.destroyed || !mb.go.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed || !mb.go.activeInHierarchy) return;
            }
            if (mb.enabledField && !mb.live) { mb.live = true; Call(mb, "OnEnable"); }
        }

        internal static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
        {
            if (stopCoroutines) StopCoroutines(mb);
            if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
        }

        internal static void Each(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.live && mb.started && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, message);
        }

        internal static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.live && !mb.started && !mb.destroyed && mb.go.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
        }

        internal static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray()) if (co.Ready(endOfFrame)) co.Step();
            coroutines.RemoveAll(c => c.done);
        }

        internal static void RunInvokes()
        {
            foreach (Timer t in invokes.ToArray())
            {
                if (t.cancelled || t.owner.destroyed) { t.cancelled = true; continue; }
                if (Time.timeD + 1e-6 < t.due) continue;
                t.cancelled = true;
                if (!Call(t.owner, t.method))
                    Console.WriteLine($"Trying to Invoke method: {t.owner.GetType().Name}.{t.method} couldn't be called.");
            }
            invokes.RemoveAll(t => t.cancelled);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj != null) pendingDestroy.Add((obj, Time.timeD + delay));
        }

        internal static void RunDestroys()
        {
            var due = pendingDestroy.FindAll(p => p.due <= Time.timeD + 1e-6);
            pendingDestroy.RemoveAll(p => p.due <= Time.timeD + 1e-6);
            foreach (var p in due) DestroyNow(p.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                List<GameObject> nodes = go.Subtree();
                foreach (GameObject g in nodes)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb) Deactivate(mb, true);
                foreach (GameObject g in nodes)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                foreach (GameObject g in nodes)
                {
                    foreach (Component c in g.components) Forget(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                Transform t = go.transform;
                t._parent?.children.Remove(t);
                t._parent = null;
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    Deactivate(mb, true);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                Forget(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                StopCoroutines(mb);
                invokes.ForEach(t => { if (t.owner == mb) t.cancelled = true; });
            }
        }

        // SceneManager's request: the load happens at the end of the frame
        internal static AsyncOperation RequestScene(string name)
        {
            var op = new AsyncOperation();
            if (!scenes.Exists(s => s.name == name))
            {
                Console.WriteLine($"Scene '{name}' has no builder");
                return op;
            }
            pendingScene = name;
            pendingOps.Add(op);
            return op;
        }

        internal static void LoadPendingScene()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform._parent == null && !g.keep && !g.prefab) DestroyNow(g);
            pendingDestroy.RemoveAll(p => p.obj == null);
            sceneName = name;
            sceneIndex = scenes.FindIndex(s => s.name == name);
            Host.Build(scenes[sceneIndex].build);
            foreach (AsyncOperation op in pendingOps) { op.progress = 1f; op.isDone = true; }
            pendingOps.Clear();
        }
    }

    public static class Time
    {
        internal const float FrameTime = 1f / 60f;
        internal static double timeD, unscaledTimeD, fixedAccum;
        internal static bool inFixed;
        static float delta;
        static float scale = 1f;

        /// <summary>
        /// Inside FixedUpdate this stays at the frame's time, not the fixed step's time that Unity
        /// returns there.
        /// </summary>
        public static float time => (float)timeD;
        public static float deltaTime => inFixed ? fixedDeltaTime : delta;
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount => World.frame;

        /// <summary>
        /// Every frame lasts exactly 1/60 second of unscaled time, scaled by timeScale for
        /// deltaTime, unlike Unity, which measures the real time between frames; at a timeScale of
        /// 0.5, for example, time grows by 1/120 second a frame.
        /// </summary>
        internal static void Advance()
        {
            unscaledDeltaTime = FrameTime;
            delta = FrameTime * scale;
            timeD += delta;
            unscaledTimeD += FrameTime;
        }

        internal static void Reset()
        {
            timeD = unscaledTimeD = fixedAccum = 0;
            delta = unscaledDeltaTime = 0;
            inFixed = false;
            scale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}

// Stand-in for the Unity engine: Animator, AudioSource, ParticleSystem, renderers and assets; they hold values, nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal int hash;
        public float normalizedTime { get; internal set; }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class Animator : Behaviour
    {
        Dictionary<int, bool> bools = new Dictionary<int, bool>();
        Dictionary<int, float> lengths = new Dictionary<int, float>();
        List<(int state, float time, System.Action act)> events = new List<(int, float, System.Action)>();
        int state;
        float played;
        public float speed { get; set; } = 1f;
        public AnimatorUpdateMode updateMode;

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return (int)h;
            }
        }

        /// <summary>
        /// A state given no length through SetLength, or a non-positive one, counts as one second
        /// long here, whereas Unity takes a state's length from its clip.
        /// </summary>
        float Length(int hash) => lengths.TryGetValue(hash, out float l) && l > 0 ? l : 1f;

        public void Play(string stateName) => Play(StringToHash(stateName), -1, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime = float.NegativeInfinity) =>
            Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash) => Play(stateNameHash, -1, float.NegativeInfinity);
        /// <summary>
        /// The layer argument is ignored: the stub keeps one current state for the whole Animator,
        /// and GetCurrentAnimatorStateInfo returns that state for any layerIndex, unlike Unity,
        /// which tracks each layer separately.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime = float.NegativeInfinity)
        {
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (stateNameHash == state) return;
                normalizedTime = 0f;
            }
            state = stateNameHash;
            played = normalizedTime * Length(state);
        }

        public void SetBool(string name, bool value) => bools[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => bools[id] = value;
        public bool GetBool(int id) => bools.TryGetValue(id, out bool v) && v;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { hash = state, normalizedTime = played / Length(state) };

        // host side: an animation event (SendMessage of method when state has played time seconds), a curve
        // that switches target on at that time, and a state's length
        public void AddEvent(string stateName, float time, string method) =>
            events.Add((StringToHash(stateName), time, () => gameObject.SendMessage(method)));
        public void AddActive(string stateName, float time, GameObject target) =>
            events.Add((StringToHash(stateName), time, () => target.SetActive(true)));
        public void SetLength(string stateName, float seconds) => lengths[StringToHash(stateName)] = seconds;

        internal static void AdvanceAll()
        {
            foreach (GameObject g in World.objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (Animator a in g.GetComponents<Animator>())
                        if (a.enabledField) a.Advance(a.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        void Advance(float dt)
        {
            int s = state;
            float before = played;
            played += dt * speed;
            if (played < 0f) played = 0f;
            foreach (var (st, time, act) in events.ToArray())
                if (st == s && (before <= time && played > time || before >= time && played < time))
                    act();
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        double startedAt;
        public AudioClip clip;
        public bool mute;
        public bool loop;

        public void Play() { playing = true; startedAt = Time.unscaledTimeD; }
        public void Stop() => playing = false;
        public bool isPlaying
        {
            get
            {
                if (!isActiveAndEnabled) playing = false;
                if (playing && !loop && clip != null && clip.length > 0 && Time.unscaledTimeD - startedAt >= clip.length) playing = false;
                return playing;
            }
        }
    }

    public enum ParticleSystemTriggerEventType { Inside, Outside, Enter, Exit }

    public class ParticleSystem : Component
    {
        internal float startSize = 1f, startRotation;
        Collider2D[] triggers = new Collider2D[0];
        Bounds area;
        float rate, due;
        readonly List<Particle> entered = new List<Particle>();

        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public MainModule main => new MainModule(this);
        /// <summary>
        /// Only Enter gives particles, and only while Emit is sending OnParticleTrigger; Inside,
        /// Outside and Exit always give zero here, unlike Unity, which reports particles for each
        /// of these types.
        /// </summary>
        public int GetTriggerParticles(ParticleSystemTriggerEventType type, List<Particle> particles)
        {
            particles.Clear();
            if (type == ParticleSystemTriggerEventType.Enter) particles.AddRange(entered);
            return particles.Count;
        }
        /// <summary>
        /// The body is empty, so changes made to the particles are dropped, unlike Unity, which
        /// writes the list back into the system.
        /// </summary>
        public void SetTriggerParticles(ParticleSystemTriggerEventType type, List<Particle> particles) { }

        // host side, as the inspector's emission and trigger modules: rate particles a second, covering area
        // (its centre local to the system, its size along the world axes as the colliders' boxes); those
        // emitted while one of colliders overlaps the area enter it, and OnParticleTrigger is sent
        public void SetTrigger(Bounds area, float rate, params Collider2D[] colliders)
        {
            this.area = area;
            this.rate = rate;
            triggers = colliders;
        }

        internal static void AdvanceAll()
        {
            foreach (GameObject g in World.objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (ParticleSystem ps in g.GetComponents<ParticleSystem>())
                        if (ps.isPlaying && ps.rate > 0) ps.Emit(Time.deltaTime);
        }

        void Emit(float dt)
        {
            due += rate * dt;
            int n = (int)due;
            due -= n;
            Vector3 c = transform.TransformPoint(area.center);
            if (n == 0 || !System.Array.Exists(triggers, t => t && t.enabled && t.gameObject.activeInHierarchy &&
                System.Math.Abs(t.bounds.center.x - c.x) < t.bounds.extents.x + area.extents.x &&
                System.Math.Abs(t.bounds.center.y - c.y) < t.bounds.extents.y + area.extents.y)) return;
            for (int i = 0; i < n; i++) entered.Add(new Particle());
            gameObject.SendMessage("OnParticleTrigger");
            entered.Clear();
        }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxCurve startSize { get => ps.startSize; set => ps.startSize = value.constant; }
            public MinMaxCurve startRotation { get => ps.startRotation; set => ps.startRotation = value.constant; }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct Particle { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer { }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public class Sprite : Object { }
    public class Material : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }
}

namespace UnityEngine.Tilemaps
{
    // a script imports this namespace and uses nothing from it
    public class Tilemap : Component { }
}

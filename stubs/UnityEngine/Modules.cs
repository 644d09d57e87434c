// Stand-in for the Unity engine: time, input, scenes, camera, physics, sound, GUI and animators.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's static Time, Input, Screen, physics, camera, GUI, scene and animator APIs
    /// over state that Engine keeps and advances each frame. Input reads keys and buttons the host
    /// sets, physics works on axis-aligned boxes, and animator states are added from code.
    /// </summary>
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        /// <summary>
        /// fixedDeltaTime is fixed at 0.02 and read-only here, whereas Unity lets scripts set it.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { Space, Escape, A, D, F, H, R, S, W }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static readonly bool[] buttons = new bool[3], buttonsDown = new bool[3], buttonsUp = new bool[3];
        static Vector3 lastMouse, mouseDelta;

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => buttons[button];
        public static bool GetMouseButtonDown(int button) => buttonsDown[button];

        /// <summary>
        /// An axis name not listed gives 0 here, unlike Unity, which throws an ArgumentException
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName switch
        {
            "Horizontal" => Key(KeyCode.D) - Key(KeyCode.A),
            "Vertical" => Key(KeyCode.W) - Key(KeyCode.S),
            "Mouse X" => mouseDelta.x * 0.1f,
            "Mouse Y" => mouseDelta.y * 0.1f,
            _ => 0f
        };

        static float Key(KeyCode key) => held.Contains(key) ? 1f : 0f;

        internal static void BeginFrame()
        {
            mouseDelta = mousePosition - lastMouse;
            lastMouse = mousePosition;
        }

        internal static void EndFrame()
        {
            down.Clear();
            Array.Clear(buttonsDown);
            Array.Clear(buttonsUp);
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            Array.Clear(buttons);
            mousePosition = lastMouse = mouseDelta = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here at 1920 by 1080.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>A pinhole camera looking down its forward axis; fieldOfView is the vertical angle.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main => Engine.Objects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float Focal => Screen.height / 2f / MathF.Tan(fieldOfView * MathF.PI / 360f);

        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position,
            transform.rotation * new Vector3((pos.x - Screen.width / 2f) / Focal, (pos.y - Screen.height / 2f) / Focal, 1f));

        public Vector3 ScreenToWorldPoint(Vector3 pos) => transform.position +
            transform.rotation * new Vector3((pos.x - Screen.width / 2f) * pos.z / Focal, (pos.y - Screen.height / 2f) * pos.z / Focal, pos.z);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width / 2f + Focal * local.x / local.z, Screen.height / 2f + Focal * local.y / local.z, local.z);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual (Vector3 min, Vector3 max) Bounds => (transform.position, transform.position);
    }

    /// <summary>An axis-aligned box: the object's rotation is not applied.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>
        /// The object's scale is not applied either, unlike Unity, where a BoxCollider grows with
        /// its transform's scale.
        /// </summary>
        internal override (Vector3 min, Vector3 max) Bounds => (transform.position + center - size / 2f, transform.position + center + size / 2f);
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public float mass = 1f;
        public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force / mass;
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static GameObject hovered, pressed;

        static List<Collider> Colliders() => Engine.Active<Collider>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            foreach (Collider c in Colliders())
            {
                if (Hit(c, ray, out float distance) && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = c, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        // A ray that starts inside a box does not hit it, as in Unity.
        static bool Hit(Collider c, Ray ray, out float distance)
        {
            var (min, max) = c.Bounds;
            float near = float.MinValue, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float o = Axis(ray.origin, i), d = Axis(ray.direction, i);
                if (MathF.Abs(d) < 1e-8f)
                {
                    if (o < Axis(min, i) || o > Axis(max, i)) { distance = 0; return false; }
                    continue;
                }
                float t1 = (Axis(min, i) - o) / d, t2 = (Axis(max, i) - o) / d;
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            distance = near;
            return near <= far && near >= 0;
        }

        static bool Overlap(Collider a, Collider b)
        {
            var (aMin, aMax) = a.Bounds;
            var (bMin, bMax) = b.Bounds;
            for (int i = 0; i < 3; i++)
            {
                if (Axis(aMax, i) < Axis(bMin, i) || Axis(bMax, i) < Axis(aMin, i)) return false;
            }
            return true;
        }

        // One fixed step: bodies move by their velocity with drag, then triggers that first
        // overlap a collider tell both sides, when one side has a Rigidbody.
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.Active<Rigidbody>())
            {
                body.transform.position = body.transform.position + body.velocity * dt;
                body.velocity = body.velocity * (1f / (1f + body.drag * dt));
            }
            List<Collider> colliders = Colliders();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Only OnTriggerEnter is sent here; there is no OnTriggerStay, OnTriggerExit
                    // or collision message, unlike Unity.
                    if (!a.isTrigger && !b.isTrigger || a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    if (!Overlap(a, b)) { touching.Remove((a, b)); continue; }
                    if (!touching.Add((a, b))) continue;
                    Engine.Send(a.gameObject, "OnTriggerEnter", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter", a);
                }
            }
        }

        // The pointer ray from the main camera finds the nearest collider each frame.
        internal static void MouseEvents()
        {
            Camera camera = Camera.main;
            GameObject hit = camera != null && Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit h) ? h.collider.gameObject : null;
            if (hit != hovered)
            {
                if (hovered != null) Engine.Send(hovered, "OnMouseExit");
                hovered = hit;
                if (hit != null) Engine.Send(hit, "OnMouseEnter");
            }
            if (Input.buttonsDown[0])
            {
                pressed = hit;
                if (hit != null) Engine.Send(hit, "OnMouseDown");
            }
            else if (Input.buttons[0] && pressed != null) Engine.Send(pressed, "OnMouseDrag");
            if (Input.buttonsUp[0])
            {
                if (pressed != null) Engine.Send(pressed, "OnMouseUp");
                pressed = null;
            }
        }

        internal static void Reset()
        {
            touching.Clear();
            hovered = pressed = null;
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    /// <summary>Art is a blank placeholder: a sprite is only its name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>The speaker: Play and Stop each write one line naming the object.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[sound] " + name + " plays");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("[sound] " + name + " stops");
        }
    }

    public static class GUI
    {
        /// <summary>
        /// Only the text is recorded; nothing is drawn, and position and style are ignored.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Engine.Labels.Add(text);
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// Host side, standing in for the controller asset: a state of the animator. The first state
    /// added is the default one; a state with a condition starts from it while the bool holds.
    /// </summary>
    public class AnimatorState
    {
        public string name;
        public float length;
        public string condition;
        public bool when;
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public readonly List<(float time, string method)> events = new List<(float, string)>();
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly List<AnimatorState> states = new List<AnimatorState>();
        AnimatorState current;
        float stateTime;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetBool(string name, bool value) => bools[name] = value;
        /// <summary>
        /// An unknown state name throws InvalidOperationException from First here, unlike Unity,
        /// which logs a warning and goes on.
        /// </summary>
        public void Play(string stateName) => Enter(states.First(s => s.name == stateName));

        public string CurrentState => current?.name;

        public AnimatorState AddState(string name, float length, string condition = null, bool when = true)
        {
            var state = new AnimatorState { name = name, length = length, condition = condition, when = when };
            states.Add(state);
            current ??= state;
            return state;
        }

        void Enter(AnimatorState state)
        {
            current = state;
            stateTime = 0;
        }

        // Events call a method by name on this object; a state ends after its length or when its
        // condition no longer holds, and then goes back to the default state.
        internal void Advance(float dt)
        {
            if (current == null) return;
            if (current == states[0])
            {
                AnimatorState next = states.Skip(1).FirstOrDefault(s => s.condition != null && GetBool(s.condition) == s.when);
                if (next != null) Enter(next);
            }
            float before = stateTime;
            stateTime += dt;
            foreach (var e in current.events.Where(e => e.time >= before && e.time < stateTime).ToList()) Engine.Send(gameObject, e.method);
            if (current != states[0] && (stateTime >= current.length || current.condition != null && GetBool(current.condition) != current.when))
            {
                AnimatorState ended = current;
                foreach (StateMachineBehaviour b in ended.behaviours) Engine.Safe(() => b.OnStateExit(this, new AnimatorStateInfo(), 0));
                Enter(states[0]);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => Engine.activeScene;
    }
}

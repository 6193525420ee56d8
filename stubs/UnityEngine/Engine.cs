// A plain stand-in for the Unity engine: objects, components, input, the player loop and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only flips the flag and calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            components.Add(new T { gameObject = this });
            return (T)components[^1];
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(this, routine);
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public Transform Find(string name) => SceneManager.objects.FirstOrDefault(o => o.transform.parent == this && o.name == name)?.transform;

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = (worldPosition - position).normalized;
            rotation = Quaternion.Euler(-MathF.Asin(d.y) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public enum KeyCode { Return, E, Space, W, A, S, D }

    public static class Input
    {
        internal static ICollection<KeyCode> held = new KeyCode[0], previous = held;
        internal static float mouseX, mouseY;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
        public static bool GetKeyUp(KeyCode key) => previous.Contains(key) && !held.Contains(key);

        /// <summary>
        /// Keys give raw −1, 0 or 1 with no smoothing, and any other axis name gives mouseY, unlike
        /// Unity, which throws for an axis that isn't set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0),
            "Vertical" => (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0),
            "Mouse X" => mouseX,
            _ => mouseY
        };
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    // Runs a frame: trigger messages, Start and Update, coroutines, LateUpdate.
    public static class PlayerLoop
    {
        static HashSet<(Collider, Collider)> touching = new();
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new();

        public static void RunFrame(float deltaTime, ICollection<KeyCode> keys, float mouseX, float mouseY)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.previous = Input.held;
            Input.held = keys;
            Input.mouseX = mouseX;
            Input.mouseY = mouseY;

            List<Collider> colliders = Active<Collider>();
            // Every pair of overlapping active boxes gets trigger messages, unlike Unity, which
            // needs a trigger collider and a Rigidbody in the pair.
            HashSet<(Collider, Collider)> now = colliders.SelectMany((a, i) => colliders.Skip(i + 1).Where(a.Overlaps).Select(b => (a, b))).ToHashSet();
            Send(now.Except(touching).ToList(), "OnTriggerEnter");
            Send(touching.Except(now).ToList(), "OnTriggerExit");
            touching = now;

            // A script switched on in this frame first runs in the next.
            List<MonoBehaviour> behaviours = Active<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            Call(behaviours, "Update");
            // A coroutine of an inactive object waits in the list and goes on once the object is
            // active again, unlike Unity, which stops it on deactivation.
            foreach (var c in coroutines.ToList().Where(c => c.owner.gameObject.activeInHierarchy && Time.time >= c.at))
            {
                coroutines.Remove(c);
                Resume(c.owner, c.routine);
            }
            Call(behaviours, "LateUpdate");
        }

        internal static void Clear()
        {
            touching.Clear();
            coroutines.Clear();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        internal static List<T> Active<T>() => SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Send(List<(Collider, Collider)> pairs, string message)
        {
            foreach ((Collider a, Collider b) in pairs)
            {
                a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, message, b));
                b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, message, a));
            }
        }

        static void Call(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy))
            {
                Call(b, message);
            }
        }

        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The build settings: each scene's name with the code that builds it.
        public static readonly Dictionary<string, Action> buildSettings = new();
        internal static readonly List<GameObject> objects = new();
        public static string activeSceneName { get; private set; }

        /// <summary>
        /// The scene is replaced within this call, unlike Unity, where LoadScene completes on the
        /// next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!buildSettings.TryGetValue(sceneName, out Action build))
            {
                Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            objects.Clear();
            PlayerLoop.Clear();
            activeSceneName = sceneName;
            build();
        }
    }
}

// A plain stand-in for the Unity engine: physics on the ground plane y = 0, renderers, sound, UI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // An axis-aligned box of this size around its object's position.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(a[i] - b[i]) * 2 >= size[i] + other.size[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>
        /// Goes through every collider and stops only at the ground plane, unlike Unity, where
        /// CharacterController.Move is blocked by colliders in its path.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            p.y = Math.Max(p.y, 0);
            transform.position = p;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        // The nearest box on a layer in layerMask within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool found = false;
            Vector3 d = direction.normalized;
            foreach (Collider c in PlayerLoop.Active<Collider>().FindAll(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                float near = 0, far = maxDistance;
                Vector3 p = c.transform.position;
                for (int i = 0; i < 3; i++)
                {
                    float a = (p[i] - c.size[i] / 2 - origin[i]) / d[i];
                    float b = (p[i] + c.size[i] / 2 - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near <= far)
                {
                    maxDistance = near;
                    hitInfo.point = origin + d * near;
                    found = true;
                }
            }
            return found;
        }
    }

    public class Renderer : Component
    {
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
    }

    public class Animator : Component
    {
        public readonly HashSet<string> triggers = new();

        /// <summary>
        /// A trigger stays set until ResetTrigger, unlike Unity, where a transition that uses a
        /// trigger also clears it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
    }

    public class AudioClip
    {
    }

    // Plays nothing aloud; it counts its one-shot sounds.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;
        public int oneShotsPlayed;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => oneShotsPlayed++;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        float current, max = 1;
        public float minValue;

        public float maxValue
        {
            get => max;
            set => current = Mathf.Clamp(current, minValue, max = value);
        }

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, minValue, max);
        }
    }

    public class Text : Component
    {
        public string text;
    }
}

// A stand-in for the Unity engine, not the engine: physics queries, bodies, sound, rendering and
// animation state. Nothing is simulated beyond what is written here: no gravity on bodies, no
// collisions, no trigger detection, no joints, no sound output, no drawing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0 };

        public static int NameToLayer(string layerName)
        {
            // A name that is not defined gets a new layer number here (the first gets 8, as
            // Default is already in the table), unlike Unity, which returns -1.
            if (!layers.ContainsKey(layerName)) layers[layerName] = 7 + layers.Count;
            return layers[layerName];
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity, ~0);

        // The nearest box collider of an active object on a layer in the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            float nearest = float.PositiveInfinity;
            foreach (GameObject go in GameObject.scene.Where(g => g.activeSelf && (layerMask & 1 << g.layer) != 0))
            {
                foreach (BoxCollider box in go.components.OfType<BoxCollider>())
                {
                    float t = box.Entry(ray);
                    if (t < nearest && t <= maxDistance) nearest = t;
                }
            }
            hitInfo = new RaycastHit { point = ray.origin + ray.direction * nearest };
            return nearest < float.PositiveInfinity;
        }
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true;
        public float maxAngularVelocity = 7;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += transform.rotation * torque * Time.fixedDeltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        // How far along the ray it enters the box (position + center, size times localScale), or infinity.
        internal float Entry(Ray ray)
        {
            float near = 0, far = float.PositiveInfinity;
            Vector3 c = transform.position + center;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, dir = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] mid = { c.x, c.y, c.z }, half = { size.x * transform.localScale.x / 2, size.y * transform.localScale.y / 2, size.z * transform.localScale.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                float lo = mid[i] - Math.Abs(half[i]) - origin[i], hi = mid[i] + Math.Abs(half[i]) - origin[i];
                if (dir[i] == 0)
                {
                    if (lo > 0 || hi < 0) return float.PositiveInfinity;
                    continue;
                }
                float t1 = lo / dir[i], t2 = hi / dir[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public class CharacterController : Collider
    {
        // Stands for the engine's ground contact: the host sets it.
        public bool isGrounded;
        public Vector3 velocity;

        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            transform.position += motion;
            velocity = motion / Time.deltaTime;
        }
    }

    public class HingeJoint : Component
    {
        public Vector3 anchor;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        public float volume = 1, pitch = 1, spatialBlend, minDistance = 1, maxDistance = 500, dopplerLevel = 1, time;

        public void Play() { isPlaying = true; time = 0; }
        /// <summary>
        /// The delay is ignored here, unlike Unity, which starts the source that many samples
        /// later.
        /// </summary>
        public void Play(ulong delay) => Play();
        // Nothing here pauses a source, so there is nothing to resume.
        public void UnPause() { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1);
        /// <summary>
        /// Only logs the clip's name and position and ignores the volume, unlike Unity, which plays
        /// the clip through a temporary audio source at that point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Debug.Log("play " + clip.name + " at " + position);
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name) => ids.TryGetValue(name, out int id) ? id : ids[name] = ids.Count + 1;
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public void SetFloat(int nameID, float value) { floats[nameID] = value; }
        public float GetFloat(int nameID) => floats.GetValueOrDefault(nameID);
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial;
        /// <summary>
        /// Gives the shared material itself, unlike Unity, whose material getter makes a copy for
        /// this renderer on first use and returns that.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public int particleCount;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { particleCount = 0; }
        public void Emit(int count) { particleCount += count; }
    }

    public class Camera : Behaviour
    {
        // The cursor is locked at the centre, so the ray leaves along the camera's forward.
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, transform.forward);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }
}

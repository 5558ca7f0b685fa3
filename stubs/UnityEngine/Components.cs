// Stand-in for the Unity engine's built-in components (UnityEngine): camera, physics, character
// controller, animation, audio, text and mesh renderers, movies, Android Java bridge. Only the
// members that the game's scripts, the other stand-ins and the player call; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's built-in components with simpler rules: cameras project a plain perspective
    /// from their position, colliders are boxes that ignore rotation, physics only applies gravity
    /// and landing on static colliders, and nothing is drawn or heard.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }
        public static Camera mainCamera { get { return main; } }
        /// <summary>Enabled cameras of active objects, in creation order.</summary>
        public static Camera[] allCameras
        {
            get { return Engine.Live().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).Where(c => c && c.enabled).ToArray(); }
        }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Perspective ray through a screen point, (0,0) at the bottom left.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
            Vector3 local = new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>Screen point of a world point; z is its depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            // A point at or behind the camera gives (-1, -1, depth), off screen, whereas Unity
            // still returns a projected point for it.
            if (local.z <= 1e-5f) return new Vector3(-1, -1, local.z);
            return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1) / 2 * Screen.width,
                (local.y / (local.z * TanHalf) + 1) / 2 * Screen.height, local.z);
        }
    }

    /// <summary>An axis-aligned box of the given size around its object.</summary>
    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;

        internal bool Box(out Vector3 min, out Vector3 max)
        {
            // The box ignores the object's rotation, unlike a BoxCollider in Unity, which turns
            // with its object.
            Vector3 s = transform.lossyScale, half = Vector3.Scale(size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))) / 2;
            min = transform.position - half;
            max = transform.position + half;
            return enabled && gameObject.activeInHierarchy && gameObject.inScene;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>The nearest enabled collider of an active object whose layer the mask keeps.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Engine.Live().Where(g => (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.components.OfType<Collider>()))
            {
                Vector3 min, max;
                if (!c.Box(out min, out max)) continue;
                float near = 0, far = distance;
                if (!Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref near, ref far)
                    || !Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref near, ref far)
                    || !Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref near, ref far)
                    || near >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { distance = near, point = ray.origin + ray.direction * near, collider = c };
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(dir) < 1e-8f) return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        /// <summary>Gravity and velocity for each body; a falling body entering a collider without a Rigidbody stops on its top.</summary>
        internal static void Step(float dt)
        {
            // Bodies never collide with each other and have no drag or spin, unlike in Unity's
            // physics. They also move once per rendered frame rather than in fixed steps.
            List<Collider> ground = Engine.Live().Where(g => !g.rigidbody).SelectMany(g => g.components.OfType<Collider>()).ToList();
            foreach (Rigidbody body in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (body.useGravity) body.velocity += gravity * dt;
                if (body.velocity.magnitude == 0) continue;
                Vector3 p = body.transform.position + body.velocity * dt;
                foreach (Collider c in ground)
                {
                    Vector3 min, max;
                    if (body.velocity.y < 0 && c.Box(out min, out max) && p.x >= min.x && p.x <= max.x
                        && p.z >= min.z && p.z <= max.z && p.y <= max.y && body.transform.position.y >= max.y - 1e-3f)
                    {
                        p.y = max.y;
                        body.velocity = Vector3.zero;
                    }
                }
                body.transform.position = p;
            }
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public const float fixedDeltaTime = 0.02f;
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true;
        public float mass = 1;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
        /// <summary>A force acts for one physics step of 0.02 s.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force * ((mode == ForceMode.Force ? fixedDeltaTime : 1) / mass);
        }
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public class CharacterController : Component
    {
        /// <summary>Moves the object horizontally at the given speed per second.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            // Unlike Unity, this applies no gravity and lets nothing block the move; dropping the
            // y part of the speed matches Unity.
            transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
            return true;
        }
    }

    public enum WrapMode { Default, Once, Loop }

    public class AnimationState
    {
        public int layer;
        public WrapMode wrapMode;
        internal bool playing;
        internal float end;
    }

    /// <summary>Clips are blank placeholders one second long; a clip plays on its layer, a looping
    /// one until stopped, and the highest layer playing is the one shown.</summary>
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
        string queued;

        public void AddClip(string name) { clips[name] = new AnimationState(); }
        public AnimationState this[string name] { get { AnimationState s; clips.TryGetValue(name, out s); return s; } }

        /// <summary>The clip shown: the highest layer playing.</summary>
        public string playing
        {
            get
            {
                Advance();
                return clips.Where(c => c.Value.playing).OrderByDescending(c => c.Value.layer).Select(c => c.Key).FirstOrDefault();
            }
        }

        void Advance()
        {
            foreach (AnimationState s in clips.Values.Where(s => s.playing && s.end <= Time.time)) s.playing = false;
            if (queued != null && !clips.Values.Any(s => s.playing && s.wrapMode != WrapMode.Loop)) Play(queued);
        }

        public bool Play(string name)
        {
            AnimationState state = this[name];
            if (state == null) return false;
            foreach (AnimationState s in clips.Values.Where(s => s.layer == state.layer)) s.playing = false;
            state.playing = true;
            state.end = state.wrapMode == WrapMode.Loop ? float.MaxValue : Time.time + 1;
            queued = null;
            return true;
        }
        public void CrossFade(string name) { Play(name); }
        public void PlayQueued(string name)
        {
            if (this[name] == null) return;
            queued = name;
            Advance();
        }
        public void CrossFadeQueued(string name) { PlayQueued(name); }
        public void Stop()
        {
            foreach (AnimationState s in clips.Values) s.playing = false;
            queued = null;
        }
        public bool IsPlaying(string name)
        {
            Advance();
            return this[name] != null && this[name].playing;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Play and Pause do nothing here; in Unity they start and pause the source's clip.
        /// </summary>
        public void Play() { }
        public void Pause() { }
        /// <summary>Prints the clip's name unless the listener is paused.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (!AudioListener.pause && AudioListener.volume > 0) Engine.Out.WriteLine("[sound] " + clip.name);
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public enum iPhoneMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class iPhoneUtils
    {
        public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode)
        {
            Engine.Out.WriteLine("[movie] " + path);
        }
    }

    /// <summary>There is no Java VM here: the constructor throws.</summary>
    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className) { throw new InvalidOperationException("No Java VM: " + className); }
        public T CallStatic<T>(string methodName) { return default(T); }
        public void Dispose() { }
    }

    public enum DeviceOrientation { Portrait }
}

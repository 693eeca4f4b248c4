// Stands in for Unity, which these machines lack: the plain UnityEngine types that the game's
// scripts and the example call, with no rendering. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0, 0);

        public static float Distance(Vector2 a, Vector2 b) => ((Vector3)a - b).magnitude;

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        // As in Unity, == allows for float error and Equals does not.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && x == v.x && y == v.y && z == v.z;
        public override int GetHashCode() => HashCode.Combine(x, y, z);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static int Abs(int value) => Math.Abs(value);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool buttonDown;

        // Only the left button (0) is played here.
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
    }

    public class Sprite
    {
        public string name;
    }

    public class Texture2D { }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        // There is no cursor to draw here.
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class GameObject
    {
        public string name;
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(routine); }
    }

    public class Camera : Component
    {
        /// <summary>
        /// Gives the first active Camera among the engine's objects; Unity's Camera.main instead
        /// returns an enabled camera tagged MainCamera, and no tag is checked here.
        /// </summary>
        public static Camera main => Engine.Active<Camera>().FirstOrDefault();

        // One world unit a screen point, with the screen's origin at the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y)), Vector3.forward);
    }

    // Plain stand-ins for what Unity draws: they keep what they were told.
    public class Animator : Component
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class ParticleSystem : Component
    {
        public int timesPlayed;

        public void Play() { timesPlayed++; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;

        // Unity's built-in layers; a project's own layers start at 8.
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        /// <summary>
        /// A name outside Unity's built-in layers adds no bit here, while Unity also finds the
        /// layers a project defines; for example GetMask("UI") gives 1 &lt;&lt; 5 = 32 in both.
        /// </summary>
        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(n => Array.IndexOf(builtIn, n)).Where(i => i >= 0).Sum(i => 1 << i);

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        // A box of this size, centred on the object's position.
        public Vector3 size = Vector3.one;

        internal bool Hit(Ray ray, out float distance)
        {
            Vector3 p = transform.position;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] low = { p.x - size.x / 2, p.y - size.y / 2, p.z - size.z / 2 };
            float[] high = { p.x + size.x / 2, p.y + size.y / 2, p.z + size.z / 2 };
            // Because near starts at 0, a ray whose origin lies inside the box hits at distance 0,
            // whereas Unity's raycasts do not detect a collider that contains their origin.
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0)
                {
                    distance = 0;
                    if (origin[i] < low[i] || origin[i] > high[i]) return false;
                    continue;
                }
                float t1 = (low[i] - origin[i]) / direction[i], t2 = (high[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest collider of an active object on a layer of the mask along the ray, within
        /// maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            // Only the BoxColliders of active objects are tested; Unity's Physics.Raycast also
            // hits other collider shapes.
            foreach (BoxCollider box in Engine.Active<BoxCollider>())
            {
                if ((layerMask & 1 << box.gameObject.layer) != 0 && box.Hit(ray, out float distance)
                    && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = box, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }
    }
}

// A plain stand-in for the Unity engine: the components, input, physics and modules the game's
// scripts call, doing their work in the simplest way the frame step in Core.cs needs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal virtual float Reach => 0;      // how far from the object's position the collider reaches
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Reach => radius;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override float Reach => System.Math.Max(size.x, System.Math.Max(size.y, size.z)) / 2;
    }

    public class Rigidbody : Component
    {
        Vector3 velocity;

        // A force acts for one frame on a body of mass 1.
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
        internal override void Tick(float dt) => transform.position += velocity * dt;
    }

    /// <summary>Keeps the parameters set on it, for the host to read.</summary>
    public class Animator : Component
    {
        public Dictionary<string, object> Values = new Dictionary<string, object>();
        public void SetInteger(string name, int value) => Values[name] = value;
        public void SetFloat(string name, float value) => Values[name] = value;
        public void SetBool(string name, bool value) => Values[name] = value;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    /// <summary>A top-down camera: the screen point (x, y) lies over the floor point (x, 0, y).</summary>
    public class Camera : Component
    {
        public static Camera main => Engine.Find<Camera>().FirstOrDefault();

        public Ray ScreenPointToRay(Vector3 screen) =>
            new Ray { origin = new Vector3(screen.x, 50, screen.y), direction = new Vector3(0, -1, 0) };
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "Floor" };

        public static int GetMask(params string[] names) => names.Sum(n => 1 << layers.IndexOf(n));
    }

    public static class Physics
    {
        /// <summary>The only thing to hit is the floor plane y = 0, on the layer "Floor".</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            float distance = -ray.origin.y / ray.direction.y;
            hit = new RaycastHit { point = ray.origin + ray.direction * distance };
            return (layerMask & LayerMask.GetMask("Floor")) != 0 && distance >= 0 && distance <= maxDistance;
        }
    }

    public enum KeyCode { Q, E, F }

    /// <summary>Input state that the host sets; the Down and Up calls are this frame's changes.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtons = new HashSet<int>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        static HashSet<int> lastMouseButtons = new HashSet<int>();

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
        public static bool GetMouseButton(int button) => mouseButtons.Contains(button);
        public static bool GetMouseButtonUp(int button) => !mouseButtons.Contains(button) && lastMouseButtons.Contains(button);
        public static bool GetButton(string name) => name == "Fire1" && mouseButtons.Contains(0);
        public static float GetAxisRaw(string name) => axes.TryGetValue(name, out var value) ? value : 0;

        internal static void EndFrame()
        {
            lastKeys = new HashSet<KeyCode>(keys);
            lastMouseButtons = new HashSet<int>(mouseButtons);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination at its speed unless stopped.</summary>
    public class NavMeshAgent : Component
    {
        public bool isStopped;
        public float speed = 3.5f;
        Vector3? destination;

        public void SetDestination(Vector3 target) => destination = target;

        internal override void Tick(float dt)
        {
            if (isStopped || destination is not Vector3 target) return;
            var way = target - transform.position;
            transform.position = way.magnitude <= speed * dt ? target : transform.position + way.normalized * (speed * dt);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int index) => Engine.load = index;
    }
}

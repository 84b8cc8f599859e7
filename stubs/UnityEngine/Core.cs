// A plain stand-in for the Unity engine: objects, behaviours and the frame step, only as far as the
// game's scripts and the host that plays the engine's part need them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: the running scene, the frame step and scene loads.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static Action<int> Builder;      // makes the objects of a scene by its index
        public static int Scene;
        public static bool QuitRequested;
        internal static int? load;
        static readonly List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Replaces the running scene with the one the builder makes for this index.</summary>
        public static void Load(int scene)
        {
            foreach (var o in Objects.ToList()) Kill(o);
            doomed.Clear();
            touching.Clear();
            Scene = scene;
            Builder?.Invoke(scene);
        }

        /// <summary>A prefab: an object that takes no part in the scene until it is instantiated.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            Objects.Remove(prefab);
            return prefab;
        }

        /// <summary>Sets a field, private ones too, as the engine does from a scene file.</summary>
        public static void SetField(object target, string field, object value)
        {
            var f = target.GetType().GetField(field, Members);
            f.SetValue(target, value is string s && f.FieldType != typeof(string) ? Convert.ChangeType(s, f.FieldType, System.Globalization.CultureInfo.InvariantCulture) : value);
        }

        public static IEnumerable<T> Find<T>() => Objects.Where(o => o.activeSelf).SelectMany(o => o.comps).OfType<T>();

        /// <summary>Calls a message by name on a behaviour, private ones too, if it has it.</summary>
        public static void Send(MonoBehaviour b, string message, params object[] args) =>
            b.GetType().GetMethod(message, Members)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            var live = Find<Component>().ToList();
            var behaviours = live.OfType<MonoBehaviour>().ToList();
            var fresh = behaviours.Where(b => !b.started).ToList();
            // Awake and Start run at the first Step after an object appears, with Awake for every
            // new behaviour before any Start. Unity instead calls Awake as soon as an active
            // object is created or instantiated.
            foreach (var b in fresh) Send(b, "Awake");
            foreach (var b in fresh) { b.started = true; Send(b, "Start"); }
            foreach (var b in behaviours) Send(b, "FixedUpdate");
            foreach (var b in behaviours) Send(b, "Update");
            foreach (var c in live) c.Tick(dt);
            foreach (var r in routines.ToList())
                if (r.owner.destroyed || !(r.routine.Current is WaitForSeconds w && Time.time < w.until) && !r.routine.MoveNext())
                    routines.Remove(r);
            Triggers();
            foreach (var d in doomed.ToList())
                if (Time.time >= d.at) { doomed.Remove(d); Kill(d.obj); }
            Input.EndFrame();
            if (load is int scene) { load = null; Load(scene); }
        }

        // Two colliders that begin to overlap send OnTriggerEnter to every behaviour of both objects.
        static void Triggers()
        {
            var colliders = Find<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Two colliders on different active objects touch when their centres are
                    // nearer than the sum of their reaches, with no Rigidbody or trigger flag
                    // needed. Unity sends OnTriggerEnter only when one side has a Rigidbody and
                    // one collider has isTrigger set.
                    if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) >= a.Reach + b.Reach) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var m in a.gameObject.comps.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter", b);
                    foreach (var m in b.gameObject.comps.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter", a);
                }
            touching = now;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine));
        }

        internal static void Destroy(GameObject obj, float delay) => doomed.Add((obj, Time.time + delay));

        // Removes an object and its children; from now on they compare equal to null.
        static void Kill(GameObject obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            foreach (var c in obj.comps) c.destroyed = true;
            Objects.Remove(obj);
            foreach (var o in Objects.ToList())
                if (o.transform.parent is Transform p && ReferenceEquals(p.gameObject, obj)) Kill(o);
        }
    }

    public class Object
    {
        internal bool destroyed;
        public string name;

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(GameObject obj, float t = 0) => Engine.Destroy(obj, t);

        /// <summary>Puts a copy of the prefab into the scene, its components copied field by field.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            // Only the root's own components are copied, and every field is copied, private or
            // not. Unity's Instantiate also clones the children and copies only serialized fields.
            foreach (var c in original.comps.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.comps.Add(n);
                for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(n, f.GetValue(c));
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeSelf => active;
        /// <summary>
        /// Children of an inactive object still run and collide here, since only activeSelf is
        /// checked. In Unity they become inactive in the hierarchy.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            comps.Add(c);
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual void Tick(float dt) { }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Position and rotation in the world; a child keeps its place relative to its parent.</summary>
    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set { var p = position; var r = rotation; parentTransform = value; position = p; rotation = r; }
        }

        public void Translate(Vector3 move) => position += rotation * move;
        public void LookAt(Vector3 target) => rotation = Quaternion.LookRotation(target - position);

        public void DetachChildren()
        {
            foreach (var o in Engine.Objects.ToList())
                if (ReferenceEquals(o.transform.parent, this)) o.transform.parent = null;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float until;
        public WaitForSeconds(float seconds) => until = Time.time + seconds;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Engine.load = index;
        /// <summary>
        /// Only sets a flag that the host checks, whereas Unity's Quit closes the player.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

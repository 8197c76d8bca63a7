// Stand-in for the Unity engine, not Unity's code: the objects, components and behaviours that the
// game's scripts call, written from those calls. World (World.cs) plays the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        /// <summary>
        /// Reference equality only, unlike Unity, whose Equals also counts a destroyed object as
        /// equal to null.
        /// </summary>
        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object o, float t = 0f)
        {
            World.Destroy(o, t);
        }

        public static void DestroyImmediate(Object o)
        {
            World.Remove(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            ((o as GameObject) ?? ((Component)o).gameObject).keep = true;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Here the clone always starts active, and each script's Awake runs as it is attached,
            // before later components are copied. Unity keeps the original's active state and
            // wakes the scripts only once the whole copy exists.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                // A shallow copy, so fields that point at the original's own components or objects
                // still point there, whereas Unity redirects such references to the copy.
                var clone = (Component)c.MemberwiseClone();
                if (clone is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                }
                copy.Attach(clone);
            }
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return World.objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            World.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        // Awake runs when a component is added to an active object, or when its object is first
        // activated: a scene's builder sets the fields of an inactive object, then activates it.
        public void SetActive(bool value)
        {
            // Unlike Unity, no OnEnable or OnDisable message is sent when the object is turned on
            // or off.
            active = value;
            if (value)
            {
                foreach (var b in components.OfType<MonoBehaviour>().ToList())
                {
                    b.Wake();
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Attach((T)Activator.CreateInstance(typeof(T), true));
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (active && c is MonoBehaviour b)
            {
                b.Wake();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return World.objects.FirstOrDefault(g => g.active && g.name == name);
        }

        public void SendMessage(string methodName, object value)
        {
            // A method that no script has is skipped silently, unlike Unity's default SendMessage,
            // which logs an error when nothing receives it.
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                b.Send(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal bool Runs
        {
            get { return enabled && !destroyed && gameObject.activeSelf; }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(After(time, methodName));
        }

        IEnumerator After(float time, string methodName)
        {
            yield return new WaitForSeconds(time);
            Send(methodName);
        }

        // Runs the routine up to its first yield now, the rest as its waits end on scaled time.
        public void StartCoroutine(IEnumerator routine)
        {
            World.Step(this, routine);
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
        }

        // Calls a message method of the script, public or not, when it has one.
        internal void Send(string method, params object[] args)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        // Moves along the object's own axes.
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        // Turns about the object's own axes, by degrees.
        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public void Rotate(float x, float y, float z)
        {
            Rotate(new Vector3(x, y, z));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}

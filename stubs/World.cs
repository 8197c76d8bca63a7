// Stand-in for the Unity engine's player loop, not Unity's code: it holds the one world of objects
// and runs it frame by frame, as far as the game's scripts need it. The example and the tests call
// Frame to play the host's part, and Clear between runs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static double time;
        internal static Scene? sceneToLoad;

        // One frame of the given length: Start, Update, due timers, LateUpdate, OnGUI, the contact
        // check, then the destroys and the scene load that are due.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            Call("Update");
            foreach (var r in routines.Where(r => r.at <= time).ToList())
            {
                routines.Remove(r);
                if (r.owner)
                {
                    Step(r.owner, r.routine);
                }
            }
            Call("LateUpdate");
            GUI.drawn.Clear();
            Call("OnGUI");
            // Contacts are checked once per frame after OnGUI, whereas Unity runs physics and its
            // contact messages in fixed steps before Update. No FixedUpdate is sent.
            Contacts();
            foreach (var d in doomed.Where(d => d.at <= time).ToList())
            {
                doomed.Remove(d);
                Remove(d.target);
            }
            Input.down.Clear();
            if (sceneToLoad is Scene scene)
            {
                sceneToLoad = null;
                foreach (var g in objects.Where(g => !g.keep).ToList())
                {
                    Remove(g);
                }
                SceneManager.active = scene;
            }
        }

        // Removes every object and timer and puts the engine back as it starts.
        public static void Clear()
        {
            foreach (var g in objects.ToList())
            {
                Remove(g);
            }
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            sceneToLoad = null;
            SceneManager.active = default;
            time = 0;
            Time.timeScale = 1;
            Input.mouseButtonHeld = false;
            Input.down.Clear();
            Application.platform = Application.machine;
            Application.quitCalled = false;
            AndroidJavaObject.channel = "";
            AndroidJavaObject.calls.Clear();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.Runs).ToList();
        }

        static void Call(string message)
        {
            foreach (var b in Behaviours().Where(b => b.started))
            {
                if (b.Runs)
                {
                    b.Send(message);
                }
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        // Sends OnTriggerEnter where either collider is a trigger, else OnCollisionEnter, to both
        // objects when two boxes start to overlap. Messages reach disabled scripts too, as in Unity.
        static void Contacts()
        {
            var colliders = objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a || !b || a.gameObject == b.gameObject || !Overlap(a, b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    // Unlike Unity, neither object needs a Rigidbody for these messages. Only
                    // enter messages are sent, with no Stay or Exit.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Tell(a, "OnTriggerEnter", b);
                        Tell(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Tell(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Tell(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            Vector3 s = a.size + b.size;
            return System.Math.Abs(d.x) * 2 < s.x && System.Math.Abs(d.y) * 2 < s.y && System.Math.Abs(d.z) * 2 < s.z;
        }

        static void Tell(Collider c, string message, object arg)
        {
            foreach (var b in c.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (b && c.gameObject.activeSelf)
                {
                    b.Send(message, arg);
                }
            }
        }

        internal static void Destroy(Object o, float t)
        {
            doomed.Add((o, time + t));
        }

        internal static void Remove(Object o)
        {
            if (o is GameObject g)
            {
                objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }
    }
}

// A stand-in for the Unity engine: the host's side, which loads scenes, runs frames and steps the 2D physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        // Builds the objects of each scene, by build index
        public static Action[] Scenes;
        public static List<GameObject> Objects = new List<GameObject>();
        public static int Frame;
        public static bool Quit;
        internal static int Pending = -1;
        internal static HashSet<GameObject> Destroyed = new HashSet<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        const float contact = 0.01f;

        // Prints an engine event with its frame number
        internal static void Report(string message)
        {
            Console.WriteLine($"frame {Frame}: {message}");
        }

        // Makes an object that stays out of the scene until it is copied
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        // Runs one frame holding these keys
        public static void Run(params string[] keys)
        {
            Frame++;
            Input.before = Input.held;
            Input.held = new HashSet<string>(keys);
            if (Pending >= 0)
            {
                Load(Pending);
            }
            Step();
            foreach (GameObject obj in Objects.ToList())
            {
                foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList())
                {
                    if (behaviour.enabled)
                    {
                        if (!behaviour.started)
                        {
                            behaviour.started = true;
                            Send(behaviour, "Start");
                        }
                        Send(behaviour, "Update");
                    }
                }
            }
            Objects.RemoveAll(Destroyed.Contains);
            Destroyed.Clear();
        }

        // Replaces the scene's objects with those of another, then wakes them
        static void Load(int index)
        {
            Pending = -1;
            Objects.Clear();
            touching.Clear();
            Scenes[index]();
            Objects.ForEach(Awake);
            Report($"scene {index} loaded");
        }

        // Calls Awake on each behaviour of an object
        internal static void Awake(GameObject obj)
        {
            SendAll(obj, "Awake", null);
        }

        // Calls a message by name on a behaviour, if it has one
        static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, argument == null ? null : new[] { argument });
        }

        // Calls a message on every behaviour of an object
        static void SendAll(GameObject obj, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, argument);
            }
        }

        // Moves the bodies, pushes them out of fixed colliders, and reports new contacts
        static void Step()
        {
            foreach (GameObject obj in Objects)
            {
                var body = obj.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    body.velocity += gravity * (body.gravityScale * Time.deltaTime);
                    obj.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                }
            }
            List<Collider2D> colliders = Objects.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            foreach (Collider2D moving in colliders.Where(HasBody))
            {
                foreach (Collider2D fixedCollider in colliders.Where(c => !c.isTrigger && !HasBody(c)))
                {
                    PushOut(moving, fixedCollider, moving.gameObject.GetComponent<Rigidbody2D>());
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(HasBody(a) || HasBody(b)) || !Overlap(a, b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a.gameObject, "OnTriggerEnter2D", b);
                        SendAll(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b, gameObject = b.gameObject });
                        SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a, gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }

        // Whether a collider's object has a Rigidbody2D
        static bool HasBody(Collider2D collider) => collider.gameObject.GetComponent<Rigidbody2D>() != null;

        // A collider's centre, its half size as a box, and its radius as a circle, scaled by its transform
        static (Vector2 centre, Vector2 half, float radius) Shape(Collider2D collider)
        {
            Transform t = collider.transform;
            float sx = Math.Abs(t.localScale.x), sy = Math.Abs(t.localScale.y);
            if (collider is CircleCollider2D circle)
            {
                return (t.position, new Vector2(0, 0), circle.radius * Math.Max(sx, sy));
            }
            Vector2 size = ((BoxCollider2D)collider).size;
            return (t.position, new Vector2(size.x * sx / 2, size.y * sy / 2), 0);
        }

        // Whether two colliders overlap or touch
        static bool Overlap(Collider2D a, Collider2D b)
        {
            var (ca, ha, ra) = Shape(a);
            var (cb, hb, rb) = Shape(b);
            float dx = Math.Max(Math.Abs(ca.x - cb.x) - ha.x - hb.x, 0);
            float dy = Math.Max(Math.Abs(ca.y - cb.y) - ha.y - hb.y, 0);
            float reach = ra + rb + contact;
            return dx * dx + dy * dy <= reach * reach;
        }

        // Moves a body out of a fixed collider along the shallower axis, and stops it on that axis
        static void PushOut(Collider2D moving, Collider2D fixedCollider, Rigidbody2D body)
        {
            var (ca, ha, ra) = Shape(moving);
            var (cb, hb, rb) = Shape(fixedCollider);
            float px = ha.x + ra + hb.x + rb - Math.Abs(ca.x - cb.x);
            float py = ha.y + ra + hb.y + rb - Math.Abs(ca.y - cb.y);
            if (px <= 0 || py <= 0)
            {
                return;
            }
            if (py < px)
            {
                moving.transform.position += new Vector3(0, ca.y < cb.y ? -py : py);
                body.velocity.y = 0;
            }
            else
            {
                moving.transform.position += new Vector3(ca.x < cb.x ? -px : px, 0);
                body.velocity.x = 0;
            }
        }

        // The screen as text: a line for each enabled sprite or canvas
        public static string Render()
        {
            var screen = new StringBuilder();
            foreach (GameObject obj in Objects)
            {
                var sprite = obj.GetComponent<SpriteRenderer>();
                if (sprite != null && sprite.enabled)
                {
                    screen.AppendLine($"{obj.name} at {obj.transform.position} scale {obj.transform.localScale} colour {sprite.color}{(sprite.flipX ? " flipped" : "")}");
                }
                if (obj.GetComponent<Canvas>()?.enabled == true)
                {
                    screen.AppendLine($"{obj.name} canvas");
                }
            }
            return screen.ToString();
        }
    }
}

// A stand-in for the Unity engine: its objects and components, with only the members the game calls.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies an object with its components, pointing the copy's own references at the copy
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var copies = new Dictionary<Object, Object>();
            // Only this object and its components are copied. Child objects, such as a house's
            // chimney and door, are not, unlike Unity, which copies the whole hierarchy.
            var copy = (GameObject)source.MemberwiseClone();
            copy.components = new List<Component>();
            copies[source] = copy;
            foreach (Component component in source.components)
            {
                var clone = (Component)component.MemberwiseClone();
                copies[component] = clone;
                copy.components.Add(clone);
            }
            foreach (Object clone in copies.Values)
            {
                for (var type = clone.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(clone) is Object value && copies.TryGetValue(value, out Object own))
                        {
                            field.SetValue(clone, own);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Objects.Add(copy);
            Engine.Awake(copy);
            return (T)copies[original];
        }

        // Removes the object at the end of this frame
        public static void Destroy(Object obj)
        {
            // Destroying a component here removes its whole object, unlike Unity, which removes
            // only that component.
            Engine.Destroyed.Add(obj as GameObject ?? (obj as Component).gameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (live)
            {
                Engine.Objects.Add(this);
            }
        }

        // Adds a new component of type T
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // The first component of type T, or null
        public T GetComponent<T>() where T : Component
        {
            return components.Find(c => c is T) as T;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        // The first component of type T on the same object, or null
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            // World position here only adds the parent's position, ignoring the parent's rotation
            // and scale, which Unity's Transform applies.
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public bool flipX;
    }

    public class Canvas : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        // Stands in for the sound device: reports that its object plays
        public void Play()
        {
            Engine.Report(gameObject.name + " plays");
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;

        // Adds the force over one physics step to the velocity
        public void AddForce(Vector2 force)
        {
            velocity += force * (Time.deltaTime / mass);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
    }
}

// Stand-in for the Unity engine (UnityEngine.dll): scene objects, components and script messages,
// with only the members that the game's scripts, the example host and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool gone => destroyed;

        // A destroyed object tests false, as in Unity.
        public static implicit operator bool(Object o) => o != null && !o.gone;

        /// <summary>
        /// Only a GameObject can be destroyed here, unlike Unity's Destroy, which takes any Object,
        /// such as a component.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0f) => SceneManager.destroys.Add((obj, Time.time + t));

        public static void DestroyObject(GameObject obj) => Destroy(obj);

        public static Object FindObjectOfType(Type type) =>
            SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool self = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { set { self = value; } }

        public void SetActive(bool value) => self = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// A missing method is skipped silently, unlike Unity, whose SendMessage logs an error when
        /// no receiver exists.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }

        public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => SceneManager.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool gone => gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    /// <summary>
    /// Positions and rotations are kept in world space; moving a transform moves its children with it.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        Vector3 worldPosition;
        internal List<Transform> children = new List<Transform>();
        /// <summary>
        /// This is a plain field, so setting it turns no children, unlike Unity, where a parent's
        /// rotation moves and turns its children.
        /// </summary>
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        public Vector3 position
        {
            get => worldPosition;
            set
            {
                var move = value - worldPosition;
                worldPosition = value;
                foreach (var c in children) c.position += move;
            }
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void DetachChildren()
        {
            foreach (var c in children.ToList()) c.parent = null;
        }

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            float yaw = MathF.Atan2(d.x, d.z), pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z));
            rotation = Quaternion.Euler(pitch / Mathf.Deg2Rad, yaw / Mathf.Deg2Rad, 0);
        }

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        // Calls a script message by name, private or public; an exception is printed as Unity logs it.
        internal void Call(string message, params object[] args)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        public void Invoke(string methodName, float time) => SceneManager.invokes.Add((this, methodName, Time.time + time));

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new SceneManager.Routine { owner = this, body = routine };
            if (r.Step()) SceneManager.routines.Add(r);
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }

    public class Camera : Component
    {
        public float depth;
    }

    public class Canvas : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
    }

    public class SerializeField : Attribute
    {
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
    }
}

// Stand-in for the Unity engine (not the engine): objects, components, scripts and the scene that
// holds them, with the members the game's scripts use. Nothing is rendered or simulated.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object compares equal to null and is false as a bool, as in the engine.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            if (obj is null)
                return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    Destroy(child.gameObject);
                go.transform.parent = null;
                foreach (Component component in go.components.ToArray())
                    component.destroyed = true;
                GameObject.scene.Remove(go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => obj != null;

        public override bool Equals(object other) => other is Object obj && this == obj;

        public override int GetHashCode() => base.GetHashCode();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Scripts are made by AddComponent, or with new when they only hold methods. The player loop in
    /// Host calls their Awake, Start and Update.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal int phase; // 0 new, 1 awoken, 2 started

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public sealed class GameObject : Object
    {
        /// <summary>Every object of the loaded scene, active or not.</summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// A RectTransform takes the place of the plain Transform, as in the engine. A script on an
        /// active object is awoken at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform newTransform)
            {
                components.Remove(transform);
                transform = newTransform;
            }
            components.Add(component);
            if (component is MonoBehaviour script && activeInHierarchy)
                Host.Awake(script);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);

        /// <summary>Calls the method on each script of this object, whatever its access.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
                Host.Call(script, methodName, value);
        }

        public static GameObject Find(string name) => scene.FirstOrDefault(go => go.activeInHierarchy && go.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
    }

    /// <summary>
    /// Position is in world space. Rotation is about z only.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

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

        public void Rotate(Vector3 eulers) => eulerAngles.z = ((eulerAngles.z + eulers.z) % 360 + 360) % 360;

        public Transform Find(string childName) => children.FirstOrDefault(child => child.name == childName);

        public Vector3 TransformPoint(Vector3 point)
        {
            float x = point.x * localScale.x, y = point.y * localScale.y, sin = Sin, cos = Cos;
            return new Vector3(position.x + x * cos - y * sin, position.y + x * sin + y * cos, position.z + point.z * localScale.z);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            float x = point.x - position.x, y = point.y - position.y, sin = Sin, cos = Cos;
            return new Vector3((x * cos + y * sin) / localScale.x, (y * cos - x * sin) / localScale.y, (point.z - position.z) / localScale.z);
        }

        private float Sin => (float)System.Math.Sin(eulerAngles.z * System.Math.PI / 180);

        private float Cos => (float)System.Math.Cos(eulerAngles.z * System.Math.PI / 180);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}

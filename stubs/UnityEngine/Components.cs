// Stand-in for the Unity engine (not the engine): the components and assets the game's scripts
// set and call. They hold their values; there is no rendering, physics simulation or sound output.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object { }

    public class RuntimeAnimatorController : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class LineRenderer : Component
    {
        private Vector3[] positions = new Vector3[2];

        public Material material;
        public bool useWorldSpace;
        public float startWidth, endWidth;

        public void SetVertexCount(int count) => System.Array.Resize(ref positions, count);

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// The flag stays true once set, and no sound is played; in Unity, isPlaying turns false
        /// when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Canvas : Behaviour { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>World-space box around the collider.</summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class PolygonCollider2D : Collider2D
    {
        /// <summary>The outline in the object's local space.</summary>
        public Vector2[] points = new Vector2[0];

        public override Bounds bounds
        {
            get
            {
                Vector3[] world = points.Select(point => transform.TransformPoint(point)).ToArray();
                Vector3 min = new Vector3(world.Min(p => p.x), world.Min(p => p.y), 0);
                Vector3 max = new Vector3(world.Max(p => p.x), world.Max(p => p.y), 0);
                return new Bounds((min + max) / 2, max - min);
            }
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
    }

    public struct JointMotor2D
    {
        public float motorSpeed, maxMotorTorque;
    }

    public struct JointAngleLimits2D
    {
        public float min, max;
    }

    public class HingeJoint2D : Behaviour
    {
        public Vector2 anchor, connectedAnchor;
        public bool enableCollision, useMotor, useLimits;
        public JointMotor2D motor;
        public JointAngleLimits2D limits;
    }

    public struct ContactPoint2D
    {
        /// <summary>The collider of the object that receives the collision.</summary>
        public Collider2D otherCollider;
    }

    /// <summary>What OnCollisionEnter2D receives; the host makes one when it delivers a collision.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other, Collider2D ownCollider)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint2D { otherCollider = ownCollider } };
        }

        /// <summary>The object that hit the receiver.</summary>
        public GameObject gameObject { get; }

        public ContactPoint2D[] contacts { get; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>An orthographic camera looking along z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// A fixed 480 by 800 pixels are used, where Unity reports the real screen size;
        /// WorldToScreenPoint maps world (0, 0) under a camera at the origin to pixel (240, 400).
        /// </summary>
        public int pixelWidth = 480, pixelHeight = 800;

        /// <summary>The first camera of the scene.</summary>
        public static Camera main => GameObject.scene.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

        private float UnitsPerPixel => 2 * orthographicSize / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(
            transform.position.x + (position.x - pixelWidth / 2f) * UnitsPerPixel,
            transform.position.y + (position.y - pixelHeight / 2f) * UnitsPerPixel,
            transform.position.z);

        public Vector3 WorldToScreenPoint(Vector3 position) => new Vector3(
            (position.x - transform.position.x) / UnitsPerPixel + pixelWidth / 2f,
            (position.y - transform.position.y) / UnitsPerPixel + pixelHeight / 2f,
            position.z - transform.position.z);
    }
}

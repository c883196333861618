// Stand-in for the Unity engine: the 2D physics components that the game's scripts and layouts use;
// Engine's physics step moves them.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float mass = 1;
        public float gravityScale = 1;

        /// <summary>
        /// Force acts for one 0.02 s step; Impulse changes the velocity at once.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.frame);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A box centred on its object's world position, its size times the lossy scale.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 Half()
        {
            Vector3 scale = transform.lossyScale;
            return new Vector2(size.x * System.Math.Abs(scale.x), size.y * System.Math.Abs(scale.y)) / 2;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        internal Collision2D(GameObject other) => gameObject = other;
    }

    /// <summary>
    /// Holds its body at the connected body's position plus connectedAnchor times that body's lossy scale.
    /// </summary>
    public class HingeJoint2D : Component
    {
        public Vector2 anchor;
        public Vector2 connectedAnchor;
        public Rigidbody2D connectedBody;
        public bool autoConfigureConnectedAnchor = true;
    }
}

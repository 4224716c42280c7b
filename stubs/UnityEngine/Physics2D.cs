// Stand-in for the Unity engine: 2D colliders and rigidbodies. The host decides what touches.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        internal Collision2D(GameObject other) { gameObject = other; }
    }

    public enum ForceMode2D { Impulse }

    // Moves by its velocity each frame; an impulse acts on a unit mass.
    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity { get; set; }

        public void AddForce(Vector2 force, ForceMode2D mode) => linearVelocity += force;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}

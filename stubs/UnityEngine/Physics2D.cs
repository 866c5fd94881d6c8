// Stand-in for Unity's 2D physics components (UnityEngine): nothing is simulated. A Rigidbody2D moves by its
// velocity at each fixed step (drag slows it, as Box2D damps); contacts come from the host (EngineHost.Hit/Enter).
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        [SerializeField]
        private Vector2 _velocity;
        [SerializeField]
        private float _drag;

        // The object's world position (x, y).
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public Vector2 velocity
        {
            get { return _velocity; }
            set { _velocity = value; }
        }

        public float drag
        {
            get { return _drag; }
            set { _drag = value; }
        }

        public void MovePosition(Vector2 position)
        {
            this.position = position;
        }

        // One fixed step: damping (v *= 1 / (1 + dt * drag)), then the move.
        internal void Step(float dt)
        {
            if (_drag > 0f)
            {
                _velocity = _velocity * (1f / (1f + dt * _drag));
            }
            if (_velocity.x != 0f || _velocity.y != 0f)
            {
                position = position + _velocity * dt;
            }
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public sealed class CircleCollider2D : Collider2D
    {
        [SerializeField]
        private float _radius = 0.5f;

        public float radius
        {
            get { return _radius; }
        }
    }

    // What one side of a contact is told about the other.
    public class Collision2D
    {
        private readonly GameObject _other;

        internal Collision2D(GameObject other)
        {
            _other = other;
        }

        public GameObject gameObject
        {
            get { return _other; }
        }

        // Not through GetComponent: on a placeholder that would add one.
        public Rigidbody2D rigidbody
        {
            get { return (Rigidbody2D)_other.Existing(typeof(Rigidbody2D)); }
        }
    }
}

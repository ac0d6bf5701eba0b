// Stand-in for UnityEngine.Rigidbody2D (Unity engine): a 2D body that keeps its values; forces change
// the velocity as one physics step would, and each frame's physics step (Simulate) moves the body by its
// velocity. There are no collisions: contacts come from PhysicsDriver.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        internal Vector2 m_Velocity;
        internal float m_AngularVelocity;
        internal RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;
        internal float m_GravityScale = 1f;
        internal float m_Mass = 1f;
        /// <summary>Unity's linear drag (data "m_LinearDrag"): damps the velocity each physics step.</summary>
        internal float m_LinearDrag;
        internal bool m_Simulated = true;
        internal bool m_Awake = true;

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set
            {
                m_Velocity = value;
                m_Awake = true;
            }
        }

        public float angularVelocity
        {
            get { return m_AngularVelocity; }
            set
            {
                m_AngularVelocity = value;
                m_Awake = true;
            }
        }

        public RigidbodyType2D bodyType
        {
            get { return m_BodyType; }
            set { m_BodyType = value; }
        }

        public bool isKinematic
        {
            get { return m_BodyType == RigidbodyType2D.Kinematic; }
            set { m_BodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public float gravityScale
        {
            get { return m_GravityScale; }
            set { m_GravityScale = value; }
        }

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = value > 0f ? value : 0.0001f; }
        }

        /// <summary>The body's world position (its object's position).</summary>
        internal Vector2 position
        {
            get { return transform.position; }
            set
            {
                Vector3 p = transform.position;
                transform.position = new Vector3(value.x, value.y, p.z);
            }
        }

        /// <summary>Force: velocity += force / mass * fixedDeltaTime; Impulse: velocity += force / mass. Only dynamic bodies move.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }
            float scale = mode == ForceMode2D.Impulse ? 1f / m_Mass : Time.fixedDeltaTime / m_Mass;
            m_Velocity = m_Velocity + force * scale;
            m_Awake = true;
        }

        /// <summary>Like AddForce, with the mass standing in for the moment of inertia; degrees per second.</summary>
        public void AddTorque(float torque, ForceMode2D mode)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }
            float scale = mode == ForceMode2D.Impulse ? 1f / m_Mass : Time.fixedDeltaTime / m_Mass;
            m_AngularVelocity += torque * scale * Mathf.Rad2Deg;
            m_Awake = true;
        }

        public void Sleep()
        {
            m_Awake = false;
        }

        /// <summary>
        /// One physics step of the given length, after FixedUpdate (Engine.Step): a dynamic body gains
        /// gravity × gravityScale, its velocity is damped by the linear drag as Box2D does (v /= 1 + drag × step),
        /// and the body moves by velocity × step. Unsimulated and sleeping bodies stay.
        /// </summary>
        internal void Simulate(float step)
        {
            if (!m_Simulated || !m_Awake)
            {
                return;
            }
            if (m_BodyType == RigidbodyType2D.Dynamic)
            {
                m_Velocity = (m_Velocity + Physics2D.gravity * (m_GravityScale * step)) * (1f / (1f + m_LinearDrag * step));
            }
            if (m_Velocity.x != 0f || m_Velocity.y != 0f)
            {
                position = position + m_Velocity * step;
            }
        }
    }
}

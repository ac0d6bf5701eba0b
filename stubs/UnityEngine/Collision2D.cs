// Stand-in for UnityEngine.Collision2D (Unity engine): what OnCollisionEnter2D/Stay/Exit receive; seen
// from one side, it names the other side's collider, body and object. Built by PhysicsDriver.
namespace UnityEngine
{
    public class Collision2D
    {
        private readonly GameObject m_GameObject;
        private readonly Collider2D m_Collider;
        private readonly Collider2D m_OtherCollider;
        private readonly Rigidbody2D m_Rigidbody;
        private readonly ContactPoint2D[] m_Contacts;
        private readonly Vector2 m_RelativeVelocity;

        /// <param name="gameObject">the other object</param>
        /// <param name="collider">the other object's collider</param>
        /// <param name="otherCollider">the receiving object's own collider</param>
        /// <param name="rigidbody">the other collider's body</param>
        internal Collision2D(GameObject gameObject, Collider2D collider, Collider2D otherCollider, Rigidbody2D rigidbody, ContactPoint2D[] contacts, Vector2 relativeVelocity)
        {
            m_GameObject = gameObject;
            m_Collider = collider;
            m_OtherCollider = otherCollider;
            m_Rigidbody = rigidbody;
            m_Contacts = contacts ?? new ContactPoint2D[0];
            m_RelativeVelocity = relativeVelocity;
        }

        /// <summary>As in Unity: the other body's object when it has a body, else the other object.</summary>
        public GameObject gameObject
        {
            get { return m_Rigidbody != null ? m_Rigidbody.gameObject : m_GameObject; }
        }

        public Transform transform
        {
            get { return gameObject != null ? gameObject.transform : null; }
        }

        public Collider2D collider
        {
            get { return m_Collider; }
        }

        public Collider2D otherCollider
        {
            get { return m_OtherCollider; }
        }

        public Rigidbody2D rigidbody
        {
            get { return m_Rigidbody; }
        }

        public Vector2 relativeVelocity
        {
            get { return m_RelativeVelocity; }
        }

        /// <summary>A fresh copy of the contact points.</summary>
        public ContactPoint2D[] contacts
        {
            get { return (ContactPoint2D[])m_Contacts.Clone(); }
        }

        /// <summary>Copies as many contacts as fit into the array and returns how many it copied.</summary>
        public int GetContacts(ContactPoint2D[] contacts)
        {
            if (contacts == null)
            {
                return 0;
            }
            int n = System.Math.Min(contacts.Length, m_Contacts.Length);
            System.Array.Copy(m_Contacts, contacts, n);
            return n;
        }
    }
}

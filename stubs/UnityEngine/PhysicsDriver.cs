// Not Unity API: the stand-in call through which the host and the tests send a 2D contact between two
// objects, or its end, as Unity sends it for that pair (there is no physics simulation). Nothing in src/
// calls it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PhysicsDriver
    {
        /// <summary>
        /// A contact's phase ("Enter", "Stay" or "Exit") between two objects, as Unity sends it: when one
        /// side carries a ParticleSystem, its particles hit the other (on Enter only): OnParticleCollision
        /// (GameObject) to the other with the particle system's object, and to that object with the other;
        /// else, when either collider is a trigger, OnTrigger{phase}2D(Collider2D) to both sides, each with
        /// the other's collider; else OnCollision{phase}2D(Collision2D) to both. Each side's collider is its
        /// first enabled one.
        /// </summary>
        public static void Contact(GameObject a, GameObject b, string phase = "Enter")
        {
            if (!WorldQuery.IsActiveInHierarchy(a) || !WorldQuery.IsActiveInHierarchy(b))
            {
                return;
            }
            if (a.GetComponent<ParticleSystem>() != null || b.GetComponent<ParticleSystem>() != null)
            {
                if (phase == "Enter")
                {
                    SendTo(a, "OnParticleCollision", b);
                    SendTo(b, "OnParticleCollision", a);
                }
                return;
            }
            Collider2D ca = ColliderOf(a);
            Collider2D cb = ColliderOf(b);
            if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger))
            {
                Send(a, BodyOf(a, ca), "OnTrigger" + phase + "2D", cb);
                Send(b, BodyOf(b, cb), "OnTrigger" + phase + "2D", ca);
            }
            else
            {
                Collide(a, b, ca, cb, "OnCollision" + phase + "2D");
            }
        }

        /// <summary>
        /// Sends the collision message to both sides. Each side sees the other's object, collider and body,
        /// one contact midway between the two positions, and the other body's velocity minus its own as
        /// relativeVelocity.
        /// </summary>
        private static void Collide(GameObject a, GameObject b, Collider2D ca, Collider2D cb, string message)
        {
            Rigidbody2D ra = BodyOf(a, ca);
            Rigidbody2D rb = BodyOf(b, cb);
            Vector2 pa = a.transform.position;
            Vector2 pb = b.transform.position;
            Vector2 point = (pa + pb) * 0.5f;
            Vector2 va = ra != null ? ra.velocity : Vector2.zero;
            Vector2 vb = rb != null ? rb.velocity : Vector2.zero;

            Collision2D seenByA = new Collision2D(b, cb, ca, rb,
                new ContactPoint2D[] { new ContactPoint2D(point, (pa - pb).normalized) }, vb - va);
            Collision2D seenByB = new Collision2D(a, ca, cb, ra,
                new ContactPoint2D[] { new ContactPoint2D(point, (pb - pa).normalized) }, va - vb);
            Send(a, ra, message, seenByA);
            Send(b, rb, message, seenByB);
        }

        /// <summary>The object's first enabled collider, else its first collider, else one in its children.</summary>
        private static Collider2D ColliderOf(GameObject go)
        {
            Collider2D first = null;
            foreach (Collider2D c in go.GetComponentsInChildren<Collider2D>())
            {
                if (c.gameObject != go)
                {
                    continue;
                }
                if (c.enabled)
                {
                    return c;
                }
                if (first == null)
                {
                    first = c;
                }
            }
            return first != null ? first : go.GetComponentInChildren<Collider2D>();
        }

        private static Rigidbody2D BodyOf(GameObject go, Collider2D collider)
        {
            if (collider != null)
            {
                return collider.attachedRigidbody;
            }
            return go.transform.GetComponentInParent<Rigidbody2D>();
        }

        /// <summary>
        /// Calls the message on the object's scripts and, as Unity does, on the scripts of the object that
        /// holds its body when that is another object (a parent). Disabled scripts get it too.
        /// </summary>
        private static void Send(GameObject go, Rigidbody2D body, string message, object arg)
        {
            SendTo(go, message, arg);
            if (body != null && body.gameObject != go)
            {
                SendTo(body.gameObject, message, arg);
            }
        }

        private static void SendTo(GameObject go, string message, object arg)
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (MonoBehaviour m in go.GetComponentsInChildren<MonoBehaviour>())
            {
                if (m != null && m.gameObject == go)
                {
                    scripts.Add(m);
                }
            }
            foreach (MonoBehaviour m in scripts)
            {
                if (m == null)
                {
                    continue;
                }
                MethodInfo method = FindMessage(m.GetType(), message, arg != null ? arg.GetType() : null);
                if (method == null)
                {
                    continue;
                }
                MessageDispatch.Invoke(m, method, method.GetParameters().Length == 0 ? null : new object[] { arg });
            }
        }

        /// <summary>
        /// The most derived method of that name taking the argument's type (any, for null) or nothing,
        /// private ones included.
        /// </summary>
        private static MethodInfo FindMessage(Type type, string name, Type argType)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo withArg = null;
                MethodInfo noArg = null;
                foreach (MethodInfo mi in t.GetMethods(flags))
                {
                    if (mi.Name != name)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = mi.GetParameters();
                    if (ps.Length == 1 && (argType == null || ps[0].ParameterType.IsAssignableFrom(argType)))
                    {
                        withArg = mi;
                    }
                    else if (ps.Length == 0)
                    {
                        noArg = mi;
                    }
                }
                if (withArg != null)
                {
                    return withArg;
                }
                if (noArg != null)
                {
                    return noArg;
                }
            }
            return null;
        }
    }
}

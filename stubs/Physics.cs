// Stand-in for the Unity engine (not Unity): 2D physics without gravity or solid collisions.
// Rigidbody2D.velocity moves its object each fixed step; overlapping box colliders, at least one
// a trigger, send OnTriggerEnter2D on the first step of a contact, OnTriggerStay2D on the steps
// after it and OnTriggerExit2D when it ends.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal Rect WorldRect()
        {
            Vector3 center = transform.TransformPoint(offset);
            Vector3 scale = transform.lossyScale;
            float hx = Math.Abs(size.x * scale.x) / 2;
            float hy = Math.Abs(size.y * scale.y) / 2;
            return new Rect(center.x - hx, center.y - hy, center.x + hx, center.y + hy);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    internal struct Rect
    {
        internal readonly float xMin;
        internal readonly float yMin;
        internal readonly float xMax;
        internal readonly float yMax;

        internal Rect(float xMin, float yMin, float xMax, float yMax)
        {
            this.xMin = xMin;
            this.yMin = yMin;
            this.xMax = xMax;
            this.yMax = yMax;
        }

        internal bool Overlaps(Rect o)
        {
            return xMin <= o.xMax && o.xMin <= xMax && yMin <= o.yMax && o.yMin <= yMax;
        }
    }

    internal static class Physics2D
    {
        internal static readonly List<(BoxCollider2D, BoxCollider2D)> contacts = new List<(BoxCollider2D, BoxCollider2D)>();

        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.InScene<Rigidbody2D>())
            {
                body.transform.position = body.transform.position + (Vector3)(body.velocity * Engine.FixedStep);
            }

            List<BoxCollider2D> live = Engine.InScene<BoxCollider2D>().FindAll(c => c.isActiveAndEnabled);
            Rect[] rects = live.ConvertAll(c => c.WorldRect()).ToArray();
            List<(BoxCollider2D, BoxCollider2D)> now = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    // Pairs form here whether or not either object has a Rigidbody2D. Unity sends
                    // trigger messages only when at least one of the two colliders has a
                    // Rigidbody2D attached.
                    if ((live[i].isTrigger || live[j].isTrigger) && rects[i].Overlaps(rects[j]))
                    {
                        now.Add((live[i], live[j]));
                    }
                }
            }
            foreach ((BoxCollider2D, BoxCollider2D) pair in contacts)
            {
                if (!Has(now, pair))
                {
                    Send(pair, "OnTriggerExit2D");
                }
            }
            foreach ((BoxCollider2D, BoxCollider2D) pair in now)
            {
                Send(pair, Has(contacts, pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            contacts.Clear();
            contacts.AddRange(now);
        }

        static bool Has(List<(BoxCollider2D, BoxCollider2D)> list, (BoxCollider2D a, BoxCollider2D b) pair)
        {
            return list.Contains(pair) || list.Contains((pair.b, pair.a));
        }

        static void Send((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            Tell(pair.a, pair.b, message);
            Tell(pair.b, pair.a, message);
        }

        static void Tell(BoxCollider2D self, BoxCollider2D other, string message)
        {
            if (self.destroyed)
            {
                return;
            }
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour b && b.isActiveAndEnabled)
                {
                    b.Send(message, other);
                }
            }
        }
    }
}

// Stand-in for Unity's 2D physics: Collider2D, CircleCollider2D and trigger enter/exit between overlapping circles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public sealed class CircleCollider2D : Collider2D
    {
        [SerializeField] float m_Radius = 0.5f;

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }
    }

    public static class Physics2D
    {
        internal static readonly List<(CircleCollider2D, CircleCollider2D)> touching = new List<(CircleCollider2D, CircleCollider2D)>();

        /// <summary>
        /// Unity sends trigger messages only when a collider is a trigger and a Rigidbody2D is
        /// involved. Here every pair of enabled circles on active objects whose circles overlap
        /// gets OnTriggerEnter2D and OnTriggerExit2D, in both directions.
        /// </summary>
        internal static void CheckTriggers()
        {
            List<CircleCollider2D> colliders = new List<CircleCollider2D>();
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    colliders.AddRange(go.GetComponents<CircleCollider2D>().Where(c => c.enabled));
                }
            }
            List<(CircleCollider2D, CircleCollider2D)> now = new List<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (Overlap(colliders[i], colliders[j]))
                    {
                        now.Add(colliders[i].id < colliders[j].id ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]));
                    }
                }
            }
            List<(CircleCollider2D, CircleCollider2D)> ended = touching.Where(p => !now.Contains(p)).ToList();
            List<(CircleCollider2D, CircleCollider2D)> started = now.Where(p => !touching.Contains(p)).ToList();
            touching.Clear();
            touching.AddRange(now);
            foreach ((CircleCollider2D a, CircleCollider2D b) in ended)
            {
                Send(a, b, "OnTriggerExit2D");
                Send(b, a, "OnTriggerExit2D");
            }
            foreach ((CircleCollider2D a, CircleCollider2D b) in started)
            {
                Send(a, b, "OnTriggerEnter2D");
                Send(b, a, "OnTriggerEnter2D");
            }
        }

        static void Send(CircleCollider2D self, CircleCollider2D other, string message)
        {
            if (!self.gameObject.destroyed)
            {
                Engine.CallOnAll(self.gameObject, message, other, true);
            }
        }

        static bool Overlap(CircleCollider2D a, CircleCollider2D b)
        {
            Vector3 pa = a.transform.position;
            Vector3 pb = b.transform.position;
            float dx = pa.x - pb.x;
            float dy = pa.y - pb.y;
            return Math.Sqrt(dx * dx + dy * dy) < a.radius * Scale(a) + b.radius * Scale(b);
        }

        static float Scale(CircleCollider2D c)
        {
            Vector3 s = c.transform.lossyScale;
            return Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }
    }
}

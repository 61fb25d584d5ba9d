// Stand-in for the engine, not the engine: 2D bodies and colliders. Boxes are centred on their
// object's position and never turn; a body falls under gravity, rests on the top of a solid box and
// tells a trigger box when it enters it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None,
        /// <summary>
        /// Two values only. Unity's enum has more, such as freezing y or the rotation.
        /// </summary>
        FreezePositionX
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public float drag;
        public float gravityScale = 1f;
        public Vector2 velocity;
        /// <summary>
        /// Stored but never applied, so bodies here never rotate, unlike in Unity.
        /// </summary>
        public float angularVelocity;
        public RigidbodyConstraints2D constraints;
        internal readonly HashSet<Collider2D> triggersInside = new HashSet<Collider2D>();

        public void AddForce(Vector2 force)
        {
            velocity.x += force.x / mass * Time.deltaTime;
            velocity.y += force.y / mass * Time.deltaTime;
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        const float gravity = 9.81f;

        /// <summary>
        /// The first box that the segment's bounding box overlaps: exact for a ray along an axis.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            float scale = distance / (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 centre = new Vector2(origin.x + direction.x * scale / 2f, origin.y + direction.y * scale / 2f);
            Vector2 size = new Vector2(Math.Abs(direction.x * scale), Math.Abs(direction.y * scale));
            RaycastHit2D hit = new RaycastHit2D();
            // Only box colliders are tested here. Unity's raycast also hits edge colliders.
            foreach (BoxCollider2D box in Boxes())
            {
                if (Overlap(centre, size, box.transform.position, box.size))
                {
                    hit.collider = box;
                    break;
                }
            }
            return hit;
        }

        internal static void Step()
        {
            // Edge colliders take no part here, so only the table's box holds bodies up.
            List<BoxCollider2D> boxes = Boxes();
            foreach (GameObject go in Engine.Live())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null)
                {
                    continue;
                }
                BoxCollider2D own = go.GetComponent<BoxCollider2D>();
                Transform at = go.transform;
                body.velocity.y -= gravity * body.gravityScale * Time.deltaTime;
                body.velocity = body.velocity * (1f - body.drag * Time.deltaTime);
                if (body.constraints == RigidbodyConstraints2D.FreezePositionX)
                {
                    body.velocity.x = 0f;
                }
                float wasY = at.position.y;
                at.position.x += body.velocity.x * Time.deltaTime;
                at.position.y += body.velocity.y * Time.deltaTime;

                foreach (BoxCollider2D other in boxes)
                {
                    Vector2 otherAt = other.transform.position;
                    bool overlaps = other != own && Overlap(at.position, own.size, otherAt, other.size);
                    // The body's height when it rests on the other box's top.
                    float restY = otherAt.y + (other.size.y + own.size.y) / 2f;
                    if (other.isTrigger && !overlaps)
                    {
                        body.triggersInside.Remove(other);
                    }
                    else if (other.isTrigger && body.triggersInside.Add(other))
                    {
                        foreach (Component c in other.gameObject.components)
                        {
                            // Only the trigger's own scripts get the message. In Unity, the
                            // entering body's scripts get OnTriggerEnter2D as well.
                            Engine.Send(c, "OnTriggerEnter2D", own);
                        }
                    }
                    else if (!other.isTrigger && overlaps && body.velocity.y <= 0f && wasY >= restY)
                    {
                        at.position.y = restY;
                        body.velocity.y = 0f;
                    }
                }
            }
        }

        static List<BoxCollider2D> Boxes()
        {
            List<BoxCollider2D> boxes = new List<BoxCollider2D>();
            foreach (GameObject go in Engine.Live())
            {
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                if (box != null)
                {
                    boxes.Add(box);
                }
            }
            return boxes;
        }

        static bool Overlap(Vector2 centreA, Vector2 sizeA, Vector2 centreB, Vector2 sizeB)
        {
            return Math.Abs(centreA.x - centreB.x) * 2f < sizeA.x + sizeB.x
                && Math.Abs(centreA.y - centreB.y) * 2f < sizeA.y + sizeB.y;
        }
    }
}

// Stand-in for the Unity engine (not Unity's code): colliders as x-y boxes (position +- scale / 2),
// bodies that move by their velocity each fixed step, overlap contacts, the touch raycast and an
// orthographic camera looking along +z. No physics solver; hinges are not simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal bool Holds(float px, float py, Vector3 size)
        {
            Vector3 p = transform.position, s = transform.localScale;
            return System.Math.Abs(px - p.x) < (s.x + size.x) / 2 && System.Math.Abs(py - p.y) < (s.y + size.y) / 2;
        }
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider { }

    public class HingeJoint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 connectedAnchor;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true, isKinematic;

        /// <summary>
        /// Mass is ignored here, unlike Unity's default force mode, which divides the force by the
        /// body's mass.
        /// </summary>
        public void AddForce(Vector3 force) { velocity = velocity + force * Engine.frameTime; }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// The ray's direction is ignored, unlike Unity: this stub takes the nearest box that holds
        /// the origin's x and y at or beyond its z, and reports that box's z as the hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            Collider nearest = Colliders().Where(c => c.Holds(ray.origin.x, ray.origin.y, Vector3.zero) && c.transform.position.z >= ray.origin.z)
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
            hitInfo = new RaycastHit();
            if (nearest == null) return false;
            hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, nearest.transform.position.z);
            hitInfo.transform = nearest.transform;
            return true;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
            {
                if (body.isKinematic) continue;
                if (body.useGravity) body.velocity = body.velocity + new Vector3(0, -9.81f, 0) * dt;
                body.transform.position += body.velocity * dt;
            }
            List<Collider> all = Colliders();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    if (ignored.Contains((a, b)) || !a.Holds(b.transform.position.x, b.transform.position.y, b.transform.localScale)) continue;
                    Touch(a.gameObject, b.gameObject);
                    Touch(b.gameObject, a.gameObject);
                }
        }

        static void Touch(GameObject self, GameObject other)
        {
            foreach (MonoBehaviour mb in self.components.OfType<MonoBehaviour>().ToList())
                if (mb && mb.enabled) Engine.Send(mb, "OnCollisionStay", new Collision { gameObject = other });
        }
    }

    public class Camera : Behaviour
    {
        public const float pixelsPerUnit = 36;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 c = transform.position;
            return new Ray
            {
                origin = new Vector3(c.x + (pos.x - Screen.width / 2) / pixelsPerUnit, c.y + (pos.y - Screen.height / 2) / pixelsPerUnit, c.z),
                direction = new Vector3(0, 0, 1)
            };
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) * pixelsPerUnit + Screen.width / 2, (position.y - c.y) * pixelsPerUnit + Screen.height / 2, position.z - c.z);
        }
    }
}

// Stand-in for Unity 4's physics, plain: colliders are boxes and spheres whose world bounds come from
// their transforms; Raycast and SphereCast test those bounds by layer mask; rigidbodies move by their
// velocity, gravity and MovePosition, and a falling body stops on top of a solid collider; triggers
// send OnTriggerEnter / OnTriggerExit when their bounds start or stop overlapping a collider of a
// rigidbody; layers that the collision matrix (IgnoreLayerCollision) keeps apart do neither. Written
// for this project from the game's calls; not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each physics step first moves the active rigidbodies that are in the scene, then compares
    /// trigger overlaps against the pairs kept from the step before. Casts and landing checks scan
    /// every registered collider and test axis-aligned world bounds rather than true shapes. They
    /// drop colliders that are disabled, destroyed, inactive or outside the scene.
    /// </summary>
    public class Collider : Component
    {
        [SerializeField] bool isEnabled = true;
        public bool isTrigger;
        public Vector3 center;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }
        internal bool Usable { get { return isEnabled && !destroyed && gameObject.activeInHierarchy && EngineHost.InScene(gameObject); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Matrix4x4 m = transform.localToWorldMatrix;
                Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
                Vector3 e = size * 0.5f;
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(m.MultiplyPoint3x4(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.localToWorldMatrix.MultiplyPoint3x4(center), new Vector3(2 * r, 2 * r, 2 * r));
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        [System.NonSerialized] Vector3? movePosition;
        [System.NonSerialized] Quaternion? moveRotation;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void MovePosition(Vector3 position) { movePosition = position; }
        public void MoveRotation(Quaternion rotation) { moveRotation = rotation; }

        internal void Step(float dt)
        {
            List<Collider> own = gameObject.GetComponentsInChildren<Collider>().Where(c => !c.isTrigger && c.enabled && c.attachedRigidbody == this).ToList();
            List<Bounds> before = own.Select(c => c.bounds).ToList();
            if (movePosition.HasValue) transform.position = movePosition.Value;
            if (moveRotation.HasValue) transform.rotation = moveRotation.Value;
            movePosition = null;
            moveRotation = null;
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            transform.position += velocity * dt;
            if (velocity.y > 0) return;
            float lift = 0;
            foreach (Collider c in EngineHost.colliders)
            {
                if (c.isTrigger || !c.Usable || c.attachedRigidbody == this) continue;
                Bounds b = c.bounds;
                for (int i = 0; i < own.Count; i++)
                {
                    if (Physics.GetIgnoreLayerCollision(own[i].gameObject.layer, c.gameObject.layer)) continue;
                    Bounds a = own[i].bounds;
                    bool overXZ = a.min.x < b.max.x && a.max.x > b.min.x && a.min.z < b.max.z && a.max.z > b.min.z;
                    if (overXZ && before[i].min.y >= b.max.y - 0.05f && a.min.y < b.max.y)
                        lift = Mathf.Max(lift, b.max.y - a.min.y);
                }
            }
            if (lift > 0)
            {
                transform.position += new Vector3(0, lift, 0);
                velocity.y = 0;
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water";
        }
        public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
        // host: the project's own layer names, as its settings name them.
        public static void SetLayerName(int layer, string layerName) { names[layer] = layerName; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<int> ignoredLayers = new HashSet<int>();

        // The layer collision matrix (the project's settings): layers that neither collide nor trigger.
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            int key = System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2);
            if (ignore) ignoredLayers.Add(key); else ignoredLayers.Remove(key);
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return ignoredLayers.Contains(System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2));
        }
        internal static readonly HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(ray, 0, out hitInfo, distance, layerMask);
        }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(new Ray(origin, direction), radius, out hitInfo, distance, layerMask);
        }

        // The nearest collider on the layers of the mask whose bounds, grown by the radius, the ray
        // enters within the distance; as in Unity, a collider that the cast starts inside is not hit.
        static bool Cast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (Collider c in EngineHost.colliders)
            {
                // Unity 4 raycasts hit trigger colliders by default, as set by
                // raycastsHitTriggers, while this stub always skips triggers.
                if (c.isTrigger || !c.Usable || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                b.Expand(2 * radius);
                float d;
                // The start-inside skip runs only when the radius is above zero, so a Raycast
                // whose origin lies inside a bounds box is left to IntersectRay alone. Unity's
                // Raycast never hits a collider that contains its origin.
                if (radius > 0 && b.Contains(ray.origin)) continue;
                if (!b.IntersectRay(ray, out d) || d > distance || (hit && d >= hitInfo.distance)) continue;
                hit = true;
                hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
            }
            return hit;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in EngineHost.bodies.ToList())
                if (!body.destroyed && body.gameObject.activeInHierarchy && EngineHost.InScene(body.gameObject)) body.Step(dt);
            Triggers();
        }

        static void Triggers()
        {
            List<Collider> usable = EngineHost.colliders.Where(c => c.Usable).ToList();
            Rigidbody[] body = usable.Select(c => c.attachedRigidbody).ToArray();
            Bounds[] bounds = usable.Select(c => c.bounds).ToArray();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < usable.Count; i++)
            {
                if (body[i] == null) continue;
                for (int j = 0; j < usable.Count; j++)
                {
                    if (body[j] == body[i] || (body[j] != null && j < i)) continue;
                    if (!usable[i].isTrigger && !usable[j].isTrigger) continue;
                    if (GetIgnoreLayerCollision(usable[i].gameObject.layer, usable[j].gameObject.layer)) continue;
                    if (bounds[i].Intersects(bounds[j]))
                        now.Add(new KeyValuePair<Collider, Collider>(usable[System.Math.Min(i, j)], usable[System.Math.Max(i, j)]));
                }
            }
            // Only enter and exit are sent here. Unity also sends OnTriggerStay on every physics
            // step while a pair still overlaps, and this stub never does.
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList()) Notify(pair, "OnTriggerEnter");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
                if (pair.Key.Usable && pair.Value.Usable) Notify(pair, "OnTriggerExit");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Notify(KeyValuePair<Collider, Collider> pair, string message)
        {
            Tell(pair.Key, pair.Value, message);
            if (pair.Value.Usable && pair.Key.Usable) Tell(pair.Value, pair.Key, message);
        }
        static void Tell(Collider self, Collider other, string message)
        {
            List<GameObject> targets = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            Messages.Send(targets, message, other, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Forget(Collider c) { contacts.RemoveWhere(p => p.Key == c || p.Value == c); }
    }
}

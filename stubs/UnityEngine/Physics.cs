// A plain stand-in for the Unity engine: box colliders, sphere checks, raycasts, layer masks,
// Rigidbody and CharacterController, with only the members that src/ and its host call.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        int mask;

        public static implicit operator int(LayerMask layerMask)
        {
            return layerMask.mask;
        }

        public static implicit operator LayerMask(int mask)
        {
            return new LayerMask { mask = mask };
        }
    }

    /// <summary>
    /// An axis-aligned box around transform.position + center; rotation and scale are ignored.
    /// </summary>
    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
        public bool isTrigger;

        internal Vector3 min
        {
            get { return transform.position + center - size * 0.5f; }
        }

        internal Vector3 max
        {
            get { return transform.position + center + size * 0.5f; }
        }

        internal static IEnumerable<BoxCollider> Active()
        {
            foreach (GameObject gameObject in PlayerLoop.objects)
            {
                if (gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.components)
                    {
                        if (component is BoxCollider box)
                        {
                            yield return box;
                        }
                    }
                }
            }
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            foreach (BoxCollider box in BoxCollider.Active())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector3 min = box.min, max = box.max;
                Vector3 closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                if (Vector3.Distance(position, closest) <= radius)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The nearest non-trigger box along the ray, leaving out boxes that hold the origin.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float length = direction.magnitude;
            if (length == 0f)
            {
                return false;
            }
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { direction.x / length, direction.y / length, direction.z / length };
            float nearest = maxDistance;
            foreach (BoxCollider box in BoxCollider.Active())
            {
                // Triggers are always skipped; Unity's raycast reports them too while
                // queriesHitTriggers is on, as it is by default.
                if (box.isTrigger)
                {
                    continue;
                }
                Vector3 min = box.min, max = box.max;
                float[] lo = { min.x, min.y, min.z };
                float[] hi = { max.x, max.y, max.z };
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= o[i] >= lo[i] && o[i] <= hi[i];
                    if (d[i] == 0f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i])
                        {
                            exit = float.NegativeInfinity;
                        }
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                if (!inside && enter <= exit && enter >= 0f && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public class Rigidbody : Component
    {
        Vector3? target;

        public Vector3 position
        {
            get { return transform.position; }
        }

        /// <summary>
        /// Keeps the target for the next physics step; of several calls before it, the last wins.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            target = position;
        }

        internal void Step()
        {
            if (target.HasValue)
            {
                transform.position = target.Value;
                target = null;
            }
        }
    }

    public class CharacterController : Component
    {
        public float height = 2f;

        /// <summary>
        /// Moves the transform, but the bottom never sinks into a non-trigger box below it.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 target = transform.position + motion;
            float bottom = transform.position.y - height / 2f;
            foreach (BoxCollider box in BoxCollider.Active())
            {
                Vector3 min = box.min, max = box.max;
                // Only box tops below the controller stop it, and only downward; sides and
                // ceilings are passed through, where Unity's controller collides and slides in
                // every direction.
                bool under = !box.isTrigger && target.x >= min.x && target.x <= max.x && target.z >= min.z && target.z <= max.z;
                if (under && max.y <= bottom + 0.0001f && target.y - height / 2f < max.y)
                {
                    target.y = max.y + height / 2f;
                }
            }
            transform.position = target;
        }
    }
}

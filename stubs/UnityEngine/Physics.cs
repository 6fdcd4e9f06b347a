// Stand-in for the Unity engine: bodies, colliders and BoxCast. There is no physics solver: bodies keep
// the velocity the scripts give them, and contacts come from the host through SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        /// <summary>A force over one physics step on a body of mass 1.</summary>
        public void AddForce(Vector3 force)
        {
            velocity += force * Engine.StepSeconds;
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// Sweeps a box along direction and finds the nearest active collider whose box (its position
        /// ± localScale / 2) it meets, leaving out those that the box overlaps at its start.
        /// </summary>
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo,
            Quaternion orientation, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (var gameObject in Engine.objects)
            {
                var collider = gameObject.GetComponent<Collider>();
                if (!collider || !gameObject.activeInHierarchy) continue;
                Vector3 reach = gameObject.transform.localScale * 0.5f + halfExtents;
                Vector3 offset = gameObject.transform.position - center;
                float enter = 0, leave = maxDistance;
                for (int axis = 0; axis < 3; axis++)
                {
                    float d = Axis(direction, axis), o = Axis(offset, axis), r = Axis(reach, axis);
                    if (d == 0)
                    {
                        if (Math.Abs(o) >= r) leave = -1;
                        continue;
                    }
                    float t1 = (o - r) / d, t2 = (o + r) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                bool startsInside = Math.Abs(offset.x) < reach.x && Math.Abs(offset.y) < reach.y && Math.Abs(offset.z) < reach.z;
                if (!startsInside && enter <= leave && enter < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = collider, distance = enter };
                }
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        /// <summary>One stable number per layer name.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }
}

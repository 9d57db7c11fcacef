// Plain stand-in for the Unity engine, which is not rebuilt here: box colliders, ray casts, the character
// controller, the animator and the camera.
using System.Collections.Generic;

namespace UnityEngine
{
    // an axis-aligned box about its transform's position
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// The box ignores the transform's rotation and scale and has no centre offset, all of
        /// which Unity's BoxCollider applies.
        /// </summary>
        internal Vector3 min { get { return transform.position - size * 0.5f; } }
        internal Vector3 max { get { return transform.position + size * 0.5f; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
    }

    public static class Physics
    {
        // the nearest box face hit within maxDistance; a ray starting inside a box does not hit it
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            hitInfo.distance = maxDistance;
            bool hit = false;
            Vector3 dir = direction.normalized;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                Vector3 min = box.min, max = box.max;
                float enter = 0, exit = maxDistance;
                int face = -1;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    if (dir[i] == 0)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i]) exit = -1;
                        continue;
                    }
                    float a = (min[i] - origin[i]) / dir[i], b = (max[i] - origin[i]) / dir[i];
                    if (System.Math.Min(a, b) > enter)
                    {
                        enter = System.Math.Min(a, b);
                        face = i;
                    }
                    exit = System.Math.Min(exit, System.Math.Max(a, b));
                }
                if (face >= 0 && enter <= exit && enter <= hitInfo.distance)
                {
                    hit = true;
                    hitInfo.distance = enter;
                    hitInfo.point = origin + dir * enter;
                    hitInfo.normal = Vector3.zero;
                    hitInfo.normal[face] = dir[face] > 0 ? -1 : 1;
                }
            }
            return hit;
        }
    }

    // a fixed box about its transform that does not pass into box colliders
    public class CharacterController : Component
    {
        public float radius = 0.5f;
        public float height = 2;
        public bool isGrounded { get; private set; }

        /// <summary>
        /// Here the motion is applied one axis at a time and stops flat at a face, with none of
        /// Unity's slope limit or step offset.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 half = new Vector3(radius, height / 2, radius);
            Vector3 p = transform.position;
            isGrounded = false;
            for (int i = 0; i < 3; i++)
            {
                if (motion[i] == 0) continue;
                p[i] += motion[i];
                foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
                {
                    Vector3 min = box.min, max = box.max;
                    bool overlap = true;
                    for (int j = 0; j < 3; j++)
                    {
                        overlap &= p[j] + half[j] > min[j] && p[j] - half[j] < max[j];
                    }
                    if (overlap)
                    {
                        // stopped at the face it came against; grounded when that is a top
                        p[i] = motion[i] > 0 ? min[i] - half[i] : max[i] + half[i];
                        isGrounded |= i == 1 && motion[i] < 0;
                    }
                }
            }
            transform.position = p;
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }

    public class Camera : Component { }
}

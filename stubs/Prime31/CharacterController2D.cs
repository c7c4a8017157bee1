// Stand-in for Prime31's CharacterController2D (outside code, not served): a small working replacement
// written from its callers. It moves its object beside a BoxCollider2D, stopped by the solid platforms.
using System;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public class CharacterController2D : MonoBehaviour
    {
        const float skin = 0.02f;

        public LayerMask platformMask;
        /// <summary>
        /// Never read here, whereas Prime31's controller skips one-way platforms during that move
        /// and then clears the flag.
        /// </summary>
        public bool ignoreOneWayPlatformsThisFrame;
        public Vector3 velocity;
        public bool isGrounded { get; private set; }

        public event Action<RaycastHit2D> onControllerCollidedEvent;
        public event Action<Collider2D> onTriggerEnterEvent;
        public event Action<Collider2D> onTriggerExitEvent;

        /// <summary>
        /// Resolves x and then y against platform box bounds only, while Prime31's controller casts
        /// rays and also handles slopes.
        /// </summary>
        public void move(Vector3 deltaMovement)
        {
            var start = transform.position;
            var box = GetComponent<BoxCollider2D>();
            var platforms = Physics2D.Boxes(platformMask).Where(o => !o.isTrigger && !ReferenceEquals(o, box)).ToList();
            isGrounded = false;
            for (int axis = 0; axis < 2; axis++)
            {
                float wanted = axis == 0 ? deltaMovement.x : deltaMovement.y, allowed = wanted;
                Collider2D blocker = null;
                var (min, max) = box.Bounds();
                foreach (var other in platforms)
                {
                    var (omin, omax) = other.Bounds();
                    bool across = axis == 0
                        ? min.y < omax.y - skin && max.y > omin.y + skin
                        : min.x < omax.x - skin && max.x > omin.x + skin;
                    if (!across) continue;
                    float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                    float olo = axis == 0 ? omin.x : omin.y, ohi = axis == 0 ? omax.x : omax.y;
                    if (wanted > 0 && olo >= hi - skin && olo - hi < allowed) { allowed = Math.Max(0f, olo - hi); blocker = other; }
                    if (wanted < 0 && ohi <= lo + skin && ohi - lo > allowed) { allowed = Math.Min(0f, ohi - lo); blocker = other; }
                }
                transform.position += axis == 0 ? new Vector3(allowed, 0f, 0f) : new Vector3(0f, allowed, 0f);
                if (blocker is null) continue;
                if (axis == 1 && wanted < 0) isGrounded = true;
                var normal = axis == 0 ? new Vector2(-Math.Sign(wanted), 0f) : new Vector2(0f, -Math.Sign(wanted));
                onControllerCollidedEvent?.Invoke(new RaycastHit2D { collider = blocker, normal = normal, point = transform.position });
            }
            if (Time.deltaTime > 0f) velocity = (transform.position - start) / Time.deltaTime;
        }

        void OnTriggerEnter2D(Collider2D col) => onTriggerEnterEvent?.Invoke(col);
        void OnTriggerExit2D(Collider2D col) => onTriggerExitEvent?.Invoke(col);
    }
}

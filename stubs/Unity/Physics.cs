// Stand-in for Unity's 2D physics queries (UnityEngine.Physics2D): box colliders, line casts and the
// bounds that the engine stand-in's trigger pass and the CharacterController2D replacement use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        internal (Vector2 min, Vector2 max) Bounds()
        {
            var t = go.transform;
            var center = (Vector2)t.position + offset;
            var half = new Vector2(Math.Abs(size.x * t.localScale.x), Math.Abs(size.y * t.localScale.y)) * 0.5f;
            return (center - half, center + half);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point, normal;
        public float distance;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => !(hit.collider is null);
    }

    public static class Physics2D
    {
        internal static IEnumerable<BoxCollider2D> Boxes(int layerMask) =>
            Engine.Live().Where(g => (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.components).OfType<BoxCollider2D>().Where(c => c.enabled && !c.destroyed);

        /// <summary>
        /// Only enabled BoxCollider2D components from Boxes are tested, as boxes aligned to the
        /// axes (Bounds ignores rotation), unlike Unity, which tests every enabled 2D collider
        /// shape and turns boxes with their object.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var best = new RaycastHit2D();
            float bestT = float.MaxValue;
            var d = end - start;
            foreach (var box in Boxes(layerMask))
            {
                var (min, max) = box.Bounds();
                float enter = 0f, exit = 1f;
                var normal = new Vector2();
                bool miss = false;
                for (int axis = 0; axis < 2 && !miss; axis++)
                {
                    float s = axis == 0 ? start.x : start.y, dd = axis == 0 ? d.x : d.y;
                    float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                    if (Math.Abs(dd) < 1e-9f) { miss = s < lo || s > hi; continue; }
                    float t1 = (lo - s) / dd, t2 = (hi - s) / dd;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > enter)
                    {
                        enter = t1;
                        normal = axis == 0 ? new Vector2(-Math.Sign(dd), 0f) : new Vector2(0f, -Math.Sign(dd));
                    }
                    exit = Math.Min(exit, t2);
                    miss = enter > exit;
                }
                if (miss || enter >= bestT) continue;
                bestT = enter;
                best = new RaycastHit2D { collider = box, point = start + d * enter, normal = normal, distance = d.magnitude * enter };
            }
            return best;
        }
    }
}

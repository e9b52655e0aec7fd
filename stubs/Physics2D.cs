// Stand-in for Unity's 2D physics (Collider2D, Physics2D.Raycast, RaycastHit2D): axis-aligned boxes, no simulation.
using System;
using StandIn;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        public Vector2 offset { get; set; }
        public bool isTrigger { get; set; }

        internal Vector2 Center => (Vector2)transform.position + offset;

        internal bool Contains(Vector2 point)
        {
            Vector2 c = Center;
            return Math.Abs(point.x - c.x) <= Math.Abs(size.x) / 2 && Math.Abs(point.y - c.y) <= Math.Abs(size.y) / 2;
        }

        internal bool Overlaps(Vector2 a, Collider2D other, Vector2 b)
        {
            return Math.Abs(a.x - b.x) < (Math.Abs(size.x) + Math.Abs(other.size.x)) / 2
                && Math.Abs(a.y - b.y) < (Math.Abs(size.y) + Math.Abs(other.size.y)) / 2;
        }

        internal override void CopyState(Component source, Func<object, object> remap)
        {
            base.CopyState(source, remap);
            Collider2D c = (Collider2D)source;
            size = c.size;
            offset = c.offset;
            isTrigger = c.isTrigger;
        }
    }

    public struct RaycastHit2D
    {
        internal RaycastHit2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        // Only the point origin is tested: the rays the scripts cast run along z through a 2D scene.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            // Direction and distance are ignored here, and only the collider at the origin point
            // is returned; Unity's Physics2D.Raycast sweeps along direction up to distance.
            return new RaycastHit2D(Engine.Pick(origin));
        }
    }
}

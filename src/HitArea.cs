/*
 * Collision shapes that read their owner's position, and for rectangles its angle, every time they
 * are tested, so they never need updating when the owner moves. Every test is made against a
 * circle: circle against circle compares the distance between centres with the sum of the radii. A
 * rectangle is turned into the owner's frame and measured from its nearest point.
 */
using System;
using Microsoft.Xna.Framework;

namespace atela {
    /// <summary>
    /// 当たり判定．持ち主の位置(と角度)を判定のたびに読む
    /// </summary>
    abstract class HitArea {
        /// <summary>
        /// The Mover whose pos (and angle) the shape uses; fixed at construction.
        /// </summary>
        public Mover owner { get; private set; }
        public HitArea(Mover owner_) {
            owner = owner_;
        }
        // 円と触れているか
        public abstract bool Touches(HitAreaCircle circle);
    }

    class HitAreaCircle : HitArea {
        public float hitRadius;
        public HitAreaCircle(float radius, Mover owner_) : base(owner_) {
            hitRadius = radius;
        }
        /// <summary>
        /// Uses &lt;=, so circles that just touch count as a hit.
        /// </summary>
        public override bool Touches(HitAreaCircle circle) {
            return Vector2.Distance(owner.pos, circle.owner.pos) <= hitRadius + circle.hitRadius;
        }
    }

    /// <summary>
    /// 持ち主の角度に沿ってhitRangeX，直交方向にhitRangeYだけ中心から両側に広がる長方形
    /// </summary>
    class HitAreaRectangle : HitArea {
        public float hitRangeX;
        public float hitRangeY;
        public HitAreaRectangle(float rangeX, float rangeY, Mover owner_) : base(owner_) {
            hitRangeX = rangeX;
            hitRangeY = rangeY;
        }
        public override bool Touches(HitAreaCircle circle) {
            // 円の中心を長方形の座標系に移し，長方形内の最も近い点との距離を測る
            Vector2 d = circle.owner.pos - owner.pos;
            float cos = (float)Math.Cos(owner.angle);
            float sin = (float)Math.Sin(owner.angle);
            // Rotates d by minus the owner's angle. For angle π/2 and d = (0,50), local becomes
            // (50,0), which lies along the rectangle's X range.
            Vector2 local = new Vector2(d.X * cos + d.Y * sin, -d.X * sin + d.Y * cos);
            // Clamping gives the closest point of the rectangle. Continuing the example with
            // hitRangeX 5, nearest is (5,0), 45 away; a centre inside the rectangle gives a
            // distance of 0.
            Vector2 nearest = Vector2.Clamp(local, new Vector2(-hitRangeX, -hitRangeY), new Vector2(hitRangeX, hitRangeY));
            return Vector2.Distance(local, nearest) <= circle.hitRadius;
        }
    }
}

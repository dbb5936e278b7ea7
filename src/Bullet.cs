/*
 * Bullets are Movers that can be grazed only once, because both a hit and a graze clear grazable
 * before the base handler runs. A laser is built as a chain of segments. On its first update each
 * piece adds one more segment at its own position with the same speed, angle and size, and a
 * length one lower. So a piece of length n leads to n further segments over the following updates,
 * and every segment flies straight. Only a segment spawned by a piece whose length is a multiple
 * of 7 is a LaserBody with a hit area; the rest are LaserDamy pieces that only draw. LaserTail
 * spawns nothing and is drawn turned a quarter turn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace atela {
    class Bullet : Mover {
        public Bullet(WorkerManager workers_) : base(workers_) {
            grazable = true;
        }

        public override void Hit() {
            // Clearing grazable first means a bullet that has hit no longer advances its graze
            // flags in Mover.Update.
            grazable = false;
            base.Hit();
        }

        public override void Graze(Mover grazeObject) {
            // Nothing shown sets grazable back to true, so a bullet gives at most one graze.
            grazable = false;
            base.Graze(grazeObject);
        }
    }

    class LaserTop : Bullet {
        /// <summary>
        /// Number of segments still to follow behind this piece; each spawned segment gets one
        /// less, and 0 ends the chain.
        /// </summary>
        protected int length;
        protected int speedInt;
        /// <summary>
        /// Vertical draw scale is size/40, and LaserBody uses it as its second hit range.
        /// </summary>
        protected int size;

        /// <summary>
        /// Guards the one-time spawn; LaserTail sets it in its constructor to switch spawning off.
        /// </summary>
        protected bool added = false;

        public LaserTop(Vector2 pos_, int length_, int size_, int speed_, double angle_, WorkerManager workers_) : base(workers_) {
            pos = pos_;
            length = length_;
            speedInt = speed_;
            angle = angle_;
            size = size_;
        }

        public override void Update() {
            // cnt is still 0 on the first update because base.Update, which increments it, runs at
            // the end.
            if (cnt == 0 && !added) {
                added = true;
                if (length > 0) {
                    // Example for a top of length 14: 14 is a multiple of 7, so it adds a
                    // LaserBody of length 13. That adds LaserDamy 12, and so on down to 8, which
                    // adds LaserDamy 7. Piece 7 adds LaserBody 6, then the LaserDamy pieces run
                    // down to length 0, which adds nothing. That gives 14 segments, of which the
                    // two with lengths 13 and 6 can hit.
                    if (length % 7 == 0) {
                        workers.Add(new LaserBody(pos, length - 1, size, speedInt, angle, workers));
                    }
                    else {
                        workers.Add(new LaserDamy(pos, length - 1, size, speedInt, angle, workers));
                    }
                }
            }
            // Bullets keep ExistRayer.All from Mover, so this Move is never clamped to the field.
            Move(angle, speedInt);

            base.Update();
        }

        public override void Render() {
            // The 10×80 texture is rotated by angle around its centre and stretched vertically by
            // size/40, so size 40 keeps its 80-pixel height and size 20 halves it.
            Renderer.sprite.Draw(
                Renderer.laserTop,
                pos,
                new Rectangle(0, 0, 10, 80),
                Color.White,
                (float)angle,
                new Vector2(5.5f, 40.5f),
                new Vector2(1, size / 40f),
                SpriteEffects.None,
                LayerDepth.Bullet + 0.01f
                );

            base.Render();
        }
    }

    /// <summary>
    /// A LaserDamy sets no hit area. It draws a 1-pixel-wide strip of the body texture and, unlike
    /// LaserTop, does not call base.Render.
    /// </summary>
    class LaserDamy : LaserTop {
        public LaserDamy(Vector2 pos_, int length_, int size_, int speed_, double angle_, WorkerManager workers_) : base(pos_, length_, size_, speed_, angle_, workers_) { }
        public override void Render() {
            Renderer.sprite.Draw(
                Renderer.laserBody,
                pos,
                new Rectangle(0, 0, 1, 80),
                Color.White,
                (float)angle,
                new Vector2(5.5f, 40.5f),
                new Vector2(1, size / 40f),
                SpriteEffects.None,
                LayerDepth.Bullet + 0.01f
                );
        }
    }

    class LaserBody : LaserDamy {
        public LaserBody(Vector2 pos_, int length_, int size_, int speed_, double angle_, WorkerManager workers_) : base(pos_, length_, size_, speed_, angle_, workers_) {
            // Only LaserBody pieces get a hit area: a rectangle with ranges 5 and size_.
            hitArea = new HitAreaRectangle(5, size_, this);
        }

        public override void Render() {
            Renderer.sprite.Draw(
                Renderer.laserBody,
                pos,
                new Rectangle(0, 0, 1, 80),
                Color.White,
                (float)angle,
                new Vector2(5.5f, 40.5f),
                new Vector2(1, size / 40f),
                SpriteEffects.None,
                LayerDepth.Bullet + 0.01f
                );
        }
    }

    class LaserTail : LaserTop {
        public LaserTail(Vector2 pos_, int length_, int size_, int speed_, double angle_, WorkerManager workers_) : base(pos_, length_, size_, speed_, angle_, workers_) {
            length = 0;
            // With added already true, the spawn branch in LaserTop.Update never runs for a tail.
            added = true;
        }

        public override void Render() {
            // Same sprite as the top, but drawn at angle plus π/2.
            Renderer.sprite.Draw(
                Renderer.laserTop,
                pos,
                new Rectangle(0, 0, 10, 80),
                Color.White,
                (float)(angle + Math.PI / 2),
                new Vector2(5.5f, 40.5f),
                new Vector2(1, size / 40f),
                SpriteEffects.None,
                LayerDepth.Bullet + 0.01f
                );
        }
    }
}

/*
 * Defines short-lived visual effects that move in a straight line each frame and die once their
 * count reaches a fixed lifetime. They have no hit area and cannot be grazed. Subclasses only
 * choose the lifetime, direction, speed and sprite. One subclass also leaves a point item behind
 * when it dies. Fade gives the shared colour that dims as the lifetime runs out.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace atela {
    /// <summary>
    /// エフェクト．決まったフレーム数だけ進んで消える．当たり判定もかすりもない
    /// </summary>
    class Effect : Mover {
        /// <summary>
        /// Number of frames the effect lives, compared against cnt on every Update; also the
        /// divisor in Fade and in the shrinking circle, so it must not be zero.
        /// </summary>
        protected int lifeTime;
        public Effect(Vector2 pos_, double angle_, double speed_, int lifeTime_, WorkerManager workers_)
            : base(workers_) {
            kind = Kind.effect;
            grazable = false;
            pos = pos_;
            beforePos = pos;
            angle = angle_;
            speed = speed_;
            lifeTime = lifeTime_;
        }

        /// <summary>
        /// Moves first, then runs the base update, then checks cnt, so the lifetime test sees the
        /// count left by base.Update.
        /// </summary>
        public override void Update() {
            Move(angle, speed);
            base.Update();
            if (cnt >= lifeTime) {
                Die();
            }
        }

        // 寿命に応じて薄くなる色
        protected Color Fade {
            // Scales every channel of white by the share of life left. For lifeTime 20 at cnt 5
            // this gives 0.75, and at cnt 20 it gives 0.
            get { return Color.White * (1 - cnt / (float)lifeTime); }
        }
    }

    // アイテム出現の予告．消えるときにその場にポイントアイテムを置く
    class AddItemEffect : Effect {
        /// <summary>
        /// Angle 0 and speed 0 keep the warning in place, so the item appears exactly where the
        /// warning was shown; the lifetime is 40 frames.
        /// </summary>
        public AddItemEffect(Vector2 pos_, WorkerManager workers_)
            : base(pos_, 0, 0, 40, workers_) {
        }

        /// <summary>
        /// The item goes through workers.Add, so it joins the item list at the end of the frame and
        /// is not scanned during the current one.
        /// </summary>
        public override void Die() {
            workers.Add(new PointItem(pos, workers));
            base.Die();
        }

        /// <summary>
        /// A 60x60 source with origin (30,30) centres the circle on pos; a scale of 1 - cnt/40
        /// shrinks it to nothing as death nears.
        /// </summary>
        public override void Render() {
            // 40フレームで半径30から0に縮む円
            Renderer.sprite.Draw(Renderer.circleEffect, pos, new Rectangle(0, 0, 60, 60), Color.White, 0,
                new Vector2(30, 30), 1 - cnt / (float)lifeTime, SpriteEffects.None, LayerDepth.GroundEffect);
        }
    }

    // かすりの粒．ランダムな方向に飛ぶ
    class GrazeEffect : Effect {
        protected Texture2D texture;
        /// <summary>
        /// The direction is drawn from Global.random, so every graze particle takes a value from
        /// the same random sequence the game shares.
        /// </summary>
        public GrazeEffect(Vector2 pos_, WorkerManager workers_)
            : base(pos_, Global.random.NextDouble() * Math.PI * 2, 3, 20, workers_) {
            texture = Renderer.graze;
        }

        public override void Render() {
            Renderer.sprite.Draw(texture, pos, new Rectangle(0, 0, 8, 8), Fade, 0,
                new Vector2(4, 4), 1, SpriteEffects.None, LayerDepth.AirEffect);
        }
    }

    // 収束かすりの粒
    class GrazeEffectStrong : GrazeEffect {
        /// <summary>
        /// Same motion and lifetime as GrazeEffect; only the texture is swapped after the base
        /// constructor has set it.
        /// </summary>
        public GrazeEffectStrong(Vector2 pos_, WorkerManager workers_)
            : base(pos_, workers_) {
            texture = Renderer.grazeStr;
        }
    }

    // 自機の破片．i * π/4 の方向に飛ぶ
    class PlayerFragment : Effect {
        /// <summary>
        /// i selects a multiple of π/4: i = 0 flies right, i = 2 flies down on screen. Each
        /// fragment lives 90 frames at speed 3.
        /// </summary>
        public PlayerFragment(Vector2 pos_, double i, WorkerManager workers_)
            : base(pos_, i * Math.PI / 4, 3, 90, workers_) {
        }

        public override void Render() {
            // The sprite is rotated by the travel angle, so each fragment points along its own
            // path while fading.
            Renderer.sprite.Draw(Renderer.playerFragment, pos, new Rectangle(0, 0, 12, 12), Fade, (float)angle,
                new Vector2(6, 6), 1, SpriteEffects.None, LayerDepth.AirEffect);
        }
    }
}

/*
 * Enemy behaviour, tied to the shared Score.Level. The base Enemy moves each instance in along its
 * spawn angle while the level is inside its window and retreats once the level reaches the end of
 * that window. EnemyBlue adds a repeating per-frame cycle of drifting, firing and picking a new
 * drift. Its subclasses only change the aim, the projectile and the sprite column.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace atela
{
    /// <summary>
    /// Enemy.Update runs the level-driven approach or retreat before Mover's own update.
    /// </summary>
    class Enemy : Mover
    {
        /// <summary> 敵機の初期角度 </summary>
        protected Vector2 moveAngle;

        /// <summary> 弾発射間隔フレーム数 </summary>
        protected int attackSpan;

        /// <summary> 出現する地帯 </summary>
        protected int startLevel;

        /// <summary> 引き返す地帯 </summary>
        protected int endLevel;

        /// <summary> 生成する際の角度 </summary>
        protected double startAngle;

        /// <summary> 生成時の角度が縦であるか </summary>
        protected bool startVartical;

        /// <summary> 指定の位置に到着したか </summary>
        protected bool isOnPosition = false;


        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="workers_">自分の投げ先</param>
        public Enemy(WorkerManager workers_) : base(workers_)
        {
            // Both levels default to 999, so the Apploach_and_Escape window stays closed until
            // Score.Level reaches 999, unless a subclass sets its own levels.
            kind = Kind.enemy;
            grazable = true;

            startLevel = 999;
            endLevel = 999;
            // startAngle still holds its default 0 here, so this branch always sets startVartical
            // to true. EnemyBlue repeats the test after it assigns startAngle.
            if (startAngle == 0 || startAngle == Math.PI)
            {
                startVartical = true;
            }
            else
            {
                startVartical = false;
            }
        }

        /// <summary>
        /// 毎フレーム
        /// </summary>
        public override void Update()
        {
            Apploach_and_Escape(startLevel, endLevel);

            base.Update();
        }

        /// <summary>
        /// かすめ
        /// 自分の種類が敵である場合のみ定義
        /// </summary>
        /// <param name="grazeObject"></param>
        public override void Graze(Mover grazeObject)
        {
            // The graze flag is cleared before the base reaction runs, so this enemy reports no
            // graze state after the first one.
            grazable = false;   // かすめ重複反応禁止
            base.Graze(grazeObject);
        }

        /// <summary>
        /// 接近⇔退避
        /// </summary>
        /// <param name="apploachLevel">現れるべき場所 0を近く</param>
        /// <param name="escapeLevel">遠ざかるべき場所</param>
        protected void Apploach_and_Escape(int apploachLevel, int escapeLevel)
        {
            // There are three cases. Below apploachLevel nothing happens. From apploachLevel up
            // to, but not including, escapeLevel the enemy approaches. At escapeLevel and above it
            // retreats. Example: with levels 2 and 5, Score.Level 3 approaches and Score.Level 5
            // retreats.
            if (Score.Level >= apploachLevel && Score.Level < escapeLevel)
            {
                if (!isOnPosition)
                {
                    // The enemy steps one unit per frame along startAngle until its position lies
                    // inside the enemy lane rectangle. After that isOnPosition stays true and no
                    // more approach steps are taken.
                    if (pos.X < Global.EnemyLaneLeft ||
                        pos.X > Global.EnemyLaneRight ||
                        pos.Y < Global.EnemyLaneUp ||
                        pos.Y > Global.EnemyLaneDown)
                    {
                        // 指定の位置に行くまでとにかく生成時の方向に進む
                        Move(startAngle, 1);
                    }
                    else
                    {
                        isOnPosition = true;
                    }
                }
            }
            else if (Score.Level >= escapeLevel)
            {
                // Clearing isOnPosition stops EnemyBlue's drift and attack cycle while the enemy
                // backs away along the reversed angle, startAngle + π.
                isOnPosition = false;
                Move(startAngle + Math.PI, 1);

                // 遠くまで行ったら削除
                if (pos.X < -50 ||
                    pos.X > Global.FieldEndX + 200 ||
                    pos.Y < - 50 ||
                    pos.Y > Global.FieldEndY + 200)
                {
                    existOutOfWindow = false;
                }
            }
        }

        /// <summary>
        /// 速度を決める
        /// </summary>
        protected void DesideSpeed()
        {
            // Picks a new drift vector along one axis only. Enemies whose start angle was vertical
            // drift on Y, and all others drift on X. Random.Next excludes its upper bound:
            // Next(1,3) gives 1 or 2, and Next(-2,0) gives -2 or -1.
            if (startVartical)
            {
                // Within 100 px of the upper lane edge the drift is forced positive, and within
                // 100 px of the lower edge it is forced negative, so the enemy moves back toward
                // the middle of the lane.
                if (pos.Y < Global.EnemyLaneUp + 100)
                {
                    moveAngle = new Vector2(0, Global.random.Next(1, 3));
                }
                else if (pos.Y > Global.EnemyLaneDown - 100)
                {
                    moveAngle = new Vector2(0, Global.random.Next(-2, 0));
                }
                else
                {
                    // In the middle, Next(-2,3) gives a value from -2 to 2. A 0 is re-rolled once,
                    // so a second 0 is kept and the enemy stays still for that cycle.
                    moveAngle = new Vector2(0, Global.random.Next(-2, 3));
                    if (moveAngle.Y == 0)
                    {
                        moveAngle = new Vector2(0, Global.random.Next(-2, 3));
                    }
                }
            }
            else
            {
                // Same rule as the vertical case, applied to the left and right lane edges.
                if (pos.X < Global.EnemyLaneLeft + 100)
                {
                    moveAngle = new Vector2(Global.random.Next(1, 3), 0);
                }
                else if (pos.X > Global.EnemyLaneRight - 100)
                {
                    moveAngle = new Vector2(Global.random.Next(-2, 0), 0);
                }
                else
                {
                    moveAngle = new Vector2(Global.random.Next(-2, 3), 0);
                    if (moveAngle.X == 0)
                    {
                        moveAngle = new Vector2(Global.random.Next(-2, 3), 0);
                    }
                }
            }
        }

        /// <summary>
        /// 攻撃
        /// </summary>
        protected virtual void Attack()
        {
        }
    }


    /// <summary>
    /// テスト敵 ヒットエリアを矩形にする
    /// </summary>
    class TestEnemy : Enemy
    {
        /// <summary>
        /// Reset at the start of every Update and set by Hit, so it stays true only if Hit runs
        /// after that reset within the frame.
        /// </summary>
        private bool hitting = false;

        public TestEnemy(WorkerManager workers_): base(workers_)
        {
            hitArea = new HitAreaRectangle(30, 30, this);
            kind = Kind.enemy;
            // Starts at the left edge of the field, halfway down the window.
            pos = new Vector2(Global.FieldStartX, Global.WindowY / 2);
        }

        public override void Update()
        {
            hitting = false;

            base.Update();

            // Adds a NormalBullet at its own position every 60 frames.
            if (cnt % 60 == 0)
            {
                workers.Add(new NormalBullet(pos, 2, 0, 10, workers));
            }
        }

        public override void Hit()
        {
            hitting = true;
            base.Hit();
        }

        public override void Render()
        {
            // The hit area is outlined in red while hitting is set, and drawn in the default
            // colour otherwise.
            if (hitting)
            {
                ShowHitArea(Color.Red);
            }
            else
            {
                ShowHitArea();
            }

            base.Render();
        }
    }



    /// <summary>
    /// 青色の敵 弱いやつ
    /// </summary>
    class EnemyBlue : Enemy
    {

        /// <summary>
        /// 初期化
        /// </summary>
        public EnemyBlue(Vector2 pos_, double angle_, WorkerManager workers_, int startLevel_, int endLevel_) : base (workers_)
        {
            speed = 1;
            attackSpan = 150;
            ableToGoOut = true;
            startLevel = startLevel_;
            endLevel = endLevel_;

            pos = pos_;
            angle = angle_;
            startAngle = angle_;
            // This overrides the base constructor's grazable = true.
            grazable = false;

            hitArea = new HitAreaRectangle(36, 36, this);
            // The enemy stays alive off-screen until the retreat branch of Apploach_and_Escape
            // clears this flag.
            existOutOfWindow = true;

            // startVartical is recomputed now that startAngle holds the real spawn angle. Angles 0
            // and π give drift on Y, and any other angle gives drift on X.
            if (startAngle == 0 || startAngle == Math.PI)
            {
                startVartical = true;
            }
            else
            {
                startVartical = false;
            }
        }

        /// <summary>
        /// 毎フレーム
        /// </summary>
        public override void Update()
        {
            // The cycle repeats every attackSpan frames once the enemy is on position. With
            // attackSpan 150, cnt % 150 from 0 to 129 drifts. Frame 140 fires, frame 149 picks the
            // next drift, and the other frames idle. moveAngle starts as (0,0), so drifting does
            // nothing until DesideSpeed first runs.
            if (isOnPosition)
            {
                if (cnt % attackSpan < attackSpan - 20)
                {
                    // A drift step is skipped whenever it would cross the field bounds, so the
                    // enemy waits in place until the next DesideSpeed call.
                    if (!GoingToOutside())
                    {
                        Move(moveAngle);
                    }
                }
                else if (cnt % attackSpan == attackSpan - 10)
                {
                    Attack();
                }
                else if (cnt % attackSpan == attackSpan - 1)
                {
                    DesideSpeed();
                }
            }
            base.Update();
        }

        /// <summary>
        /// 攻撃
        /// </summary>
        protected override void Attack()
        {
            // The bullet spawns 35 px ahead of the centre along angle, because (35,0) is rotated
            // by angle, so it leaves from the cannon's muzzle.
            workers.Add(new NormalBullet(pos + Utility.RotateVector2(new Vector2(35, 0), angle), 1.5, angle, 8, workers));
        }

        /// <summary>
        /// 場外に進む動きであるかどうか
        /// </summary>
        /// <returns>場外に進む動きかどうか</returns>
        protected bool GoingToOutside()
        {
            // Only the axis the enemy drifts on is checked, using the position after one more
            // moveAngle step.
            if (startVartical)
            {
                return pos.Y + moveAngle.Y < Global.FieldStartY ||
                       pos.Y + moveAngle.Y > Global.FieldEndY;
            }
            else
            {
                return pos.X + moveAngle.X < Global.FieldStartX ||
                       pos.X + moveAngle.X > Global.FieldEndX;
            }
        }

        public override void Render()
        {
            // Body and cannon share an 80×80 frame with origin 40.5, which centres both on pos.
            // Only the cannon is rotated by angle, and it is drawn at a depth 0.01 smaller than
            // the body. EnemyOrange and EnemyRed read frames 80 and 160 px to the right in the
            // same textures.
            Renderer.sprite.Draw(Renderer.enemyStand,
                                                            pos,
                                                            new Rectangle(0, 0, 80, 80),
                                                            Color.White,
                                                            0,
                                                            new Vector2(40.5f ,40.5f),
                                                            1,
                                                            SpriteEffects.None,
                                                            LayerDepth.Enemy);
            Renderer.sprite.Draw(Renderer.canon,
                                                            pos,
                                                            new Rectangle(0, 0, 80, 80),
                                                            Color.White,
                                                            (float)angle,
                                                            new Vector2(40.5f, 40.5f),
                                                            1,
                                                            SpriteEffects.None,
                                                            LayerDepth.Enemy - 0.01f);
            base.Render();
        }
    }


    /// <summary>
    /// オレンジ色の敵 コッチ見てくる
    /// </summary>
    class EnemyOrange : EnemyBlue
    {

        /// <summary>
        /// 初期化
        /// </summary>
        public EnemyOrange(Vector2 pos_, double angle_, WorkerManager workers_, int startLevel_, int endLevel_) : base (pos_, angle_, workers_, startLevel_, endLevel_)
        {
        }

        /// <summary>
        /// 毎フレーム
        /// </summary>
        public override void Update()
        {
            // angle is set before EnemyBlue's cycle runs, so the cannon sprite and each Attack use
            // the angle Utility.RadToPlayer gives, passed through Utility.LimitDirection8.
            angle = Utility.LimitDirection8(Utility.RadToPlayer(pos, workers));
            base.Update();
        }

        public override void Render()
        {
            Renderer.sprite.Draw(Renderer.enemyStand,
                                                pos,
                                                new Rectangle(80, 0, 80, 80),
                                                Color.White,
                                                0,
                                                new Vector2(40.5f, 40.5f),
                                                1,
                                                SpriteEffects.None,
                                                LayerDepth.Enemy);
            Renderer.sprite.Draw(Renderer.canon,
                                                pos,
                                                new Rectangle(80, 0, 80, 80),
                                                Color.White,
                                                (float)angle,
                                                new Vector2(40.5f, 40.5f),
                                                1,
                                                SpriteEffects.None,
                                                LayerDepth.Enemy-0.01f);
        }
    }


    /// <summary>
    /// 赤色の敵 レーザー出す
    /// </summary>
    class EnemyRed : EnemyBlue
    {

        /// <summary>
        /// 初期化
        /// </summary>
        public EnemyRed(Vector2 pos_, double angle_, WorkerManager workers_, int startLevel_, int endLevel_) : base (pos_, angle_, workers_, startLevel_, endLevel_)
        {
        }

        /// <summary>
        /// 毎フレーム
        /// </summary>
        public override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// 攻撃
        /// </summary>
        protected override void Attack()
        {
            // Same muzzle offset as EnemyBlue, but it adds a LaserTop instead of a NormalBullet.
            workers.Add(new LaserTop(pos + Utility.RotateVector2(new Vector2(35,0), angle), 50, 10, 3, angle, workers));
        }

        public override void Render()
        {
            Renderer.sprite.Draw(Renderer.enemyStand,
                                                            pos,
                                                            new Rectangle(160, 0, 80, 80),
                                                            Color.White,
                                                            0,
                                                            new Vector2(40.5f, 40.5f),
                                                            1,
                                                            SpriteEffects.None,
                                                            LayerDepth.Enemy);
            Renderer.sprite.Draw(Renderer.canon,
                                                            pos,
                                                            new Rectangle(160, 0, 80, 80),
                                                            Color.White,
                                                            (float)angle,
                                                            new Vector2(40.5f, 40.5f),
                                                            1,
                                                            SpriteEffects.None,
                                                            LayerDepth.Enemy-0.01f);
        }
    }
}

/*
 * Mover holds the per-frame state of everything that moves: position, previous position, the last
 * displacement, heading, kind, the area it may exist in, graze flags and hit area. Subclasses move
 * first and then call base.Update. That records dXdY, disposes objects that left the window unless
 * existOutOfWindow is set, and rolls the graze flag, so a graze set from outside during a frame is
 * counted once and then cleared. Move(angle, speed) steps along a heading and clamps to the field
 * only for InsideField objects. ShowHitArea draws the hit shape for debugging.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using Microsoft.Xna.Framework.Input;

namespace atela {
    /// <summary>
    /// 動くやつら． ブロック弾，いアイテム
    /// </summary>
    class Mover : Worker {
        // 移動する速度
        protected double speed;
        // 位置
        Vector2 position;
        public Vector2 pos { get { return position; }
                             protected set { position = value; } }
        // n-1サイクル前の位置
        Vector2 previousPos;
        public Vector2 beforePos { get { return previousPos; }
                                   protected set { previousPos = value; } }
        // nサイクル前とn+1サイクル前の位置の差
        Vector2 delta;
        public Vector2 dXdY { get { return delta; }
                              protected set { delta = value; } }
        // 動く方向
        double direction;
        public double angle { get { return direction; }
                              protected set { direction = value; } }
        // 画面外にでられるか
        bool canGoOut;
        public bool ableToGoOut { get { return canGoOut; }
                                  protected set { canGoOut = value; } }
        // 種類
        Kind kindValue;
        public Kind kind { get { return kindValue; }
                           protected set { kindValue = value; } }
        // 存在する領域
        ExistRayer existRayer;
        public ExistRayer rayer { get { return existRayer; }
                                  protected set { existRayer = value; } }
        // かすれるか
        bool isGrazable;
        public bool grazable { get { return isGrazable; }
                               protected set { isGrazable = value; } }
        // かすられた回数
        int grazedCount;
        public int grazeCount { get { return grazedCount; }
                                protected set { grazedCount = value; } }
        // 前のフレームでかすられたか
        bool wasGrazing;
        public bool beforeGrazing { get { return wasGrazing; }
                                    protected set { wasGrazing = value; } }
        // 今のフレームでかすられたか
        bool isGrazing;
        public bool grazing { get { return isGrazing; }
                                    // Public setter: grazing is raised from outside during a frame
                                    // and consumed by the next Update.
                                    set { isGrazing = value; } }
        // 当たり判定
        HitArea area;
        public HitArea hitArea { get { return area; }
                                 protected set { area = value; } }
        // ウィンドウ外に存在できるか
        protected bool existOutOfWindow = false;
        // ----------------------------------------------------------------------
        // コンストラクタ
        public Mover(WorkerManager workers_) : base(workers_) {
            // 種類設定
            kind = Kind.mover;
            // All means Move never clamps; Player switches to InsideField to stay inside the
            // field.
            rayer = ExistRayer.All;
            // 生成位置
            pos = Microsoft.Xna.Framework.Vector2.Zero;
            beforePos = pos;
            // 進む方向
            angle = 0.0;
            // 移動する速度
            speed = 10.0;
            // 画面外に存在できる
            ableToGoOut = true;
            // かすれる
            grazable = true;
            // 今のフレームではかすられていない
            grazing = false;
            // かすられた回数
            grazeCount = 0;
        }
        // ----------------------------------------------------------------------
        // ダミー
        public virtual void Graze(Mover grazeObject) {}
        public override void Update() {
            // 移動量計算
            dXdY = pos - beforePos;
            beforePos = pos;
            // 領域外処理
            if (OutOfWindow && !existOutOfWindow) {
                // Dispose only clears alive, so the rest of this Update still runs.
                Dispose();
            }
            // かすってるかどうか
            if (grazable) {
                // beforeGrazing keeps last frame's flag before grazing is cleared for the next
                // frame.
                beforeGrazing = grazing;
                if (grazing) {
                    // Counts frames in which grazing was set, so a graze that lasts several frames
                    // adds several.
                    grazeCount++;
                }
                // 1フレーム遅延して当たり判定すればif文要らない
                grazing = false;
            }
            // デフォルトのUpdate
            base.Update();
        }
        /// <summary>
        /// 消える
        /// </summary>
        public virtual void Die() {
            // Like Dispose, this only clears alive; Player.Die spawns fragments before calling it.
            alive = false;
        }
        /// <summary>
        /// デフォルト移動処理（角度指定・方向成分・速度）
        /// </summary>
        /// <param name="angle"></param>
        /// <param name="speed_"></param>
        public virtual void Move(double angle, double speed_) {
            // angleで与えられた角度に，speed_で与えられた長さの位置ベクトルを作る
            Vector2 tmpDir = new Vector2((float)(System.Math.Cos(angle) * speed_),
                                         (float)(System.Math.Sin(angle) * speed_));
            // Each axis is clamped on its own, so an object stops on the edge it would cross. For
            // example, with pos.X 3 short of FieldEndX and a step of 10 in X, the X step becomes
            // 3, while Y still moves fully and the object slides along the wall.
            if (rayer == ExistRayer.InsideField) {
                if (tmpDir.X + pos.X > Global.FieldEndX) {
                    tmpDir.X = Global.FieldEndX - pos.X;
                }
                else if (tmpDir.X + pos.X < Global.FieldStartX) {
                    tmpDir.X = Global.FieldStartX - pos.X;
                }
                if (tmpDir.Y + pos.Y > Global.FieldEndY) {
                    tmpDir.Y = Global.FieldEndY - pos.Y;
                }
                else if (tmpDir.Y + pos.Y < Global.FieldStartY) {
                    tmpDir.Y = Global.FieldStartY - pos.Y;
                }
            }
            // 更新
            pos += tmpDir;
        }
        /// <summary>
        /// 方向ベクトルを使った移動処理
        /// </summary>
        /// <param name="direction"></param>
        public virtual void Move(Vector2 direction) {
            // 更新
            pos += direction;
        }
        /// <summary>
        /// ウィンドウ外に出たら真を返す
        /// </summary>
        /// <returns></returns>
        public bool OutOfWindow {
            get {
                // Tested against the window bounds 0..ScoreWindowX/Y, not the field; a point
                // exactly on an edge still counts as inside.
                return pos.X < 0 || pos.X > Global.ScoreWindowX || pos.Y < 0 || pos.Y > Global.ScoreWindowY;
            }
        }
        /// <summary>
        /// ゲーム内領域に収まってたら真
        /// </summary>
        /// <param name="currentPos"></param>
        /// <param name="speed"></param>
        /// <returns></returns>
        public bool IsNotGoToOutSide(Vector2 currentPos, Vector2 speed) {
            // Strict comparisons: a destination exactly on a field edge counts as outside. Here
            // speed is a displacement vector, not a scalar.
            return currentPos.X + speed.X > Global.FieldStartX && currentPos.X + speed.X < Global.FieldEndX &&
                   currentPos.Y + speed.Y > Global.FieldStartY && currentPos.Y + speed.Y < Global.FieldEndY;
        }
        // 当たり判定の範囲描画
        public virtual void ShowHitArea() {
            // Debug drawing at layer depth 0, which is the front under the BackToFront sorting
            // used in Draw. The 240-pixel circle texture is centred on pos and scaled by
            // hitRadius/120.
            if (hitArea is HitAreaCircle) {
                Renderer.sprite.Draw(
                    Renderer.circle,
                    pos,
                    new Rectangle(0, 0, 240, 240),
                    Color.Black,
                    (float)angle,
                    new Vector2(120, 120),
                    (hitArea as HitAreaCircle).hitRadius / 120,
                    SpriteEffects.None,
                    0.0f);
            }
            else if (hitArea is HitAreaRectangle) {
                // The 32-pixel square is centred on pos, rotated with the heading and scaled per
                // axis by hitRangeX/16 and hitRangeY/16.
                Renderer.sprite.Draw(
                    Renderer.square,
                    pos,
                    new Rectangle(0, 0, 32, 32),
                    Color.Black,
                    (float)angle,
                    new Vector2(16, 16),
                    new Vector2((hitArea as HitAreaRectangle).hitRangeX / 16, (hitArea as HitAreaRectangle).hitRangeY / 16),
                    SpriteEffects.None,
                    0.0f
                    );
            }
        }
        /// <summary>
        /// Same drawing as ShowHitArea(), with a tint chosen by the caller instead of black.
        /// </summary>
        public virtual void ShowHitArea(Color color) {
            if (hitArea is HitAreaCircle) {
                Renderer.sprite.Draw(
                    Renderer.circle,
                    pos,
                    new Rectangle(0, 0, 240, 240),
                    color,
                    (float)angle,
                    new Vector2(120, 120),
                    (hitArea as HitAreaCircle).hitRadius / 120,
                    SpriteEffects.None,
                    0.0f);
            }
            else if (hitArea is HitAreaRectangle) {
                Renderer.sprite.Draw(
                    Renderer.square,
                    pos,
                    new Rectangle(0, 0, 32, 32),
                    color,
                    (float)angle,
                    new Vector2(16, 16),
                    new Vector2((hitArea as HitAreaRectangle).hitRangeX / 16, (hitArea as HitAreaRectangle).hitRangeY / 16),
                    SpriteEffects.None,
                    0.0f
                    );
            }
        }
        // あたったときの処理
        public virtual void Hit() {
        }
    }
}

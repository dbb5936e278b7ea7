/*
 * The player is a Mover steered like a tank. Each frame it turns by π/40, moves forward at full
 * speed or back at half speed along its heading, or holds still, and it is clamped to the field.
 * Each Update picks a move state (from input here, from a recording in ReplayPlayer), moves,
 * counts down invulnerability, calls Die at zero life, and records the state as one integer into
 * the replay. It then runs Mover's bookkeeping. Hit and Graze are called from outside: a hit costs
 * a life and starts a 60-frame blink, and during the blink further hits and grazes are ignored.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace atela {
    class Player : Mover {
        int lifeCount;
        public int life { get { return lifeCount; }
                          protected set { lifeCount = value; } }
        /// <summary>
        /// Frames of invulnerability left after a hit; Hit sets it to 60 and Update counts it down.
        /// </summary>
        int blinkFrames;
        public int blinkTime { get { return blinkFrames; }
                               protected set { blinkFrames = value; } }
        /// <summary>
        /// A circle grazeRange wider than the hit circle, used to detect grazes.
        /// </summary>
        HitArea grazeHitArea;
        public HitArea grazeArea { get { return grazeHitArea; }
                                   protected set { grazeHitArea = value; } }

        /// <summary>
        /// Seed the replay is created with; ReplayPlayer overwrites it with the first recorded
        /// value.
        /// </summary>
        protected int seed;
        protected int grazeRange;
        protected bool showGideLine;
        /// <summary>
        /// True only for the Update in which Hit landed; Render skips drawing the player that
        /// frame.
        /// </summary>
        public bool hittingTest;
        /// <summary>
        /// Set by Graze when the graze matches the turn direction; both flags are reset at the
        /// start of each Update.
        /// </summary>
        public bool grazeTest;

        protected MoveState moveState;

        protected ReplayData replayData;

        public Player(WorkerManager workers_, int seed_)
            : base(workers_) {
            // With the hit radius of 18 this makes a graze radius of 52, the same 52 Render
            // divides by, so the sprite is drawn at scale 1.
            grazeRange = 34;
            speed = 9.0;
            life = 5;
            blinkTime = 0;

            seed = seed_;

            // -π/2 points up on screen because Y grows downward.
            angle = -Math.PI / 2;
            pos = Global.CenterOfField;
            hitArea = new HitAreaCircle(18, this);
            // Built from the hit radius, so the graze circle always surrounds the hit circle.
            grazeArea = new HitAreaCircle((hitArea as HitAreaCircle).hitRadius + grazeRange, this);

            // The player stays still until a direction is chosen.
            moveState = MoveState.pause;
            // プレイヤーは画面外に出ない
            ableToGoOut = false;
            // 当たり判定
            hittingTest = false;
            showGideLine = false;
            // 種類はプレイヤー
            kind = Kind.player;
            // 自機の存在する領域はフィールド内
            rayer = ExistRayer.InsideField;

            // プレイヤーはかすれない
            grazable = false;

            replayData = new ReplayData(seed_);
        }

        public override void Update() {
            // Cleared here so they only reflect Hit or Graze calls made since the previous Update.
            hittingTest = false;
            grazeTest = false;
            // The order matters: the state is decided and applied before RecordState stores it, so
            // each recorded value is the state used that frame.
            DecideMoveState();

            MoveByState();

            if (InputManager.nowShiftInput) {
                // The guide line toggles on the shift flag; its state is part of the recorded
                // value, so replays reproduce it.
                showGideLine = !showGideLine;
            }

            // 復帰中の処理
            if (blinkTime > 0) {
                blinkTime--;
            }

            if (life <= 0) {
                // Die spawns fragments and clears alive.
                Die();
            }

            // Recorded once per Update, so the replay is read back one value per frame.
            RecordState();
            base.Update();
        }

        public int returnSeed() {
            return seed;
        }

        private void MoveByState() {
            if (moveState == MoveState.rightTurn) {
                // π/40 per frame makes a full turn in 80 frames. A growing angle turns clockwise
                // on screen, which is why this is the right turn.
                angle += Math.PI / 40;
            }
            else if (moveState == MoveState.leftTurn) {
                angle -= Math.PI / 40;
            }
            else if (moveState == MoveState.forward) {
                Move(angle, speed);
            }
            else if (moveState == MoveState.back) {
                // Backing up goes opposite the heading at half speed, 4.5 per frame with speed 9.
                Move(angle + Math.PI, speed / 2);
            }
        }

        protected virtual void DecideMoveState() {
            // The now* flags are checked in the order right, left, up, down, and the first true
            // one wins. If none is true and noneInput is false, the previous state carries on.
            if (InputManager.noneInput) {
                moveState = MoveState.pause;
            }
            if (InputManager.nowRightInput) {
                moveState = MoveState.rightTurn;
            }
            else if (InputManager.nowLeftInput) {
                moveState = MoveState.leftTurn;
            }
            else if (InputManager.nowUpInput) {
                moveState = MoveState.forward;
            }
            else if (InputManager.nowDownInput) {
                moveState = MoveState.back;
            }
            // Only releasing the key behind the current state triggers a new choice, so releasing
            // another key changes nothing.
            if ((InputManager.upReleased && moveState == MoveState.forward) ||
                (InputManager.downReleased && moveState == MoveState.back) ||
                (InputManager.leftReleased && moveState == MoveState.leftTurn) ||
                (InputManager.rightReleased && moveState == MoveState.rightTurn)) {
                GetPushedButton();
            }
        }

        /// <summary>
        /// Each true held flag overwrites the previous choice, so the last one wins. Up beats down,
        /// down beats left, and left beats right; with none held, the state stays pause.
        /// </summary>
        private void GetPushedButton() {
            if (InputManager.noneInput) {
                moveState = MoveState.pause;
            }
            if (InputManager.rightInput) {
                moveState = MoveState.rightTurn;
            }
            if (InputManager.leftInput) {
                moveState = MoveState.leftTurn;
            }
            if (InputManager.downInput) {
                moveState = MoveState.back;
            }
            if (InputManager.upInput) {
                moveState = MoveState.forward;
            }
        }

        /// <summary>
        /// On the frame of a hit nothing is drawn. Otherwise the blink test draws two frames and
        /// hides two: blinkTime 57 and 56 give remainders 1 and 0 and are drawn, while 59 and 58
        /// are hidden.
        /// </summary>
        public override void Render() {
            // 無敵モードのときに毎フレーム点滅する
            if (hittingTest) {

            }
            else if (blinkTime % 4 < 2) {
                Renderer.sprite.Draw(
                    Renderer.player,
                    pos,
                    new Rectangle(0, 0, 53, 53),
                    Color.White,
                    (float)angle,
                    new Vector2(26.5f, 26.5f),
                    ((hitArea as HitAreaCircle).hitRadius + grazeRange) / 52,
                    SpriteEffects.None,
                    LayerDepth.Player
                    );
            }

            // デバック時用のガイドラインの描画
            if (showGideLine) {
                // The origin sits at the strip's left end, so the 400-pixel line extends forward
                // from the player along its heading at 30% opacity.
                Renderer.sprite.Draw(
                    Renderer.gideLine,
                    pos,
                    new Rectangle(0, 0, 400, 4),
                    Color.White * 0.3f,
                    (float)angle,
                    new Vector2(0f, 2.5f),
                    1f,
                    SpriteEffects.None,
                    LayerDepth.AirEffect
                    );
            }
        }

        // 自機が弾に当たったときの処理
        public override void Hit() {
            // Hits are ignored while the blink timer runs.
            if (blinkTime <= 0) {
                hittingTest = true;
                life--;
                // 60 frames of invulnerability.
                blinkTime = 60 * 1;
                if (life > 0) {
                    Sounds.damage.Play();
                    // The warning sounds when only one life is left.
                    if (life == 1) {
                        Sounds.warning.Play();
                    }
                }
                else {
                    // At zero life the music stops; Die itself runs on the next Update through the
                    // life check.
                    Sounds.mainBGM.Stop();
                    Sounds.die.Play();
                }
            }
        }
        // かすった時の特殊効果
        public override void Graze(Mover grazeObject) {
            // A graze counts only when the blink timer is exactly 0.
            if (blinkTime == 0) {
                //エフェクト
                int effectNum = Global.random.Next(4) + 4; //丸いエフェクトの数
                // 収束かすり→より高い点数とエネルギーを獲得
                if (moveState == MoveState.leftTurn &&
                    Utility.Cross(grazeObject.pos - pos, grazeObject.dXdY) < 0) {
                    grazeTest = true;
                }
                else if (moveState == MoveState.rightTurn &&
                         Utility.Cross(grazeObject.pos - pos, grazeObject.dXdY) > 0) {
                    grazeTest = true;
                }

                for (int i = 0; i < effectNum; ++i) {
                    if (grazeTest) {
                        // Effects appear halfway between the object and the player.
                        workers.Add(new GrazeEffectStrong((grazeObject.pos + pos) / 2, workers));
                    }
                    else {
                        workers.Add(new GrazeEffect((grazeObject.pos + pos) / 2, workers));
                    }
                }

                // 得点，ゲージ加算
                if (grazeTest) {
                    Sounds.grazeStrong.Play();
                    // A strong graze scales the score by Level, for example 30 points at Level 3,
                    // and adds 10 gauge; a normal graze gives 10 points and 5 gauge.
                    Score.YourScore += 10 * Score.Level;
                    Score.Gauge += 10;
                }
                else {
                    Sounds.graze.Play();
                    Score.YourScore += 10;
                    Score.Gauge += 5;
                }
            }
        }
        public override void Die() {
            // Sixteen fragments with indices 0, 0.5, 1, … 7.5 at the player's position.
            for (int i = 0; i < 8; i++) {
                workers.Add(new PlayerFragment(pos, i, workers));
                workers.Add(new PlayerFragment(pos, i + 0.5, workers));
            }

            base.Die();
        }

        public void OutputReplayData() {
            // A ReplayPlayer never writes out the data it is playing back.
            if (!(this is ReplayPlayer)) {
                replayData.OutputData();
            }
        }

        public bool Blinking {
            get {
                return blinkTime > 0;
            }
        }

        private void RenderState() {
            int intState = ConvertState();
            // Values 5 to 9 mean the guide line is on; the remainder mod 5 selects the movement
            // name.
            if (intState > 4) {
                Renderer.sprite.DrawString(Renderer.font, "Laser!!", new Vector2(700, 500), Microsoft.Xna.Framework.Color.White);
            }
            string str;
            switch (intState % 5) {
                case 0:
                    str = "back";
                    break;
                case 1:
                    str = "right";
                    break;
                case 2:
                    str = "left";
                    break;
                case 3:
                    str = "forward";
                    break;
                default:
                    str = "pause";
                    break;
            }
            Renderer.sprite.DrawString(Renderer.font, str, new Vector2(700, 450), Microsoft.Xna.Framework.Color.White);
        }

        private void RecordSeed() {

        }

        private void RecordState() {
            replayData.RecordData(ConvertState());
        }
        /// <summary>
        /// Encoding: back 0, right 1, left 2, forward 3, pause 4, plus 5 when the guide line is
        /// shown. For example, moving forward with the guide line gives 8.
        /// ReplayPlayer.DecideMoveState decodes the same table.
        /// </summary>
        private int ConvertState() {
            int intState = 0;
            if (showGideLine) {
                intState = 5;
            }
            switch (moveState) {
                case MoveState.back:
                    return intState + 0;
                case MoveState.rightTurn:
                    return intState + 1;
                case MoveState.leftTurn:
                    return intState + 2;
                case MoveState.forward:
                    return intState + 3;
                case MoveState.pause:
                    return intState + 4;
            }
            // Any state not listed falls back to the pause code.
            return intState + 4;
        }
    }
}

/*
 * A countdown overlay that sits on the scene stack above a game scene. It draws the parent scene
 * underneath and fades a black cover from opaque to clear over the first 80 frames. "Go!" is drawn
 * from frame 81, and the overlay pops the scene stack once its counter passes 150. Only the
 * parent's Render is called, never its Update, so the game underneath stays frozen during the
 * countdown.
 */
using Microsoft.Xna.Framework;
using System;
using System.Linq;

namespace atela {
    // ゲーム開始の合図を出すクラス
    class ReadyGoScene : Scene {
        private Scene parent;

        public ReadyGoScene(WorkerManager workers_, Scene parent_)
            :
            // Workerをそのまま引き受けます
            base(workers_) {
            // 親のシーンは保持^ˇ^
            parent = parent_;
        }

        public override void Update() {
            // とりあえず計算する
            if (cnt > 150) {
                // The pop happens before base.Update, on the first Update that sees cnt above 150.
                workers.sceneStack.Pop();
            }
            // デフォルトのUpdate
            base.Update();
        }

        public override void Render() {
            //GoとReadyの間だとGoだけ描画
            if (cnt > 80) {
                Renderer.sprite.DrawString(Renderer.bigFont, "Go!",
                  new Vector2(Global.WindowX / 2, Global.WindowY / 2),
                  Microsoft.Xna.Framework.Color.Black, 0,
                  Renderer.bigFont.MeasureString("Go!") / 2,
                  1, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, LayerDepth.FrontInfomation);
            }
            // 親を描画させます
            parent.Render();

            // 画面暗くします
            Renderer.sprite.Draw(
                Renderer.blank,
                Microsoft.Xna.Framework.Vector2.Zero,
                new Rectangle(0, 0, Global.WindowX, Global.WindowY),
                Microsoft.Xna.Framework.Color.Black * (float)Math.Max((double)(80 - cnt) / 80, 0.0),
                0, Microsoft.Xna.Framework.Vector2.Zero, 1.0f,
                Microsoft.Xna.Framework.Graphics.SpriteEffects.None, LayerDepth.Blind);
        }
    }
}

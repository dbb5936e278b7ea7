/*
 * Runs the title menu: up and down move a cursor over three entries, and Space acts on the chosen
 * one. Start pushes a new play scene; Replay pushes a replay scene fed from the recorded file;
 * Exit raises the global end flag. Render draws the entries in a column with a dot beside the
 * selected one.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace atela {
    /// <summary>
    /// タイトル．カーソル0がStart，1がReplay，2がExit
    /// </summary>
    class TitleScene : Scene {
        int cursorPos = 0;
        string[] entries = { "Start", "Replay", "Exit" };

        public TitleScene(WorkerManager workers_)
            : base(workers_) {
        }

        public override void Update() {
            //カーソル移動
            if (InputManager.nowDownInput && cursorPos < entries.Length - 1) {
                cursorPos++;
                Sounds.graze.Play();
            }
            else if (InputManager.nowUpInput && cursorPos > 0) {
                cursorPos--;
                Sounds.graze.Play();
            }

            // 決定
            if (InputManager.nowSpaceInput) {
                if (cursorPos == 0) {
                    // The title stays on the stack under the play scene, so it is shown again when
                    // the scenes above it are popped.
                    workers.sceneStack.Push(new PlayScene(workers));
                }
                else if (cursorPos == 1) {
                    // 記録されたゲームがなければタイトルのまま
                    if (File.Exists(ReplayData.path)) {
                        // The flag is set before the ReplayScene is built, so its constructor
                        // already sees replay mode.
                        Global.Replaying = true;
                        // The stream is closed as soon as the ReplayScene constructor returns, so
                        // the replay must be read entirely within that constructor.
                        using (Stream stream = File.OpenRead(ReplayData.path)) {
                            workers.sceneStack.Push(new ReplayScene(workers, stream));
                        }
                    }
                }
                else {
                    Global.end = true;
                }
            }

            base.Update();
        }

        public override void Render() {
            for (int i = 0; i < entries.Length; i++) {
                // Entries are 36 px apart, starting at y 305: Start at 305, Replay at 341, Exit at
                // 377.
                Renderer.sprite.DrawString(Renderer.bigFont, entries[i],
                    new Vector2(Global.WindowX / 2 - 80, 305 + i * 36),
                    Color.White, 0, Vector2.Zero, 0.25f, SpriteEffects.None, 0);
            }

            // The marker moves 36px per entry, as in the pause menu.
            Renderer.sprite.DrawString(Renderer.bigFont, ".",
                new Vector2(Global.WindowX / 2 - 100, 302 + cursorPos * 36),
                Color.White, 0, Renderer.bigFont.MeasureString(".") / 2, 0.7f, SpriteEffects.None, LayerDepth.BackInfomation);
        }
    }
}

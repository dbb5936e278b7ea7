/*
 * Pause menu pushed over the play scene. The constructor pauses the main music, Update moves a
 * two-entry cursor and acts on Space, and Render redraws the paused parent scene before drawing a
 * translucent panel and the menu on top of it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace atela
{
    class PauseScene : Scene
    {
        private Scene parent;
        /// <summary>
        /// 0 selects Continue and 1 selects Return Title; Down only moves it from 0 and Up only
        /// from 1, so it never leaves that range.
        /// </summary>
        int cursorPos = 0;

        public PauseScene(WorkerManager workers_, Scene parent_)
            : base(workers_)
        {
            parent = parent_;
            Sounds.mainBGM.Pause();
        }

        public override void Update()
        {
            //カーソル移動
            if (InputManager.nowDownInput && cursorPos == 0)
            {
                cursorPos++;
                Sounds.graze.Play();
            }
            else if (InputManager.nowUpInput && cursorPos == 1)
            {
                cursorPos--;
                Sounds.graze.Play();
            }

            // 決定
            if (InputManager.nowSpaceInput)
            {
                if (cursorPos == 0)
                {
                    //戻る
                    Sounds.mainBGM.Resume();
                    // The music is resumed before the pop so that it restarts from where the
                    // constructor paused it; the pop takes this menu off the scene stack.
                    workers.sceneStack.Pop();
                }
                else if (cursorPos == 1)
                {
                    // go to title
                    workers.ResetGame();
                }
            }

            base.Update();
        }

        public override void Render()
        {
            parent.Render();

            // The panel sits at (ScoreWindowX/2 - 200, 200) = (100, 200) and measures 400 by 200,
            // so it is centered over the 600-pixel play area; alpha 150 lets the frozen field show
            // through.
            Renderer.sprite.Draw(Renderer.blank,new Vector2(Global.ScoreWindowX/2-200,200),new Rectangle(0,0,400,200),new Color(255,255,255,150),0,Vector2.Zero,1,SpriteEffects.None,LayerDepth.AirEffect-0.1f);

            Renderer.sprite.DrawString(Renderer.bigFont, "Continue", 
                new Vector2(Global.ScoreWindowX/2-80, 305),
                Color.White, 0, Vector2.Zero,0.25f, SpriteEffects.None, 0);
            Renderer.sprite.DrawString(Renderer.bigFont, "Return Title", 
                new Vector2(Global.ScoreWindowX/2-80,340),
                Color.White, 0, Vector2.Zero, 0.25f, SpriteEffects.None, 0);

            Renderer.sprite.DrawString(Renderer.bigFont, "Pause", 
                new Vector2(Global.ScoreWindowX / 2, Global.WindowY/2-50),
                Color.White, 0, Renderer.bigFont.MeasureString("Pause") / 2, 0.6f, SpriteEffects.None, 0);

            // The cursor dot's y is 302 + 36 * cursorPos, which is 302 or 338, just above the
            // Continue (305) and Return Title (340) entries.
            Renderer.sprite.DrawString(Renderer.bigFont, ".", 
                new Vector2(Global.ScoreWindowX/2-100, 302+cursorPos*(36)), 
                Color.White, 0, Renderer.bigFont.MeasureString(".")/2, 0.7f, SpriteEffects.None, LayerDepth.BackInfomation);
        }
    }
}

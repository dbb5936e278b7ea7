/*
 * Ends a round. It stops the main music and keeps drawing the frozen parent scene under a centered
 * "Game Set!" banner while the screen fades to black. Once cnt passes 150 it clears the replay
 * flag and pushes a ResultScene that carries the survival flag.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace atela
{
    class GameSetScene : Scene
    {
        private Scene parent;
        private bool playerSurvived;
        public GameSetScene(WorkerManager workers_, Scene parent_, bool playerSurvived_)
            :base(workers_)
        {
            parent = parent_;
            playerSurvived = playerSurvived_;
            Sounds.mainBGM.Stop();
        }

        public override void Update()
        {
            if (cnt > 150)
            {
                Global.Replaying = false;
                workers.sceneStack.Push(new ResultScene(playerSurvived,workers));
            }

            base.Update();
        }

        public override void Render()
        {
            parent.Render();

            Renderer.sprite.DrawString(Renderer.bigFont, "Game Set!",
                new Vector2(Global.WindowX / 2,Global.WindowY / 2),
                Color.Black, 0, Renderer.bigFont.MeasureString("Game Set!") / 2, 0.6f, SpriteEffects.None, LayerDepth.FrontInfomation);

            // Overlay opacity is max((cnt - 60) / 90, 0): it stays 0 up to cnt 60, is 0.5 at cnt
            // 105 and reaches 1 at cnt 150, when Update hands off.
            Renderer.sprite.Draw(Renderer.blank, Vector2.Zero, new Rectangle(0, 0, Global.WindowX, Global.WindowY),
                Color.Black * Math.Max(((cnt - 60) / 90f), 0), 0, Vector2.Zero, 1, SpriteEffects.None, LayerDepth.Blind);

            base.Render();
        }
    }
}

/*
 * Replays a recorded round from a stream. It reuses PlayScene's update and render loop but swaps
 * the live player for a ReplayPlayer built from the stream, and adds the "Press Shift To play
 * faster" text to the score panel.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using System.IO;

namespace atela
{
    class ReplayScene : PlayScene
    {
        Stream stream;
        
        public ReplayScene(WorkerManager workers_, Stream stream_)
            : base(workers_)
        {
            stream = stream_;
            // The base constructor has already called SetUp, but before stream was assigned, so
            // SetUp is overridden as empty and setup runs here in the same player, random, enemy
            // order.
            SetPlayer();
            SetRandom();
            SetEnemy();
        }

        protected override void SetUp()
        {
            
        }

        protected override void SetPlayer()
        {
            player = new ReplayPlayer(workers, stream);
            workers.Add(player);
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Render()
        {
            // The text is centered at x = ScoreWindowX + ScoreFieldX / 2 = 725, the middle of the
            // 250-pixel score panel.
            Renderer.sprite.DrawString(Renderer.font, "Press Shift", new Vector2(Global.ScoreWindowX+Global.ScoreFieldX/2, 480), Color.White, 0, Renderer.font.MeasureString("Press Shift") / 2, 1.0f, SpriteEffects.None, LayerDepth.BackInfomation);
            Renderer.sprite.DrawString(Renderer.font, "To", new Vector2(Global.ScoreWindowX + Global.ScoreFieldX / 2, 510), Color.White, 0, Renderer.font.MeasureString("To") / 2, 1.0f, SpriteEffects.None, LayerDepth.BackInfomation);
            Renderer.sprite.DrawString(Renderer.font, "play faster", new Vector2(Global.ScoreWindowX + Global.ScoreFieldX / 2, 540), Color.White, 0, Renderer.font.MeasureString("play faster") / 2, 1.0f, SpriteEffects.None, LayerDepth.BackInfomation);
            base.Render();
        }
    }
}

/*
 * A test item that is moved, rotated and resized from the keyboard to try out hit detection. Hit
 * removes it and raises both the score and the gauge by one.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;    
using Microsoft.Xna.Framework.Input;

namespace atela
{
    class HitTest : Item
    {
        public HitTest(Vector2 pos_, WorkerManager workers_) : base (workers_)
        {
            grazable = true;
            // Starts as a 20×40 rectangle, so the Z/X height keys take effect until the area is
            // replaced.
            hitArea = new HitAreaRectangle(20, 40, this);
            pos = pos_;
        }

        public override void Hit()
        {
            // Die is called first. Score and Gauge then go up by one each before the base hit
            // reaction.
            Die();
            Score.YourScore++;
            Score.Gauge++;
            base.Hit();
        }

        public override void Update()
        {
            // H, J, K and L move left, down, up and right. Y, U, B and N appear in two checks
            // each, so they move diagonally: Y up-left, U up-right, B down-left, N down-right.
            if (Keyboard.GetState().IsKeyDown(Keys.H) || Keyboard.GetState().IsKeyDown(Keys.Y) || Keyboard.GetState().IsKeyDown(Keys.B))
            {
                Move(new Vector2(-1, 0));
            }

            if (Keyboard.GetState().IsKeyDown(Keys.J) || Keyboard.GetState().IsKeyDown(Keys.B) || Keyboard.GetState().IsKeyDown(Keys.N))
            {
                Move(new Vector2(0, 1));
            }

            if (Keyboard.GetState().IsKeyDown(Keys.K) || Keyboard.GetState().IsKeyDown(Keys.Y) || Keyboard.GetState().IsKeyDown(Keys.U))
            {
                Move(new Vector2(0, -1));
            }

            if (Keyboard.GetState().IsKeyDown(Keys.L) || Keyboard.GetState().IsKeyDown(Keys.U) || Keyboard.GetState().IsKeyDown(Keys.N))
            {
                Move(new Vector2(1, 0));
            }

            // 回転
            if (Keyboard.GetState().IsKeyDown(Keys.Q))
            {
                // Each held frame turns by π/40, so a full turn takes 80 frames.
                angle -= Math.PI / 40;
            }

            if (Keyboard.GetState().IsKeyDown(Keys.W))
            {
                angle += Math.PI / 40;
            }

            // 横幅を広げる
            if (Keyboard.GetState().IsKeyDown(Keys.A))
            {
                // A and S change the circle's radius, or the rectangle's width, by one per held
                // frame. Z and X change only a rectangle's height.
                if (hitArea is HitAreaCircle)           (hitArea as HitAreaCircle).hitRadius += 1;
                else if (hitArea is HitAreaRectangle)   (hitArea as HitAreaRectangle).hitRangeX += 1;
            }

            // 横幅を縮める
            if (Keyboard.GetState().IsKeyDown(Keys.S))
            {
                if (hitArea is HitAreaCircle)           (hitArea as HitAreaCircle).hitRadius -= 1;
                else if (hitArea is HitAreaRectangle)   (hitArea as HitAreaRectangle).hitRangeX -= 1;
            }

            // 縦幅を縮める
            if (Keyboard.GetState().IsKeyDown(Keys.X) && hitArea is HitAreaRectangle)
            {
                (hitArea as HitAreaRectangle).hitRangeY -= 1;
            }
                                  
            // 縦幅を広げる
            if (Keyboard.GetState().IsKeyDown(Keys.Z) && hitArea is HitAreaRectangle)
            {
                (hitArea as HitAreaRectangle).hitRangeY += 1;
            }

            base.Update();
        }

        public override void Render()
        {
            Renderer.sprite.Draw(Renderer.item, pos, Color.White);
            base.Render();
        }
    }
}

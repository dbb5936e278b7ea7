/*
 * A bullet that moves in a straight line. The constructor fixes its position, heading, speed and a
 * circular hit area of radius size_, and plays the firing sound. Update moves it by that angle and
 * speed, and Render cycles three sprite frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace atela
{
    class NormalBullet : Bullet
    {
        public NormalBullet(Vector2 pos_, double speed_, double angle_, int size_, WorkerManager workers_)
            :base(workers_)
        {
            hitArea = new HitAreaCircle(size_, this);
            kind = Kind.bullet;
            angle = angle_;
            speed = speed_;
            pos = pos_;

            Sounds.bullet.Play();
        }

        public override void Update()
        {
            Move(angle, speed);

            base.Update();
        }

        public override void Render()
        {
            // The cnt cycle is 30 long and shows the frame at x 0 for 24 counts, x 40 for 3 and x
            // 80 for 3; scaling by hitRadius/20 makes the 40-pixel sprite span the hit circle, so
            // radius 10 draws 20 pixels wide.
            if (cnt % 30 < 24)
            {
                Renderer.sprite.Draw(Renderer.bullet, pos, new Rectangle(0, 0, 40, 40), Color.White,0,new Vector2(20, 20),((HitAreaCircle)hitArea).hitRadius/20f, SpriteEffects.None, LayerDepth.Bullet);
            }
            else if (cnt % 30 < 27)
            {
               Renderer.sprite.Draw(Renderer.bullet, pos, new Rectangle(40, 0, 40, 40), Color.White, 0, new Vector2(20, 20), ((HitAreaCircle)hitArea).hitRadius / 20f, SpriteEffects.None, LayerDepth.Bullet);
            }
            else
            {
              Renderer.sprite.Draw(Renderer.bullet, pos, new Rectangle(80, 0, 40, 40), Color.White, 0, new Vector2(20, 20), ((HitAreaCircle)hitArea).hitRadius / 20f, SpriteEffects.None, LayerDepth.Bullet);
            }
           
            base.Render();
        }
    }
}

/*
 * A collectible that cannot be grazed. It stays where it was created with an 18-pixel circular hit
 * area; on Hit it removes itself, plays the pickup sound and raises the shared score and level
 * gauge.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace atela
{
    class PointItem : Item
    {
        public PointItem(Vector2 pos_, WorkerManager workers_)
            :base(workers_)
        {
            pos = pos_;
            grazable = false;
            hitArea = new HitAreaCircle(18, this);
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Hit()
        {
            Die();
            Sounds.item.Play();
            // The gain grows with level: 80 + 20 * Level, which is 140 at Level 3; the 15 gauge
            // points feed Score.GageToLevel.
            Score.YourScore += 80 + 20 * Score.Level;
            Score.Gauge += 15;
            base.Hit();
        }

        public override void Render()
        {
            // The cnt cycle is 30 long and shows the frames at x 0, 40 and 80 for 22, 4 and 4
            // counts.
            if (cnt%30 < 22)
            {
                Renderer.sprite.Draw(Renderer.item, pos, new Rectangle(0, 0, 40, 40), Color.White, (float)angle, new Vector2(20.5f, 20.5f), 1.0f, SpriteEffects.None, LayerDepth.Item);
            }
            else if (cnt%30 < 26)
            {
                Renderer.sprite.Draw(Renderer.item, pos, new Rectangle(40, 0, 40, 40), Color.White, (float)angle, new Vector2(20.5f, 20.5f), 1.0f, SpriteEffects.None, LayerDepth.Item);
            }
            else
            {
                Renderer.sprite.Draw(Renderer.item, pos, new Rectangle(80, 0, 40, 40), Color.White, (float)angle, new Vector2(20.5f, 20.5f), 1.0f, SpriteEffects.None, LayerDepth.Item);
            }

            base.Render();
        }
    }
}

/*
 * Tests for play mechanics: ship turning, movement speeds, staying in the field and the guide line
 * toggle; gauge levelling; the item warning; firing by the blue, orange and red enemies; and how
 * laser parts are drawn, checked by reading pixels.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace atela.Tests {
    public class PlayTests : GameTest {
        public PlayTests(GameFixture fixture_) : base(fixture_) { }

        [Fact]
        public void ShipTurnsGoesBacksAtHalfSpeedAndStaysInField() {
            StartRound();
            Hold(Keys.Left);
            // The first two frames let the held key take effect; the step is then measured over
            // one frame.
            Frame(2);
            double angle = Ship.angle;
            Frame();
            // Turning left lowers the angle by π/40 each frame.
            Assert.Equal(angle - Math.PI / 40, Ship.angle, 6);

            Hold(Keys.Up);
            Frame(2);
            Vector2 pos = Ship.pos;
            Frame();
            // Forward moves 9 px a frame; backward moves half that, 4.5.
            Assert.Equal(9, Vector2.Distance(pos, Ship.pos), 3);
            Hold(Keys.Down);
            Frame(2);
            pos = Ship.pos;
            Frame();
            Assert.Equal(4.5, Vector2.Distance(pos, Ship.pos), 3);

            Hold(Keys.Up);
            Frame(100);
            Assert.InRange(Ship.pos.X, Global.FieldStartX, Global.FieldEndX);
            Assert.InRange(Ship.pos.Y, Global.FieldStartY, Global.FieldEndY);

            // The guide line flag is private, so it is read by reflection.
            FieldInfo guide = typeof(Player).GetField("showGideLine", BindingFlags.NonPublic | BindingFlags.Instance);
            Press(Keys.LeftShift);
            Assert.True((bool)guide.GetValue(Ship));
            Press(Keys.LeftShift);
            Assert.False((bool)guide.GetValue(Ship));
        }

        [Fact]
        public void FullGaugeRaisesLevelAndOrangeLevelLowersTheNextGauge() {
            StartRound();
            Score.Gauge = 52;
            Frame();
            // A gauge of 52 at level 1 raises the level to 2, keeps the 2 above the maximum, and
            // sets the new maximum to 55.
            Assert.Equal(2, Score.Level);
            Assert.Equal(2, Score.Gauge);
            Assert.Equal(55, Score.GaugeMax);

            Score.Level = Score.OrangeLevel - 1;
            Score.Gauge = Score.GaugeMax;
            Frame();
            Assert.Equal(Score.OrangeLevel, Score.Level);
            // Reaching the orange level lowers the gauge maximum to 25.
            Assert.Equal(25, Score.GaugeMax);
            Draw();
        }

        [Fact]
        public void ItemEffectAtCount100LeavesPointItemInTheField() {
            PlayScene play = StartRound();
            Until(() => workers.effects.Count > 0, 150);
            // The warning effect appears when the play count reaches 101, and it is the only
            // effect.
            Assert.Equal(101, play.cnt);
            AddItemEffect effect = Assert.IsType<AddItemEffect>(Assert.Single(workers.effects));
            Assert.InRange(effect.pos.X, Global.FieldStartX, Global.FieldEndX);
            Assert.InRange(effect.pos.Y, Global.FieldStartY, Global.FieldEndY);
            Draw();
            Until(() => workers.items.Count > 0, 100);
            Assert.False(effect.alive);
            // Once the warning dies, a single item appears at exactly its position.
            Assert.Equal(effect.pos, Assert.Single(workers.items).pos);
        }

        [Fact]
        public void BlueEnemyEntersAtItsLevelFiresStraightAndLeavesAtItsEnd() {
            StartRound();
            Enemy blue = workers.enemies[0];
            Frame(10);
            // At level 1, the first enemy waits off screen at (-50,300).
            Assert.Equal(new Vector2(-50, 300), blue.pos);

            Score.Level = 2;
            Until(() => workers.bullets.Count > 0, 400);
            Bullet shot = workers.bullets[0];
            // At level 2 it enters and fires from a point 35 px to its right, within the enemy
            // lane.
            Assert.Equal(blue.pos + new Vector2(35, 0), shot.pos);
            Assert.InRange(blue.pos.X, Global.EnemyLaneLeft, Global.EnemyLaneRight);
            Vector2 start = shot.pos;
            Frame();
            // The shot moves 1.5 px a frame to the right.
            Assert.Equal(start + new Vector2(1.5f, 0), shot.pos);

            Score.Level = 8;
            Frame(300);
            // At level 8 this enemy leaves the enemy list within 300 frames.
            Assert.DoesNotContain(blue, workers.enemies);
        }

        [Fact]
        public void OrangeEnemyAimsAtShipInEightDirectionsFromBarrelTip() {
            StartRound();
            Hold(Keys.Up);
            // Moving the ship up first makes the aim angle non-zero.
            Frame(30);
            Hold();
            Score.Level = 8;
            Enemy orange = workers.enemies.OfType<EnemyOrange>().First();
            Until(() => workers.bullets.Any(bullet => Vector2.Distance(bullet.pos, orange.pos) < 40), 400);
            Bullet shot = workers.bullets.First(bullet => Vector2.Distance(bullet.pos, orange.pos) < 40);

            Vector2 toShip = Ship.pos - orange.pos;
            double exact = Math.Atan2(toShip.Y, toShip.X);
            // The aim is a multiple of π/4 within π/8 of the exact angle to the ship, and the shot
            // starts 35 px out along it.
            Assert.InRange(Math.Abs(orange.angle - exact), 0, Math.PI / 8);
            Assert.Equal(0, Math.IEEERemainder(orange.angle, Math.PI / 4), 6);
            Assert.NotEqual(0, orange.angle);
            Vector2 barrel = new Vector2((float)Math.Cos(orange.angle), (float)Math.Sin(orange.angle)) * 35;
            Assert.Equal(orange.pos.X + barrel.X, shot.pos.X, 3);
            Assert.Equal(orange.pos.Y + barrel.Y, shot.pos.Y, 3);
        }

        [Fact]
        public void RedEnemyFiresALaserWithHittingBody() {
            StartRound();
            Score.Level = Score.RedLevel;
            // At the red level a laser head appears, and 20 frames later its body parts carry
            // rectangle hit areas.
            Until(() => workers.bullets.OfType<LaserTop>().Any(), 400);
            Frame(20);
            Assert.Contains(workers.bullets, bullet => bullet is LaserBody && bullet.hitArea is HitAreaRectangle);
            Assert.True(workers.bullets.Count > 10);
            Draw();
        }

        // 一つの弾だけを黒地に描き，その画素を返す
        Color[] DrawAlone(Bullet bullet) {
            GraphicsDevice device = fixture.game.GraphicsDevice;
            using (RenderTarget2D target = new RenderTarget2D(device, 200, 200)) {
                // Draws on a 200x200 target cleared to black, so any other colour comes from the
                // bullet alone.
                device.SetRenderTarget(target);
                device.Clear(Color.Black);
                Renderer.sprite.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
                bullet.Render();
                Renderer.sprite.End();
                device.SetRenderTarget(null);
                Color[] pixels = new Color[200 * 200];
                // Pixels are in rows: index y * 200 + x.
                target.GetData(pixels);
                return pixels;
            }
        }

        [Fact]
        public void LaserSegmentsDrawOnlyTheirOwnSprite() {
            Vector2 at = new Vector2(100, 100);
            // 右向き: 頭なら中心の右にも色が出るが，胴は中心より左の細い帯だけ
            Color[] body = DrawAlone(new LaserDamy(at, 0, 40, 0, 0, workers));
            // The body pixel at (94,100) is coloured and the one at (102,100) is black.
            Assert.NotEqual(Color.Black, body[100 * 200 + 94]);
            Assert.Equal(Color.Black, body[100 * 200 + 102]);
            // 尾は横に倒した頭だけで，縦には伸びない
            Color[] tail = DrawAlone(new LaserTail(at, 0, 40, 0, 0, workers));
            // The tail pixel at (120,100) is coloured and the one at (100,120) is black.
            Assert.NotEqual(Color.Black, tail[100 * 200 + 120]);
            Assert.Equal(Color.Black, tail[120 * 200 + 100]);
        }
    }
}

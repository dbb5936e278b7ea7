/*
 * Collision and scoring tests. Objects are placed around the ship, a few frames are run, and life,
 * score, gauge, effects and scene changes are checked. Frame(2) after adding an object allows one
 * frame for it to join the lists and one for it to be tested.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace atela.Tests {
    public class HitTests : GameTest {
        public HitTests(GameFixture fixture_) : base(fixture_) { }

        // 追加したものは次のフレームで一覧に入り，その次のフレームで判定される
        void Shoot(Vector2 pos, double speed, double angle) {
            // The fourth argument, 5, is passed as given to NormalBullet.
            workers.Add(new NormalBullet(pos, speed, angle, 5, workers));
        }

        [Fact]
        public void BulletCostsOneLifeAndNoneWhileBlinking() {
            StartRound();
            Shoot(Ship.pos, 0, 0);
            Frame(2);
            // Life drops from 5 to 4 on the first hit, and the blinking that follows blocks the
            // second bullet.
            Assert.Equal(4, Ship.life);
            Assert.True(Ship.Blinking);
            Shoot(Ship.pos, 0, 0);
            Frame(30);
            Assert.Equal(4, Ship.life);
        }

        [Fact]
        public void GrazeScoresOnceAndMoreWhenTurningTowardTheShot() {
            StartRound();
            Score.Level = 3;
            Shoot(Ship.pos + new Vector2(40, 0), 0, 0);
            Frame(2);
            // A stationary bullet 40 px away is inside the graze ring but not the body: at level 3
            // it scores 10 and fills the gauge by 5.
            Assert.Equal(10, Score.YourScore);
            Assert.Equal(5, Score.Gauge);
            Assert.NotEmpty(workers.effects);
            Frame(5);
            // Still 10 after five more frames, so a bullet that keeps grazing scores only once.
            Assert.Equal(10, Score.YourScore);

            Hold(Keys.Right);
            Frame(2);
            Shoot(Ship.pos + new Vector2(-40, 60), 10, -Math.PI / 2);
            Frame(4);
            // The bullet moving towards the ship while it turns adds 30 points and 10 gauge and
            // makes a strong graze particle.
            Assert.Equal(40, Score.YourScore);
            Assert.Equal(15, Score.Gauge);
            Assert.Contains(workers.effects, effect => effect is GrazeEffectStrong);
        }

        [Fact]
        public void PointItemScoresAndLeaves() {
            StartRound();
            Score.Level = 2;
            workers.Add(new PointItem(Ship.pos, workers));
            Frame(2);
            // At level 2 the item gives 120 points and 15 gauge, leaves the item list, and costs
            // no life.
            Assert.Equal(120, Score.YourScore);
            Assert.Equal(15, Score.Gauge);
            Assert.Empty(workers.items);
            Assert.Equal(5, Ship.life);
        }

        [Fact]
        public void RectangleIsTurnedByItsOwnersAngle() {
            StartRound();
            HitAreaCircle ship = (HitAreaCircle)Ship.hitArea;
            // 縦向きのレーザー: 角度方向に5，横に40
            LaserBody across = new LaserBody(Ship.pos + new Vector2(50, 0), 0, 40, 0, Math.PI / 2, workers);
            LaserBody along = new LaserBody(Ship.pos + new Vector2(0, 50), 0, 40, 0, Math.PI / 2, workers);
            // From the ship, the across laser is at (-50,0), which turns into local (0,50). The
            // nearest point is (0,40), 10 away, so it touches. The along laser turns into (-50,0),
            // whose nearest point (-5,0) is 45 away, so it does not.
            Assert.True(across.hitArea.Touches(ship));
            Assert.False(along.hitArea.Touches(ship));
        }

        [Fact]
        public void FiveHitsBurstTheShipAndGameSetFollowsWithoutSurviveBonus() {
            StartRound();
            // オレンジの敵は自機が消えた後も狙い続ける
            Score.Level = 8;
            Player ship = Ship;
            Shoot(ship.pos, 0, 0);
            int lives = 5;
            for (int i = 0; ship.alive && i < 400; i++) {
                Frame();
                // Life may drop by at most one per frame while the ship is alive.
                Assert.InRange(ship.life, lives - 1, lives);
                lives = ship.life;
            }
            Assert.Equal(0, ship.life);
            Assert.Empty(workers.players);
            PlayerFragment[] fragments = workers.effects.OfType<PlayerFragment>().ToArray();
            Assert.Equal(16, fragments.Length);
            Frame(5);
            // After 5 frames at speed 3 every fragment has moved more than 10 px from where the
            // ship died.
            Assert.All(fragments, fragment => Assert.True(Vector2.Distance(fragment.pos, ship.pos) > 10));
            Draw();

            // GameSet arrives 95 to 101 frames after the ship is destroyed.
            Assert.InRange(Until(() => Top is GameSetScene, 200), 95, 101);
            RunUntil<ResultScene>(200);
            int score = Score.YourScore;
            Press(Keys.Space);
            // Only 500 times the level is added; the 10000 that a time-up result adds is absent.
            Assert.Equal(score + 500 * Score.Level, Score.YourScore);
        }
    }
}

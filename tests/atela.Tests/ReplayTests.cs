/*
 * Replays one recorded round and checks the outcome: a round is played with a few inputs until
 * time runs out, and the ship's pose, the score and the item positions are saved. Then Replay is
 * chosen from the title with Shift held, and the result must match exactly, come in about half the
 * frames, and leave the high score unchanged.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace atela.Tests {
    public class ReplayTests : GameTest {
        public ReplayTests(GameFixture fixture_) : base(fixture_) { }

        [Fact]
        public void LastGameIsReplayedExactlyAtDoubleSpeedWithShift() {
            // Removes any earlier replay so the file checked below comes from this round.
            File.Delete(ReplayData.path);
            StartRound();
            Hold(Keys.Up);
            Frame(15);
            Hold(Keys.Left);
            Frame(10);
            Press(Keys.LeftShift);
            Hold(Keys.Up);
            Frame(5);
            Hold();
            RunUntil<GameSetScene>(9000);
            // The replay file exists once GameSet is reached.
            Assert.True(File.Exists(ReplayData.path));
            Vector2 pos = Ship.pos;
            double angle = Ship.angle;
            int score = Score.YourScore;
            Vector2[] items = workers.items.Select(item => item.pos).ToArray();
            Assert.NotEmpty(items);
            RunUntil<ResultScene>(200);
            Press(Keys.Space);
            // Two presses leave the result and return to the title.
            Press(Keys.Space);

            // 再生中でなければどんな得点でも更新される値
            Score.HighScore = -1;
            Press(Keys.Down);
            Press(Keys.Space);
            Assert.IsType<ReplayScene>(Top);
            Assert.True(Global.Replaying);
            Hold(Keys.LeftShift);
            // With Shift held, the 9000-frame round plus Ready/Go finishes in 4500 to 4600 frames.
            Assert.InRange(Until(() => Top is GameSetScene, 5000), 4500, 4600);
            Assert.Equal(pos, Ship.pos);
            Assert.Equal(angle, Ship.angle);
            Assert.Equal(score, Score.YourScore);
            Assert.Equal(items, workers.items.Select(item => item.pos));
            // Still -1, so replaying never saves a high score.
            Assert.Equal(-1, Score.HighScore);
        }
    }
}

/*
 * Tests for menus and scene flow through real key presses: content loading and window size, title
 * cursor limits, Exit, Replay with no file, the Ready/Go start, pause and return to title, the
 * time-up result, and reading the high score.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace atela.Tests {
    public class MenuTests : GameTest {
        public MenuTests(GameFixture fixture_) : base(fixture_) { }

        [Fact]
        public void StartLoadsAllContentAndOpensTitleWindow() {
            // Every public static field of Renderer and Sounds must be filled once LoadContent has
            // run.
            var fields = typeof(Renderer).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Concat(typeof(Sounds).GetFields(BindingFlags.Public | BindingFlags.Static));
            Assert.All(fields, field => Assert.NotNull(field.GetValue(null)));
            // The back buffer is 850x600.
            Assert.Equal(850, fixture.game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(600, fixture.game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Assert.IsType<TitleScene>(fixture.firstScene);
            Draw();
        }

        [Fact]
        public void TitleCursorStopsAtExitWhichEndsTheGame() {
            Press(Keys.Down);
            Press(Keys.Down);
            // The third Down leaves the cursor on Exit, since it stops at index 2.
            Press(Keys.Down);
            Assert.False(Global.end);
            Press(Keys.Space);
            Assert.True(Global.end);
            // Global.end is static and shared by all tests, so it is cleared here.
            Global.end = false;
        }

        [Fact]
        public void ReplayWithNoRecordedGameStaysOnTitle() {
            // With no replay file, choosing Replay leaves the title on top and replay mode off.
            File.Delete(ReplayData.path);
            Press(Keys.Down);
            Press(Keys.Space);
            Assert.IsType<TitleScene>(Top);
            Assert.False(Global.Replaying);
        }

        [Fact]
        public void StartShowsReadyGoThenPlaysTheRound() {
            Press(Keys.Space);
            PlayScene play = Assert.IsType<PlayScene>(Top);
            Frame();
            // One frame after Start, the Ready/Go scene lies on top of the play scene.
            Assert.IsType<ReadyGoScene>(Top);
            Draw();
            Frame(152);
            Assert.Same(play, Top);
            Assert.Single(workers.players);
            // One ship and 18 enemies are already in place when Ready/Go ends.
            Assert.Equal(18, workers.enemies.Count);
            Frame();
            // Counts start only after Ready/Go: one frame of play gives cnt 1.
            Assert.Equal(1, Ship.cnt);
            Assert.All(workers.enemies, enemy => Assert.Equal(1, enemy.cnt));
        }

        [Fact]
        public void PauseContinueResumesAndReturnTitleResetsScore() {
            PlayScene play = StartRound();
            Frame(10);
            Press(Keys.Space);
            Assert.IsType<PauseScene>(Top);
            Draw();
            int count = play.cnt;
            Hold(Keys.Up);
            Frame(20);
            // While paused, 20 frames with Up held neither advance the play count nor move the
            // ship from the field centre.
            Assert.Equal(count, play.cnt);
            Assert.Equal(Global.CenterOfField, Ship.pos);
            Press(Keys.Space);
            Assert.Same(play, Top);

            Score.YourScore = 500;
            Press(Keys.Space);
            // From the pause menu, Down then Space returns to the title and resets the score and
            // all lists.
            Press(Keys.Down);
            Press(Keys.Space);
            Assert.IsType<TitleScene>(Top);
            Assert.Single(workers.sceneStack);
            Assert.Equal(0, Score.YourScore);
            Assert.Empty(workers.players);
            Assert.Empty(workers.enemies);
        }

        [Fact]
        public void TimeUpLeadsToResultWhichAddsBonusesOnceAndSavesHighScore() {
            Score.HighScore = 10;
            PlayScene play = StartRound();
            // 敵の列(y = 300)から外れたフィールドの上端へ
            Hold(Keys.Up);
            Frame(30);
            Hold();
            RunUntil<GameSetScene>(9000);
            Assert.Equal(9000, play.cnt);
            RunUntil<ResultScene>(200);
            int score = Score.YourScore;
            Press(Keys.Space);
            // A time-up result adds 500 times the level plus 10000, and only once, as the next 300
            // frames show.
            Assert.Equal(score + 500 * Score.Level + 10000, Score.YourScore);
            Frame(300);
            Assert.Equal(score + 500 * Score.Level + 10000, Score.YourScore);
            Draw();
            Press(Keys.Space);
            Assert.IsType<TitleScene>(Top);
            // The new total is written to high.score as plain text.
            Assert.Equal((score + 500 * Score.Level + 10000).ToString(), File.ReadAllText("high.score").Trim());
        }

        [Fact]
        public void HighScoreIsReadNeverBelowTen() {
            File.Delete("high.score");
            Score.LoadHighScore();
            // A missing file or a stored value below 10 gives 10; larger values are kept.
            Assert.Equal(10, Score.HighScore);
            File.WriteAllText("high.score", "5\n");
            Score.LoadHighScore();
            Assert.Equal(10, Score.HighScore);
            File.WriteAllText("high.score", "1234\n");
            Score.LoadHighScore();
            Assert.Equal(1234, Score.HighScore);
        }
    }
}

/*
 * Test base for the game: one fixture builds and starts a single real game and takes its worker
 * manager by reflection. GameTest drives that game the way a player would, setting keys through
 * MonoGame's private keyboard setter and calling the protected Update and Draw. Each test starts
 * by releasing all keys, running one frame and resetting to the title. Helpers press keys, enter a
 * round, and run frames until a condition holds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using atela;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace atela.Tests {
    /// <summary>
    /// One game for all tests: the real Atela class, started with one frame so that Initialize
    /// and LoadContent run. Tests then step it through its own Update.
    /// </summary>
    public class GameFixture : IDisposable {
        public readonly Atela game;
        internal readonly WorkerManager workers;
        internal readonly Scene firstScene;

        public GameFixture() {
            game = new Atela();
            game.RunOneFrame();
            // Reads the private workerManager field, because the game gives no public access to
            // it.
            workers = (WorkerManager)Field("workerManager").GetValue(game);
            // Captured right after the first frame, before any test changes the stack.
            firstScene = workers.sceneStack.Peek();
        }

        static FieldInfo Field(string name) {
            return typeof(Atela).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        public void Dispose() {
            game.Dispose();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    /// <summary>
    /// Drives the fixture's game as a player would: keys held through MonoGame's own keyboard
    /// list, frames run through Atela.Update.
    /// </summary>
    [Collection("game")]
    public abstract class GameTest {
        /// <summary>
        /// Private MonoGame setter that replaces the list of keys Keyboard reports as down.
        /// </summary>
        static readonly MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);
        static readonly MethodInfo update = typeof(Atela).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly MethodInfo draw = typeof(Atela).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance);
        protected readonly GameFixture fixture;
        internal readonly WorkerManager workers;

        /// <summary>
        /// The frame with no keys held lets the game see every key as released before the reset, so
        /// keys held by an earlier test do not carry over.
        /// </summary>
        protected GameTest(GameFixture fixture_) {
            fixture = fixture_;
            workers = fixture.workers;
            Hold();
            Frame();
            workers.ResetGame();
            Global.end = false;
        }

        protected static void Hold(params Keys[] keys) {
            setKeys.Invoke(null, new object[] { new List<Keys>(keys) });
        }

        protected void Frame(int n = 1) {
            for (int i = 0; i < n; i++) {
                // Each call passes a new GameTime, so frames are stepped by count only.
                update.Invoke(fixture.game, new object[] { new GameTime() });
            }
        }

        protected void Draw() {
            draw.Invoke(fixture.game, new object[] { new GameTime() });
        }

        // 押して離す．離すフレームでワーカーが押されたことを読む
        protected void Press(Keys key) {
            // Takes two frames: one with the key held, one with it released.
            Hold(key);
            Frame();
            Hold();
            Frame();
        }

        internal Scene Top { get { return workers.sceneStack.Peek(); } }
        internal Player Ship { get { return workers.players[0]; } }

        // タイトルからStartを選び，Ready/Goが終わるまで進める
        internal PlayScene StartRound() {
            Press(Keys.Space);
            PlayScene play = (PlayScene)Top;
            // Press used two frames, and 153 more bring the round past Ready/Go so that the
            // PlayScene is back on top.
            Frame(153);
            Assert.Same(play, Top);
            return play;
        }

        // doneになるまで(多くてlimitフレーム)進め，進めたフレーム数を返す
        protected int Until(Func<bool> done, int limit) {
            int frames = 0;
            // Stops at limit even if done is still false, and then the assertion fails.
            for (; !done() && frames < limit; frames++) {
                Frame();
            }
            Assert.True(done());
            return frames;
        }

        // 一番上のシーンがT型になるまで進める
        internal T RunUntil<T>(int limit) where T : Scene {
            Until(() => Top is T, limit);
            return (T)Top;
        }
    }
}

/*
 * The game class wires XNA to the worker system. Initialize creates the WorkerManager and
 * InputManager and loads the high score. LoadContent fills the static Renderer and Sounds fields
 * that workers draw and play from. Update advances the workers and then the input once per frame,
 * or twice while a replay is fast-forwarded. Draw renders all workers in one SpriteBatch pass,
 * sorted back to front by layer depth, and Global.end is polled every frame as the way to quit.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace atela {
    public class Atela : Microsoft.Xna.Framework.Game {
        GraphicsDeviceManager graphics;
        WorkerManager workerManager;
        InputManager inputManager;
        Texture2D circleTest;
        Texture2D squareTest;

        public Atela() {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // The back buffer takes its size from Global, the same values that ReadyGoScene covers
            // and centres text on.
            graphics.PreferredBackBufferWidth = Global.WindowX;
            graphics.PreferredBackBufferHeight = Global.WindowY;

            // One shared Random for the whole game; graze effect counts draw from it.
            Global.random = new Random();
        }

        protected override void Initialize() {
            workerManager = new WorkerManager();
            inputManager = new InputManager();
            Score.LoadHighScore();
            base.Initialize();
        }

        protected override void LoadContent() {
            // 画像関係
            Renderer.sprite = new SpriteBatch(GraphicsDevice);
            squareTest = Content.Load<Texture2D>("square");
            circleTest = Content.Load<Texture2D>("circle");
            Renderer.circle = Content.Load<Texture2D>("circle");
            Renderer.square = Content.Load<Texture2D>("square");
            Renderer.player = Content.Load<Texture2D>("player");
            Renderer.floor = Content.Load<Texture2D>("floor");
            Renderer.item = Content.Load<Texture2D>("item");
            Renderer.enemyStand = Content.Load<Texture2D>("Enemy_Back");
            Renderer.canon = Content.Load<Texture2D>("EnemyCanon");
            Renderer.gauge = Content.Load<Texture2D>("GaugeSquare");
            Renderer.gaugeFrame = Content.Load<Texture2D>("GaugeFrame");
            Renderer.bullet = Content.Load<Texture2D>("bullet");
            Renderer.blank = Content.Load<Texture2D>("blank");
            Renderer.laserTop = Content.Load<Texture2D>("LaserTop");
            Renderer.laserBody = Content.Load<Texture2D>("LaserBody");
            Renderer.playerFragment = Content.Load<Texture2D>("playerFragment");
            Renderer.floorOut = Content.Load<Texture2D>("atela3");
            Renderer.graze = Content.Load<Texture2D>("GrazeGra");
            Renderer.grazeStr = Content.Load<Texture2D>("GrazeGraStr");
            Renderer.gideLine = Content.Load<Texture2D>("GideLine");
            Renderer.circleEffect = Content.Load<Texture2D>("CircleEffect");

            // フォント
            Renderer.font = Content.Load<SpriteFont>("SpriteFont1");
            Renderer.bigFont = Content.Load<SpriteFont>("SpriteFontBig");

            // SE
            Sounds.damage = Content.Load<SoundEffect>("damage").CreateInstance();
            Sounds.graze = Content.Load<SoundEffect>("graze").CreateInstance();
            Sounds.grazeStrong = Content.Load<SoundEffect>("graze_str").CreateInstance();
            Sounds.levelUp = Content.Load<SoundEffect>("LevelUp").CreateInstance();
            Sounds.item = Content.Load<SoundEffect>("GetItem");
            Sounds.bullet = Content.Load<SoundEffect>("BulletShot").CreateInstance();
            Sounds.countDown = Content.Load<SoundEffect>("countDown").CreateInstance();
            Sounds.die = Content.Load<SoundEffect>("Die").CreateInstance();
            Sounds.warning = Content.Load<SoundEffect>("Warning").CreateInstance();
            Sounds.mainBGM = Content.Load<SoundEffect>("main").CreateInstance();
        }

        protected override void UnloadContent() {
        }

        protected override void Update(GameTime gameTime) {
            if (Global.end) Exit();

            // Workers update before input, so during a frame they see the input state produced by
            // the previous call.
            workerManager.Update();
            inputManager.Update();
            // Holding shift during a replay runs two simulation steps per frame, doubling the
            // playback speed.
            if (Global.Replaying && InputManager.shiftInput) {
                // 再生中にshiftを押すと早送り
                workerManager.Update();
                inputManager.Update();
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime) {
            GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.Black);

            // BackToFront sorts by the layer depth each worker passes, with 0 in front; AlphaBlend
            // lets the fade and guide-line tints show through.
            Renderer.sprite.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);

            workerManager.Render();
            // Sorted sprites are drawn at End, so every worker's Render must come before it.
            Renderer.sprite.End();
            base.Draw(gameTime);
        }
        /// <summary>
        /// Closes the game directly, as setting Global.end does on the next Update.
        /// </summary>
        public void end() {
            this.Exit();
        }
    }
}

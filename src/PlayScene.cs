/*
 * Runs one timed round. The constructor sets the clock to 02:30, builds the player, seeds the
 * shared Random from it, places the enemies and starts the music. The first Update only pushes a
 * ready/go scene. After that, each Update advances the entities and the score, handles death,
 * pause, item spawning, the clock and time-up, and finally runs collision. Both ways a round ends
 * push a GameSetScene and write the replay data.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace atela
{
    class PlayScene : Scene
    {
        protected Player player;
        protected DateTime timer;
        /// <summary>
        /// Updates left after the player dies. It is decremented before the check for &lt; 0, so
        /// the end scene is pushed on the 101st update after death.
        /// </summary>
        private int playerAbsentCount = 100;
        /// <summary>
        /// Updates since the last item spawn; it also counts the not-yet-started update and is
        /// compared only in AddItem.
        /// </summary>
        private int createItem = 0;
        public bool Started = false;
        public PlayScene(WorkerManager workers_)
            :base(workers_)
        {
            // Only Minute and Second are read, so the clock starts at 02:30 and the round lasts
            // 150 one-second ticks.
            timer = new DateTime(1, 1, 2,0,2,30);
            // SetUp is virtual and runs before any subclass constructor body, so an override finds
            // subclass fields still unassigned.
            SetUp();
            Sounds.mainBGM.Play(); 
        }

        protected virtual void SetUp()
        {
            SetPlayer();
            // SetRandom must follow SetPlayer because it reads the player's seed.
            SetRandom();
            SetEnemy();
        }

        /// <summary>
        /// Spawn points sit 50 pixels outside the 600 by 600 play area, at the middle of its left,
        /// right, top or bottom edge; red enemies leave at level 100, so in practice they stay for
        /// the rest of the round.
        /// </summary>
        protected virtual void SetEnemy()
        {
            // Listed in order of level; the last two numbers are the level at which each enemy comes
            // in and the level at which it leaves.
            workers.Add(new EnemyBlue(new Vector2(-50, Global.CenterOfField.Y), 0, workers, Score.BlueLevel, Score.OrangeLevel));
            workers.Add(new EnemyBlue(new Vector2(Global.ScoreWindowX + 50, Global.CenterOfField.Y), Math.PI, workers, 4, Score.OrangeLevel));
            workers.Add(new EnemyBlue(new Vector2(Global.CenterOfField.X, -50),  Math.PI / 2, workers, 6, Score.OrangeLevel));

            workers.Add(new EnemyBlue(new Vector2(Global.CenterOfField.X, Global.ScoreWindowY + 50), Math.PI * 3 / 2, workers, 6, Score.OrangeLevel));

            workers.Add(new EnemyOrange(new Vector2(-50, Global.CenterOfField.Y), 0, workers, Score.OrangeLevel, Score.RedLevel));
            workers.Add(new EnemyOrange(new Vector2(Global.ScoreWindowX + 50, Global.CenterOfField.Y), Math.PI, workers, Score.OrangeLevel, Score.RedLevel));

            workers.Add(new EnemyBlue(new Vector2(Global.CenterOfField.X, -50), Math.PI / 2, workers, 10, 12));
            workers.Add(new EnemyBlue(new Vector2(Global.CenterOfField.X, Global.ScoreWindowY + 50), Math.PI * 3 / 2, workers, 10, 12));

            workers.Add(new EnemyOrange(new Vector2(Global.CenterOfField.X, -50), Math.PI / 2, workers, 12, Score.RedLevel));
            workers.Add(new EnemyOrange(new Vector2(Global.CenterOfField.X, Global.ScoreWindowY + 50), Math.PI * 3 / 2, workers, 12, Score.RedLevel));

            workers.Add(new EnemyRed(new Vector2(Global.ScoreWindowX + 50, Global.CenterOfField.Y), Math.PI, workers, Score.RedLevel, 100));
            workers.Add(new EnemyRed(new Vector2(-50, Global.CenterOfField.Y), 0, workers, Score.RedLevel, 100));

            workers.Add(new EnemyBlue(new Vector2(Global.CenterOfField.X, -50), Math.PI / 2, workers, 17, 21));
            workers.Add(new EnemyBlue(new Vector2(Global.CenterOfField.X, Global.ScoreWindowY + 50), Math.PI * 3 / 2, workers, 19, 21));

            workers.Add(new EnemyOrange(new Vector2(Global.CenterOfField.X, -50), Math.PI / 2, workers, 21, 24));
            workers.Add(new EnemyOrange(new Vector2(Global.CenterOfField.X, Global.ScoreWindowY + 50), Math.PI * 3 / 2, workers, 21, 24));

            workers.Add(new EnemyRed(new Vector2(Global.CenterOfField.X, -50), Math.PI / 2 , workers, 24, 100));
            workers.Add(new EnemyRed(new Vector2(Global.CenterOfField.X, Global.ScoreWindowY + 50), Math.PI * 3 / 2, workers, 24, 100));

        }

        protected virtual void SetPlayer()
        {
            int seed = Environment.TickCount;
            player = new Player(workers, seed);
            workers.Add(player);
        }

        protected void SetRandom()
        {
            // Global.random is replaced here, so every later draw from it follows a sequence fixed
            // by the player's seed.
            Global.random = new Random(player.returnSeed());
        }

        /// <summary>
        /// updataメソッド
        /// </summary>
        public override void Update()
        {
            createItem++;

            //はじめ
            if (!Started)
            {
                //一度だけ
                workers.sceneStack.Push(new ReadyGoScene(workers, this));
                // Started is set in the same update as the push, so the ready/go scene is pushed
                // once and no entity is updated in that update.
                Started = true;
            }
            else
            {
                foreach( Player item in workers.players)
                   item.Update();
                foreach (Item item in workers.items)
                    item.Update();
                foreach (Enemy item in workers.enemies)
                    item.Update();
                foreach (Bullet item in workers.bullets)
                    item.Update();
                foreach (Effect item in workers.effects)
                    item.Update();
                Score.Update();

                if (!player.alive)
                {
                    playerAbsentCount--;
                    if (playerAbsentCount < 0)
                    {
                        // Death ends the round with survived = false, but only after the
                        // playerAbsentCount delay.
                        workers.sceneStack.Push(new GameSetScene(workers, this, false));
                        player.OutputReplayData();
                    }
                }
                else if (InputManager.nowSpaceInput)
                {
                    // Pause is only reachable while the player is alive, because this branch is
                    // the else of the death check.
                    workers.sceneStack.Push(new PauseScene(workers, this));
                }

                //item add
                if (cnt % 100 == 0)
                {
                    AddItem();
                }

                //時間進行
                if (cnt % 60 == 59)
                {
                    // One second comes off the clock every 60 updates (when cnt % 60 is 59); the
                    // countdown sound plays after each tick that lands on 00:10 through 00:00,
                    // eleven times in all.
                    timer = timer.AddSeconds(-1);
                    if (timer.Minute == 0 && timer.Second < 11)
                    {
                        Sounds.countDown.Play();
                    }
                }

                // time up!
                if (timer.Minute == 0 && timer.Second == 0)
                {
                    // This check runs on every update, not only on clock ticks; survival is judged
                    // by whether any player remains in workers.players.
                    workers.sceneStack.Push(new GameSetScene(workers, this,workers.players.Count > 0));
                    player.OutputReplayData();
                }

                workers.HitCalculate();
            }

            base.Update();
        }
        
        // add point-item
        private void AddItem()
        {
            // Spawning is only tried every 100 counts. Because && binds tighter than ||, each
            // clause pairs one item count with its threshold: 0 items need createItem > 15, 1
            // needs > 55, 2 > 115, 3 > 125 and 4 > 175, and five or more items never spawn
            // another. With one item and createItem at 40 nothing spawns; at the next check it is
            // 140 and one spawns.
            if (workers.items.Count == 0 && createItem > 15 || workers.items.Count == 1 && createItem > 55
                || workers.items.Count == 2 && createItem > 115 || workers.items.Count == 3 &&createItem > 125 || workers.items.Count == 4 && createItem > 175)
            {
                workers.Add(new AddItemEffect(Utility.RandomInField(), workers));
                createItem = 0;
            }
        }

        /// <summary>
        /// renderメソッド
        /// </summary>
        public override void Render()
        {
            if (Started)
            {
                Renderer.sprite.Draw(Renderer.blank, new Vector2(Global.ScoreWindowX,0), new Rectangle(0, 0, 550, 600), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, LayerDepth.AirEffect - 0.1f);

                // The loop variable shadows the player field only inside this loop; the life marks
                // below read the field.
                foreach (Player player in workers.players)
                    player.Render();

                foreach (Item item in workers.items)
                    item.Render();

                foreach (Enemy item in workers.enemies)
                    item.Render();

                foreach (Bullet item in workers.bullets)
                    item.Render();

                foreach (Effect item in workers.effects)
                    item.Render();

                Score.Render();

                //時間表示
                Renderer.sprite.DrawString(Renderer.bigFont, 
                    timer.ToString("mm:ss"), new Vector2(Global.ScoreWindowX + 40, 380), Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, LayerDepth.BackInfomation);
                
                // Life 表示
                Renderer.sprite.DrawString(Renderer.font, "Life", new Vector2(Global.ScoreWindowX+40,160), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, LayerDepth.BackInfomation);
                for (int i = 0; i < player.life; i++)
                {
                    Renderer.sprite.DrawString(Renderer.bigFont, ".", new Vector2(Global.ScoreWindowX + 50 + 30 * i, 100), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, LayerDepth.BackInfomation);
                }

                //背景表示
                for (int i = 0; i < (Global.ScoreWindowX / 50); i++)
                {
                    for (int j = 0; j < (Global.ScoreWindowY / 50); j++)
                    {
                        // 枠
                        if (i <= 1 || j <= 1 || Global.ScoreWindowX / 50 - 2 <= i || Global.ScoreWindowY / 50 - 2 <= j)
                        {
                            Renderer.sprite.Draw(Renderer.floorOut, new Vector2(i * 50, j * 50),
                            new Rectangle(0, 0, 50, 50), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, LayerDepth.Ground - 0.01f);
                        }
                        else
                        {
                            Renderer.sprite.Draw(Renderer.floor, new Vector2(i * 50, j * 50),
                                new Rectangle(0, 0, 50, 50), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, LayerDepth.Ground - 0.01f);
                        }
                    }
                }
            }
            base.Render();
        }
    }
}

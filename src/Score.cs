/*
 * Keeps the round's score, level and level gauge as static state shared by items, scenes and the
 * panel display. Update turns a full gauge into a level and records a new high score unless a
 * replay is running. Reset clears everything except the high score. The high score persists in a
 * high.score file, read by LoadHighScore and written by OutputHighScore.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace atela
{
    static class Score
    {
        public static int YourScore = 0;
        public static int HighScore = 10;
        public static int Level = 1;
        public static int Gauge = 0;
       
        public static int GaugeMax = 50;
        /// <summary>
        /// Set once the current score overtakes the stored high score; Render then draws the Top
        /// entry in red.
        /// </summary>
        public static bool TopScore = false;

        /// <summary>
        /// Levels at which orange and red enemies arrive, and at which GaugeMax drops by 30.
        /// </summary>
        public const int BlueLevel = 2;
        public const int OrangeLevel = 8;
        public const int RedLevel = 14;

        /// <summary>
        /// updateメソッド
        /// </summary>
        public static void Update()
        {
            GageToLevel();
            if (HighScore < YourScore && !Global.Replaying)
            {
                HighScore = YourScore;
                TopScore = true;
            }
        }

        /// <summary>
        /// リセットメソッド。スコア、レベル、ゲージをリセットします。
        /// </summary>
        public static void Reset()
        {
            YourScore = 0;
            Level = 1;
            Gauge = 0;
            GaugeMax = 50;
            TopScore = false;
        }

        // スコア転レベル
        public static void ScoreToLevel()
        {
            // Fixed thresholds: a score under 5 gives Level 1, 5 to 9 gives 2, and 10 or more
            // gives 3.
            if (YourScore < 5)
                Level = 1;
            else if (YourScore < 10)
                Level = 2;
            else
                Level = 3;
        }

        // ゲージ転レベル
        public static void GageToLevel()
        {
            // Each call adds at most one level, and the surplus stays in Gauge. GaugeMax grows by
            // 5 per level but drops by 30 on reaching 8 and 14: it runs 50, 55, ..., 80 up to
            // Level 7, then 50 at Level 8, 75 at Level 13 and 45 at Level 14.
            if (Gauge >= GaugeMax)
            {
                Level++;
                Gauge -= GaugeMax;
                if (Level == OrangeLevel || Level == RedLevel)
                {
                    GaugeMax -= 30;
                }
                else
                    GaugeMax += 5;

                // Stopping first makes the level-up sound restart from the beginning if it is
                // still playing.
                Sounds.levelUp.Stop();
                Sounds.levelUp.Play();
            }
        }

        // 情報表示メソッド
        public static void Render()
        {
            if (TopScore)
            {
              Renderer.sprite.DrawString(Renderer.font, "Top:" + HighScore.ToString(),
              new Vector2(Global.ScoreWindowX + 40, 0), Color.Red,0,Vector2.Zero,1.0f,SpriteEffects.None,LayerDepth.BackInfomation);
            }
            else
            {
                Renderer.sprite.DrawString(Renderer.font, "Top:" + HighScore.ToString(),
           new Vector2(Global.ScoreWindowX + 40, 0), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, LayerDepth.BackInfomation);
            }

            Renderer.sprite.DrawString(Renderer.font, "Score:" + YourScore.ToString(), 
            new Vector2(Global.ScoreWindowX + 40, 80), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, LayerDepth.BackInfomation);
            Renderer.sprite.DrawString(Renderer.font, "Level:" + Level.ToString(), 
            new Vector2(Global.ScoreWindowX + 40, 240), Color.White,0, Vector2.Zero, 1.0f, SpriteEffects.None, LayerDepth.BackInfomation);
            // The bar width is 200 * Gauge / GaugeMax in integer pixels, so 30 of 60 gives 100;
            // the 206 by 26 frame, placed 3 pixels up and left, surrounds the 200 by 20 bar.
            Renderer.sprite.Draw(Renderer.gauge, new Rectangle(Global.ScoreWindowX + 25, 300, (200*Gauge/GaugeMax), 20), new Rectangle (0, 0, 200, 20), Color.White, 0, Vector2.Zero, SpriteEffects.None, LayerDepth.BackInfomation);
            Renderer.sprite.Draw(Renderer.gaugeFrame, new Vector2(Global.ScoreWindowX + 22, 297), new Rectangle(0, 0, 206, 26), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, LayerDepth.BackInfomation);

        }

        /// <summary>
        /// ハイスコアを出力するメソッド。
        /// "high.score"を相対パスで生成して出力します
        /// </summary>
        public static void OutputHighScore()
        {
            string path = "high.score";

            // The relative path resolves against the current working directory, and StreamWriter
            // replaces the file's contents with the single line.
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(path))
            {
                    //書き込むテキスト
                    sw.WriteLine(HighScore.ToString());
                    sw.Close();
            }
        }

        // "high.score"を相対パスで生成して読みこむ
        public static void LoadHighScore()
        {
            string path = "high.score";

            // "high.score"absent
            if (!System.IO.File.Exists(path))
            {
                // A missing file is created holding 10, the default high score.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(path))
                {
                    //書き込むテキスト
                     sw.WriteLine(10);
                     sw.Close();
                }
            }


            int score = 10;
            using (System.IO.StreamReader sr = new System.IO.StreamReader(path))
            {
                int highScore = 0;
                string text = sr.ReadLine();
                // An empty file leaves highScore at 0, and a non-numeric line makes int.Parse
                // throw; the loaded value is never below 10, so a stored 7 loads as 10.
                if(text != null)
                    highScore = int.Parse(text);

                if (score < highScore)
                {
                    score = highScore;
                }

                HighScore = score;
                sr.Close();
            }
        }
    }
}

/*
 * Shows the end-of-round tally one line per 55 updates and adds the level and survival bonuses to
 * the score. Pressing Space before the sequence ends adds the bonuses at once and reveals every
 * line; pressing it again afterwards resets the game and saves the high score.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace atela
{
    class ResultScene : Scene
    {
        private bool playerSurvived, ableToFinish, isBonusAdded;
        int levelBonusRate, levelBonus, firstScore;
        int surviveBonus=0;
        /// <summary>
        /// Updates between reveals; the bonus is added at cnt 4 * 55 = 220, and Space is accepted
        /// for leaving from cnt 5 * 55 = 275.
        /// </summary>
        int span;
        public ResultScene(bool playerSurvived_, WorkerManager workers_)
            :base(workers_)
        {
            playerSurvived = playerSurvived_;
            ableToFinish = false;
            isBonusAdded = false;
            if (playerSurvived)
                surviveBonus = 10000;
            levelBonusRate = 500;
            // levelBonus and firstScore are fixed from the level and score at construction; Level
            // 10 gives 500 * 10 = 5000.
            levelBonus = levelBonusRate * Score.Level;
            firstScore = Score.YourScore;

            span = 55;
        }

        public override void Update()
        {
            // This check reads ableToFinish before the block below sets it, so the press that
            // skips the tally cannot also leave the scene in the same update.
            if (InputManager.nowSpaceInput && ableToFinish)
            {
                workers.ResetGame();
                Score.OutputHighScore();
            }

            if (!ableToFinish && InputManager.nowSpaceInput)
            {
                // isBonusAdded keeps the skip path and the timed path at cnt 220 from both adding
                // the bonus.
                if(!isBonusAdded)
                {
                    isBonusAdded = true;
                    Score.YourScore += levelBonus + surviveBonus;
                }
                ableToFinish = true;
            }

            if (!ableToFinish && cnt % span==span-1)
            {
                Sounds.item.Play();
            }

            // No Player input
            if (cnt == span * 4 && !ableToFinish)
            {
                if (!isBonusAdded)
                {
                    Score.YourScore += levelBonus + surviveBonus;
                    isBonusAdded = true;
                }
            }
            else if (cnt == span * 5)
            {
                ableToFinish = true;
            }

            // Score.Update lets the total raised by the bonus update HighScore and TopScore;
            // GameSetScene cleared Replaying before pushing this scene.
            Score.Update();
            base.Update();
        }

        public override void Render()
        {
            // The origin is the size of the label word, so each label ends at x 240 with the
            // text's bottom at the given y, which lines the colons up.
            if (span<cnt || ableToFinish)
                Renderer.sprite.DrawString(Renderer.font, "Score : " + firstScore.ToString(), new Vector2(240, 80), Color.White, 0, Renderer.font.MeasureString("Score"), 1.0f, SpriteEffects.None, LayerDepth.FrontInfomation);
            if (span * 2 < cnt || ableToFinish)
                Renderer.sprite.DrawString(Renderer.font, "Level Bonus : " + Score.Level.ToString() 
                    + " * " + levelBonusRate.ToString()+" = "+ levelBonus.ToString()
                    , new Vector2(240, 120), Color.White, 0, Renderer.font.MeasureString("Level Bonus"), 1.0f, SpriteEffects.None, LayerDepth.FrontInfomation);
            if (span * 3 < cnt || ableToFinish)
                Renderer.sprite.DrawString(Renderer.font, "Survive Bonus : " +surviveBonus,
                    new Vector2(240, 160), Color.White, 0, Renderer.font.MeasureString("Survive Bonus"), 1.0f, SpriteEffects.None, LayerDepth.FrontInfomation);
            if (span * 4 < cnt || ableToFinish)
                Renderer.sprite.DrawString(Renderer.font, "Total : " + Score.YourScore.ToString(),
                    new Vector2(240, 220), Color.White, 0, Renderer.font.MeasureString("Total"), 1.0f, SpriteEffects.None, LayerDepth.FrontInfomation);

            if (Score.TopScore && (span*5<cnt || ableToFinish))
                Renderer.sprite.DrawString(Renderer.font, "You got high score!!!",
                    new Vector2(240, 260), Color.White);

            if (span * 5 < cnt || ableToFinish)
                Renderer.sprite.DrawString(Renderer.font, "Press Space to Return Title",
                    new Vector2(340, 340), Color.White);

            base.Render();
        }
    }
}

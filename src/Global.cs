/*
 * Holds the shared window, play-field, score-panel and enemy-lane coordinates, along with the
 * shared Random and the replay flag that scenes read and set.
 */
using System;
using Microsoft.Xna.Framework;

namespace atela
{
    static class Global
    {
        public static Random random;
        public static int WindowX = 850;
        public static int WindowY = 600;
        public static Vector2 CenterOfWindow = new Vector2(WindowX / 2, WindowY / 2);
        public static bool end = false;

        public static int FieldStartX = 130;
        public static int FieldStartY = 130;

        //selected mode
        public static bool Replaying = false;

        public static int ScoreFieldX = 250;
        public static int ScoreFieldY = 0;
        /// <summary>
        /// Static initializers compute the derived fields once, in declaration order, so they must
        /// stay below their inputs, and later writes to WindowX and the like do not change them;
        /// with the defaults, FieldEndX = 850 - 130 - 250 = 470 and FieldEndY = 600 - 130 - 0 =
        /// 470.
        /// </summary>
        public static int FieldEndX = WindowX - FieldStartX - ScoreFieldX;
        public static int FieldEndY = WindowY - FieldStartY - ScoreFieldY;

        public static Vector2 CenterOfField = new Vector2((FieldStartX + FieldEndX) / 2, (FieldStartY + FieldEndY) / 2);

        public static int ScoreWindowX = WindowX - ScoreFieldX;
        public static int ScoreWindowY = WindowY - ScoreFieldY;

        public static int EnemyLaneUp = 50;
        public static int EnemyLaneDown = WindowY - ScoreFieldY - 50;
        public static int EnemyLaneLeft = 50;
        public static int EnemyLaneRight = WindowX - ScoreFieldX - 50;
    }
}

/*
 * Depth values passed as layerDepth to SpriteBatch draws, spaced 0.1 apart from ground (0.9) to
 * front text (0.0); they only order sprites under a depth-sorting SpriteSortMode.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace atela
{
    static class LayerDepth
    {
        public static float Ground = 0.9f;
        public static float GroundEffect = 0.8f;
        public static float Item = 0.7f;
        public static float Enemy = 0.6f;
        public static float Player= 0.5f;
        public static float AirEffect = 0.4f;
        public static float Bullet = 0.3f;
        public static float BackInfomation = 0.2f;
        public static float Blind = 0.1f;
        public static float FrontInfomation = 0.0f;
    }
}

/*
 * Static holders shared by the game's objects: the textures, sprite batch and fonts used by Render
 * methods, and the sound effects. Every field stays null until something assigns it.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace atela
{
    // 描画系
    static class Renderer
    {
        public static           Texture2D square;           // 矩形
        public static           Texture2D circle;           // 円形
        public static Texture2D player, floor, item, enemyStand,canon,   // bitmap
                               gauge, gaugeFrame, bullet, blank, 
                               laserTop, laserBody, playerFragment, 
                               floorOut, graze, grazeStr, gideLine, circleEffect;
        /// <summary>
        /// Every Render method shown draws through this one shared SpriteBatch.
        /// </summary>
        public static SpriteBatch sprite;                   // 描画オブジェクト(シェーダー機能)
        public static SpriteFont font;                      // 文字の描画オブジェクト
        public static SpriteFont bigFont;
    }

    // 音周り
    static class Sounds
    {
        public static SoundEffectInstance graze;
        public static SoundEffectInstance grazeStrong;
        public static SoundEffectInstance damage;
        public static SoundEffectInstance levelUp;
        public static SoundEffectInstance countDown;
        public static SoundEffectInstance die;
        public static SoundEffectInstance warning;
        public static SoundEffectInstance mainBGM;
        public static SoundEffectInstance bullet;
        /// <summary>
        /// Unlike the other fields, item is a SoundEffect rather than a single instance. Each
        /// SoundEffect.Play call can start a new overlapping playback, while each instance plays
        /// one sound at a time.
        /// </summary>
        public static SoundEffect item;
    }
}

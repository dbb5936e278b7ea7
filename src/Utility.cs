/*
 * Small math helpers shared by game objects: vector rotation, the angle towards the ship, snapping
 * an angle to eight directions, the 2D cross product, and a random point inside the field.
 */
using System;
using Microsoft.Xna.Framework;

namespace atela {
    // 計算の道具
    static class Utility {
        // ベクトルをangle(ラジアン)だけ回す
        public static Vector2 RotateVector2(Vector2 v, double angle) {
            // Standard rotation matrix; with screen Y pointing down, a positive angle turns
            // clockwise on screen, so (1,0) by π/2 becomes (0,1).
            return new Vector2((float)(v.X * Math.Cos(angle) - v.Y * Math.Sin(angle)),
                               (float)(v.X * Math.Sin(angle) + v.Y * Math.Cos(angle)));
        }
        // posから自機への角度．自機がいなければ0
        public static double RadToPlayer(Vector2 pos, WorkerManager workers) {
            if (workers.players.Count == 0) {
                return 0;
            }
            // Only the first player is used; Atan2 returns a value in (-π, π].
            Vector2 d = workers.players[0].pos - pos;
            return Math.Atan2(d.Y, d.X);
        }
        // 8方向のうち最も近い角度に丸める
        public static double LimitDirection8(double angle) {
            // Example: 0.5 rad / (π/4) ≈ 0.64, which rounds to 1, giving π/4. Math.Round rounds
            // exact halves to even, so π/8 snaps to 0.
            return Math.Round(angle / (Math.PI / 4)) * (Math.PI / 4);
        }
        // 外積
        public static float Cross(Vector2 a, Vector2 b) {
            // Positive when b lies clockwise of a on a Y-down screen, negative when
            // counter-clockwise, and 0 when the two are parallel.
            return a.X * b.Y - a.Y * b.X;
        }
        // フィールド内のランダムな点．リプレイでも同じになるようGlobal.randomから引く
        public static Vector2 RandomInField() {
            // Random.Next excludes its upper bound, so the point has whole-number coordinates from
            // Start up to End minus one.
            return new Vector2(Global.random.Next(Global.FieldStartX, Global.FieldEndX),
                               Global.random.Next(Global.FieldStartY, Global.FieldEndY));
        }
    }
}

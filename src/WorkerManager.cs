/*
 * Owns the scene stack and one list per kind of game object. Only the top scene is updated and
 * rendered each frame. Objects created during a frame are queued by Add and merged into their
 * lists after the scene update, and dead objects are removed straight after that. HitCalculate
 * tests each player against bullets, enemies and items, and against grazable objects within its
 * graze ring. ResetGame clears all of this and leaves a single title scene.
 */
using System.Collections.Generic;
using System.Linq;

namespace atela {
    /// <summary>
    /// シーンのスタックとワーカーの一覧を持つ
    /// </summary>
    class WorkerManager {
        /// <summary>
        /// Scenes below the top are paused, not discarded, and become active again once the scenes
        /// above them are popped.
        /// </summary>
        public Stack<Scene> sceneStack = new Stack<Scene>();
        public List<Player> players = new List<Player>();
        public List<Item> items = new List<Item>();
        public List<Enemy> enemies = new List<Enemy>();
        public List<Bullet> bullets = new List<Bullet>();
        public List<Effect> effects = new List<Effect>();
        // 走査中に追加されたもの．フレームの終わりに一覧に入る
        List<Worker> added = new List<Worker>();

        public WorkerManager() {
            // The game always starts on the title scene.
            sceneStack.Push(new TitleScene(this));
        }

        public void Add(Worker worker) {
            // Only queues the object, so anything added while lists are being enumerated, such as
            // during HitCalculate, never changes those lists mid-loop.
            added.Add(worker);
        }

        // 一番上のシーンだけ動かし，その後で追加と削除をまとめて行う
        public void Update() {
            sceneStack.Peek().Update();

            foreach (Worker worker in added) {
                // Type tests run in this order; an object matching none of these types is dropped
                // when added is cleared.
                if (worker is Player) players.Add(worker as Player);
                else if (worker is Item) items.Add(worker as Item);
                else if (worker is Enemy) enemies.Add(worker as Enemy);
                else if (worker is Bullet) bullets.Add(worker as Bullet);
                else if (worker is Effect) effects.Add(worker as Effect);
            }
            added.Clear();

            // Removal runs after the merge, so an object that dies this frame is gone before the
            // next frame starts.
            players.RemoveAll(worker => !worker.alive);
            items.RemoveAll(worker => !worker.alive);
            enemies.RemoveAll(worker => !worker.alive);
            bullets.RemoveAll(worker => !worker.alive);
            effects.RemoveAll(worker => !worker.alive);
        }

        public void Render() {
            sceneStack.Peek().Render();
        }

        // タイトルに戻る
        public void ResetGame() {
            players.Clear();
            items.Clear();
            enemies.Clear();
            bullets.Clear();
            effects.Clear();
            // The queue is cleared too, so objects created just before a reset never reach the new
            // game's lists.
            added.Clear();
            Score.Reset();
            Global.Replaying = false;
            sceneStack.Clear();
            sceneStack.Push(new TitleScene(this));
        }

        // 当たり判定，アイテム取得，かすり
        public void HitCalculate() {
            foreach (Player player in players) {
                // The player's areas are used as circles, because Touches accepts only a circle.
                HitAreaCircle body = player.hitArea as HitAreaCircle;
                HitAreaCircle grazeRing = player.grazeArea as HitAreaCircle;

                foreach (Bullet bullet in bullets) {
                    // A bullet or enemy without a hit area is skipped; a hit costs both sides a
                    // Hit call.
                    if (bullet.hitArea != null && bullet.hitArea.Touches(body)) {
                        player.Hit();
                        bullet.Hit();
                    }
                }
                foreach (Enemy enemy in enemies) {
                    if (enemy.hitArea != null && enemy.hitArea.Touches(body)) {
                        player.Hit();
                        enemy.Hit();
                    }
                }
                foreach (Item item in items) {
                    if (item.hitArea != null && item.hitArea.Touches(body)) {
                        // Items get Hit but the player does not, so collecting an item never
                        // counts as damage.
                        item.Hit();
                    }
                }

                foreach (Mover other in items.Concat<Mover>(enemies).Concat(bullets)) {
                    // An object can both hit and graze in the same pass, because the graze loop
                    // runs separately from the hit loops.
                    if (other.grazable && other.hitArea != null && other.hitArea.Touches(grazeRing)) {
                        player.Graze(other);
                        other.Graze(player);
                        other.grazing = true;
                    }
                }
            }
        }
    }
}

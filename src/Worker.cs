/*
 * Worker is the base of everything updated each frame. It keeps a frame counter that Update
 * increments, an alive flag that Dispose clears, and the shared WorkerManager through which
 * subclasses add workers and reach the scene stack. Render draws nothing by default.
 */
using System;

namespace atela {
    /// <summary>
    /// 弾、敵、プレイヤー、シーンなど，演算される要素のベースとなるクラス．ワーカー
    /// </summary>
    class Worker : IDisposable {
        // 演算回数
        int count;
        public int cnt { get { return count; }
                         protected set { count = value; } }
        // 生死判定
        bool isAlive;
        public bool alive {
            get { return isAlive; }
            protected set { isAlive = value; }
        }
        public WorkerManager workers;
        public Worker(WorkerManager workers_) {
            workers = workers_;
            cnt = 0;
            alive = true;
        }
        public virtual void Update() {
            // Subclasses call this last in their own Update, so cnt reads 0 throughout the first
            // Update; LaserTop relies on that.
            cnt++;
        }
        public virtual void Dispose() {
            alive = false;
        }
        // 描画は必要なオブジェクトのみやる
        public virtual void Render() {}
    }
}

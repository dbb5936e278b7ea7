namespace atela {
    // ゲーム内のシーンを表したクラス
    class Scene : Worker {
        // Workerをそのまま引き受けます
        public Scene(WorkerManager workers_)
            : base(workers_) {
        }
    }
}

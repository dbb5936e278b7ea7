namespace atela
{
    // 判定の種類の列挙型
    enum HitKind
    {
        /// <summary> 円 </summary>
        circle,

        /// <summary> 長方形 </summary>
        rectangle,

        /// <summary> 非攻撃性 </summary>
        none,
    }

    // 存在できる範囲の列挙型
    enum ExistRayer
    {
        /// <summary> どこでも </summary>
        All,

        /// <summary> フィールド内のみ </summary>
        InsideField,

        /// <summary> フィールド外のみ </summary>
        OutsideField,
    }

    // 種類の列挙型
    enum Kind
    {
        /// <summary> 移動体 </summary>
        mover,

        /// <summary> アイテム </summary>
        item,

        /// <summary> プレイヤー </summary>
        player,

        /// <summary> 敵 </summary>
        enemy,

        /// <summary> 弾丸 </summary>
        bullet,

        /// <summary> 地形 </summary>
        geo,

        /// <summary> エフェクト </summary>
        effect,
    }

    // 移動状態の列挙型
    enum MoveState
    {
        /// <summary> 表示だけされる </summary>
        pause,

        /// <summary> 直進 </summary>
        forward,

        /// <summary> 右回転 </summary>
        rightTurn,

        /// <summary> 左回転 </summary>
        leftTurn,

        /// <summary> 後退 </summary>
        back
    }
}

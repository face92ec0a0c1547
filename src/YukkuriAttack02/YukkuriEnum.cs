namespace YukkuriAttack02
{
    /// <summary>
    /// ゆっくりに進行方向で加えるベクトル
    /// </summary>
    public enum Move
    {
        /// <summary>
        /// 直進
        /// </summary>
        straight,

        /// <summary>
        /// ZigZag
        /// </summary>
        zigzag,
    }

    /// <summary>
    /// Side the creature enters from.
    /// </summary>
    public enum Side
    {
        /// <summary>
        /// 左側から
        /// </summary>
        left,

        /// <summary>
        /// 右側から
        /// </summary>
        right,
    }
}

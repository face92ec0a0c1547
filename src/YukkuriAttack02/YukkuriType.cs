namespace YukkuriAttack02
{
    /// <summary>
    /// Names are matched to the stage file's type attribute without regard to case, so renaming a
    /// member breaks stage files that use the old name.
    /// </summary>
    public enum YukkuriType
    {
        /// <summary>
        /// ゆっくりれいむ
        /// </summary>
        reimu,

        /// <summary>
        /// すいレイマー
        /// </summary>
        suireimu,

        /// <summary>
        /// ゆっくりまりさ
        /// </summary>
        marisa,

        /// <summary>
        /// ゆっくりDOSまりさ
        /// </summary>
        dosmarisa,

        /// <summary>
        /// ゆっくりマツバさん
        /// </summary>
        matsuba,
    }
}

using System;
using System.Windows;

namespace GameHelper.Collisions
{
    /// <summary>
    /// 矩形の当たり判定
    /// </summary>
    public class CollisionRect : Collision
    {


        /// <summary>
        /// ボックスの左上座標
        /// </summary>
        /// <remarks>
        /// 相対座標（基準が相対座標）
        /// </remarks>
        public double indexX;
        /// <summary>
        /// Offsets are relative to the owner's position plus the collision's own position.
        /// </summary>
        public double indexY;

        /// <summary>
        /// ボックスの幅・高さ
        /// </summary>
        public double width;
        /// <summary>
        /// Expected to be non-negative; with a negative size the overlap test in IsHitRect never
        /// hits.
        /// </summary>
        public double height;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner"></param>
        public CollisionRect(GameHelper.Model.Object owner)
            : base(owner)
        {

        }
    }
}

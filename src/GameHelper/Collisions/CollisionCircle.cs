using System;
using System.Windows;

namespace GameHelper.Collisions
{
    /// <summary>
    /// This is a circular hit shape. radius stays 0 until the owner sets it.
    /// </summary>
    public class CollisionCircle : Collision
    {
        /// <summary>
        /// 当たり半径
        /// </summary>
        public double radius;

        /// <summary>
        /// 構築
        /// </summary>
        /// <param name="owner">当たり判定を持つオブジェクト</param>
        public CollisionCircle(Model.Object owner) : base (owner)
        {
        }
    }
}

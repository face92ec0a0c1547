using System;
using System.Windows;

namespace GameHelper.Collisions
{
    /// <summary>
    /// This is the base for hit shapes. next links shapes into a chain that starts empty, and Owner
    /// is the object the shape belongs to.
    /// </summary>
    public abstract class Collision
    {
        /// <summary>
        /// 当たり判定を行うかどうか
        /// </summary>
        public bool IsToCheck;

        /// <summary>
        /// 当たり判定の位置
        /// </summary>
        public Point position;

        /// <summary>
        /// 次の当たり判定
        /// </summary>
		public Collision next;

		/// <summary>
		/// 当たり判定を持つオブジェクト
		/// </summary>
        public Model.Object Owner;

		/// <summary>
		/// 構築
		/// </summary>
		/// <param name="obj">当たり判定を持つオブジェクト</param>
        public Collision(Model.Object obj)
        {
            this.Owner = obj;
            this.next = null;
            // New shapes start out being checked.
            IsToCheck = true;
        }
    }
}

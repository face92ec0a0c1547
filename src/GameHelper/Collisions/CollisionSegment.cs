using System;
using System.Windows;

namespace GameHelper.Collisions
{
    /// <summary>
    /// 線分の当たり判定 → 線分ってのは幅のある線のこと。
    /// </summary>
    public class CollisionSegment : Collision
    {
        /// <summary>
        /// 線分にする棒の長さ
        /// </summary>
        public double length;

        /// <summary>
        /// 線分の幅
        /// </summary>
        public double width;

        /// <summary>
        /// 線分を回転させる
        /// </summary>
        public double angle;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner"></param>
        public CollisionSegment(GameHelper.Model.Object owner)
            : base(owner)
        {

        }

        /// <summary>
        /// 線分の始点・終点を求める
        /// </summary>
        /// <param name="p1">線分の始点を渡す</param>
        /// <param name="p2">線分の終点を渡す</param>
        public void GetEdgePoints(out Point p1, out Point p2)
        {
            // Both ends sit half a length either side of the owner's position, on the line at
            // angle (in radians).
            p1 = new Point();
            p2 = new Point();
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            double half = this.length / 2.0;
            // For example, length 100 at angle 0 gives ends at owner X+50 and X-50.
            p1.X = this.Owner.position.X + cos * half;
            p1.Y = this.Owner.position.Y + sin * half;
            p2.X = this.Owner.position.X - cos * half;
            p2.Y = this.Owner.position.Y - sin * half;
        }
    }
}

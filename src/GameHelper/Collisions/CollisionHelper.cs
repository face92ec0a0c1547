/*
 * Decides whether two collision shapes, or two linked chains of them, overlap, with each shape
 * placed at its own position plus its owner's position. IsHit walks both chains recursively and
 * sends each pair by runtime type to the circle-circle, rect-rect or circle-segment test. Any
 * other pairing, such as a circle against a rectangle, counts as no hit. All methods are static
 * and share no state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace GameHelper.Collisions
{
    public class CollisionHelper
    {

        /// <summary>
        /// 対象同士が接触しているか判断する
        /// </summary>
        /// <param name="a">チェック対象</param>
        /// <param name="b">チェック対象</param>
        /// <returns>接触していたらTrue</returns>
        public static bool IsHit(Collision a, Collision b)
        {
            bool isHit = false;

            // A null node ends a chain. After the pair test, b's chain is walked for this a, then
            // a.next is tried against b from its head, so every pair across the two chains is
            // tested until one hits.
            if (a == null || b == null)
                return false;
            // A pair not to be checked is skipped, but the rest of either list is still tried.
            if (!a.IsToCheck || !b.IsToCheck)	// チェック対象外の場合はスキップ
                return IsHit(a, b.next) || IsHit(a.next, b);

            //
            // 当たり判定のタイプ別に、当たり判定を実行する
            //
            if (a is CollisionCircle && b is CollisionCircle)
            {
                isHit = IsHitCircles((CollisionCircle)a, (CollisionCircle)b);
            }
            else if (a is CollisionRect && b is CollisionRect)
            {
                isHit = IsHitRect((CollisionRect)a, (CollisionRect)b);
            }
            else if (a is CollisionCircle && b is CollisionSegment) //例外
            {
                isHit = IsHitSegmentCircle(a as CollisionCircle, b as CollisionSegment);
            }
            else if (b is CollisionCircle && a is CollisionSegment) //例外
            {
                isHit = IsHitSegmentCircle(b as CollisionCircle, a as CollisionSegment);
            }

            //
            // 当たり判定が連結リストになっていれば、全ての判定をジャッジする
            //
            // 次のリストがある？
            //
            if (b.next != null && isHit == false)
            {
                // 次の物でも試してみる。
                isHit = IsHit(a, b.next);
            }

            //
            // 先のリストがあったら当たり判定を再起的に呼び出す
            //
            if (!isHit && a.next != null)
            {
                // 依存先を再起的に呼び出す。
                isHit = IsHit(a.next, b);
            }

            // 判定結果を返す。
            return isHit;
        }


        /// <summary>
        /// 円と円の判定
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool IsHitCircles(CollisionCircle a, CollisionCircle b)
        {
            // Circles touch when the distance between centres is at most the sum of the radii.
            // Example: radii 10 and 15 give r = 25, and centres 15 apart in x and 20 in y give 225
            // + 400 = 625 <= 625, a hit, so exactly touching counts.
            double r = a.radius + b.radius;
            double x = (a.position.X + a.Owner.position.X) - (b.position.X + b.Owner.position.X);
            double y = (a.position.Y + a.Owner.position.Y) - (b.position.Y + b.Owner.position.Y);

            // 大雑把に判定
            if (x > r || y > r)
                return false;

            // 円周内に入ってるか否か
            if (x * x + y * y <= r * r)
                return true;

            return false;
        }

        /// <summary>
        /// 矩形と矩形の判定
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool IsHitRect(CollisionRect a, CollisionRect b)
        {
            // Each box's world origin is its owner's position plus the shape's offset; indexX and
            // indexY then locate the top-left corner.
            double ax1 = a.Owner.position.X + a.position.X;
            double bx1 = b.Owner.position.X + b.position.X;
            double ay1 = a.Owner.position.Y + a.position.Y;
            double by1 = b.Owner.position.Y + b.position.Y;

            double ax2 = ax1 + a.indexX;
            double ax3 = ax1 + a.indexX + a.width;
            double bx2 = bx1 + b.indexX;
            double bx3 = bx1 + b.indexX + b.width;
            double ay2 = ay1 + a.indexY;
            double ay3 = ay1 + a.indexY + a.height;
            double by2 = by1 + b.indexY;
            double by3 = by1 + b.indexY + b.height;

            // Strict comparisons mean boxes that only share an edge do not hit: a box spanning x 0
            // to 10 against one starting at x 10 gives ax3 = 10 > bx2 = 10, which is false.
            if (ax2 < bx3 && ax3 > bx2 && ay2 < by3 && ay3 > by2)
                return true;

            return false;
        }

        /// <summary>
        /// 線分と円の判定
        /// </summary>
        /// <param name="cir"></param>
        /// <param name="seg"></param>
        /// <returns></returns>
        public static bool IsHitSegmentCircle(CollisionCircle cir, CollisionSegment seg)
        {
            double px = cir.Owner.position.X + cir.position.X;
            double py = cir.Owner.position.Y + cir.position.Y;
            double distance;

            // 線分の始点、終点の座標を求める
            Point p1, p2;
            // GetEdgePoints centres the segment on the owner's position and places the endpoints
            // length/2 away on each side along angle, in radians.
            seg.GetEdgePoints(out p1, out p2); // ここで取得された線分の始点、終点に向かって判定がとられる

            double ux = p2.X - p1.X;
            double uy = p2.Y - p1.Y;
            double vx = p1.X - px;
            double vy = p1.Y - py;
            double uv_2 = ux * ux + uy * uy;

            if (uv_2 == 0)
            {
                // 点と点の判定
                distance = Math.Sqrt(vx * vx + vy * vy);
            }
            else
            {
                // 垂線の足pへの位置ベクトルをbeta倍(0.0～1.0)とし、足pを求める
                double uv = ux * vx + uy * vy;
                // beta projects the circle centre onto the segment as a fraction of its length and
                // is clamped to 0..1. Example: p1 (0,0), p2 (10,0) and centre (5,3) give uv_2 =
                // 100, uv = -50, beta = 0.5, foot (5,0) and distance 3.
                double beta = -(uv / uv_2);

                if (beta < 0) beta = 0; // 点ｔの位置が点ｓより外側なら、点ｔを点ｓの位置にする。
                else if (beta > 1) beta = 1; // 点ｔの位置が点ｅより外側なら、点ｔを点ｅの位置にする。

                // 足位置(p)を求める
                double px2 = beta * ux + p1.X;
                double py2 = beta * uy + p1.Y;

                // 円中心から垂線の足pまでの距離を求める
                distance = Math.Sqrt((px2 - px) * (px2 - px) + (py2 - py) * (py2 - py));
            }

            // The full width is added to the radius, so a segment of width 4 hits a radius 10
            // circle whose centre is within 14 of it.
            if (distance <= cir.radius + seg.width)
                return true;

            return false;
        }

    }
}

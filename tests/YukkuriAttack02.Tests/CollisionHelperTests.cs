/*
 * Checks CollisionHelper.IsHit on circles, rectangles and segments built by small factories that
 * set each shape's owner position and size. It also covers chaining shapes through next and
 * switching a shape off with IsToCheck.
 */
using System.Windows;
using GameHelper.Collisions;
using Xunit;

namespace YukkuriAttack02.Tests
{
    public class CollisionHelperTests
    {
        /// <summary>
        /// Each factory gives the shape a fresh owner object, and only the owner gets the position,
        /// so hits depend on where the owner sits.
        /// </summary>
        private static CollisionCircle Circle(double x, double y, double radius)
        {
            var owner = new GameHelper.Model.Object { position = new Point(x, y) };
            return new CollisionCircle(owner) { radius = radius };
        }

        private static CollisionRect Rect(double x, double y, double width, double height)
        {
            var owner = new GameHelper.Model.Object { position = new Point(x, y) };
            return new CollisionRect(owner) { width = width, height = height };
        }

        private static CollisionSegment Segment(double x, double y, double length, double width)
        {
            var owner = new GameHelper.Model.Object { position = new Point(x, y) };
            return new CollisionSegment(owner) { length = length, width = width };
        }

        [Fact]
        public void CirclesHitWhenTheirCentresAreWithinBothRadii()
        {
            // Centres 14 apart against radii summing to 15 hit; at (12, 12) the distance is about
            // 16.97 and at 30 apart it is 30, both above 15.
            Assert.True(CollisionHelper.IsHit(Circle(0, 0, 10), Circle(14, 0, 5)));
            Assert.False(CollisionHelper.IsHit(Circle(0, 0, 10), Circle(12, 12, 5)));
            Assert.False(CollisionHelper.IsHit(Circle(30, 0, 10), Circle(0, 0, 5)));
        }

        [Fact]
        public void RectsHitOnOverlapButMissWhenTheyOnlyShareAnEdge()
        {
            Assert.True(CollisionHelper.IsHit(Rect(0, 0, 10, 10), Rect(5, 5, 10, 10)));
            // Rectangles whose sides only touch at x 10 count as a miss, so touching is not
            // overlap.
            Assert.False(CollisionHelper.IsHit(Rect(0, 0, 10, 10), Rect(10, 0, 10, 10)));
        }

        [Fact]
        public void CircleAndSegmentHitInEitherOrder()
        {
            // A segment 80 long and 40 wide at (100, 100) reaches from x 60 to 140.
            CollisionSegment segment = Segment(100, 100, 80, 40);
            Assert.True(CollisionHelper.IsHit(Circle(150, 100, 17), segment));
            Assert.True(CollisionHelper.IsHit(segment, Circle(100, 150, 17)));
            // Moved 10 further from the segment than the hitting circle above, this one misses.
            Assert.False(CollisionHelper.IsHit(Circle(100, 160, 17), segment));
        }

        [Fact]
        public void ChainedShapesHitThroughNextOnEitherSide()
        {
            CollisionCircle far = Circle(100, 0, 5);
            CollisionCircle chained = Circle(0, 0, 5);
            chained.next = far;
            Assert.True(CollisionHelper.IsHit(chained, Circle(100, 0, 5)));
            Assert.True(CollisionHelper.IsHit(Circle(100, 0, 5), chained));
            // A circle at 50 is 50 from both the chained circle and its next, far above the summed
            // radius of 10, so neither link hits.
            Assert.False(CollisionHelper.IsHit(chained, Circle(50, 0, 5)));
        }

        [Fact]
        public void AShapeThatIsNotToBeCheckedNeverHits()
        {
            CollisionCircle a = Circle(0, 0, 10);
            a.IsToCheck = false;
            Assert.False(CollisionHelper.IsHit(a, Circle(0, 0, 10)));
            Assert.False(CollisionHelper.IsHit(Circle(0, 0, 10), a));
        }
    }
}

/*
 * Models the ball as a circle of radius 17 that moves by speed along radian on each Update and
 * then raises the Moved notification.
 */
using System;
using System.Windows;

namespace YukkuriAttack02.Model.Characters
{
    /// <summary>
    /// ball model
    /// </summary>
    public class Ball : BaseObject
    {
        public Point LastPosition;

        /// <summary>
        /// initialize ball model
        /// </summary>
        public Ball()
        {
            var tmpcol = new GameHelper.Collisions.CollisionCircle(this);
            tmpcol.radius = 17;
            this.collision = tmpcol;
        }

        /// <summary>
        /// update status, posistion, ...
        /// </summary>
        public void Update()
        {
            // Saved before moving so the previous frame's position stays available.
            this.LastPosition = position;
            // Example: speed 3 and radian π/4 give a velocity of about (2.12, 2.12) per update.
            this.velocity.X = Math.Cos(radian) * this.speed;
            this.velocity.Y = Math.Sin(radian) * this.speed;
            this.position.X += this.velocity.X;
            this.position.Y += this.velocity.Y;

            this.OnMoved(this);
        }

        public override void Remove()
        {
            throw new NotImplementedException();
        }
    }
}

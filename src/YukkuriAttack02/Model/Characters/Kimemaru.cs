/*
 * A character that chases GameScreen's current click point, with a moving state and a timed
 * damaged state. Update runs once per frame. It sets speed and heading for the current state,
 * moves the position, updates facing, clamps to the screen and then raises Moved. ToMoving and
 * ToDamaging switch state and reset substatus, which both states use as a frame counter. Movement
 * is a separate helper that decays a speed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using GameHelper.Collisions;

namespace YukkuriAttack02.Model.Characters
{
    class Movement
    {
        public double speed;
        public double radian;
        public int substatus;

        /// <summary>
        /// Speed stays unchanged for the first 11 calls (substatus 0 to 10), then drops 0.5 per
        /// call and stops at 0.
        /// </summary>
        public void Update()
        {
            if (substatus > 10)
            {
                speed -= 0.5;
                if (speed < 0.0)
                {
                    speed = 0.0;
                }
            }
            substatus++;
        }
    }

    public class Kimemaru : BaseObject
    {
        public enum Status
        {
            Moving,
            Damaging
        }
        public enum Way
        {
            left, right
        }

        public Status status;
        public Way way;
        public int substatus;

        public override void Remove()
        {
        }

        public Kimemaru()
        {
            this.velocity.X = 0.0;
            this.velocity.Y = 0.0;

            // The casts below succeed because the collision was just assigned as a
            // CollisionSegment.
            this.collision = new CollisionSegment(this);
            ((CollisionSegment)this.collision).length = 80.0;
            ((CollisionSegment)this.collision).width = 40.0;
            ((CollisionSegment)this.collision).angle = 0.0;
        }

        public void Update()
        {
            switch (status)
            {
                case Status.Moving: // 移動中
                    {
                        this.velocity.X = 0.0;
                        this.velocity.Y = 0.0;

                        // Distance to the click point sets the speed cap below.
                        Point move = GameScreen.Instance.ClickPoint;
                        double diff_x = move.X - this.position.X;
                        double diff_y = move.Y - this.position.Y;
                        double diff = Math.Pow(diff_x * diff_x + diff_y * diff_y, 0.5);
                        // Accelerates 0.7 per frame up to a cap that depends on distance: 13 when
                        // farther than 13, 5 between 5 and 13, and otherwise the distance itself
                        // so the step lands on the point. For example, at distance 3 a speed of
                        // 4.9 becomes 3.
                        this.speed += 0.7;
                        if (diff > 13.0)
                        {
                            if (this.speed > 13.0)
                            {
                                this.speed = 13.0;
                            }
                        }
                        else if (diff > 5.0)
                        {
                            if (this.speed > 5.0)
                            {
                                this.speed = 5.0;
                            }
                        }
                        else if (this.speed > diff)
                        {
                            this.speed = diff;
                        }
                        
                        this.radian = Math.Atan2(diff_y, diff_x);
                                                
                        // Cycles 0 to 19 while moving.
                        this.substatus = (this.substatus + 1) % 20;
                        break;
                    }
                case Status.Damaging: // ダメージ受け
                    {
                        // Speed and heading are left alone, so the character keeps drifting on its
                        // last course. The check first passes at substatus 31, on the 32nd frame
                        // after ToDamaging; ToMoving then resets the counter and the increment
                        // below makes it 1.
                        if (substatus > 30)
                        {
                            this.ToMoving();
                        }
                        ++this.substatus;
                        break;
                    }
            }

            // Velocity is always rebuilt from heading and speed here, so the zeroing in the Moving
            // case has no lasting effect.
            this.velocity.X = Math.Cos(radian) * speed;
            this.velocity.Y = Math.Sin(radian) * speed;

            this.position.X += this.velocity.X;
            this.position.Y += this.velocity.Y;
            
            // Facing changes only on nonzero horizontal motion, so the last facing is kept when
            // stopped or moving straight up or down.
            if (velocity.X < 0.0)
            {
                way = Way.left;
            }
            else if (velocity.X > 0.0)
            {
                way = Way.right;
            }
            
            // Clamps the position to 0..Width and 0..Height of the game screen.
            if (this.position.X < 0.0)
            {
                this.position.X = 0.0;
            }
            if (this.position.X > GameScreen.Instance.Width)
            {
                this.position.X = GameScreen.Instance.Width;
            }

            if (this.position.Y < 0.0)
            {
                this.position.Y = 0.0;
            }
            if (this.position.Y > GameScreen.Instance.Height)
            {
                this.position.Y = GameScreen.Instance.Height;
            }

            // Raised after clamping, so listeners see the final position.
            this.OnMoved(this);
        }

        /// <summary>
        /// 走行状態へ移行します。
        /// </summary>
        public void ToMoving()
        {
            if (this.status != Status.Moving)
            {
                this.status = Status.Moving;
                this.substatus = 0;
            }
        }

        /// <summary>
        /// ダメージ状態へ移行します。
        /// </summary>
        public void ToDamaging()
        {
            if (this.status != Status.Damaging)
            {
                this.status = Status.Damaging;
                this.substatus = 0;
            }
        }
    }
}

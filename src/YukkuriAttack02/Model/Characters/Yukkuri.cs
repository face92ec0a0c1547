/*
 * Base model for the enemies. Each starts with one life and a random frame offset from 0 to 59, so
 * the enemies' 30-frame direction changes are staggered. The screen calls GetDamage on a ball hit:
 * a fatal hit queues removal and the death effect and returns true, otherwise the enemy enters
 * damaging. Update advances the frame counter and raises OnMoved so the sprite redraws. The To
 * methods reset substatus only when the status actually changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GameHelper;
using GameHelper.Collisions;

namespace YukkuriAttack02.Model.Characters
{
    public abstract class Yukkuri : BaseObject
    {
        protected const double MinYIndex = 20;
        protected const double MaxYIndex = 30;

        public enum Status
        {
            moving,
            eating,
            damaging,
        }

        public enum Direction
        {
            left, right,
        }

        public Yukkuri()
        { 
            this.collision = new CollisionCircle(this);
            this.life = 1;
            // The random field initializer has already run before this body, so random can be used
            // here.
            this.substatus = random.Next(60);
        }
        public abstract void MakeDeadEffect();

        public bool GetDamage()
        { 
            this.life--;
            if(this.life <= 0)
            { 
                // Removal is only queued here; the screen drops the enemy after its current
                // collision pass.
                Remove();
                MakeDeadEffect();
                return true;
            }
            ToDamaging();
            return false;
        }

        public Status status;
        public Direction direction;
        public int substatus;
        public Move move;
        public int life;
        private Random random = new Random();  

        public int Score
        {   
            get {return 100;} 
        }
        public int TimeToEat
        { 
            get  {return 300;}
        }
        public override void Remove()
        {
            GameScreen.Instance.InstancesYukkuri2Del.Add(this);
        }

        #region
        public void Update()
        {
            // Picks a new facing every 30 frames; an even roll out of six means left, so left and
            // right are equally likely. Damage ends at the next such tick, 30 frames after the hit.
            if (substatus % 30 == 0)
            { 
                if (random.Next(6) % 2 == 0)
                {
                    this.direction = Direction.left;
                }
                else
                {
                    this.direction = Direction.right;
                }
                if (this.status == Status.damaging && substatus > 0)
                {
                    ToMoving();
                }
            }
            substatus++;
            this.OnMoved(this);
        }

        public void ToDamaging()
        {
            if (this.status != Status.damaging)
            {
                this.status = Status.damaging;
                this.substatus = 0;
            }
        }

        public void ToEating()
        {
            // Eating cannot start while the enemy is damaged or already eating.
            if (this.status != Status.damaging && this.status != Status.eating)
            {
                this.status = Status.eating;
                this.substatus = 0;
            }
        }

        public void ToMoving()
        {
            if (this.status != Status.moving)
            {
                this.status = Status.moving;
                this.substatus = 0;
            }
        }
        #endregion
    }
}

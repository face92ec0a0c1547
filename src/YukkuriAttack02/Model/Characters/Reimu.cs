/*
 * Defines the regular Reimu yukkuri with speed 3, collision radius 25 and a random diagonal angle,
 * and shows a DeadReimu effect at its position when it dies.
 */
using System;

namespace YukkuriAttack02.Model.Characters
{
    /// <summary>
    /// reimu model
    /// </summary>
    public class Reimu : Yukkuri
    {
        private double radian;
        private System.Random random = new System.Random();

        /// <summary>
        /// initialize reimu model
        /// </summary>
        public Reimu()
        {
            this.speed = 3;
            // Next(2) yields only 0 or 1, so the stored angle is π/4 or -π/4.
            switch (random.Next(2))
            {
                case 0:
                    this.radian = Math.PI / 4;
                    break;
                case 1:
                    this.radian = -Math.PI / 4;
                    break;
            }
            ((GameHelper.Collisions.CollisionCircle)this.collision).radius = 25;
        }

        public override void MakeDeadEffect()
        {
            Effect.Effect tmpEffect = new Effect.Effect();
            tmpEffect.position = this.position;
            Sprite.Effects.DeadReimu effect = new Sprite.Effects.DeadReimu(tmpEffect);
            // The effect model and its sprite are registered separately with the GameScreen
            // singleton.
            GameScreen.Instance.InstancesEffect.Add(tmpEffect);
            GameScreen.Instance.AddEffect(effect);
        }

        public override void Remove()
        {
            base.Remove();
        }
    }
}

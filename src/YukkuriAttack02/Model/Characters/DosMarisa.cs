using System;
using System.Windows;

namespace YukkuriAttack02.Model.Characters
{
    /// <summary>
    /// dos marisa model
    /// </summary>
    public class DosMarisa : Yukkuri
    {
        private double radian;
        private System.Random random = new System.Random();

        /// <summary>
        /// initialize dos marisa model
        /// </summary>
        public DosMarisa()
        {
            // Speed is 3, and the heading is +45° or -45° at random. The hit circle is widened to
            // radius 25 on the base's CollisionCircle.
            this.speed = 3;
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
            // The effect is placed at the spot where the character was beaten. It uses the
            // DeadReimu effect sprite.
            Effect.Effect tmpEffect = new Effect.Effect();
            tmpEffect.position = this.position;
            Sprite.Effects.DeadReimu effect = new Sprite.Effects.DeadReimu(tmpEffect);
            // The effect model goes into InstancesEffect and its sprite onto the screen.
            GameScreen.Instance.InstancesEffect.Add(tmpEffect);
            GameScreen.Instance.AddEffect(effect);
        }

        public override void Remove()
        {
            base.Remove();
        }
    }
}

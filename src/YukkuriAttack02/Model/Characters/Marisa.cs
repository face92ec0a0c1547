/*
 * An enemy with speed 3, life 2, a circular hit area of radius 25 and a random heading of plus or
 * minus 45 degrees. On death it puts an effect model at its own position and registers it, with a
 * DeadMarisa sprite, on the game screen.
 */
using System;
using System.Collections.Generic;
using GameHelper.Collisions;
using YukkuriAttack02.Model.Effect;
using YukkuriAttack02.Sprite.Effects;

namespace YukkuriAttack02.Model.Characters
{
    public class Marisa : Yukkuri
    {
        double radian;
        Random random = new Random();

        public Marisa()
        {
            speed = 3;
            // Next(2) returns 0 or 1, so one of the two cases always sets radian.
            switch (random.Next(2))
            {
                case 0:
                    radian = 45d * Math.PI / 180d; //もっと傾いてます。
                    break;

                case 1:
                    radian = -45d * Math.PI / 180d; //もっと傾いてます。
                    break;
            }
            ((CollisionCircle)collision).radius = 25;
            life = 2;
        }

        /// <summary>
        /// 死亡時エフェクターを作成する
        /// </summary>
        public override void MakeDeadEffect()
        {
            YukkuriAttack02.Model.Effect.Effect effects = new YukkuriAttack02.Model.Effect.Effect();
            effects.position = this.position;
            DeadMarisa deadmarisa = new DeadMarisa(effects);

            GameScreen.Instance.InstancesEffect.Add(effects);
            GameScreen.Instance.AddEffect(deadmarisa);
        }

        /// <summary>
        /// 削除する
        /// </summary>
        public override void Remove()
        {
            base.Remove();
        }
    }
}

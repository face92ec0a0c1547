/*
 * An enemy with speed 3, a circular hit area of radius 25 and a random heading of plus or minus 45
 * degrees, and life left at its inherited value. Its death effect reuses the DeadReimu sprite,
 * which is added to the game screen together with an effect model placed at its position.
 */
using System;
using System.Collections.Generic;
using GameHelper;
using YukkuriAttack02.Model.Effect;
using YukkuriAttack02.Sprite.Effects;
using GameHelper.Collisions;

namespace YukkuriAttack02.Model.Characters
{
    public class Matsuba : Yukkuri
    {
        double radian;
        System.Random random = new Random();

        public Matsuba()
        {
            speed = 3;
            // Next(2) yields 0 or 1, so radian always ends up at one of the two values, in
            // radians.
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
        }

        /// <summary>
        /// 死亡時エフェクターを作成する
        /// </summary>
        public override void MakeDeadEffect()
        {
            YukkuriAttack02.Model.Effect.Effect effects = new YukkuriAttack02.Model.Effect.Effect();
            effects.position = this.position;
            DeadReimu deadreimu = new DeadReimu(effects);
            
            GameScreen.Instance.InstancesEffect.Add(effects);
            GameScreen.Instance.AddEffect(deadreimu);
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

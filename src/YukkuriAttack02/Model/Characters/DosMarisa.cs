/*
 * Defines the large, slow yukkuri: speed 2, collision radius 50, four lives, and a diagonal angle
 * picked at random. When it dies it spawns a DeadDosMarisa effect at its last position through the
 * shared GameScreen instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using YukkuriAttack02.Model.Effect;
using YukkuriAttack02.Sprite.Effects;
using GameHelper.Collisions;

namespace YukkuriAttack02.Model.Characters
{
    /// <summary>
    /// dos marisa model
    /// </summary>
    public class DosMarisa : Yukkuri
    {

        Random random = new Random();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DosMarisa()
        {
            speed = 2;
            // Next(2) returns only 0 or 1, so radian becomes +45° or -45° converted to radians
            // (±π/4).
            switch(random.Next(2))
            {
                case 0:
                    radian = 45d * Math.PI / 180d;
                    break;

                case 1:
                    radian = -45d * Math.PI / 180d;
                    break;
            }
            ((CollisionCircle)collision).radius = 50;
            life = 4;
        }

        /// <summary>
        /// 死亡時エフェクターを作成する
        /// </summary>
        public override void MakeDeadEffect()
        {
            YukkuriAttack02.Model.Effect.Effect effects = new YukkuriAttack02.Model.Effect.Effect();
            effects.position = this.position;
            DeadDosMarisa deaddosmarisa = new DeadDosMarisa(effects);

            // The effect model and its sprite are registered separately: the model in
            // InstancesEffect, the sprite through AddEffect.
            GameScreen.Instance.InstancesEffect.Add(effects);
            GameScreen.Instance.AddEffect(deaddosmarisa);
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

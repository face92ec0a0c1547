/*
 * A timed game effect that lasts about 40 frames and then queues itself on GameScreen's list of
 * effects to delete.
 */
using System.Collections.Generic;

namespace YukkuriAttack02.Model.Effect
{
    public class Effect : BaseObject
    {
        private int substatus;

        public void Update()
        {
            // The first pass happens on the 42nd call, at substatus 41; the counter keeps rising,
            // so every later call queues it again.
            if (substatus > 40)
            {
                this.Remove();
            }
            ++substatus;
        }

        public override void Remove()
        {
            // Removal is deferred to GameScreen through its deletion list instead of happening
            // here.
            GameScreen.Instance.InstancesEffect2Del.Add(this);
        }
    }
}

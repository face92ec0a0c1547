/*
 * A foreground whose Update only raises the moved notification and whose Remove does nothing.
 */
namespace YukkuriAttack02.Model
{
    public class Foreground01 : ForeGround
    {
        int substatus;

        public override void Update()
        {
            OnMoved(this);
        }

        public override void Remove()
        {
        }

    }
}

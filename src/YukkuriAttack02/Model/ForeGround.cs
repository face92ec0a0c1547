/*
 * Abstract base for foreground objects, each of which must supply its own Update step.
 */
namespace YukkuriAttack02.Model
{
    public abstract class ForeGround : BaseObject
    {
        public abstract void Update();

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        protected ForeGround()
            : base()
        {

        }
    }
}

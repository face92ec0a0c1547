/*
 * Death-effect sprite. It places itself once with its bottom centre on the effect's position,
 * registers with the effect so the screen can remove it, and starts its storyboard.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using YukkuriAttack02.Model.Effect;

namespace YukkuriAttack02.Sprite.Effects
{
    public partial class DeadMarisa : UserControl
    {
        private double drawPosY;
        private double drawPosX;

        public DeadMarisa(Effect ef)
        {
            InitializeComponent();
            drawPosY = -Height;
            drawPosX = 0 - Width * 0.50;
            ef.usercontrol = this;
            SetProperty(ef);

            Storyboard1.Begin();
        }

        public void SetProperty(Effect ef)
        {
            SetValue(Canvas.LeftProperty, ef.position.X + drawPosX);
            SetValue(Canvas.TopProperty, ef.position.Y + drawPosY);
        }
    }
}

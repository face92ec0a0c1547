/*
 * Sprite for an effect that binds itself to the Effect, anchors its bottom centre on the effect's
 * position, and starts Storyboard1 on creation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace YukkuriAttack02.Sprite.Effects
{
    using YukkuriAttack02.Model.Effect;

    public partial class DeadReimu : UserControl
    {
        private double drawPosY;
        private double drawPosX;

        public DeadReimu(Effect ef)
        {
            InitializeComponent();

            // Offsets taken from the sizes set in the XAML, so that Left = X − Width/2 and Top = Y
            // − Height.
            this.drawPosY = -Height;
            this.drawPosX = -0.5 * Width;

            ef.usercontrol = this;
            this.SetProperty(ef);
            this.Storyboard1.Begin();
        }

        /// <summary>
        /// Recomputes Canvas placement from the effect's current position.
        /// </summary>
        public void SetProperty(Effect ef)
        {
            this.SetValue(Canvas.LeftProperty, ef.position.X + this.drawPosX);
            this.SetValue(Canvas.TopProperty, ef.position.Y + this.drawPosY);
        }
  }
}

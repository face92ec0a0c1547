/*
 * Sprite for an effect that links itself to the Effect, places itself so its bottom centre sits on
 * the effect's position, and starts its storyboard when created.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using YukkuriAttack02.Model.Effect;

namespace YukkuriAttack02.Sprite.Effects
{
    public partial class DeadDosMarisa : UserControl
    {
        private double drawPosY;
        private double drawPosX;

        public DeadDosMarisa(Effect ef)
        {
            InitializeComponent();

            // Width and Height are read after InitializeComponent so the XAML sizes apply. For
            // example, with a size of 100 by 80 and an effect at (200, 300), Left is 150 and Top
            // is 220.
            this.drawPosY = -Height;
            this.drawPosX = -0.5 * Width;

            ef.usercontrol = this;
            this.SetProperty(ef);
            this.Storyboard1.Begin();
        }

        /// <summary>
        /// Can be called again to follow the effect's current position.
        /// </summary>
        public void SetProperty(Effect ef)
        {
            this.SetValue(Canvas.LeftProperty, ef.position.X + this.drawPosX);
            this.SetValue(Canvas.TopProperty, ef.position.Y + this.drawPosY);
        }
    }
}

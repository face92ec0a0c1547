/*
 * Draws the foreground model, setting the sprite's canvas position from the model's position when
 * the sprite is constructed.
 */
using System.Windows.Controls;
using System;
using System.Windows.Media.Animation;
using Model = YukkuriAttack02.Model;

namespace YukkuriAttack02.Sprite
{
    /// <summary>
    /// foreground sprite
    /// </summary>
    public partial class Foreground01 : UserControl
    {
        private double drawPosY;
        private double drawPosX;

        /// <summary>
        /// initialize foreground sprite
        /// </summary>
        /// <param name="model"></param>
        public Foreground01(Model.Foreground01 model)
        {
            InitializeComponent();

            model.Moved += new System.EventHandler(_model_moved);
            // Makes the model position the bottom centre: Width 800, Height 100 and position (400,
            // 600) give Left 0 and Top 500.
            this.drawPosY = -this.Height;
            this.drawPosX = -0.5 * this.Width;


            // Runs once so the position is set as soon as the sprite exists.
            this.SetProperty(model);
        }

        private void _model_moved(object sender, EventArgs e)
        {
        }

        private void SetProperty(Model.Foreground01 model)
        {
            // position
            this.SetValue(Canvas.LeftProperty, model.position.X + this.drawPosX);
            this.SetValue(Canvas.TopProperty, model.position.Y + this.drawPosY);
        }
    }
}

/*
 * Renders a Reimu model and repositions it whenever the model raises Moved. Unlike the other
 * yukkuri sprites it ignores status: SetProperty always shows the moving image with its bounce and
 * hides the eating and damaging images, then mirrors and places the control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Model = YukkuriAttack02.Model;

/// <summary>
/// reimu sprite for xap
/// </summary>
namespace YukkuriAttack02.Sprite.Characters
{
    public partial class Reimu : UserControl
    {
        private double drawPosY;
        private double drawPosX;

        /// <summary>
        /// initialize reimu sprite
        /// </summary>
        /// <param name="model"></param>
        public Reimu(Model.Characters.Reimu model)
        {
            InitializeComponent();

            model.Moved += new System.EventHandler(_model_moved);
            // Bottom-centre anchor; for example, Width 50, Height 50 and position (100, 100) give
            // Left 75 and Top 50.
            this.drawPosY = -this.Height;
            this.drawPosX = -0.5 * this.Width;
            // Stores this sprite on the model.
            model.usercontrol = this;


            this.SetProperty(model);
        }

        private void _model_moved(object sender, EventArgs e)
        {
            SetProperty((Model.Characters.Reimu)sender);
        }

        private void SetProperty(Model.Characters.Reimu model)
        {
            // change img
            double top = Math.Abs(Math.Cos(model.substatus * 3 * Math.PI / 180) * 25);
            // The bounce computed just above is |cos(substatus·3°)|·25 pixels; substatus 0 lifts
            // the image 25, and substatus 30 lifts it 0.
            this.ImageMoving.SetValue(Canvas.TopProperty, -top);
            this.ImageMoving.Visibility = Visibility.Visible;
            this.ImageEating.Visibility = Visibility.Collapsed;
            this.ImageDamaging.Visibility = Visibility.Collapsed;

            // img direction
            ScaleTransform flip = new ScaleTransform();
            // Right flips the image horizontally about its centre; other directions keep ScaleX at
            // 1.
            switch (model.direction)
            {
                case Model.Characters.Yukkuri.Direction.right:
                    flip.ScaleX = -1;
                    break;
                case Model.Characters.Yukkuri.Direction.left:
                    flip.ScaleX = 1;
                    break;
            }
            flip.CenterX = this.Width / 2;
            this.RenderTransform = flip;

            // position
            this.SetValue(Canvas.ZIndexProperty, Convert.ToInt32(model.position.Y));
            // The Z-index from rounded Y draws lower characters over higher ones.
            this.SetValue(Canvas.LeftProperty, model.position.X + this.drawPosX);
            this.SetValue(Canvas.TopProperty, model.position.Y + this.drawPosY);
        }
    }
}

/*
 * Renders a SuiReimu model by status and direction and keeps it on the model's position. The
 * constructor wires the model's Moved event to SetProperty and calls it once, so the control is
 * placed and shows the right image before the first move.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Model = YukkuriAttack02.Model;

/// <summary>
/// sui reimu sprite for xap
/// </summary>
namespace YukkuriAttack02.Sprite.Characters
{
    public partial class SuiReimu : UserControl
    {
        private double drawPosY;
        private double drawPosX;

        /// <summary>
        /// initialize sui reimu sprite
        /// </summary>
        /// <param name="model"></param>
        public SuiReimu(Model.Characters.SuiReimu model)
        {
            InitializeComponent();

            model.Moved += new System.EventHandler(_model_moved);
            // Anchor at bottom centre: Width 60, Height 60 and position (100, 200) give Left 70
            // and Top 140.
            this.drawPosY = -this.Height;
            this.drawPosX = -0.5 * this.Width;
            model.usercontrol = this;


            this.SetProperty(model);
        }

        private void _model_moved(object sender, EventArgs e)
        {
            // The cast assumes the sender is the SuiReimu model this sprite subscribed to.
            SetProperty((Model.Characters.SuiReimu)sender);
        }

        private void SetProperty(Model.Characters.SuiReimu model)
        {
            // change img
            switch (model.status)
            {
                // The moving image is shown without the bounce offset that the other yukkuri
                // sprites apply.
                case Model.Characters.Yukkuri.Status.moving:
                    this.ImageMoving.Visibility = Visibility.Visible;
                    this.ImageEating.Visibility = Visibility.Collapsed;
                    this.ImageDamaging.Visibility = Visibility.Collapsed;
                    break;
                case Model.Characters.Yukkuri.Status.eating:
                    ScaleTransform scale = new ScaleTransform();
                    // Breathing scale is 1 + 0.2·cos(substatus·4°): 1.2 at substatus 0, 0.8 at 45,
                    // and back to 1.2 at 90.
                    scale.ScaleX = 1.0 + (0.2 * Math.Cos(model.substatus * 4 * Math.PI / 180));
                    scale.ScaleY = 1.0 + (0.2 * Math.Cos(model.substatus * 4 * Math.PI / 180));
                    this.ImageEating.RenderTransform = scale;
                    this.ImageMoving.Visibility = Visibility.Collapsed;
                    this.ImageEating.Visibility = Visibility.Visible;
                    this.ImageDamaging.Visibility = Visibility.Collapsed;
                    break;
                case Model.Characters.Yukkuri.Status.damaging:
                    this.ImageMoving.Visibility = Visibility.Collapsed;
                    this.ImageEating.Visibility = Visibility.Collapsed;
                    this.ImageDamaging.Visibility = Visibility.Visible;
                    break;
            }

            // img direction
            ScaleTransform flip = new ScaleTransform();
            // Only right sets ScaleX -1; left and any other value leave it at 1. CenterX at half
            // the width keeps the flipped image in the same spot.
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
            // The Z-index from Convert.ToInt32(Y), which rounds half to even, puts characters
            // lower on the screen in front.
            this.SetValue(Canvas.LeftProperty, model.position.X + this.drawPosX);
            this.SetValue(Canvas.TopProperty, model.position.Y + this.drawPosY);
        }
    }
}

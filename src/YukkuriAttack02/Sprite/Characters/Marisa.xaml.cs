/*
 * Renders a Marisa model. SetProperty shows the image that matches status, animates it from
 * substatus, mirrors it by direction and places it on the canvas. It runs once in the constructor
 * and again on each Moved event from the model, whose sender is cast back to Marisa.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Model = YukkuriAttack02.Model;

namespace YukkuriAttack02.Sprite.Characters
{
    public partial class Marisa : UserControl
    {
        private double drawPosY;
        private double drawPosX;

        public Marisa(Model.Characters.Marisa model)
        {
            InitializeComponent();

            model.Moved += new System.EventHandler(_model_moved);
            // Bottom-centre anchor: with Width 60 and Height 60, position (100, 200) yields Left
            // 70 and Top 140.
            this.drawPosY = -this.Height;
            this.drawPosX = -0.5 * this.Width;
            model.usercontrol = this;


            this.SetProperty(model);
        }

        private void _model_moved(object sender, EventArgs e)
        {
            SetProperty((Model.Characters.Marisa)sender);
        }

        private void SetProperty(Model.Characters.Marisa model)
        {
            // A status outside these three cases leaves the image visibility unchanged.
            switch(model.status)
            {
                case Model.Characters.Yukkuri.Status.moving:
                    // Hop of |cos(substatus·3°)|·25 pixels, half of DosMarisa's 50. Substatus 0
                    // raises the image 25, substatus 30 leaves it at 0, and the cycle repeats
                    // every 60 steps.
                    double top = Math.Abs(Math.Cos(model.substatus * 3 * Math.PI / 180) * 25);
                    this.ImageMoving.SetValue(Canvas.TopProperty,-top);
                    this.ImageMoving.Visibility = Visibility.Visible;
                    this.ImageEating.Visibility = Visibility.Collapsed;
                    this.ImageDamaging.Visibility = Visibility.Collapsed;
                    break;
                case Model.Characters.Yukkuri.Status.eating:
                    ScaleTransform scale = new ScaleTransform();
                    // Scale runs from 0.8 to 1.2 with a 90-step period; substatus 0 gives 1.2.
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
            // Only right mirrors (ScaleX -1); CenterX at half the width flips the image about its
            // middle so the sprite keeps its spot.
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
            // The Z-index above comes from Convert.ToInt32 of Y, which rounds half to even, so
            // lower characters overlap higher ones.
            this.SetValue(Canvas.LeftProperty, model.position.X + this.drawPosX);
            this.SetValue(Canvas.TopProperty, model.position.Y + this.drawPosY);
        }
    }
}

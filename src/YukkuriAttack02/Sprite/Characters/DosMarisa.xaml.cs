/*
 * Renders a DosMarisa model. It picks one of three images by status, animates the chosen image
 * from substatus, mirrors it for direction and places it on the canvas. The constructor subscribes
 * to Moved so that every model move reapplies SetProperty, and it calls SetProperty once so the
 * sprite is correct before the first move.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Model = YukkuriAttack02.Model;

/// <summary>
/// dos marisa sprite for xap
/// </summary>
namespace YukkuriAttack02.Sprite.Characters
{
    public partial class DosMarisa : UserControl
    {
        private double drawPosY;
        private double drawPosX;

        /// <summary>
        /// initialize dos marisa sprite
        /// </summary>
        /// <param name="model"></param>
        public DosMarisa(Model.Characters.DosMarisa model)
        {
            InitializeComponent();

            model.Moved += new System.EventHandler(_model_moved);
            // Makes the model position the sprite's bottom-centre point; for example, Width 120,
            // Height 100 and position (300, 400) give Left 240 and Top 300.
            this.drawPosY = -this.Height;
            this.drawPosX = -0.5 * this.Width;
            model.usercontrol = this;


            this.SetProperty(model);
        }

        private void _model_moved(object sender, EventArgs e)
        {
            SetProperty((Model.Characters.DosMarisa)sender);
        }

        private void SetProperty(Model.Characters.DosMarisa model)
        {
            // change img
            switch (model.status)
            {
                case Model.Characters.Yukkuri.Status.moving:
                    // Bounce height is |cos(substatus·3°)|·50 pixels on a 60-step cycle; substatus
                    // 0 lifts the image 50, and substatus 30 lifts it 0.
                    double top = Math.Abs(Math.Cos(model.substatus * 3 * Math.PI / 180) * 50);
                    this.ImageMoving.SetValue(Canvas.TopProperty, -top);

                    this.ImageMoving.Visibility = Visibility.Visible;
                    this.ImageEating.Visibility = Visibility.Collapsed;
                    this.ImageDamaging.Visibility = Visibility.Collapsed;
                    break;
                case Model.Characters.Yukkuri.Status.eating:
                    ScaleTransform scale = new ScaleTransform();
                    // Pulses between 0.8 and 1.2 every 90 substatus steps; substatus 45 gives cos
                    // 180° and a scale of 0.8.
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
            // Right mirrors the image with ScaleX -1 around its horizontal centre so it stays in
            // place; any other direction keeps the default ScaleX of 1.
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
            // Together with the Z-index from rounded Y, characters lower on the screen draw over
            // those above them.
            this.SetValue(Canvas.LeftProperty, model.position.X + this.drawPosX);
            this.SetValue(Canvas.TopProperty, model.position.Y + this.drawPosY);
        }
    }
}

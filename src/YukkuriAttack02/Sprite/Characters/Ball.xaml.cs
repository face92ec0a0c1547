/*
 * Draws the ball model and follows it: the sprite subscribes to the model's Moved event and
 * repositions itself on each move.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Model = YukkuriAttack02.Model;

/// <summary>
/// ball sprite for xap
/// </summary>
namespace YukkuriAttack02.Sprite.Characters
{
    public partial class Ball : UserControl
    {
        private double drawPosY;
        private double drawPosX;

        /// <summary>
        /// initialize ball sprite
        /// </summary>
        /// <param name="model"></param>
        public Ball(Model.Characters.Ball model)
        {
            InitializeComponent();

            model.Moved += new System.EventHandler(_model_moved);
            // Anchors the model position at the sprite's bottom centre: with Width 34 and Height
            // 34, position (100, 200) puts the top-left corner at (83, 166).
            this.drawPosY = -this.Height;
            this.drawPosX = -0.5 * this.Width;
            // Gives the model a reference to its sprite.
            model.usercontrol = this;


            this.SetProperty(model);
        }

        private void _model_moved(object sender, EventArgs e)
        {
            SetProperty((Model.Characters.Ball)sender);
        }

        private void SetProperty(Model.Characters.Ball model)
        {
            // position
            this.SetValue(Canvas.LeftProperty, model.position.X + this.drawPosX);
            this.SetValue(Canvas.TopProperty, model.position.Y + this.drawPosY);
        }
    }
}

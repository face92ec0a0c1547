/*
 * Draws the paddle model. On each Moved event it places itself with its bottom centre on the
 * model's position, sets its draw order from Y, faces its body by the model's way and flips its
 * head every five frames.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using YukkuriAttack02.Model.Characters;

namespace YukkuriAttack02.Sprite.Characters
{
    public partial class KimeMaru : UserControl
    {
        private double drawPosY;
        private double drawPosX;

        public KimeMaru(Kimemaru kimemaru)
        {
            InitializeComponent();
            kimemaru.Moved += new EventHandler(_model_moved);
            // Back-reference that GameScreen uses to remove this sprite.
            kimemaru.usercontrol = this;
            drawPosY = -Height;
            drawPosX = 0 - Width * 0.50;
            SetProperty(kimemaru);
        }

        private void _model_moved(object sender, EventArgs args)
        {
            SetProperty((Kimemaru)sender);
        }

        private void SetProperty(Kimemaru kimemaru)
        {
            ScaleTransform head_scale = new ScaleTransform();
            ScaleTransform body_scale = new ScaleTransform();
            // Substatus 0-4 gives scale 1 and 5-9 gives -1, so the head mirrors on a 10-frame
            // cycle.
            if (kimemaru.substatus % 10 < 5)
            {
                head_scale.ScaleX = 1;
            }
            else
            {
                head_scale.ScaleX = -1;
            }
            head.RenderTransform = head_scale;
            switch (kimemaru.way)
            { 
                
                case Kimemaru.Way.right:
                    body_scale.ScaleX = -1;
                    break;
                case Kimemaru.Way.left:
                    body_scale.ScaleX = 1;
                    break;
                // Any other way leaves the body scale at its default of 1.
                default:
                    break;
            }
            // Sprites with a larger Y draw in front.
            SetValue(Canvas.ZIndexProperty, Convert.ToInt32(kimemaru.position.Y));
            RenderTransform = body_scale;
            SetValue(Canvas.LeftProperty, kimemaru.position.X + drawPosX);
            SetValue(Canvas.TopProperty, kimemaru.position.Y + drawPosY);
        }
    }
}

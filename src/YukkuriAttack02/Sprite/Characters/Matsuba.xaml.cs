/*
 * Draws a Matsuba model on the canvas. The constructor subscribes to the model's Moved event,
 * stores itself on the model and syncs once, and every later move runs SetProperty again.
 * SetProperty picks the visible image from the model's status, mirrors the sprite for its
 * direction and places it on the canvas.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using YukkuriAttack02.Model.Characters;

namespace YukkuriAttack02.Sprite.Characters
{
    public partial class Matsuba : UserControl
    {
        // 画像表示位置の補正量
        double drawPosY;
        /// <summary>
        /// These offsets put the model's position at the bottom centre of the image: with Width 60,
        /// Height 80 and the model at (100, 200), Left is 70 and Top is 120.
        /// </summary>
        double drawPosX;

        /// <summary>
        /// ゆっくりマツバさんのユーザーコントロールクラス
        /// Modelの描画を行い、Click→Modelのやられメソッドを呼び出す。
        /// </summary>
        public Matsuba(YukkuriAttack02.Model.Characters.Matsuba model)
        {
            // XAMLで定義された情報の読み込み
            InitializeComponent();

            // --------- 以下カスタマイズ部分 ---------

            model.Moved += new EventHandler(_model_moved);

            // Reads the Height and Width that the XAML sets, so it must follow InitializeComponent.
            drawPosY = -this.Height;
            drawPosX = -0.5 * this.Width;   // 画像の横幅の半分だけずらす。

            model.usercontrol = this;

            SetProperty(model);
        }

        /// <summary>
        /// The sender must be the Matsuba model, since it is cast directly.
        /// </summary>
        private void _model_moved(object sender, EventArgs e)
        {
            SetProperty((YukkuriAttack02.Model.Characters.Matsuba) sender);
        }

        private void SetProperty(YukkuriAttack02.Model.Characters.Matsuba model)
        {
            // 画像の変更を引き受ける
            switch (model.status)
            {
                // 通常
                case Yukkuri.Status.moving:
                    ImageMoving.Visibility = System.Windows.Visibility.Visible;
                    ImageEating.Visibility = System.Windows.Visibility.Collapsed;
                    ImageDamaging.Visibility = System.Windows.Visibility.Collapsed;
                    break;

                // 回復
                case Yukkuri.Status.eating:
                    ScaleTransform scale = new ScaleTransform();
                    // The eating image pulses between 0.8 and 1.2 times its size: substatus 0
                    // gives 1.2, substatus 45 gives 0.8, and the cycle repeats every 90 steps.
                    scale.ScaleX = 1.0 + 0.2 * Math.Cos(model.substatus * 4 * Math.PI / 180);
                    scale.ScaleY = 1.0 + 0.2 * Math.Cos(model.substatus * 4 * Math.PI / 180);
                    ImageEating.RenderTransform = scale;

                    ImageMoving.Visibility = System.Windows.Visibility.Collapsed;
                    ImageEating.Visibility = System.Windows.Visibility.Visible;
                    ImageDamaging.Visibility = System.Windows.Visibility.Collapsed;
                    break;

                // やられ
                case Yukkuri.Status.damaging:
                    ImageMoving.Visibility = System.Windows.Visibility.Collapsed;
                    ImageEating.Visibility = System.Windows.Visibility.Collapsed;
                    ImageDamaging.Visibility = System.Windows.Visibility.Visible;
                    break;
            }

            // Facing right mirrors the sprite, and CenterX at half the width flips it in place
            // rather than across its left edge.
            ScaleTransform flip = new ScaleTransform();
            switch (model.direction)
            {
                //進行方向左向き
                case Yukkuri.Direction.right:
                    flip.ScaleX = -1.0;
                    break;

                //進行方向右向き
                case Yukkuri.Direction.left:
                    flip.ScaleX = 1.0;
                    break;
            }
            flip.CenterX = this.Width / 2.0;
            RenderTransform = flip;

            // 座標位置の変更を引き受ける
            SetValue(Canvas.ZIndexProperty, System.Convert.ToInt32(model.position.Y));
            SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            SetValue(Canvas.TopProperty, model.position.Y + drawPosY);

        }

    }
}

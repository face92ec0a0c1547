/*
 * Shows the final score on a game-over screen and, when flagged, a new-high-score panel. Clicking
 * anywhere, or clicking the title button, replaces the screen with a new Title page through its
 * PageSwitcher parent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Globalization;
using System.Windows.Browser;

namespace YukkuriAttack02
{
    public partial class GameOver : UserControl
    {
        public bool IsAllClear;
        public bool IsNewHighScore;

        /// <summary>
        /// ハイスコア
        /// </summary>
        int score;

        /// <summary>
        /// Formats with thousands separators regardless of culture, so 1234567 shows as 1,234,567.
        /// </summary>
        public int Score
        {
            set
            {
                score = value;
                ScoreText.Text = score.ToString("N0", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GameOver(FrameworkElement parent)
        {
            InitializeComponent();
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The cast yields null unless this control is a direct child of a PageSwitcher.
            PageSwitcher ps = this.Parent as PageSwitcher;
            Title title = new Title();
            ps.Navigate(title);
        }

        
        private void BtnToTitle_Click(object sender, RoutedEventArgs e)
        {
            PageSwitcher ps = this.Parent as PageSwitcher;
            Title title = new Title();
            ps.Navigate(title);
        }

        /// <summary>
        /// IsAllClear, IsNewHighScore and Score are read here, so they must be set before the
        /// control loads. The high-score panel receives the number without separators.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsAllClear)
            {
                GameOver01Image.Visibility = Visibility.Collapsed;
            }

            if (IsNewHighScore)
            {
                HighScoreControl.Visibility = Visibility.Visible;
                HighScoreControl.Score = score.ToString();
            }
        }

    }
}

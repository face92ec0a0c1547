/*
 * Title page that shows the stored high score, moves to a new GameScreen through its hosting
 * PageSwitcher when start is clicked, and asks the high-score control to fetch scores on request.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
 
namespace YukkuriAttack02
{
    public partial class Title : UserControl
    {
        public Title()
        {
            InitializeComponent();

            // Shows the high score string as stored, without reformatting.
            TextBlockHighScore.Text = HighScore._highestScore;
        }

        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            this.BeToGame();
        }

        private void BeToGame()
        {
            // The title's parent container is the switcher; it is passed to the new screen and
            // then used to navigate to it.
            PageSwitcher parent = this.Parent as PageSwitcher;
            
            GameScreen screen = new GameScreen(parent);
            
            parent.Navigate(screen);
        }

        private void HighScoreButton_Click(object sender, RoutedEventArgs e)
        {
            this.HighScoreControl.GetHighScore();
        }
    }
}

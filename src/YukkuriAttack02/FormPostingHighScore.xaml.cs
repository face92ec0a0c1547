/*
 * Drives a high-score panel that has a posting area and a results area. The caller sets Score, the
 * player submits a name, and a Ranking object reports back through the error and receive handlers.
 * GetHighScore skips posting and only requests the ranking list. The cancel and close buttons hide
 * both areas and the control itself.
 */
using System.Windows;
using System.Windows.Controls;

namespace YukkuriAttack02
{
    public partial class FormPostingHighScore : UserControl
    {
        private string score;
        /// <summary>
        /// Write-only: the setter keeps the text for posting and shows it on screen at once.
        /// </summary>
        public string Score
        {
            set
            {
                this.score = value;
                this.TextBlockScore.Text = value;
            }
        }

        private GameHelper.Ranking ranking = new GameHelper.Ranking();

        public FormPostingHighScore()
        {
            InitializeComponent();
            // Both handlers are attached before any request is made, so each later reply reaches
            // either error or receive.
            this.ranking.RankingError += new GameHelper.Ranking.RankingErrorHandler(error);
            this.ranking.RankingReceive += new GameHelper.Ranking.RankingReceiveHandler(receive);
            this.Result.Visibility = Visibility.Collapsed;
        }

        private void BtnSubmit_Click(object sender, RoutedEventArgs e)
        {
            // Only an exactly empty name is refused; a name made of spaces is still posted.
            if (this.TextName.Text == "")
            {
                MessageBox.Show("Input your name.");
                return;
            }
            this.ranking.PostScore(this.TextName.Text, this.score);
            // The button stays disabled after a post; only the error handler turns it back on.
            this.BtnSubmit.IsEnabled = false;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            ranking.Cancel();
            this.PostingCanvas.Visibility = Visibility.Collapsed;
            this.Result.Visibility = Visibility.Collapsed;
            this.Visibility = Visibility.Collapsed;
        }

        public void GetHighScore()
        {
            this.PostingCanvas.Visibility = Visibility.Collapsed;
            this.Result.Visibility = Visibility.Visible;
            this.ranking.GetScore();
            this.Visibility = Visibility.Visible;
        }

        private void error(object sender, GameHelper.RankingErrorEventArgs e)
        {
            MessageBox.Show(e.Error);
            this.BtnSubmit.IsEnabled = true;
        }

        private void receive(object sender, GameHelper.RankingReceiveEventArgs e)
        {
            this.DataGridRanking.ItemsSource = e.data;

            this.PostingCanvas.Visibility = Visibility.Collapsed;
            this.Result.Visibility = Visibility.Visible;
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.PostingCanvas.Visibility = Visibility.Collapsed;
            this.Result.Visibility = Visibility.Collapsed;
            this.Visibility = Visibility.Collapsed;
        }
    }
}

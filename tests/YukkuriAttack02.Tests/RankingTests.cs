/*
 * Runs games against a ranking server on a free port to check posting a new best score from the
 * game over page, refusing an empty name, reporting a failed post and showing the ranking from the
 * title. NewBestScore points the game at a given server and sets up a one-kill all clear over a
 * stored best of 200, so its runs end on the posting form.
 */
using Xunit;

namespace YukkuriAttack02.Tests
{
    public class RankingTests
    {
        /// <summary>A game that ends all clear with 300 points, above the stored best of 200.</summary>
        private static GameHost NewBestScore(string source)
        {
            return new GameHost { Source = source }
                .WithStageData("<stages><stage><yu type=\"reimu\" x=\"320\" y=\"200\" /></stage></stages>")
                .WithBestScore("200");
        }

        [Fact]
        public void ABestScorePostedFromTheGameOverPageShowsInTheRanking()
        {
            using (var server = new RankingServer())
            {
                // Scores posted beforehand place Alice's 300 between them, so the grid shows the
                // ranking sorted by score, high first, with group separators.
                server.Post("Bob", "12345");
                server.Post("Carol", "50");
                GameHost game = NewBestScore(server.Source).Run(
                    "click StartButton", "wait 200", "type TextName Alice", "click BtnSubmit", "wait 30", "show",
                    "click ButtonClose", "show");
                string[] pages = game.Out.Split("\n\n");

                Assert.Contains("Canvas #PostingCanvas Collapsed", pages[0]);
                Assert.Contains("Canvas #Result Visible", pages[0]);
                // The added newline lets the last row match with its line end even when that row
                // closes the page.
                Assert.Contains(
                    "DataGrid #DataGridRanking Visible\n" +
                    "              Rank=1 Score=12,345 Name=Bob\n" +
                    "              Rank=2 Score=300 Name=Alice\n" +
                    "              Rank=3 Score=50 Name=Carol\n", pages[0] + "\n");
                Assert.Contains("FormPostingHighScore #HighScoreControl Collapsed", pages[1]);
            }
        }

        [Fact]
        public void AnEmptyNameIsRefusedAndCancelHidesTheForm()
        {
            using (var server = new RankingServer())
            {
                GameHost game = NewBestScore(server.Source).Run(
                    "click StartButton", "wait 200", "click BtnSubmit", "wait 30", "click BtnCancel", "show",
                    "click BtnToTitle", "click HighScoreButton", "wait 30", "show");
                string[] pages = game.Out.Split("\n\n");

                // Submitting with no name prints the refusal before any page.
                Assert.StartsWith("Input your name.\n", game.Out);
                Assert.Contains("FormPostingHighScore #HighScoreControl Collapsed", pages[0]);
                Assert.Contains("Canvas #Result Visible", pages[1]);
                // The server starts empty, so no rows show, which means the refused submit posted
                // nothing.
                Assert.DoesNotContain("Rank=", pages[1]);
            }
        }

        [Fact]
        public void AFailureIsShownAndSubmitCanBePressedAgain()
        {
            // The server is down.
            string source;
            // Disposing kills the server before the game runs, so every post fails.
            using (var server = new RankingServer()) source = server.Source;
            GameHost game = NewBestScore(source).Run(
                "click StartButton", "wait 200", "type TextName Alice", "click BtnSubmit", "wait 30", "click BtnSubmit", "wait 30");

            // Each of the two submits reports its own WebException on standard output, and nothing
            // reaches standard error.
            Assert.Equal(2, game.Out.Split("System.Net.WebException").Length - 1);
            Assert.Equal("", game.Error);
        }

        [Fact]
        public void HighScoreOnTheTitleShowsTheCurrentRanking()
        {
            using (var server = new RankingServer())
            {
                server.Post("Bob", "1234567");
                GameHost game = new GameHost { Source = server.Source }.Run("click HighScoreButton", "wait 30", "show");

                Assert.Contains("Canvas #PostingCanvas Collapsed", game.LastPage);
                Assert.Contains("DataGrid #DataGridRanking Visible\n              Rank=1 Score=1,234,567 Name=Bob", game.LastPage);
            }
        }
    }
}

/*
 * Checks the title page a fresh game shows, and that an exception thrown out of a button handler
 * is reported on standard error while the game keeps running.
 */
using Xunit;

namespace YukkuriAttack02.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheTitlePageComesUpInsideThePageSwitcher()
        {
            string page = new GameHost().Run("show").LastPage;

            Assert.StartsWith("PageSwitcher Visible\n  Title Visible\n", page);
            // With empty isolated storage, the title shows 10,000 as the best score.
            Assert.Contains("TextBlock #TextBlockHighScore Visible text=\"10,000\"", page);
            Assert.Contains("Button #StartButton Visible content=\"Start\"", page);
            Assert.Contains("Button #HighScoreButton Visible content=\"High Score\"", page);
            Assert.Contains("FormPostingHighScore #HighScoreControl Collapsed", page);
        }

        [Fact]
        public void AnErrorOutOfAHandlerIsReportedToThePageAndTheGameGoesOn()
        {
            // A second request while the first is pending throws on the ranking's single WebClient.
            using (var server = new RankingServer())
            {
                GameHost game = new GameHost { Source = server.Source }.Run(
                    "click HighScoreButton", "click HighScoreButton", "wait 30", "show");

                Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application WebClient does not support concurrent I/O operations.", game.Error);
                // The ranking result still comes up after the reported error.
                Assert.Contains("Canvas #Result Visible", game.LastPage);
            }
        }
    }
}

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
            Assert.Contains("TextBlock #TextBlockHighScore Visible text=\"10,000\"", page);
            Assert.Contains("Button #StartButton Visible content=\"Start\"", page);
            Assert.Contains("Button #HighScoreButton Visible content=\"High Score\"", page);
        }
    }
}

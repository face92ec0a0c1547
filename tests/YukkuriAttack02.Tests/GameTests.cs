/*
 * Drives whole games through GameHost with scripted clicks, mouse moves and frame waits, then
 * reads the printed pages of visible controls. The checks cover the stage start, scoring and stage
 * bonus, bounces, damage display, lost balls and the game over page. Each show prints one page and
 * pages are split on blank lines, so pages[n] belongs to the n-th show. Some tests give one-enemy
 * stage data so that a single kill clears the stage.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace YukkuriAttack02.Tests
{
    public class GameTests
    {
        /// <summary>Moves the player far to the left, away from the ball's first fall.</summary>
        private const string MoveAway = "mouse 40 460";

        /// <summary>Frames from one ball's start to the next when the ball is lost on its first fall.</summary>
        private const string NextBall = "wait 123";

        private static int Count(string page, string text)
        {
            // Escaping makes the text match literally, and the leading spaces in the callers'
            // texts pin the indent so that Reimu does not also count SuiReimu or DeadReimu.
            return Regex.Matches(page, Regex.Escape(text)).Count;
        }

        [Fact]
        public void StartShowsTheFirstStageThenThePlayerAndTheBall()
        {
            GameHost game = new GameHost().Run("click StartButton", "show", "wait 30", "show", "wait 60", "show");
            string[] pages = game.Out.Split("\n\n");

            // The first page is printed right after the click, before the stage text, the player
            // and the ball come up.
            Assert.StartsWith("PageSwitcher Visible\n  GameScreen Visible\n", pages[0]);
            Assert.Equal(2, Count(pages[0], "        Reimu Visible"));
            Assert.Equal(1, Count(pages[0], "        SuiReimu Visible left=415 top=70"));
            Assert.Equal(1, Count(pages[0], "        Marisa Visible"));
            Assert.Equal(1, Count(pages[0], "        Matsuba Visible"));
            Assert.DoesNotContain("KimeMaru", pages[0]);

            Assert.Contains("TextBlock #StageTextBlock Visible left=260 top=160 text=\"Stage 1\"", pages[1]);
            Assert.Contains("        KimeMaru Visible left=296 top=396", pages[1]);
            Assert.Contains("        Ball Visible left=303 top=306", pages[1]);
            Assert.DoesNotContain("        Ball Visible left=303 top=306", pages[2]);
        }

        [Fact]
        public void KillsScoreAndAClearedStageGivesItsBonusAndTheNextStage()
        {
            GameHost game = new GameHost().Run("click StartButton", "wait 100", "show", "wait 20", "show", "wait 60", "show", "wait 220", "show");
            string[] pages = game.Out.Split("\n\n");

            // The ball bounces off the player, straight up into the Reimu above it.
            Assert.Contains("        Reimu Visible left=295 top=150", pages[0]);
            // At frame 100 no kill has scored yet; by frame 120 the Reimu is gone, the score is
            // 100 and its DeadReimu shows, which is gone again by frame 180.
            Assert.Contains("text=\"0\"", pages[0]);
            Assert.DoesNotContain("        Reimu Visible left=295 top=150", pages[1]);
            Assert.Contains("TextBlock #ScoreText Visible left=10 top=10 text=\"100\"", pages[1]);
            Assert.Contains("        DeadReimu Visible left=288 top=136", pages[1]);
            Assert.DoesNotContain("DeadReimu Visible left=288 top=136", pages[2]);

            Match bonus = Regex.Match(pages[3], "text=\"You got a bonus (\\d+) !!\"");
            Assert.True(bonus.Success);
            // The bonus varies, so the expected score is 500 plus the bonus read from the page,
            // formatted with invariant group separators; a bonus of 1200 gives "1,700".
            string score = (500 + int.Parse(bonus.Groups[1].Value)).ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
            Assert.Contains("TextBlock #ScoreText Visible left=10 top=10 text=\"" + score + "\"", pages[3]);
            Assert.Contains("text=\"Stage 2\"", pages[3]);
            Assert.Equal(4, Count(pages[3], "        Reimu Visible"));

            // Each kill's sound, the Reimus' clip twice, has played, ended and left the page.
            Assert.DoesNotContain("MediaElement", game.Out);
            Assert.DoesNotContain("MediaElement", game.Error);
        }

        [Fact]
        public void ABallLandingLeftOfThePlayersCentreGoesBackUpAndLeft()
        {
            GameHost game = new GameHost()
                .WithStageData("<stages><stage><yu type=\"reimu\" x=\"40\" y=\"40\" /></stage></stages>")
                .Run("click StartButton", "wait 1", "mouse 345 420", "wait 90", "show");

            // The ball falls straight onto the player's left half and goes back up away from its
            // centre, not off flat to the left.
            Assert.Contains("        KimeMaru Visible left=321 top=356", game.LastPage);
            // The ball has moved left and up from its start at left 303, top 306.
            Assert.Contains("        Ball Visible left=267.06 top=247.04", game.LastPage);
        }

        [Fact]
        public void AHitThatDoesNotKillShowsTheEnemyDamagedFor30Frames()
        {
            // A single dosmarisa makes the stage, and its first hit, between frames 101 and 102,
            // does not kill it.
            GameHost game = new GameHost()
                .WithStageData("<stages><stage><yu type=\"dosmarisa\" x=\"320\" y=\"200\" /></stage></stages>")
                .Run("click StartButton", "wait 101", "show", "wait 1", "show", "wait 29", "show", "wait 1", "show");
            string[] pages = game.Out.Split("\n\n");

            Assert.Contains("Image #ImageDamaging Collapsed", pages[0]);
            Assert.Contains("Image #ImageDamaging Visible", pages[1]);
            Assert.Contains("Image #ImageDamaging Visible", pages[2]);
            // The damaged image shows from frame 102 through 131, thirty frames, and is gone at
            // 132; the score stays 0 since nothing died.
            Assert.Contains("Image #ImageDamaging Collapsed", pages[3]);
            Assert.Contains("text=\"0\"", pages[3]);
        }

        [Fact]
        public void ALostBallCostsOneAndAfterTheLastTheGameIsOver()
        {
            // MoveAway is sent again before each ball so that every ball falls past the player;
            // each ball takes NextBall's 123 frames, written here as 80 plus 43.
            GameHost game = new GameHost().Run(
                "click StartButton", "wait 1", MoveAway, "wait 80", "show", "wait 43",
                MoveAway, "wait 80", "show", "wait 43",
                MoveAway, NextBall, MoveAway, NextBall, "show", "mouse 10 10", "show");
            string[] pages = game.Out.Split("\n\n");

            Assert.Contains("        KimeMaru Visible left=137.3 top=396", pages[0]);
            // The ball count reads 3 after the first ball and 2 after the second, and after the
            // fourth ball the game over page comes up.
            Assert.Contains("TextBlock #BallText Visible left=600 top=10 text=\"3\"", pages[0]);
            Assert.Contains("TextBlock #BallText Visible left=600 top=10 text=\"2\"", pages[1]);
            Assert.StartsWith("PageSwitcher Visible\n  GameOver Visible\n", pages[2]);
            // A final score of 0 is no new best, so the posting form stays hidden, and the mouse
            // command then brings up the title.
            Assert.Contains("    TextBlock #ScoreText Visible text=\"0\"", pages[2]);
            Assert.Contains("FormPostingHighScore #HighScoreControl Collapsed", pages[2]);
            Assert.StartsWith("PageSwitcher Visible\n  Title Visible\n", pages[3]);
        }

        [Fact]
        public void AllClearWithANewBestScoreOffersItAndKeepsIt()
        {
            GameHost game = new GameHost()
                .WithStageData("<stages><stage><yu type=\"reimu\" x=\"320\" y=\"200\" /></stage></stages>")
                .WithBestScore("200");
            // With a stored best of 200, the 300 of this run is a new best.
            game.Run("click StartButton", "wait 200", "show", "click BtnToTitle", "show");
            string[] pages = game.Out.Split("\n\n");

            // One kill of 100 and the bonus of 300 for one enemy, less 100 for one bounce off the player.
            Assert.StartsWith("PageSwitcher Visible\n  GameOver Visible\n", pages[0]);
            // The game over image is collapsed on this all-clear ending, while the form to post
            // the best score is shown.
            Assert.Contains("    Image #GameOver01Image Collapsed", pages[0]);
            Assert.Contains("    TextBlock #ScoreText Visible text=\"300\"", pages[0]);
            Assert.Contains("FormPostingHighScore #HighScoreControl Visible", pages[0]);
            Assert.Contains("TextBlock #TextBlockScore Visible text=\"300\"", pages[0]);
            Assert.Contains("TextBlock #TextBlockHighScore Visible text=\"300\"", pages[1]);

            // Running the same host again keeps its home folder, so the title reads the 300 back
            // from isolated storage.
            Assert.Contains("TextBlock #TextBlockHighScore Visible text=\"300\"", game.Run("show").LastPage);
        }
    }
}

/*
 * Drives two math games through the shared App helper: it opens a game, reads what was spoken,
 * clicks controls and steps frames. It then compares a saved ProgressReport with a snapshot taken
 * before the answers. App.Heard is read after each step, and the assertions expect it to hold only
 * that step's speech.
 */
using System.Collections;
using System.Linq;
using WallabyWay.Common;
using WallabyWay.Games;
using Xunit;

namespace WallabyWay.Tests
{
    public class MathTests : AppTest
    {
        [Fact]
        public void JudgingJoeyJumpCountsAnswersAndJumpsOnARightOne()
        {
            ProgressReport.GetInstance().MaxNumber = 10;
            Game game = App.Open("JUDGINGJOEYJUMP");
            string question = App.Heard().Single();
            bool greater = question == "Which number is greater?";
            Assert.True(greater || question == "Which number is less?");
            // The two numbers are read from the game's fields, and their buttons are found by
            // label.
            ButtonLarge first = App.Button("" + App.Field(game, "_number1"));
            ButtonLarge second = App.Button("" + App.Field(game, "_number2"));
            int a = int.Parse(first.Label), b = int.Parse(second.Label);
            Assert.NotEqual(a, b);
            // Picks the button that answers the question. With a = 7, b = 3 and "less", (7 > 3) ==
            // false is false, so the second button (3) is the right one.
            ButtonLarge right = (a > b) == greater ? first : second;
            ButtonLarge wrong = right == first ? second : first;
            ProgressReport before = App.Saved();

            // Clicking wrong first and then right means both the wrong and the right tallies
            // should rise by exactly one.
            App.Click(wrong);
            Assert.Equal(new[] { "Try again. " + question }, App.Heard());
            App.Click(right);
            Assert.StartsWith("You are correct! " + right.Label + " is " + (greater ? "greater" : "less") + " than " + wrong.Label, App.Heard().Single());

            MOBSprite joey = App.Sprite(game, "2kanga1");
            float highest = joey.Y;
            // A smaller Y is higher on screen, so the lowest Y seen while Joey travels past x 500
            // must be under 150 to show a jump.
            App.FramesUntil(() => { highest = System.Math.Min(highest, joey.Y); return joey.X > 500; });
            Assert.True(highest < 150);
            // Joey must return to his start at (10, 230), after which exactly one new question is
            // spoken.
            App.FramesUntil(() => joey.X == 10 && joey.Y == 230);
            Assert.Single(App.Heard(), h => h.StartsWith("Which number is"));

            ProgressReport saved = App.Saved();
            // Only the counters for the kind of question asked, greater or less, are compared with
            // the snapshot.
            Assert.Equal(1, greater ? saved.GreaterThanCorrect - before.GreaterThanCorrect : saved.LessThanCorrect - before.LessThanCorrect);
            Assert.Equal(1, greater ? saved.GreaterThanWrong - before.GreaterThanWrong : saved.LessThanWrong - before.LessThanWrong);
            Assert.Equal(new[] { "1", "1" }, new[] { ((ButtonLarge)App.Field(game, "rightButton")).Label, ((ButtonLarge)App.Field(game, "wrongButton")).Label });
        }

        [Fact]
        public void BoomerangBarrageScoresTheCountsAndTheSum()
        {
            ProgressReport.GetInstance().AdditionMax = 3;
            Game game = App.Open("BOOMERANGBARRAGE");
            App.Click("Start");
            // The sprite counts by key prefix must match the game's own red and blue counts, so
            // the answers typed below are the true ones.
            int red = (int)App.Field(game, "_numRed"), blue = (int)App.Field(game, "_numBlue");
            IDictionary sprites = (IDictionary)App.Field(game, "_sprites");
            Assert.Equal(red, App.Run(() => sprites.Keys.Cast<string>().Count(k => k.StartsWith("3red"))));
            Assert.Equal(blue, App.Run(() => sprites.Keys.Cast<string>().Count(k => k.StartsWith("4blue"))));
            System.Windows.Forms.TextBox redBox = (System.Windows.Forms.TextBox)App.Field(game, "redBalloonCount");
            System.Windows.Forms.TextBox blueBox = (System.Windows.Forms.TextBox)App.Field(game, "blueBalloonCount");
            System.Windows.Forms.TextBox sumBox = (System.Windows.Forms.TextBox)App.Field(game, "sumCount");
            ButtonLarge rightButton = (ButtonLarge)App.Field(game, "rightButton");
            ButtonLarge wrongButton = (ButtonLarge)App.Field(game, "wrongButton");

            // Control text is set through App.Run. A non-number is rejected with a spoken hint and
            // an emptied box.
            App.Run(() => { redBox.Text = "x"; });
            App.Click("Throw");
            Assert.Equal(new[] { "You did not type a number in the red block. Retype in the number of red balloons." }, App.Heard());
            Assert.Equal("", redBox.Text);

            // A sum one too high is wrong: it is counted on the wrong button and starts no throw.
            App.Run(() => { redBox.Text = "" + red; blueBox.Text = "" + blue; sumBox.Text = "" + (red + blue + 1); });
            App.Click("Throw");
            Assert.Equal(new[] { "The total number of balloons is not correct. Check your math." }, App.Heard());
            Assert.Equal("1", wrongButton.Label);

            App.Run(() => { sumBox.Text = "" + (red + blue); });
            App.Click("Throw");
            Assert.Equal(new[] { "Great job! You're right! " + red + " plus " + blue + " is equal to " + (red + blue) }, App.Heard());
            // A right sum starts a throw. Only after _inThrow drops does the game announce the
            // next round, count the right answer and empty the sum box.
            Assert.True((bool)App.Field(game, "_inThrow"));
            App.FramesUntil(() => !(bool)App.Field(game, "_inThrow"));
            Assert.Equal(new[] { "Get ready for the next round." }, App.Heard());
            Assert.Equal("1", rightButton.Label);
            Assert.Equal("", sumBox.Text);
        }
    }
}

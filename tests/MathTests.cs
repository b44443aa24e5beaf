using System.Collections;
using System.Linq;
using WallabyWay.Common;
using WallabyWay.Games;
using Xunit;

namespace WallabyWay.Tests
{
    public class MathTests : AppTest
    {
        static MOBSprite Sprite(Game game, string name)
        {
            return (MOBSprite)((IDictionary)App.Field(game, "_sprites"))[name];
        }

        [Fact]
        public void JudgingJoeyJumpCountsAnswersAndJumpsOnARightOne()
        {
            ProgressReport.GetInstance().MaxNumber = 10;
            Game game = App.Open("JUDGINGJOEYJUMP");
            string question = App.Heard().Single();
            bool greater = question == "Which number is greater?";
            Assert.True(greater || question == "Which number is less?");
            ButtonLarge first = App.Button("" + App.Field(game, "_number1"));
            ButtonLarge second = App.Button("" + App.Field(game, "_number2"));
            int a = int.Parse(first.Label), b = int.Parse(second.Label);
            Assert.NotEqual(a, b);
            ButtonLarge right = (a > b) == greater ? first : second;
            ButtonLarge wrong = right == first ? second : first;
            ProgressReport before = App.Saved();

            App.Click(wrong);
            Assert.Equal(new[] { "Try again. " + question }, App.Heard());
            App.Click(right);
            Assert.StartsWith("You are correct! " + right.Label + " is " + (greater ? "greater" : "less") + " than " + wrong.Label, App.Heard().Single());

            MOBSprite joey = Sprite(game, "2kanga1");
            float highest = joey.Y;
            App.FramesUntil(() => { highest = System.Math.Min(highest, joey.Y); return joey.X > 500; });
            Assert.True(highest < 150);
            App.FramesUntil(() => joey.X == 10 && joey.Y == 230);
            Assert.Single(App.Heard(), h => h.StartsWith("Which number is"));

            ProgressReport saved = App.Saved();
            Assert.Equal(1, greater ? saved.GreaterThanCorrect - before.GreaterThanCorrect : saved.LessThanCorrect - before.LessThanCorrect);
            Assert.Equal(1, greater ? saved.GreaterThanWrong - before.GreaterThanWrong : saved.LessThanWrong - before.LessThanWrong);
            Assert.Equal(new[] { "1", "1" }, new[] { App.Button("How to Play").Parent.Controls.OfType<ButtonLarge>().ElementAt(2).Label, App.Button("How to Play").Parent.Controls.OfType<ButtonLarge>().ElementAt(3).Label });
        }
    }
}

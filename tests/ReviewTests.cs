/*
 * Sets the shared ProgressReport before opening each review game, then checks the spoken lines,
 * the score buttons and the progress that App.Saved reads back. This includes the rules for
 * levelling up after perfect quizzes. The Quiz helper answers by reading the game's correctAnswer
 * field each round, so no question needs to be parsed from speech.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WallabyWay.Games;
using Xunit;

namespace WallabyWay.Tests
{
    /// <summary>
    /// The three review games: a click speaks, and Quiz Me asks until 10 right answers.
    /// </summary>
    public class ReviewTests : AppTest
    {
        /// <summary> Answers a whole quiz; with a wrong answer, it is clicked before the first right one. </summary>
        static void Quiz(Game game, Func<string, Control> right, Func<string, Control> wrong)
        {
            App.Click("Quiz Me");
            for (int i = 0; i < 10; i++)
            {
                // The field is an int in the number review and a string in the others, and
                // concatenation gives a string either way.
                string answer = "" + App.Field(game, "correctAnswer");
                if (i == 0 && wrong != null)
                    App.Click(wrong(answer));
                App.Click(right(answer));
            }
        }

        static Control Number(int n)
        {
            return App.Button("" + n);
        }

        [Fact]
        public void NumberReviewSpeaksNumbersAndCountsAQuiz()
        {
            ProgressReport progress = ProgressReport.GetInstance();
            progress.MaxNumber = 10;
            progress.NumPerfectNumberQuiz = 0;
            Game game = App.Open("NUMBERREVIEW");
            // Keeping digit-only labels other than 0 leaves out the score buttons, which read 0,
            // so only the number buttons remain.
            Assert.Equal(Enumerable.Range(1, 10).Select(n => "" + n),
                App.Run(() => App.Form.Controls.OfType<Common.ButtonLarge>().Select(b => b.Label).Where(l => l.All(char.IsDigit) && l != "0").ToArray()));

            App.Click("7");
            Assert.Equal(new[] { "7" }, App.Heard());

            // a % 10 + 1 always gives a different number from 1 to 10: 3 gives 4, and 10 gives 1.
            Quiz(game, a => Number(int.Parse(a)), a => Number(int.Parse(a) % 10 + 1));
            string[] heard = App.Heard();
            // That is ten questions plus the one repeat after the wrong click.
            Assert.Equal(11, heard.Count(h => h.StartsWith("Click on the number ")));
            // The wrong click comes first, so the speech runs: prompt, "Try Again.", then the same
            // prompt once more.
            Assert.Equal("Try Again.", heard[1]);
            Assert.Equal(heard[0], heard[2]);
            Assert.Equal(new[] { "Congratulations.  The Quiz is complete.", "You only got 1 number wrong. Try better next time." }, heard.Skip(heard.Length - 2));
            Assert.Equal("1", ((Common.ButtonLarge)App.Field(game, "wrongButton")).Label);
            // An imperfect quiz leaves the count of perfect quizzes at 0.
            Assert.Equal(0, App.Saved().NumPerfectNumberQuiz);
        }

        [Fact]
        public void NumberReviewPerfectQuizzesRaiseMaxNumberUpTo100()
        {
            ProgressReport progress = ProgressReport.GetInstance();
            progress.MaxNumber = 10;
            // MaxNumber 10 needs a count above 2. The first quiz brings 1 to 2 with no change; the
            // second makes 3 and raises MaxNumber to 20.
            progress.NumPerfectNumberQuiz = 1;
            Game game = App.Open("NUMBERREVIEW");
            Quiz(game, a => Number(int.Parse(a)), null);
            Assert.Equal(2, App.Saved().NumPerfectNumberQuiz);
            Assert.Equal(10, App.Saved().MaxNumber);

            // This reuses the same game object, so questions stay 1 to 10 even though MaxNumber is
            // now 20.
            Quiz(game, a => Number(int.Parse(a)), null);
            Assert.Contains("Congratulations! You've mastered this level. Moving onto next level.", App.Heard());
            Assert.Equal(0, App.Saved().NumPerfectNumberQuiz);
            Assert.Equal(20, App.Saved().MaxNumber);

            progress.MaxNumber = 100;
            // At 100 the bar is 20, so the count goes from 20 to 21 and is reset, while MaxNumber
            // stays at its cap.
            progress.NumPerfectNumberQuiz = 20;
            game = App.Open("NUMBERREVIEW");
            Quiz(game, a => Number(int.Parse(a)), null);
            Assert.Equal(100, App.Saved().MaxNumber);
            Assert.Equal(0, App.Saved().NumPerfectNumberQuiz);
        }

        static Control Shape(string shape)
        {
            // Finds the picture whose Tag holds the shape name.
            return App.Run(() => App.Form.Controls.OfType<PictureBox>().First(p => (string)p.Tag == shape));
        }

        [Fact]
        public void ShapeReviewShowsTheLevelsShapesAndCountsAQuiz()
        {
            ProgressReport progress = ProgressReport.GetInstance();
            progress.ShapeLevel = 1;
            progress.ShapesCorrect.Clear();
            progress.ShapesWrong.Clear();
            Game game = App.Open("SHAPEREVIEW");
            // Level 1 shows its four shapes in list order.
            Assert.Equal(new[] { "triangle", "rectangle", "square", "circle" },
                App.Run(() => App.Form.Controls.OfType<PictureBox>().Select(p => (string)p.Tag).ToArray()));

            App.Click(Shape("circle"));
            Assert.Equal(new[] { "circle" }, App.Heard());

            string asked = null;
            // The wrong pick is circle, or square when circle was asked. It also records the asked
            // shape for the checks below.
            Quiz(game, a => Shape(a), a => Shape((asked = a) == "circle" ? "square" : "circle"));
            string[] heard = App.Heard();
            Assert.Equal(new[] { "Try Again.", "Click on the " + asked }, heard.Skip(1).Take(2));
            Assert.Equal("You only got 1 number wrong. Try better next time.", heard.Last());
            ProgressReport saved = App.Saved();
            Assert.Equal(10, saved.ShapesCorrect.Values.Cast<int>().Sum());
            Assert.Equal(1, (int)saved.ShapesWrong[asked]);
            // The one wrong click is logged only against the asked shape.
            Assert.Single(saved.ShapesWrong);
        }

        [Fact]
        public void ShapeReviewLevelsTwoAndThreeShowMoreShapes()
        {
            ProgressReport.GetInstance().ShapeLevel = 2;
            App.Open("SHAPEREVIEW");
            Assert.Equal(6, App.Run(() => App.Form.Controls.OfType<PictureBox>().Count()));
            ProgressReport.GetInstance().ShapeLevel = 4;
            App.Open("SHAPEREVIEW");
            // Level 4 takes the else branch and shows the largest list.
            Assert.Equal(11, App.Run(() => App.Form.Controls.OfType<PictureBox>().Count()));
            // Puts ShapeLevel back to 1 in the shared ProgressReport.
            ProgressReport.GetInstance().ShapeLevel = 1;
        }

        [Fact]
        public void SightWordReviewSpeaksTheVoiceFormAndCountsAQuiz()
        {
            ProgressReport progress = ProgressReport.GetInstance();
            progress.NumSightwords = 10;
            progress.NumPerfectSightwordQuiz = 0;
            progress.SightwordsCorrect.Clear();
            progress.SightwordsWrong.Clear();
            Game game = App.Open("SIGHTWORDREVIEW");

            App.Click("the");
            // The spoken form differs from the label: the button reads "the", but the speech is
            // "thuh".
            Assert.Equal(new[] { "thuh" }, App.Heard());

            string asked = null;
            Quiz(game, a => App.Button(a), a => App.Button((asked = a) == "the" ? "to" : "the"));
            string[] heard = App.Heard();
            Assert.Equal("Try Again.", heard[1]);
            Assert.Equal("You only got 1 number wrong. Try better next time.", heard.Last());
            ProgressReport saved = App.Saved();
            Assert.Equal(10, saved.SightwordsCorrect.Values.Cast<int>().Sum());
            Assert.Equal(1, (int)saved.SightwordsWrong[asked]);
            Assert.Equal(0, saved.NumPerfectSightwordQuiz);
        }

        [Fact]
        public void SightWordReviewPerfectQuizzesAddTenWordsUpTo50()
        {
            ProgressReport progress = ProgressReport.GetInstance();
            progress.NumSightwords = 10;
            progress.NumPerfectSightwordQuiz = 2;
            Game game = App.Open("SIGHTWORDREVIEW");
            Quiz(game, a => App.Button(a), null);
            // With ten words and 2 earlier perfect quizzes, one more perfect quiz adds 10 words
            // and resets the count.
            Assert.Equal(20, App.Saved().NumSightwords);
            Assert.Equal(0, App.Saved().NumPerfectSightwordQuiz);

            progress.NumSightwords = 50;
            progress.NumPerfectSightwordQuiz = 10;
            game = App.Open("SIGHTWORDREVIEW");
            // That is 50 word buttons plus Done, Quiz Me and the two score buttons.
            Assert.Equal(50 + 4, App.Run(() => App.Form.Controls.OfType<Common.ButtonLarge>().Count()));
            Quiz(game, a => App.Button(a), null);
            // At 50 a perfect quiz no longer adds words.
            Assert.Equal(50, App.Saved().NumSightwords);
            progress.NumSightwords = 10;
        }
    }
}

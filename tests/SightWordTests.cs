/*
 * Tests the Joey Jump and Sight Word Sprint games by setting text boxes, raising key events and
 * clicking word buttons on the form, then checking the spoken lines, sprite positions and saved
 * progress. Joey Jump's expected speech comes from the voice words in stopwords5.txt. Sprint tests
 * move the player or the rival kangaroos to the finish and check how the race ends, including when
 * the game is opened again.
 */
using System.Linq;
using System.Windows.Forms;
using WallabyWay.Common;
using WallabyWay.Games;
using Xunit;

namespace WallabyWay.Tests
{
    public class SightWordTests : AppTest
    {
        static void Type(TextBox box, string text)
        {
            // Text is set on the form's thread, then Return is raised to submit it, as a player
            // pressing Enter would.
            App.Run(() => { box.Text = text; });
            App.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Return));
        }

        [Fact]
        public void JoeyJumpsWhenTheShownWordIsTyped()
        {
            Game game = App.Open("JOEYJUMP");
            // LinkLabel derives from Label, so link labels are excluded to find the shown word.
            Label wordLabel = App.Run(() => App.Form.Controls.OfType<Label>().First(l => !(l is LinkLabel)));
            TextBox editBox = App.Run(() => App.Form.Controls.OfType<TextBox>().Single());
            string word = wordLabel.Text;
            string voice = App.Heard().Last();
            Assert.Equal(new WordList("resources/stopwords5.txt").GetVoiceWord(word), voice);

            // An extra "zz" makes the answer wrong; the game repeats the word and clears the box.
            Type(editBox, word + "zz");
            Assert.Equal(new[] { "You typed " + word + "zz", "Almost! Try again! The word is " + voice }, App.Heard());
            Assert.Equal("", editBox.Text);

            Type(editBox, word);
            Assert.Equal(new[] { "You typed " + word, "You are correct!" }, App.Heard());
            MOBSprite joey = App.Sprite(game, "2kanga1");
            float highest = joey.Y;
            // Screen Y shrinks as Joey rises, so the smallest Y seen during the jump is its peak.
            App.FramesUntil(() => { highest = System.Math.Min(highest, joey.Y); return !(bool)App.Field(game, "_inJump"); });
            Assert.True(highest < 230 - 50);
            // After landing Joey is back at (10, 230), its start position.
            Assert.Equal(new[] { 10f, 230f }, new[] { joey.X, joey.Y });
            string[] heard = App.Heard();
            Assert.Matches("^((Awesome|Great|Good|Nice) Jump|Good Try)!$", heard[0]);
            Assert.Matches("^You jumped [0-9]+ feet. $", heard[1]);
            // The last spoken line announces the next shown word.
            Assert.Equal(new WordList("resources/stopwords5.txt").GetVoiceWord(wordLabel.Text), heard.Last());

            // A word typed in all of its allowed time still makes a jump of no less than 0 feet.
            App.Raise(editBox, "OnKeyDown", new KeyEventArgs(Keys.A));
            // Moving the start time five minutes back makes the answer look slow, which must still
            // give a jump of 0 feet.
            App.Run(() => game.GetType().GetField("_wordStartTime", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(game, System.DateTime.Now.AddMinutes(-5)));
            Type(editBox, wordLabel.Text);
            App.Heard();
            App.FramesUntil(() => !(bool)App.Field(game, "_inJump"));
            Assert.Equal(new[] { "Good Try!", "You jumped 0 feet. " }, App.Heard().Take(2));
        }

        [Fact]
        public void SightWordSprintRaceMovesJoeyAndEndsWithATrophy()
        {
            Game game = App.Open("SIGHTWORDSPRINT");
            // The answer keys do nothing before the race starts.
            App.Raise(App.Form, "OnKeyDown", new KeyEventArgs(Keys.A));
            App.Raise(App.Form, "OnKeyDown", new KeyEventArgs(Keys.L));
            Assert.Equal(new[] { 0, 0 }, new[] { (int)App.Field(game, "_correct"), (int)App.Field(game, "_wrong") });
            App.Click("Start Race");
            MOBSprite joey = App.Sprite(game, "2kanga1");
            Assert.Equal(60f, joey.X);
            ProgressReport progress = ProgressReport.GetInstance();
            int correctBefore = progress.SightwordsCorrect.Values.Cast<int>().Sum();

            string real = (string)App.Field(game, "realword");
            // The wrong choice is whichever of word1 and word2 is not the real word.
            string other = real == (string)App.Field(game, "word1") ? (string)App.Field(game, "word2") : (string)App.Field(game, "word1");
            int wrongBefore = progress.SightwordsWrong.ContainsKey(real) ? (int)progress.SightwordsWrong[real] : 0;
            App.Click(other);
            Assert.Equal(60f, joey.X);
            // A wrong click leaves Joey in place and counts a miss under the real word.
            Assert.Equal(wrongBefore + 1, (int)App.Saved().SightwordsWrong[real]);

            for (int i = 1; i <= 34; i++)
            {
                real = (string)App.Field(game, "realword");
                App.Click(real);
                // Each correct click moves Joey 20 to the right, so 34 answers take X from 60 to
                // 740.
                Assert.Equal(60f + 20 * i, joey.X);
            }
            Assert.Equal(34, App.Saved().SightwordsCorrect.Values.Cast<int>().Sum() - correctBefore);
            Assert.Equal(new[] { 34, 1 }, new[] { (int)App.Field(game, "_correct"), (int)App.Field(game, "_wrong") });

            App.FramesUntil(() => (bool)App.Field(game, "_endMode"), 5);
            Assert.Contains("You Win! First place! Great Job!", App.Heard());
            // A first place puts the gold trophy at (50, 50).
            Assert.Equal(new System.Drawing.Point(50, 50), App.Sprite(game, "3trophywwgold").GetPosition());
        }

        [Fact]
        public void SightWordSprintLostRaceIsNotOverAgainOnReturn()
        {
            Game game = App.Open("SIGHTWORDSPRINT");
            App.Click("Start Race");
            App.Run(() =>
            {
                // Placing every rival at X 740 while Joey stays at 60 makes the player lose.
                foreach (string rival in new[] { "2kangaRed", "2kangaBlue", "2kangaYellow" })
                    App.Sprite(game, rival).SetPosition(740, 140);
            });
            App.FramesUntil(() => (bool)App.Field(game, "_endMode"), 5);
            Assert.Contains("You finished! Try to win a trophy next time!", App.Heard());

            // Opening the game again must start fresh: for ten frames the first game object stays
            // out of end mode and says nothing.
            App.Open("SIGHTWORDSPRINT");
            int frames = 0;
            App.FramesUntil(() => ++frames == 10);
            Assert.False((bool)App.Field(game, "_endMode"));
            Assert.Empty(App.Heard());
        }
    }
}

/*
 * Drives the Where's Joey and Outback Shape Sort games through the running form, reading private
 * fields by name to wait on animations and check state. DropCups and Answer are used in order: set
 * the shared ProgressReport, open the game, wait for the cups to settle at Y 180, then click a
 * shape caption and wait for the raised cup to finish before reading what was spoken. Progress is
 * checked through App.Saved copies compared before and after each answer.
 */
using System.Linq;
using System.Windows.Forms;
using WallabyWay.Games;
using Xunit;

namespace WallabyWay.Tests
{
    public class ShapeTests : AppTest
    {
        static string Caption(string shape)
        {
            // Capitalises only the first letter, so "triangle" becomes the button caption
            // "Triangle".
            return char.ToUpper(shape[0]) + shape.Substring(1);
        }

        /// <summary> Starts a round and waits for the cups to come down over Joey. </summary>
        static Game DropCups(int level, int correctOnLevel)
        {
            // Level and per-level count go on the singleton before App.Open, so the game starts
            // from them.
            ProgressReport.GetInstance().ShapeLevel = level;
            ProgressReport.GetInstance().ShapesCorrectOnLevel = correctOnLevel;
            Game game = App.Open("WHERESJOEY");
            App.Click("Start");
            // Cups 1 and 3 at Y 180 is taken as the resting position; the later checks expect all
            // three cups there.
            App.FramesUntil(() => (int)App.Field(game, "_cup1Y") == 180 && (int)App.Field(game, "_cup3Y") == 180);
            return game;
        }

        static string[] Answer(Game game, string shape)
        {
            // Lines spoken before the click are read off and dropped, so the returned lines belong
            // to this answer only.
            App.Heard();
            App.Click(Caption(shape));
            // Waits until the raised cup has finished moving, so the score and the spoken feedback
            // are complete.
            App.FramesUntil(() => !(bool)App.Field(game, "_raisingCup"));
            return App.Heard();
        }

        [Fact]
        public void WheresJoeyRaisesTheNamedCupAndScoresIt()
        {
            Game game = DropCups(1, 0);
            string winning = (string)App.Field(game, "_winningShape");
            // Level 1 hides Joey only under a triangle, rectangle or square.
            Assert.Contains(winning, new[] { "triangle", "rectangle", "square" });
            ProgressReport before = App.Saved();

            Assert.Equal(new[] { "Great Job! You picked the " + winning + ". Get ready for the next round." }, Answer(game, winning));
            Assert.Equal("1", ((Common.ButtonLarge)App.Field(game, "rightButton")).Label);
            ProgressReport saved = App.Saved();
            // A shape absent from the earlier report counts as 0, so the saved count must have
            // grown by exactly one.
            Assert.Equal(1, (int)saved.ShapesCorrect[winning] - (before.ShapesCorrect.ContainsKey(winning) ? (int)before.ShapesCorrect[winning] : 0));
            Assert.Equal(1, saved.ShapesCorrectOnLevel);

            // The cups must be down again before the next round accepts a click.
            App.FramesUntil(() => (int)App.Field(game, "_cup1Y") == 180);
            // Circle is on none of the level 1 cups: no cup rises and nothing is judged.
            App.Click("Circle");
            int frames = 0;
            // Runs exactly 100 frames by counting inside the predicate.
            App.FramesUntil(() => ++frames == 100);
            Assert.Equal(new[] { 180, 180, 180 }, new[] { "_cup1Y", "_cup2Y", "_cup3Y" }.Select(cup => (int)App.Field(game, cup)));
            Assert.Empty(App.Heard());
            winning = (string)App.Field(game, "_winningShape");
            // Takes whichever of the first two cup shapes is not the winner, giving a wrong answer
            // that is on the table.
            string wrong = new[] { (string)App.Field(game, "_shape1"), (string)App.Field(game, "_shape2") }.First(s => s != winning);
            Assert.Equal(new[] { "Sorry, you picked the " + wrong + ". Joey is hiding under the " + winning }, Answer(game, wrong));
            Assert.Equal("1", ((Common.ButtonLarge)App.Field(game, "wrongButton")).Label);
            Assert.Equal(0, App.Saved().ShapesCorrectOnLevel);
            // The miss is recorded under the winning shape, not the shape that was clicked.
            Assert.True(App.Saved().ShapesWrong.ContainsKey(winning));
        }

        [Fact]
        public void WheresJoeyLevelRisesPastFiveTimesTheLevel()
        {
            // With 5 already correct on level 1, one more makes 6, which is more than 5 × 1, so
            // the level moves to 2 and its count resets.
            Game game = DropCups(1, 5);
            Answer(game, (string)App.Field(game, "_winningShape"));
            Assert.Equal(2, App.Saved().ShapeLevel);
            Assert.Equal(0, App.Saved().ShapesCorrectOnLevel);
            // The next round is already played at the new level.
            Assert.True(App.Run(() => App.Button("Sphere").Visible));

            // At level 2, 9 plus one gives 10, not more than 5 × 2, so the level stays and the
            // count reaches 10.
            game = DropCups(2, 9);
            Assert.True(App.Run(() => App.Button("Sphere").Visible && !App.Button("Pentagon").Visible));
            Answer(game, (string)App.Field(game, "_winningShape"));
            Assert.Equal(2, App.Saved().ShapeLevel);
            Assert.Equal(10, App.Saved().ShapesCorrectOnLevel);
            // ProgressReport is a shared singleton, so level 1 is put back for the tests that
            // follow.
            ProgressReport.GetInstance().ShapeLevel = 1;
        }

        [Fact]
        public void OutbackShapeSortRoundEndsWhenAllMainShapesAreClicked()
        {
            ProgressReport.GetInstance().ShapeLevel = 1;
            Game game = App.Open("OUTBACKSHAPESORT");
            App.Click("Start");
            // Play begins once the kangaroo has stopped moving.
            App.FramesUntil(() => !(bool)App.Field(game, "_moveKanga"));
            string main = (string)App.Field(game, "_mainShape");
            Assert.Equal("Click on all the " + main + "s to fill Joey's cart. Go!", App.Heard().Last());
            Panel field = (Panel)App.Field(game, "_playingField");
            PictureBox[] matches = App.Run(() => field.Controls.OfType<PictureBox>().Where(p => (string)p.Tag == main).ToArray());
            // The field holds 16 controls, at least three of which carry the main shape in their
            // Tag.
            Assert.Equal(16, App.Run(() => field.Controls.Count));
            Assert.True(matches.Length >= 3);

            foreach (PictureBox p in matches)
                App.Click(p);
            string[] heard = App.Heard();
            Assert.StartsWith("Great job! You found all the " + main + "s in only ", heard[0]);
            // The first finished round always sets a new record, so the record equals the elapsed
            // time.
            Assert.Equal("A new record!", heard[1]);
            Assert.Equal(App.Field(game, "_elapsedTimeInSeconds"), App.Field(game, "_recordTime"));

            // Waits for the kangaroo to move and stop again, which starts the next round and shows
            // the best time on the last large button.
            App.FramesUntil(() => (bool)App.Field(game, "_moveKanga"));
            App.FramesUntil(() => !(bool)App.Field(game, "_moveKanga"));
            Assert.StartsWith("Best time: ", App.Run(() => App.Form.Controls.OfType<Common.ButtonLarge>().Last().Label));
        }
    }
}

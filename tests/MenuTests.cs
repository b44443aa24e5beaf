/*
 * Checks the main menu's title, game buttons, section labels and report link. It also checks that
 * each game button opens a game whose name matches its label, and that Done returns to the menu.
 */
using System.Linq;
using System.Windows.Forms;
using WallabyWay.Common;
using WallabyWay.Games;
using Xunit;

namespace WallabyWay.Tests
{
    public class MenuTests : AppTest
    {
        /// <summary>
        /// These are listed in the order the buttons are added to the form, which the first test
        /// compares exactly.
        /// </summary>
        static readonly string[] GameButtons = { "Sight Word Review", "Joey Jump", "Sight Word Sprint", "Shape Review", "Where's Joey?",
            "Outback Shape Sort", "Number Review", "Judging Joey Jump", "Boomerang Barrage", "Koala Canvas" };

        [Fact]
        public void ProgramStartsWithTheMenu()
        {
            App.Open("MAINMENU");
            Assert.Equal("Wallaby Way", App.Run(() => App.Form.Text));
            Assert.IsType<MainMenuGame>(App.Game);
            Assert.Equal(GameButtons, App.Run(() => App.Form.Controls.OfType<ButtonLarge>().Select(b => b.Label).ToArray()));
            Assert.Equal(new[] { "Sight Words", "Shapes", "Math", "Composition" },
                App.Run(() => App.Form.Controls.OfType<StaticText>().Select(s => s.Label).ToArray()));
            Assert.Equal("Progress Report", App.Run(() => App.Form.Controls.OfType<LinkLabel>().Single().Text));
        }

        [Fact]
        public void EachMenuButtonOpensItsGameAndDoneComesBack()
        {
            foreach (string name in GameButtons)
            {
                App.Open("MAINMENU");
                App.Click(name);
                // TrimEnd drops only the question mark of "Where's Joey?", because that game's
                // name has none.
                Assert.Equal(name.TrimEnd('?'), App.Game.GetGameName());
                App.Click("Done");
                Assert.IsType<MainMenuGame>(App.Game);
            }
        }
    }
}

/*
 * Checks what ProgressReport stores and how it is shown. The report form lists the figures and the
 * saved drawings, and Koala Canvas writes a painting and its caption under progress/drawings.
 * SaveProgress writes every property so that App.Saved reads each one back equal.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WallabyWay.Common;
using Xunit;

namespace WallabyWay.Tests
{
    public class ProgressTests : AppTest
    {
        [Fact]
        public void ReportFormShowsTheFiguresAndTheSavedDrawings()
        {
            ProgressReport progress = ProgressReport.GetInstance();
            HashUtil.IncHashValue(progress.SightwordsCorrect, "wallaby", 2);
            Bitmap drawing = new Bitmap(40, 20);
            Assert.True(progress.SaveDrawing(drawing, "A big sun"));
            // A second drawing in the same minute is kept beside the first.
            Assert.True(progress.SaveDrawing(drawing, "A small moon"));

            // The form is created, shown and inspected inside App.Run, with the main form as its
            // owner.
            App.Run(() =>
            {
                ProgressReportForm form = new ProgressReportForm();
                form.Show(App.Form);
                Assert.Equal("Student: " + progress.StudentName, form.Controls["studentNameLabel"].Text);
                ListView report = (ListView)form.Controls["reportListView"];
                // Each row becomes name=value, built from the item text and its second column.
                string[] rows = report.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray();
                Assert.Contains("Sightwords Correct - wallaby=2", rows);
                Assert.Contains("Numbers - Max Number=" + progress.MaxNumber, rows);
                // The rows must already be in ordinal order as the form lists them.
                Assert.Equal(rows.OrderBy(r => r, System.StringComparer.Ordinal), rows);

                ListView drawings = (ListView)form.Controls["drawingsListView"];
                string[] captions = drawings.Items.Cast<ListViewItem>().Select(item =>
                {
                    // Selecting an item must fill the picture box and the caption label, so the
                    // caption is read while the item is selected.
                    item.Selected = true;
                    Assert.NotNull(((PictureBox)form.Controls["drawingPictureBox"]).Image);
                    item.Selected = false;
                    return form.Controls["captionLabel"].Text;
                }).ToArray();
                Assert.Contains("A big sun", captions);
                Assert.Contains("A small moon", captions);
                form.Close();
            });
        }

        [Fact]
        public void KoalaCanvasSavesThePaintingAndItsCaption()
        {
            App.Open("KOALACANVAS");
            // Clicking the blue colour panel picks the paint colour before the canvas is pressed.
            App.Click(App.Run(() => App.Form.Controls.OfType<Panel>().Single(p => p.BackColor == Color.Blue)));
            Control canvas = App.Run(() => App.Form.Controls.OfType<Common.Widgets.PaintCanvas>().Single());
            App.Raise(canvas, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
            // The caption is padded with spaces, and the saved .txt must hold it trimmed.
            App.Run(() => { App.Form.Controls.OfType<TextBox>().Single().Text = "  My blue dot "; });
            App.Click("Save");
            Assert.Equal(new[] { "Your picture was saved." }, App.Heard());

            // The last file by name is taken as the one just saved. Its caption sits beside it
            // under the same name with a .txt extension.
            string jpg = Directory.GetFiles("progress/drawings", "*.jpg").OrderBy(f => f).Last();
            Assert.Equal("My blue dot", File.ReadAllText(Path.ChangeExtension(jpg, ".txt")));
            using (Bitmap saved = new Bitmap(jpg))
            {
                // The pressed point must be clearly blue while a far corner stays light. The
                // bounds are loose because JPEG compression shifts colours slightly.
                Color dot = saved.GetPixel(100, 100), paper = saved.GetPixel(10, 10);
                Assert.True(dot.B > 150 && dot.R < 80 && dot.G < 80);
                Assert.True(paper.R > 200 && paper.G > 200);
            }
        }

        [Fact]
        public void SavedProgressIsReadBack()
        {
            ProgressReport progress = ProgressReport.GetInstance();
            progress.StudentName = "Kim";
            progress.SightwordsWPM = 7;
            progress.GreaterThanWrong = 4;
            progress.LessThanWrong = 5;
            progress.EquationsPerMin = 9;
            progress.ShapesWrong["cone"] = 2;
            // As on the first run, before the progress folder exists.
            if (Directory.Exists("progress"))
                Directory.Delete("progress", true);
            // The progress folder was just deleted, so this save must create it.
            progress.SaveProgress();

            ProgressReport saved = App.Saved();
            foreach (System.Reflection.PropertyInfo property in typeof(ProgressReport).GetProperties())
            {
                object expected = property.GetValue(progress), actual = property.GetValue(saved);
                // Hashtable order is not defined, so tables are compared as entries sorted by key.
                if (expected is System.Collections.Hashtable)
                    Assert.Equal(((System.Collections.Hashtable)expected).Cast<System.Collections.DictionaryEntry>().OrderBy(e => e.Key),
                        ((System.Collections.Hashtable)actual).Cast<System.Collections.DictionaryEntry>().OrderBy(e => e.Key));
                else
                    Assert.Equal(expected, actual);
            }
            // Unboxing to int throws unless the value reads back as an int, so this also checks
            // the stored type.
            Assert.Equal(2, (int)saved.ShapesWrong["cone"]);
        }
    }
}

using System.Drawing;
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

            App.Run(() =>
            {
                ProgressReportForm form = new ProgressReportForm();
                form.Show(App.Form);
                Assert.Equal("Student: <not set>", form.Controls["studentNameLabel"].Text);
                ListView report = (ListView)form.Controls["reportListView"];
                string[] rows = report.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray();
                Assert.Contains("Sightwords Correct - wallaby=2", rows);
                Assert.Contains("Numbers - Max Number=" + progress.MaxNumber, rows);
                Assert.Equal(rows.OrderBy(r => r, System.StringComparer.Ordinal), rows);

                ListView drawings = (ListView)form.Controls["drawingsListView"];
                ListViewItem item = drawings.Items.Cast<ListViewItem>().Last();
                item.Selected = true;
                Assert.NotNull(((PictureBox)form.Controls["drawingPictureBox"]).Image);
                Assert.Equal("A big sun", form.Controls["captionLabel"].Text);
                form.Close();
            });
        }
    }
}

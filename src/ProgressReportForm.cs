using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace WallabyWay
{
    /// <summary>
    /// Shows the student's progress: the figures of the report and the saved drawings.
    /// </summary>
    public partial class ProgressReportForm : Form
    {
        public ProgressReportForm()
        {
            InitializeComponent();
        }

        private void ProgressReportForm_Load(object sender, EventArgs e)
        {
            ProgressReport progress = ProgressReport.GetInstance();
            studentNameLabel.Text = "Student: " + progress.GetStudentName();

            Hashtable report = progress.GetReportHashtable();
            ArrayList names = new ArrayList(report.Keys);
            names.Sort(StringComparer.Ordinal);
            foreach (string name in names)
            {
                reportListView.Items.Add(new ListViewItem(new string[] { name, (string)report[name] }));
            }

            // Each thumbnail is keyed by the drawing's path.
            progress.GetDrawingThumbnails(thumbnailImageList);
            foreach (string path in thumbnailImageList.Images.Keys)
            {
                drawingsListView.Items.Add(Path.GetFileName(path), path);
            }
        }

        /// <summary>
        /// GetDrawing takes the file name inside the drawings folder, not the path.
        /// </summary>
        private void drawingsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (drawingsListView.SelectedItems.Count == 0)
                return;

            string caption;
            drawingPictureBox.Image = ProgressReport.GetInstance().GetDrawing(drawingsListView.SelectedItems[0].Text, out caption);
            captionLabel.Text = caption;
        }
    }
}

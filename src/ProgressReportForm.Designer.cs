namespace WallabyWay
{
    public partial class ProgressReportForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label studentNameLabel;
        private System.Windows.Forms.ListView reportListView;
        private System.Windows.Forms.ColumnHeader nameColumn;
        private System.Windows.Forms.ColumnHeader valueColumn;
        private System.Windows.Forms.ListView drawingsListView;
        private System.Windows.Forms.ImageList thumbnailImageList;
        private System.Windows.Forms.PictureBox drawingPictureBox;
        private System.Windows.Forms.Label captionLabel;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.studentNameLabel = new System.Windows.Forms.Label();
            this.reportListView = new System.Windows.Forms.ListView();
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.valueColumn = new System.Windows.Forms.ColumnHeader();
            this.drawingsListView = new System.Windows.Forms.ListView();
            this.thumbnailImageList = new System.Windows.Forms.ImageList(this.components);
            this.drawingPictureBox = new System.Windows.Forms.PictureBox();
            this.captionLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.drawingPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // studentNameLabel
            // 
            this.studentNameLabel.Font = new System.Drawing.Font("Arial", 14F);
            this.studentNameLabel.Location = new System.Drawing.Point(12, 9);
            this.studentNameLabel.Name = "studentNameLabel";
            this.studentNameLabel.Size = new System.Drawing.Size(760, 30);
            // 
            // reportListView
            // 
            this.reportListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn,
            this.valueColumn});
            this.reportListView.FullRowSelect = true;
            this.reportListView.Location = new System.Drawing.Point(12, 45);
            this.reportListView.Name = "reportListView";
            this.reportListView.Size = new System.Drawing.Size(360, 500);
            this.reportListView.View = System.Windows.Forms.View.Details;
            // 
            // nameColumn
            // 
            this.nameColumn.Text = "Name";
            this.nameColumn.Width = 260;
            // 
            // valueColumn
            // 
            this.valueColumn.Text = "Value";
            this.valueColumn.Width = 80;
            // 
            // drawingsListView
            // 
            this.drawingsListView.LargeImageList = this.thumbnailImageList;
            this.drawingsListView.Location = new System.Drawing.Point(384, 45);
            this.drawingsListView.MultiSelect = false;
            this.drawingsListView.Name = "drawingsListView";
            this.drawingsListView.Size = new System.Drawing.Size(388, 150);
            this.drawingsListView.SelectedIndexChanged += new System.EventHandler(this.drawingsListView_SelectedIndexChanged);
            // 
            // thumbnailImageList
            // 
            this.thumbnailImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.thumbnailImageList.ImageSize = new System.Drawing.Size(96, 50);
            // 
            // drawingPictureBox
            // 
            this.drawingPictureBox.Location = new System.Drawing.Point(384, 205);
            this.drawingPictureBox.Name = "drawingPictureBox";
            this.drawingPictureBox.Size = new System.Drawing.Size(388, 200);
            this.drawingPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // captionLabel
            // 
            this.captionLabel.Font = new System.Drawing.Font("Arial", 14F);
            this.captionLabel.Location = new System.Drawing.Point(384, 415);
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.Size = new System.Drawing.Size(388, 130);
            // 
            // ProgressReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 557);
            this.Controls.Add(this.studentNameLabel);
            this.Controls.Add(this.reportListView);
            this.Controls.Add(this.drawingsListView);
            this.Controls.Add(this.drawingPictureBox);
            this.Controls.Add(this.captionLabel);
            this.Name = "ProgressReportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Progress Report";
            this.Load += new System.EventHandler(this.ProgressReportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.drawingPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}

using System.Windows.Forms;
using System.Drawing;

namespace WallabyWay.Common
{
    public class StaticText : WWWidget
    {
        private System.ComponentModel.IContainer components = null;
        private Font labelFont = new Font("Verdana", 7);

        public StaticText(string label, int x, int y, int w, int h) : base(label, x, y, w, h)
        {
            Paint += new System.Windows.Forms.PaintEventHandler(StaticText_Paint);                                    
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                labelFont.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Measures the label and works out a centred offset; the text is drawn at the left edge
        /// and only the vertical offset is used.
        /// </summary>
        private void StaticText_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {            
            Graphics g = e.Graphics;
            SizeF textSize = g.MeasureString(Label, labelFont);
            int tmpX = this.Width / 2 - (int)(textSize.Width/2.0f);
            int tmpY = this.Height / 2 - (int)(textSize.Height/2.0f);
            g.DrawString(Label, labelFont, Brushes.White, 0, tmpY);            
        }
    }
}

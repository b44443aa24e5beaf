/*
 * A non-interactive label widget that paints its text in white 7-point Verdana from its own Paint
 * handler and frees that font when disposed.
 */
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
                // Only the managed-dispose path frees the font.
                labelFont.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Measures the label to centre it vertically; the text is drawn at the left edge.
        /// </summary>
        private void StaticText_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {            
            Graphics g = e.Graphics;
            SizeF textSize = g.MeasureString(Label, labelFont);
            // If the measured text is taller than the control, tmpY goes negative: a height of 10
            // and a text height of 12 give 5 - 6 = -1, so the text starts above the top edge.
            int tmpY = this.Height / 2 - (int)(textSize.Height/2.0f);
            g.DrawString(Label, labelFont, Brushes.White, 0, tmpY);            
        }
    }
}

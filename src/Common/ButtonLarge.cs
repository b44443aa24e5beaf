/*
 * A white, black-bordered clickable widget that centres its label in 14-point Arial and shows
 * pointer state by colour: yellow while hovered, gold while pressed, yellow again on release and
 * white on leaving. The constructor wires every handler, so a new instance reacts as soon as the
 * base widget has its bounds. Hovering also speaks the hint when one is set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace WallabyWay.Common
{
    public class ButtonLarge : WWWidget
    {
        private System.ComponentModel.IContainer components = null;
        private Font labelFont = new Font("Arial", 14);

        public ButtonLarge(string label, int x, int y, int w, int h)
            : base(label, x, y, w, h)
        {            
            BackColor = Color.White;
            Paint += new PaintEventHandler(ButtonLarge_Paint);
            MouseEnter += new EventHandler(ButtonLarge_MouseEnter);
            MouseLeave += new EventHandler(ButtonLarge_MouseLeave);
            MouseDown += new MouseEventHandler(ButtonLarge_MouseDown);
            MouseUp += new MouseEventHandler(ButtonLarge_MouseUp);
            MouseHover += new EventHandler(ButtonLarge_MouseHover);
        }

        void ButtonLarge_MouseHover(object sender, EventArgs e)
        {
            // A button with no hint text stays silent on hover.
            if (!String.IsNullOrEmpty(GetHint() ))
            {
                SpeechUtil.GetInstance().Say(GetHint());
            }
        }

        private void ButtonLarge_MouseUp(object sender, MouseEventArgs e)
        {
            // Release goes back to the hover yellow rather than white; only MouseLeave restores
            // white.
            BackColor = Color.Yellow;
        }

        private void ButtonLarge_MouseDown(object sender, MouseEventArgs e)
        {
            BackColor = Color.Gold;
        }

        private void ButtonLarge_MouseLeave(object sender, EventArgs e)
        {
            BackColor = Color.White;
        }

        private void ButtonLarge_MouseEnter(object sender, EventArgs e)
        {
            BackColor = Color.Yellow;
        }

        private void ButtonLarge_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            SizeF textSize = g.MeasureString(Label, labelFont);
            // Centres by halving both sizes and truncating: a 170-wide button with a 60-wide label
            // gives 85 - 30 = 55.
            int tmpX = this.Width / 2 - (int)(textSize.Width / 2.0f);
            int tmpY = this.Height / 2 - (int)(textSize.Height / 2.0f);
            g.DrawString(Label, labelFont, Brushes.Black, tmpX, tmpY);
            // Width and height minus one keep the one-pixel outline's right and bottom edges
            // inside the W by H area.
            g.DrawRectangle(Pens.Black, 0, 0, this.W - 1, this.H - 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The button owns labelFont and frees it here.
                labelFont.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}

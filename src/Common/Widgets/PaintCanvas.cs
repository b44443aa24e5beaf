/*
 * Lets the user paint on a control. Mouse down and mouse move record the pointer position, and
 * while the left button is held a filled circle in the brush color is stamped into an off-screen
 * bitmap. Each paint draws that bitmap at the origin and then a circle at the pointer as a cursor,
 * so the cursor never ends up in the bitmap. BeginPainting must run first to create the bitmap at
 * the control's size, filled with the back color, and GetBitmap hands that bitmap out.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

// widget for painting on
// watch for mouse motion

// draws a cursor at current mouse position
// if they are holding the button down draws a thick line
// that follows the motion (like a brush stroke)

namespace WallabyWay.Common.Widgets
{
    public partial class PaintCanvas : UserControl
    {
        int _mx = 0;
        int _my = 0;
        /// <summary>
        /// Each circle fills a square of side 2 * radius, so with 6 a point at (50, 40) fills the
        /// 12 by 12 box that starts at (44, 34).
        /// </summary>
        int _brushRadius = 6;
        System.Drawing.Color _color = System.Drawing.Color.Red;
        /// <summary>
        /// Stays null until BeginPainting, and Paint skips drawing it while null.
        /// </summary>
        System.Drawing.Bitmap _bitmap = null;


        public PaintCanvas()
        {
            InitializeComponent();
        }

        private void PaintCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            _mx = e.X;
            _my = e.Y;
            if (e.Button == MouseButtons.Left)
            {
                PlotPoint(_mx, _my);
            }
            // Refresh repaints at once, so the cursor follows the pointer even when no button is
            // held.
            this.Refresh();
        }

        private void PaintCanvas_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics graphics = e.Graphics;
            if (_bitmap != null)
            {
                graphics.DrawImage(_bitmap, 0, 0);
            }
            // The cursor is drawn after the bitmap so that it sits on top of the strokes.
            SolidBrush brush = new SolidBrush(_color);
            graphics.FillEllipse(
                brush,
                _mx - _brushRadius,
                _my - _brushRadius,
                _brushRadius * 2, _brushRadius * 2);
            brush.Dispose();
        }

        public void SetBrushColor(Color color)
        {
            _color = color;
        }

        public void BeginPainting()
        {
            // Replaces any earlier bitmap, so all previous strokes are dropped, and its size is
            // fixed at this call.
            _bitmap = new Bitmap(this.Width, this.Height);
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(_bitmap);
            SolidBrush brush = new SolidBrush(this.BackColor);
            graphics.FillRectangle(brush, 0, 0, this.Width, this.Height);
            brush.Dispose();
            graphics.Dispose();
        }

        /// <summary>
        /// Draws into _bitmap, so BeginPainting must have run before any left-button input, and the
        /// circle is centred on _mx and _my.
        /// </summary>
        private void PlotPoint(int x, int y)
        {
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(_bitmap);
            SolidBrush brush = new SolidBrush(_color);
            graphics.FillEllipse(
                    brush,
                    _mx - _brushRadius,
                    _my - _brushRadius,
                    _brushRadius * 2, _brushRadius * 2);
            brush.Dispose();
            graphics.Dispose();
        }

        /// <summary>
        /// Mirrors the move handler so that a click without any movement still leaves a dot.
        /// </summary>
        private void PaintCanvas_MouseDown(object sender, MouseEventArgs e)
        {
            _mx = e.X;
            _my = e.Y;
            if (e.Button == MouseButtons.Left)
            {
                PlotPoint(_mx, _my);
            }
            this.Refresh();
        }

        /// <summary>
        /// Returns the bitmap the control keeps drawing into, so later strokes change it, and it is
        /// null before BeginPainting.
        /// </summary>
        public Bitmap GetBitmap()
        {
            return _bitmap;
        }
    }
}

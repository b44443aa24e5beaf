/*
 * A WinForms user control that keeps its position, size, label, image and hint in its own fields
 * and mirrors position and size onto the control's bounds. Each of the X, Y, W and H setters
 * stores its value, then passes all four stored values to SetBounds and repaints, so the bounds
 * always match the latest fields.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WallabyWay.Common {
    public class WWWidget : UserControl {

        /// <summary>
        /// Stored as floats but truncated to int for SetBounds, so 10.7 places the control at 10.
        /// </summary>
        private float x;
        private float y;
        private int w;
        private int h;
        private string label;
        private Image image;
        private bool isVisible = true;

        private string hint = "";

        /// <summary>
        /// Each assignment resizes the control at once, so until H is set the bounds still use the
        /// earlier zero sizes.
        /// </summary>
        public WWWidget(string label, int x, int y, int w, int h) {
            Label = label;
            X = x;
            Y = y;
            W = w;
            H = h;
        }

        public Point GetPosition() {
            return new Point(this.Left, this.Top);
        }

        public float X {
            get { return x; }
            set {
                x = value;
                this.SetBounds((int)x, (int)y, w, h);
                this.Refresh();
            }
        }

        public float Y {
            get { return y; }
            set {
                y = value;
                this.SetBounds((int)x, (int)y, w, h);
                this.Refresh();
            }
        }

        public int W {
            get { return w; }
            set {
                w = value;
                this.SetBounds((int)x, (int)y, w, h);
                this.Refresh();
            }
        }

        public int H {
            get { return h; }
            set {
                h = value;
                this.SetBounds((int)x, (int)y, w, h);
                this.Refresh();
            }
        }

        public string Label {
            get { return label; }
            set {
                label = value;
                this.Refresh();
            }
        }

        public Image Image {
            get { return image; }
            set {
                image = value;
                this.Refresh();
            }
        }

        public void SetText(string text) {
            Label = text;
        }

        public string GetTextCopy() {
            return Label;
        }

        public bool IsVisible {
            get { return isVisible; }
            set {
                isVisible = value;
                this.Visible = isVisible;
                this.Refresh();
            }
        }

        /// <summary>
        /// Changes Visible directly and leaves the isVisible field, and so IsVisible, at its
        /// previous value.
        /// </summary>
        public void SetVisible(bool visible) {
            this.Visible = visible;
        }

        public string GetHint() {
            return hint;
        }

        /// <summary>
        /// Copies the label as it is now; later Label changes do not alter the hint.
        /// </summary>
        public void SetHint() {
            hint = label;
        }

        public void SetHint(string hint) {
            this.hint = hint;
        }

        /// <summary>
        /// X and Y each already repaint, so this repaints three times.
        /// </summary>
        public void SetLocation(int x, int y) {
            X = x;
            Y = y;
            this.Refresh();
        }

        public void SetPosition(int x, int y) {
            SetLocation(x, y);
        }

        private void InitializeComponent() {
            this.SuspendLayout();

            this.BackColor = Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "WWWidget";
            this.ResumeLayout(false);
        }
    }
}

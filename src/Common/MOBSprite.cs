/*
 * A widget that holds a bitmap as a horizontal strip of equal frames. The owning code draws it
 * through DrawSprite during its own paint pass and shifts it sideways with MoveSprite. SetTexture
 * puts the bitmap in Image, which DrawSprite needs to be non-null; the other setters only store
 * values.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WallabyWay.Common
{
    public class MOBSprite : WWWidget
    {        
        private System.ComponentModel.IContainer components = null;
        
        private float scale = 1.0f;
        private float speed = 0.0f;
        private Bitmap texture = null;        
        private Color color = Color.Transparent;        
        private int frame = 0;

        public MOBSprite( Bitmap texture, int x, int y, int w, int h )
            : base("", x, y, w, h)
        {            
            SetTexture( texture );            
        }
        
        public void DrawSprite( PaintEventArgs e )
        {
            if (Image != null)
            {
                // Frame n is the n-th W-wide slice from the left: with W 128, frame 2 reads source
                // pixels 256 to 383 at full height H.
                RectangleF rf = new RectangleF(W * frame, 0, W, H);
                e.Graphics.DrawImage(Image, X, Y, rf, GraphicsUnit.Pixel);
            }
        }
                
        public void SetScale(float scale)
        {
            this.scale = scale;
        }

        public void SetSpeed(float speed)
        {
            this.speed = speed;
        }

        public void SetTexture(Bitmap texture)
        {
            this.texture = texture;
            this.Image = texture;
        }

        public void SetColor(Color color)
        {
            this.color = color;
        }

        public void SetFrame(int frame)
        {
            this.frame = frame;
        }

        public void MoveSprite( float elapsedTime )
        {
            // Advances X by speed on each call; the default speed of 0 leaves the sprite in place.
            X += speed;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}

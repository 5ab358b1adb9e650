// Stand-in for the Cropper library (not served by any registry): a crop rectangle drawn over a
// PictureBox, in the box's coordinates, that a left drag inside it moves and one from its
// bottom-right corner resizes.
using System.Drawing;
using System.Windows.Forms;

namespace Cropper
{
    public class CropRectangle
    {
        public Rectangle rect;

        private readonly PictureBox pictureBox;
        private Point? dragStart;
        private bool resizing;

        public CropRectangle(PictureBox pictureBox, Rectangle rect)
        {
            this.pictureBox = pictureBox;
            this.rect = rect;
            pictureBox.Paint += OnPaint;
            pictureBox.MouseDown += OnMouseDown;
            pictureBox.MouseMove += OnMouseMove;
            pictureBox.MouseUp += OnMouseUp;
            pictureBox.Invalidate();
        }

        /// <summary>
        /// Takes the rectangle off its picture box.
        /// </summary>
        public void Detach()
        {
            pictureBox.Paint -= OnPaint;
            pictureBox.MouseDown -= OnMouseDown;
            pictureBox.MouseMove -= OnMouseMove;
            pictureBox.MouseUp -= OnMouseUp;
            pictureBox.Invalidate();
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.Red, 2) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
            {
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            resizing = new Rectangle(rect.Right - 4, rect.Bottom - 4, 8, 8).Contains(e.Location);
            if (e.Button == MouseButtons.Left && (resizing || rect.Contains(e.Location)))
            {
                dragStart = e.Location;
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (dragStart.HasValue)
            {
                if (resizing)
                {
                    rect.Width = System.Math.Max(1, rect.Width + e.X - dragStart.Value.X);
                    rect.Height = System.Math.Max(1, rect.Height + e.Y - dragStart.Value.Y);
                }
                else
                {
                    rect.Offset(e.X - dragStart.Value.X, e.Y - dragStart.Value.Y);
                }
                dragStart = e.Location;
                pictureBox.Invalidate();
            }
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            dragStart = null;
        }
    }
}

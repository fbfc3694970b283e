/*
 * Keeps the caller's image in _image and shows a rotated clone of it in pic, which sits in a
 * scrolling panel and scales its image to its own size. A new image or rotation rebuilds that
 * clone through ShowImage; a zoom change only resizes pic through SizePicture, so the box size
 * alone sets the displayed scale. The zoom, fit and hide buttons feed these same paths.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELVILOR.Printer
{
    /// <summary>
    /// Shows one page image, zoomed (percent) and rotated (degrees); a multi-page TIFF shows its
    /// first frame.
    /// </summary>
    public partial class ctrlImageViewer : UserControl
    {
        public event EventHandler HideButtonClicked;

        /// <summary>
        /// Only the clones placed in pic are disposed by this control; the image assigned here is
        /// left to its owner.
        /// </summary>
        private Image _image = null;
        private int _rotation = 0;
        /// <summary>
        /// Percent of natural size: 100 shows the page pixel for pixel.
        /// </summary>
        private double _zoom = 100D;

        public ctrlImageViewer()
        {
            InitializeComponent();
        }

        public Color BackgroundColor
        {
            get { return pnl.BackColor; }
            set { pnl.BackColor = value; }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                ShowImage();
            }
        }

        /// <summary>
        /// Loads a copy of the file's image, so the file stays unlocked. Null or empty clears the view.
        /// </summary>
        public string ImagePath
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    Image = null;
                    return;
                }
                using (var img = Image.FromFile(value))
                {
                    Image = new Bitmap(img);
                }
            }
        }

        public bool OpenButton
        {
            get { return btnOpen.Available; }
            set { btnOpen.Available = value; }
        }

        public int Rotation
        {
            get { return _rotation; }
            set
            {
                _rotation = value;
                ShowImage();
            }
        }

        public bool RotationButtons
        {
            get { return btnRotate90.Available; }
            // The getter reads only btnRotate90 because the setter keeps both buttons in step.
            set { btnRotate90.Available = btnRotate270.Available = value; }
        }

        public bool Scrollbars
        {
            get { return pnl.AutoScroll; }
            set { pnl.AutoScroll = value; }
        }

        public double Zoom
        {
            get { return _zoom; }
            set
            {
                _zoom = value;
                SizePicture();
            }
        }

        public void ZoomToFit()
        {
            if (pic.Image == null) return;
            // Takes the smaller ratio so the whole page fits with its aspect kept: a 1700x2200
            // page in a 400x526 panel gives min(0.235, 0.239), about 23.5 percent.
            Zoom = 100D * Math.Min((double)pnl.ClientSize.Width / pic.Image.Width, (double)pnl.ClientSize.Height / pic.Image.Height);
        }

        private void ShowImage()
        {
            // The old clone is held until pic shows the new one, then disposed.
            var old = pic.Image;
            if (_image == null)
            {
                pic.Image = null;
            }
            else
            {
                // RotateFlip changes the image in place, so rotating _image itself would add each
                // new rotation to the last.
                var img = (Image)_image.Clone();
                // RotateNoneFlipNone, Rotate90FlipNone, Rotate180FlipNone and Rotate270FlipNone are 0 to 3.
                img.RotateFlip((RotateFlipType)((_rotation / 90 % 4 + 4) % 4));
                pic.Image = img;
            }
            if (old != null) old.Dispose();
            SizePicture();
        }

        private void SizePicture()
        {
            // At 125 percent a 1700 pixel width becomes 2125; the cast truncates any fraction.
            pic.Size = pic.Image == null ? Size.Empty : new Size((int)(pic.Image.Width * _zoom / 100D), (int)(pic.Image.Height * _zoom / 100D));
        }

        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            // Steps compound: 100, 125, 156.25; zooming out divides by the same factor.
            Zoom = _zoom * 1.25D;
        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            Zoom = _zoom / 1.25D;
        }

        private void btnFitToScreen_Click(object sender, EventArgs e)
        {
            ZoomToFit();
        }

        private void btnHide_Click(object sender, EventArgs e)
        {
            HideButtonClicked?.Invoke(this, e);
        }
    }
}

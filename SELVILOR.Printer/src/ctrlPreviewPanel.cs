/*
 * Setting Files rebuilds the thumbnails, giving each item the image index of its file's position
 * and the path in its Tag, which SelectedFile reads back. Selection changes and double-clicks on
 * the list are passed on as this control's events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SELVILOR.Printer
{
    /// <summary>
    /// Lists the page files as thumbnails; a multi-page TIFF shows its first frame.
    /// </summary>
    public partial class ctrlPreviewPanel : UserControl
    {
        public event EventHandler SelectedFileChanged;
        public event EventHandler SelectedFileDoubleClicked;

        private List<string> _files = new List<string>();

        public ctrlPreviewPanel()
        {
            InitializeComponent();
        }

        public List<string> Files
        {
            get { return _files; }
            set
            {
                // Null becomes an empty list, so the getter never returns null.
                _files = value ?? new List<string>();
                lv.Items.Clear();
                imgList.Images.Clear();
                for (int i = 0; i < _files.Count; i++)
                {
                    using (var img = Image.FromFile(_files[i]))
                    {
                        // The page is stretched to the list's 120x155 size whatever its shape, and
                        // the using releases the file.
                        imgList.Images.Add(new Bitmap(img, imgList.ImageSize));
                    }
                    // Item i uses the thumbnail just added at index i; page labels start at 1.
                    lv.Items.Add(new ListViewItem("Page " + (i + 1), i) { Tag = _files[i] });
                }
            }
        }

        public string SelectedFile
        {
            get { return lv.SelectedItems.Count == 0 ? null : (string)lv.SelectedItems[0].Tag; }
        }

        private void lv_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedFileChanged?.Invoke(this, e);
        }

        private void lv_DoubleClick(object sender, EventArgs e)
        {
            // Only raised when an item is selected, so handlers can rely on SelectedFile.
            if (SelectedFile != null) SelectedFileDoubleClicked?.Invoke(this, e);
        }
    }
}

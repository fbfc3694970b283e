/*
 * Builds a search box from a borderless text box in a panel, with a search icon on the left and a
 * clear icon on the right. Text and AutoCompleteCustomSource pass straight through to the inner
 * text box. Its changes are raised again as this control's own TextChanged. The right icon shows a
 * blank image while the text is empty and a close image otherwise, and clicking it clears the text
 * before raising RightImageClick.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SELVILOR.Printer.Properties;

namespace SELVILOR.Printer.Controls {
    [DefaultEvent("TextChanged")]
    public partial class ctrlSearchBox : UserControl {
        public ctrlSearchBox() {
            InitializeComponent();
            FixRightImage();
        }

        /// <summary>
        /// Picks the right icon from the current text, and runs at construction and after every
        /// text change or clear click.
        /// </summary>
        private void FixRightImage() {
            if (Text == "") {
                imgRight.Image = Resources.Blank_12;
            }
            if (Text != "") {
                imgRight.Image = Resources.ion_Close_08;
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text {
            get => txt.Text;

            set => txt.Text = value;
        }
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public event EventHandler LeftImageClick;
        private void imgLeft_Click(object sender, EventArgs e) {
            LeftImageClick?.Invoke(this, e);
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public event EventHandler RightImageClick;

        /// <summary>
        /// Clearing the text fires txt_TextChanged, which already updates the icon and raises
        /// TextChanged. The explicit FixRightImage call covers the case where the text was already
        /// empty. Handlers of RightImageClick always see empty Text.
        /// </summary>
        private void imgRight_Click(object sender, EventArgs e) {
            if (txt.Text != "") {
                txt.Text = "";
            }
            FixRightImage();
            RightImageClick?.Invoke(this, e);
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public new event EventHandler TextChanged;

        private void txt_TextChanged(object sender, EventArgs e) {
            FixRightImage();
            TextChanged?.Invoke(this, e);
        }

        public AutoCompleteStringCollection AutoCompleteCustomSource {
            get => txt.AutoCompleteCustomSource;

            set => txt.AutoCompleteCustomSource = value;
        }
    }
}

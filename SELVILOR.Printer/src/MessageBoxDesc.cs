/*
 * Holds the text, caption and display options for one message box, so they can be passed around as
 * a single value. The defaults are an OK button, no icon, the first button as default and
 * DefaultDesktopOnly.
 */
using System.Windows.Forms;

namespace SELVILOR.Printer
{
    public class MessageBoxDesc
    {
        public string text { get; set; } = "";
        public string caption { get; set; } = "";
        public MessageBoxButtons buttons { get; set; } = MessageBoxButtons.OK;
        public MessageBoxIcon icon { get; set; } = MessageBoxIcon.None;
        public MessageBoxDefaultButton defaultButton { get; set; } = MessageBoxDefaultButton.Button1;
        /// <summary>
        /// DefaultDesktopOnly shows the box on the active desktop.
        /// </summary>
        public MessageBoxOptions options { get; set; } = MessageBoxOptions.DefaultDesktopOnly;

        public MessageBoxDesc(string text="", string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, MessageBoxOptions options = MessageBoxOptions.DefaultDesktopOnly)
        {
            this.text = text;
            this.caption  = caption;
            this.buttons = buttons;
            this.icon = icon;
            this.defaultButton = defaultButton;
            this.options = options;
        }
    }
}

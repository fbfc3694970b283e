/*
 * The embedded ctrlContactManager does the work once Init(mode) runs; this form only exposes that
 * control's selection and shows status text from AsString, given "Status: OK", in its status
 * strip.
 */
using System.Collections.Generic;
using SELVILOR.SDK.Models;

namespace SELVILOR.Printer
{
    /// <summary>
    /// Hosts ctrlContactManager; the control fills SelectedContacts and closes this form.
    /// </summary>
    public partial class frmContactManager : WFForm
    {
        public List<Contact> SelectedContacts
        {
            get { return ctrl.SelectedContacts; }
        }

        public frmContactManager(ViewMode mode)
        {
            InitializeComponent();
            ctrl.Init(mode);
        }

        protected override void Set_StatusBar_Priv(GenericArg status)
        {
            sbStatus.Text = status.AsString("Status: OK");
        }
    }
}

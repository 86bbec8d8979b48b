using System;
using System.Windows.Forms;

namespace obralio
{
    /// <summary>
    /// Player options, shown from frmMain on Ctrl+O.
    /// </summary>
    public partial class OptionForm : System.Windows.Forms.Form
    {
        public OptionForm()
        {
            InitializeComponent();
        }

        // Read by frmMain when a decoded file finishes: true plays it again.
        public bool IsRepeat
        {
            get { return ChkBoxRepeat.Checked; }
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

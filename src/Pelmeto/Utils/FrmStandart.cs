using System.Drawing;
using System.Windows.Forms;

namespace Pelmeto.Utils
{
    /// <summary>
    /// Okno dialogowe z przyciskami OK i Anuluj
    /// </summary>
    public class FrmStandart : Form
    {
        protected Button btnOk;
        protected Button btnCancel;

        public FrmStandart()
        {
            btnOk = new Button();
            btnOk.Name = "btnOk";
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Size = new Size(75, 23);
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Anuluj";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Size = new Size(75, 23);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
        }
    }
}

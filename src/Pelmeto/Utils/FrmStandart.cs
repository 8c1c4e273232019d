/*
 * Serves as the base for fixed-size dialogs: OK and Cancel buttons carry a DialogResult, so a
 * click closes a modally shown form with that result. AcceptButton and CancelButton bind the
 * buttons to Enter and Escape.
 */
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
            btnOk = NewButton("btnOk", "OK", DialogResult.OK);
            btnCancel = NewButton("btnCancel", "Anuluj", DialogResult.Cancel);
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

        /// <summary>
        /// No Location is set, so both buttons start at the form's top-left corner until they are
        /// placed. The bottom-right anchor then keeps their distance to that corner when the form
        /// is resized.
        /// </summary>
        static Button NewButton(string name, string text, DialogResult result)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.DialogResult = result;
            button.Size = new Size(75, 23);
            button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            return button;
        }
    }
}

/*
 * Wraps XtraMessageBox with a fixed caption and icon for each kind of message. Error, warning and
 * information show a single OK button, and only PytanieStandart returns the answer, Yes or No.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Pelmeto.Utils
{
    /// <summary>
    /// Standardowe komunikaty
    /// </summary>
    public class MsgU
    {
        public static void ErrorStandart(string text)
        {
            XtraMessageBox.Show(text, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void UwagaStandart(string text)
        {
            XtraMessageBox.Show(text, "Uwaga", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void InfoStandart(string text)
        {
            XtraMessageBox.Show(text, "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult PytanieStandart(string text)
        {
            return XtraMessageBox.Show(text, "Pytanie", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}

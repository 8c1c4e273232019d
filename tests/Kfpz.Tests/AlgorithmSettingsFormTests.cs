using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Xunit;

namespace Kfpz.Tests
{
    public class AlgorithmSettingsFormTests
    {
        [Fact]
        public void ShowsTheStoredAlgorithmAndStoresTheChoice()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            {
                Form form = Program.CreateDialog(new[] { "AlgorithmSettingsForm" });
                Ui.Show(form, () =>
                {
                    ImageComboBoxEdit algorithms = Ui.Field<ImageComboBoxEdit>(form, "lueAlg");
                    Assert.Equal(new[] { "Bez ograniczeń", "Z ograniczeniami" }, algorithms.Properties.Items.Select(item => item.Description));
                    // The dialog starts on the stored 1 and is switched to 2, so the saved value
                    // can only come from this edit.
                    Assert.Equal(1, algorithms.EditValue);
                    algorithms.EditValue = 2;
                    Ui.ClickOk(form);
                });
                Assert.Equal(2, db.Value("select UsAlgorytmKfs from Zzzqa_Kfpz_Ustawienia"));
                // A fresh dialog must read the saved 2 back, so the choice outlives the first
                // form.
                form = Program.CreateDialog(new[] { "AlgorithmSettingsForm" });
                Ui.Show(form, () => Assert.Equal(2, Ui.Field<ImageComboBoxEdit>(form, "lueAlg").EditValue));
                Assert.Empty(ui.Messages);
            }
        }
    }
}

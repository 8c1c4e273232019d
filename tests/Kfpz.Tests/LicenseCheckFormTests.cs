using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace Kfpz.Tests
{
    public class LicenseCheckFormTests
    {
        /// <summary>
        /// Writes a one-row Licencja table as XML with its schema under an .xls name. Only Cecha
        /// and Plik vary between tests.
        /// </summary>
        static string LicenceFile(string cecha, string plik)
        {
            DataTable table = new DataTable("Licencja");
            foreach (string column in new[] { "Cecha", "Plik", "Komputer", "OstatniLicz", "Licat", "Program", "Siec", "Hd", "Licencja", "Data", "Wersja", "Huid" })
                table.Columns.Add(column);
            table.Rows.Add(cecha, plik, "123-456-32-18", "1", "2", "Kfpz", "0", "HD1", "L", "2026-12-01", "1.2.0", "H1");
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");
            table.WriteXml(file, XmlWriteMode.WriteSchema);
            return file;
        }

        [Fact]
        public void WrongLicenceFileIsRefusedAndTheDialogStaysOpen()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui { FileToOpen = LicenceFile("1A2B3C", new string('0', 32)) })
            {
                LicenseCheckForm form = (LicenseCheckForm)Program.CreateDialog(new[] { "LicenseCheckForm", "Program nie jest zarejestrowany." });
                Ui.Show(form, () =>
                {
                    Assert.Equal("Program nie jest zarejestrowany.", Ui.Field<LabelControl>(form, "labelControl1").Text);
                    Assert.Equal("Synchronizuj", Ui.Field<Button>(form, "btnOk").Text);
                    Ui.ClickOk(form);
                    // A refused file leaves DialogResult at None, so the dialog stays open.
                    Assert.Equal(DialogResult.None, form.DialogResult);
                });
                Assert.Equal(new[] { "Rejestracja nie powiodła się" }, ui.Messages);
                // A refusal must leave Y01 empty.
                Assert.Equal(0, db.Value("select count(*) from Y01"));
            }
        }

        [Fact]
        public void LicenceFileWithWrongChecksumIsRefused()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui { FileToOpen = LicenceFile("642ABC", "FF" + new string('1', 30)) })
            {
                // The check also runs without the form and reports a refusal as false.
                Assert.False(LicenseCheckForm.RunLicenseCheck());
                Assert.Equal(new[] { "Rejestracja nie powiodła się" }, ui.Messages);
                Assert.Equal(0, db.Value("select count(*) from Y01"));
            }
        }

        [Fact]
        public void UnreadableLicenceFileIsReported()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");
            // The file is plain text, not XML, so reading the table fails.
            File.WriteAllText(file, "to nie jest plik licencji");
            using (Database db = new Database())
            using (Ui ui = new Ui { FileToOpen = file })
            {
                Assert.False(LicenseCheckForm.RunLicenseCheck());
                // Exactly one message is expected; its text is not fixed by this test.
                Assert.Single(ui.Messages);
            }
        }
    }
}

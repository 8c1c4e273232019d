using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Pelmeto.Utils;
using Xunit;

namespace Kfpz.Tests
{
    public class SalesInvoiceFilterFormTests
    {
        static GridPodstawowy Grid(Form form) => Ui.Field<GridPodstawowy>(form, "grid");

        static string[] Listed(Form form) =>
            ((DataTable)Grid(form).DataSource).Rows.Cast<DataRow>().Select(r => r["NrPelny"] + (true.Equals(r["WYBRANO"]) ? "+" : "-")).ToArray();

        [Fact]
        public void ListsCheckedInvoicesOfThePeriodAndHandsBackTheChoice()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            {
                int year = DateTime.Today.Year;
                db.Execute("insert into Integer values (20, 2, 0, 1, 'FS 9/" + year + "', null, '" + year + "-12-15 00:00:00', 1, 10)");
                SalesInvoiceFilterForm form = (SalesInvoiceFilterForm)Program.CreateDialog(new[] { "SalesInvoiceFilterForm", "0" });
                DialogResult result = Ui.Show(form, () =>
                {
                    Assert.Equal(new DateTime(year, 1, 1), form.GetDateFrom());
                    Assert.Equal(new DateTime(year, 12, 31), form.GetDateTo());
                    Assert.Contains("FS 9/" + year + "+", Listed(form));
                    Assert.All(Listed(form), n => Assert.EndsWith("+", n));

                    Ui.Field<DateEdit>(form, "dateFromEdit").DateTime = new DateTime(2025, 1, 1);
                    Ui.Field<DateEdit>(form, "dateToEdit").DateTime = new DateTime(2026, 6, 30);
                    Assert.Equal(new[] { "FS 1/2025+", "FS 2/2025+", "FS 1/2026+", "FS 2/2026+" }, Listed(form));
                    Ui.ClickCell(Grid(form), "WYBRANO", 0);
                    Ui.ClickCell(Grid(form), "WYBRANO", 2);
                    Ui.ClickCell(Grid(form), "WYBRANO", 2);
                    Assert.Equal(new[] { "FS 1/2025-", "FS 2/2025+", "FS 1/2026+", "FS 2/2026+" }, Listed(form));

                    Ui.ClickOk(form);
                    Assert.Equal(DialogResult.None, form.DialogResult);
                    Ui.Field<LookUpEdit>(form, "reasonLookUpEdit").EditValue = 2;
                    Ui.Field<CheckEdit>(form, "optionCheckEdit").Checked = true;
                    Ui.ClickOk(form);
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Empty(ui.Messages);
                StringWriter output = new StringWriter();
                Program.WriteSelection(form, output);
                Assert.Equal(new[] {
                    "Przyczyna korekty: 2", "Opcja: True", "Okres: 2025-01-01 - 2026-06-30",
                    "Faktura: 2\tFS 2/2025\t2025-09-02\t860.5000", "Faktura: 3\tFS 1/2026\t2026-01-20\t2450.0000", "Faktura: 4\tFS 2/2026\t2026-04-07\t315.9900" },
                    output.ToString().Replace(",", ".").Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        [Fact]
        public void PayersInvoicesOnlyAndNoneCheckedIsRefused()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            {
                SalesInvoiceFilterForm form = (SalesInvoiceFilterForm)Program.CreateDialog(new[] { "SalesInvoiceFilterForm", "2" });
                Ui.Show(form, () =>
                {
                    Ui.Field<DateEdit>(form, "dateFromEdit").DateTime = new DateTime(2025, 1, 1);
                    Ui.Field<DateEdit>(form, "dateToEdit").DateTime = new DateTime(2026, 12, 31);
                    Assert.Equal(new[] { "FS 2/2025+", "FS 2/2026+", "FS 4/2026+" }, Listed(form));
                    for (int row = 0; row < 3; row++)
                        Ui.ClickCell(Grid(form), "WYBRANO", row);
                    Ui.Field<LookUpEdit>(form, "reasonLookUpEdit").EditValue = 1;
                    Ui.ClickOk(form);
                    Assert.Equal(DialogResult.None, form.DialogResult);
                });
                Assert.Equal(new[] { "Wybierz przynajmniej jeden Dokument" }, ui.Messages);
            }
        }
    }
}

using System;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Pelmeto.Utils;
using Xunit;

namespace Kfpz.Tests
{
    public class DbSetupHelperTests
    {
        /// <summary>
        /// The range spans two years, so invoices from both 2025 and 2026 are listed.
        /// </summary>
        static readonly DateTime From = new DateTime(2025, 1, 1), To = new DateTime(2026, 12, 31);

        static string[] Column(GridControl grid, string name) =>
            ((DataTable)grid.DataSource).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[name])).ToArray();

        [Fact]
        public void DocumentGridsListInvoicesWithFormatsAndPayerNames()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            using (GridControl grid = new GridControl())
            using (GridPodstawowy payerGrid = new GridPodstawowy())
            {
                DataTable payer = new DataTable();
                payer.Columns.Add("Id", typeof(int));
                payer.Rows.Add(1);
                Assert.True(DbSetupHelper.LoadDocumentsGrid(grid, false, false, AppConstants.Zest_FakturySprzedarzy, payer.Rows[0], From, To));
                Assert.Equal(new[] { "FS 1/2025", "FS 1/2026", "FS 3/2026" }, Column(grid, "NrPelny"));
                GridView view = (GridView)grid.MainView;
                Assert.Equal(new[] { "Id", "DataWyst", "NrPelny", "PlatnikId", "WartNetto" }, view.Columns.Select(c => c.FieldName));
                // n2 gives the net value two decimal places.
                Assert.Equal("n2", view.Columns["WartNetto"].DisplayFormat.FormatString);
                Assert.Equal(DevExpress.Data.SummaryItemType.Sum, view.Columns["WartNetto"].SummaryItem.SummaryType);
                RepositoryItemLookUpEdit payers = (RepositoryItemLookUpEdit)view.Columns["PlatnikId"].ColumnEdit;
                Assert.Equal(new[] { "Hurtownia Zefir Sp. z o.o.", "Sklep Pod Lipami Jan Wiśniewski" }, ((DataTable)payers.DataSource).Rows.Cast<DataRow>().Select(r => r[payers.DisplayMember]));

                // An end date of 1 February 2026 leaves out the later 2026 invoices.
                Assert.True(DbSetupHelper.LoadDocumentsForPayer(payerGrid, false, false, AppConstants.Zest_FakturySprzedarzy, 0, From, new DateTime(2026, 2, 1)));
                Assert.Equal(new[] { "FS 1/2025", "FS 2/2025", "FS 1/2026" }, Column(payerGrid, "NrPelny"));
                Assert.Contains(((GridView)payerGrid.MainView).Columns, c => c.FieldName == "DoDokNrPelny");
            }
        }

        [Fact]
        public void DocumentsWithStatusSaveAndRestoreTheLayout()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            using (GridPodstawowy grid = new GridPodstawowy())
            using (GridPodstawowy second = new GridPodstawowy())
            {
                Assert.True(DbSetupHelper.LoadDocumentsWithStatus(grid, false, false, AppConstants.Zest_KorektyFaktur, 1, From, To, true));
                Assert.Equal(new[] { "FS 1/2025", "FS 1/2026" }, Column(grid, "NrPelny"));
                // With the last argument true, every row comes back ticked in WYBRANO.
                Assert.Equal(new[] { "True", "True" }, Column(grid, "WYBRANO"));
                ((GridView)grid.MainView).Columns["NrPelny"].Visible = false;
                // This call passes save as true while NrPelny is hidden. With the last argument
                // false, WYBRANO is left out.
                Assert.True(DbSetupHelper.LoadDocumentsWithStatus(grid, true, false, AppConstants.Zest_KorektyFaktur, 0, From, To, false));
                // Status 0 widens the list from two documents to five.
                Assert.Equal(new[] { "FS 1/2025", "FS 2/2025", "FS 1/2026", "FS 2/2026", "FS 4/2026" }, Column(grid, "NrPelny"));
                Assert.Null(((GridView)grid.MainView).Columns["WYBRANO"]);
                // The saved layout lands in Gr2 of Zzzqa_Kfpz_Grid.
                Assert.NotEqual("", db.Value("select Gr2 from Zzzqa_Kfpz_Grid"));

                // A new grid with restore set must take over the hidden NrPelny. WartNetto staying
                // visible shows that only that one column changed.
                Assert.True(DbSetupHelper.LoadDocumentsWithStatus(second, false, true, AppConstants.Zest_KorektyFaktur, 0, From, To, false));
                Assert.False(((GridView)second.MainView).Columns["NrPelny"].Visible);
                Assert.True(((GridView)second.MainView).Columns["WartNetto"].Visible);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void LookUpsStartWithTheirFirstText()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            using (LookUpEdit edit = new LookUpEdit())
            {
                Assert.True(DbSetupHelper.FillLookUpWithValue(edit, "(wszystkie)"), string.Join("|", ui.Messages));
                // The first text sits on top, and the groups follow in name order.
                Assert.Equal(new[] { "(wszystkie)", "Artykuły biurowe", "Bez rabatu KFPZ", "Chemia gospodarcza", "Papier", "Rabat KFPZ" }, Texts(edit));
                Assert.True(DbSetupHelper.FillLookUpWithAddress(edit, "(wszyscy)"), string.Join("|", ui.Messages));
                // Addresses are not sorted by name, unlike the groups above.
                Assert.Equal(new[] { "(wszyscy)", "Sklep Pod Lipami Jan Wiśniewski", "Hurtownia Zefir Sp. z o.o." }, Texts(edit));
                Assert.True(DbSetupHelper.FillLookUpFromTable(edit, "(brak)"));
                Assert.Equal(new[] { "(brak)", "Rabat potransakcyjny", "Zwrot towaru" }, Texts(edit));
            }
        }

        static string[] Texts(LookUpEdit edit)
        {
            // Every fill must leave the edit on 0, the row that holds the first text.
            Assert.Equal(0, Convert.ToInt32(edit.EditValue));
            return ((DataTable)edit.Properties.DataSource).Rows.Cast<DataRow>().Select(r => (string)r[edit.Properties.DisplayMember]).ToArray();
        }
    }
}

using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Pelmeto;
using Pelmeto.Utils;
using Xunit;

namespace Kfpz.Tests
{
    public class GroupPercentFormTests
    {
        static DataTable Groups(Form form) => (DataTable)Ui.Field<GridPodstawowy>(form, "gridGroups").DataSource;

        static string[] Saved(Database db) =>
            db.Rows("select PgIdGrupy, PgProcent from Zzzqa_Kfpz_ProcGrupy order by PgIdGrupy").Rows.Cast<DataRow>().Select(r => r[0] + ":" + ConvertU.ToSqlNumber(r[1])).ToArray();

        [Fact]
        public void SetsThePercentOnCheckedGroupsAndSaves()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            {
                Form form = Program.CreateDialog(new[] { "GroupPercentForm" });
                Ui.Show(form, () =>
                {
                    DataTable groups = Groups(form);
                    // Row 0 is the no-group entry. The rest are groups by name, so rows 1 and 4
                    // below are Artykuły biurowe and Papier.
                    Assert.Equal(new[] { "(bez grupy)", "Artykuły biurowe", "Bez rabatu KFPZ", "Chemia gospodarcza", "Papier", "Rabat KFPZ" },
                        groups.Rows.Cast<DataRow>().Select(r => (string)r["Grupa"]));
                    Ui.ClickCell(Ui.Field<GridPodstawowy>(form, "gridGroups"), "WYBRANO", 1);
                    Ui.ClickCell(Ui.Field<GridPodstawowy>(form, "gridGroups"), "WYBRANO", 4);
                    TextBox percent = Ui.Field<SpinEdit>(form, "spinPercent").Controls[0].Controls.OfType<TextBox>().Single();
                    percent.Focus();
                    percent.SelectAll();
                    percent.SelectedText = "4";
                    // Moving focus away commits the typed 4 before the link is clicked.
                    Ui.Field<HyperLinkEdit>(form, "linkApply").Focus();
                    Ui.ClickLink(Ui.Field<HyperLinkEdit>(form, "linkApply"));
                    Assert.Equal(new[] { 0m, 4m, 0m, 0m, 4m, 0m }, groups.Rows.Cast<DataRow>().Select(r => System.Convert.ToDecimal(r["PgProcent"])));
                    Ui.ClickOk(form);
                });
                Assert.Empty(ui.Messages);
                // Rows 1 and 4 are saved under group ids 1 and 3, because ids come from the
                // database, not from the display order. Every listed group is saved, and the
                // unticked ones get 0.
                Assert.Equal(new[] { "0:0.00", "1:4.00", "2:0.00", "3:4.00", "4:0.00", "5:0.00" }, Saved(db));
            }
        }

        [Fact]
        public void SecondSaveUpdatesAndDropsRemovedGroups()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            {
                db.Execute("insert into Zzzqa_Kfpz_ProcGrupy (PgIdGrupy, PgProcent) values (3, 7.5)");
                // Group 9 is not among the listed groups, so the save must drop its row.
                db.Execute("insert into Zzzqa_Kfpz_ProcGrupy (PgIdGrupy, PgProcent) values (9, 1)");
                Form form = Program.CreateDialog(new[] { "GroupPercentForm" });
                Ui.Show(form, () =>
                {
                    DataRow paper = Groups(form).Rows.Cast<DataRow>().Single(r => (string)r["Grupa"] == "Papier");
                    Assert.Equal(7.5m, System.Convert.ToDecimal(paper["PgProcent"]));
                    paper["PgProcent"] = 8m;
                    Ui.ClickOk(form);
                });
                Assert.Equal(new[] { "0:0.00", "1:0.00", "2:0.00", "3:8.00", "4:0.00", "5:0.00" }, Saved(db));
            }
        }

        [Fact]
        public void RowRefusedByTheDatabaseSavesNothingAndTheRetrySavesEachGroupOnce()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            {
                db.Execute("drop table Zzzqa_Kfpz_ProcGrupy");
                // The table is recreated with a check of at most 100, so a percent of 150 is
                // refused by the database itself.
                db.Execute("create table Zzzqa_Kfpz_ProcGrupy (PgId int identity(1,1) not null, PgIdGrupy int not null, PgProcent decimal(10,2) not null check (PgProcent <= 100), constraint PK_Zzzqa_Kfpz_ProcGrupy primary key (PgId))");
                Form form = Program.CreateDialog(new[] { "GroupPercentForm" });
                DialogResult result = Ui.Show(form, () =>
                {
                    DataRow paper = Groups(form).Rows.Cast<DataRow>().Single(r => (string)r["Grupa"] == "Papier");
                    paper["PgProcent"] = 150m;
                    Ui.ClickOk(form);
                    // A refused save keeps the dialog open and writes no row at all.
                    Assert.Equal(DialogResult.None, form.DialogResult);
                    Assert.Empty(Saved(db));
                    paper["PgProcent"] = 50m;
                    Ui.ClickOk(form);
                });
                Assert.Equal(DialogResult.OK, result);
                // Only the refusal produced a message.
                Assert.Single(ui.Messages);
                // Each group appears once after the retry, so the failed attempt left no partial
                // rows behind.
                Assert.Equal(new[] { "0:0.00", "1:0.00", "2:0.00", "3:50.00", "4:0.00", "5:0.00" }, Saved(db));
            }
        }

        [Fact]
        public void LinkWithNoCheckedGroupWarns()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            {
                Form form = Program.CreateDialog(new[] { "GroupPercentForm" });
                Ui.Show(form, () => Ui.ClickLink(Ui.Field<HyperLinkEdit>(form, "linkApply")));
                Assert.Equal(new[] { "Zaznacz przynajmniej jedną grupę." }, ui.Messages);
                // The warning stops the action before anything is saved.
                Assert.Equal(0, db.Value("select count(*) from Zzzqa_Kfpz_ProcGrupy"));
            }
        }
    }
}

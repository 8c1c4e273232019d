using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Pelmeto.Utils;
using Xunit;

namespace Kfpz.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstRunPreparesTheDatabaseAndOpensTheDialog()
        {
            using (Database db = new Database(firstRun: false))
            {
                Kfpz.Run(db, new[] { "AboutForm" }, "O programie");

                DataRow settings = db.Rows("select * from Zzzqa_Kfpz_Ustawienia").Rows[0];
                Assert.Equal("1.2.0", settings["UsWersja"]);
                Assert.Equal(1, settings["UsAlgorytmKfs"]);
                Assert.Equal(int.Parse("A10001", NumberStyles.HexNumber).ToString(), PasswordCipher.OdKoduj((string)settings["UsLicNr"]));
                Assert.Equal(new[] { "Korekta faktury", "Zestawienie korekt", "Wykaz faktur" },
                    db.Rows("select Print from Disabled order by None").Rows.Cast<DataRow>().Select(r => (string)r[0]));
                Assert.Equal("123-456-32-18" + DateTime.Today.AddDays(30).ToString("yyyyMMdd"),
                    PasswordCipher.OdKoduj((string)db.Value("select ZaWszystkiePracownikow from zz_Kfpz_wykazosob where id=1")));
                Assert.Equal(1, db.Value("select count(*) from Zzzqa_Kfpz_Grid"));
                Assert.Equal(0, db.Value("select count(*) from Zzzqa_Kfpz_ProcGrupy"));
                Assert.Equal(2, db.Value("select count(*) from Percent where ProductGroup in ('Rabat KFPZ', 'Bez rabatu KFPZ')"));

                using (Ui ui = new Ui())
                    Assert.True(Program.Start(db.ConnectionString));
                Assert.Equal(1, db.Value("select count(*) from zz_Kfpz_wykazosob"));
                Assert.Equal(3, db.Value("select count(*) from Disabled"));
            }
        }

        [Fact]
        public void NewerDatabaseIsRefused()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            {
                db.Execute("update Zzzqa_Kfpz_Ustawienia set UsWersja='1.3.0'");
                Assert.False(DbSetupHelper.CheckAppVersion());
                Assert.Contains("Wersja bazy danych: 1.3.0", Assert.Single(ui.Messages));
            }
        }

        [Fact]
        public void OlderDatabaseIsUpgradedWhenBothQuestionsAreAnsweredYes()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui(DialogResult.No, DialogResult.Yes, DialogResult.No, DialogResult.Yes, DialogResult.Yes))
            {
                db.Execute("drop table Zzzqa_Kfpz_ProcGrupy");
                db.Execute("update Zzzqa_Kfpz_Ustawienia set UsWersja='1.1.0'");
                Assert.False(DbSetupHelper.CheckAppVersion());
                Assert.False(DbSetupHelper.CheckAppVersion());
                Assert.Equal("1.1.0", db.Value("select UsWersja from Zzzqa_Kfpz_Ustawienia"));

                Assert.True(DbSetupHelper.CheckAppVersion());
                Assert.Equal(5, ui.Messages.Count);
                Assert.Contains("z wersji 1.1.0 do wersji 1.2.0", ui.Messages[0]);
                Assert.Equal("1.2.0", db.Value("select UsWersja from Zzzqa_Kfpz_Ustawienia"));
                Assert.Equal(0, db.Value("select count(*) from Zzzqa_Kfpz_ProcGrupy"));
                Assert.Equal(2, db.Value("select count(*) from Percent where ProductGroup in ('Rabat KFPZ', 'Bez rabatu KFPZ')"));
            }
        }

        [Fact]
        public void UnreadableVersionIsReported()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            {
                db.Execute("update Zzzqa_Kfpz_Ustawienia set UsWersja='wersja 2'");
                Assert.False(DbSetupHelper.CheckAppVersion());
                Assert.Equal("Nieprawidłowy zapis wersji w bazie danych.", Assert.Single(ui.Messages));
            }
        }
    }
}

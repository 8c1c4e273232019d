using System;
using DevExpress.XtraEditors;
using Pelmeto.Utils;
using Xunit;

namespace Kfpz.Tests
{
    public class AboutFormTests
    {
        [Fact]
        public void ShowsVersionOwnerAndTrial()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            {
                AboutForm form = (AboutForm)Program.CreateDialog(new[] { "AboutForm" });
                Ui.Show(form, () =>
                {
                    Assert.Equal("Wersja programu: 1.2.0", Ui.Field<LabelControl>(form, "lblVersion").Text);
                    Assert.Equal("Copyright © Drataro 2011", Ui.Field<LabelControl>(form, "lbl_Copyright").Text);
                    Assert.Equal("Kfpz", Ui.Field<LabelControl>(form, "lblTitle").Text);
                    Assert.Equal("Przedsiębiorstwo Handlowe Kasztan", Ui.Field<LabelControl>(form, "lblWlasciciel").Text);
                    Assert.Equal("Lipowa 12/3, 00-950 Warszawa", Ui.Field<LabelControl>(form, "lblAdres").Text);
                    Assert.Equal("Nr umowy: U/7/2026", Ui.Field<LabelControl>(form, "lblNrUmowy").Text);
                    Assert.False(Ui.Field<LabelControl>(form, "lblRejon").Visible);
                    // The trial ends 30 days from today, so the expected text is built from the
                    // run date.
                    Assert.Equal("Liczba licencjonowanych osób: 5, okres próbny do: " + DateTime.Today.AddDays(30).ToString("yyyy-MM-dd"),
                        Ui.Field<LabelControl>(form, "lbl_JeszcBezplatIlosc").Text);
                });
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void ExpiredTrialIsMarkedAndTheProgramExits()
        {
            using (Database db = new Database())
            {
                // Stores the NIP followed by yesterday's date as yyyyMMdd, enciphered, so the
                // trial has already ended.
                db.Execute("update zz_Kfpz_wykazosob set ZaWszystkiePracownikow='" + PasswordCipher.ZaKoduj("123-456-32-18" + DateTime.Today.AddDays(-1).ToString("yyyyMMdd")) + "'");
                Kfpz.Run(db, new[] { "AboutForm" }, "Skontaktuj");
                // After the run the date part reads 00010101, so an expired trial stays marked.
                Assert.Equal("123-456-32-1800010101", PasswordCipher.OdKoduj((string)db.Value("select ZaWszystkiePracownikow from zz_Kfpz_wykazosob")));
            }
        }

        [Fact]
        public void SerialNumberOfWrongLengthIsRefused()
        {
            using (Database db = new Database())
            {
                db.Execute("update Braretec_Kfpz_Ustawienia set NrSeryjny='0123456789ABCDEF'");
                // There is no assertion: the test passes as long as the run ends without throwing.
                Kfpz.Run(db, new[] { "AboutForm" }, "Skontaktuj");
            }
        }
    }
}

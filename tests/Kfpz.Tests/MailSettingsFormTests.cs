using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Pelmeto.Utils;
using Xunit;

namespace Kfpz.Tests
{
    public class MailSettingsFormTests
    {
        static void Fill(Form form, string email, string port)
        {
            Ui.Field<TextEdit>(form, "tbEmail").Text = email;
            Ui.Field<TextEdit>(form, "tbAdsmtp").Text = "smtp.kasztan.example";
            Ui.Field<TextEdit>(form, "tbUser").Text = "faktury";
            Ui.Field<TextEdit>(form, "tbHaslo").Text = "Hasło źdźbło";
            Ui.Field<TextEdit>(form, "tbPort").Text = port;
            Ui.Field<TextEdit>(form, "tbNazwa").Text = "Skrzynka";
            Ui.Field<TextEdit>(form, "tbUkraina").Text = "kopia@kasztan.example";
            Ui.Field<TextEdit>(form, "tbLoginSMS").Text = "sms";
            Ui.Field<TextEdit>(form, "tbHasloSMS").Text = "tajne SMS";
        }

        static string Error(Form form, string provider, string edit)
        {
            return Ui.Field<ErrorProvider>(Ui.Field<DXValidationProvider>(form, provider), "errors").GetError(Ui.Field<Control>(form, edit));
        }

        [Fact]
        public void LoadsDecodesValidatesAndSavesEncoded()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui())
            {
                db.Execute("update Zzzqa_Obnonix_Ustawienia set UsMailEmail='stare@kasztan.example', UsMailPass='" + PasswordCipher.ZaKoduj("stare hasło") + "', UsSmsHaslo='" + PasswordCipher.ZaKoduj("sms1") + "'");
                Form form = Program.CreateDialog(new[] { "MailSettingsForm" });
                DialogResult result = Ui.Show(form, () =>
                {
                    Assert.Equal("stare@kasztan.example", Ui.Field<TextEdit>(form, "tbEmail").Text);
                    Assert.Equal("stare hasło", Ui.Field<TextEdit>(form, "tbHaslo").Text);
                    Assert.Equal("sms1", Ui.Field<TextEdit>(form, "tbHasloSMS").Text);
                    Fill(form, "faktury@kasztan.example", "587");
                    Ui.ClickOk(form);
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Empty(ui.Messages);
                DataRow row = db.Rows("select * from Zzzqa_Obnonix_Ustawienia where UsId=1").Rows[0];
                Assert.Equal("faktury@kasztan.example", row["UsMailEmail"]);
                Assert.Equal("587", row["UsMailPort"]);
                Assert.Equal("Skrzynka", row["UsMailName"]);
                Assert.Equal("Hasło źdźbło", PasswordCipher.OdKoduj((string)row["UsMailPass"]));
                Assert.NotEqual("Hasło źdźbło", row["UsMailPass"]);
                Assert.Equal("tajne SMS", PasswordCipher.OdKoduj((string)row["UsSmsHaslo"]));
            }
        }

        [Fact]
        public void InvalidInputIsMarkedAndSavedOnlyWhenConfirmed()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui(DialogResult.No, DialogResult.Yes))
            {
                Form form = Program.CreateDialog(new[] { "MailSettingsForm" });
                DialogResult result = Ui.Show(form, () =>
                {
                    Fill(form, "faktury(at)kasztan", "port");
                    Ui.Field<TextEdit>(form, "tbUser").Text = " ";
                    Ui.ClickOk(form);
                    Assert.Equal(DialogResult.None, form.DialogResult);
                    Assert.Equal("Nieprawidłowy adres e-mail", Error(form, "dxValidationProvider1", "tbEmail"));
                    Assert.Equal("Wymagana liczba całkowita", Error(form, "dxValidationProvider1", "tbPort"));
                    Assert.Equal("Pole nie może być puste", Error(form, "dxValidationProvider1", "tbUser"));
                    Assert.Equal("", Error(form, "dxValidationProvider1", "tbUkraina"));
                    Assert.Null(db.Value("select UsMailEmail from Zzzqa_Obnonix_Ustawienia") as string);
                    Ui.ClickOk(form);
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(2, ui.Messages.Count);
                Assert.Equal("faktury(at)kasztan", db.Value("select UsMailEmail from Zzzqa_Obnonix_Ustawienia"));
            }
        }

        [Fact]
        public void EmptySmsLoginIsAskedAboutOnTheSmsPage()
        {
            using (Database db = new Database())
            using (Ui ui = new Ui(DialogResult.No))
            {
                Form form = Program.CreateDialog(new[] { "MailSettingsForm" });
                Ui.Show(form, () =>
                {
                    Fill(form, "faktury@kasztan.example", "25");
                    Ui.Field<TextEdit>(form, "tbLoginSMS").Text = "";
                    Ui.ClickOk(form);
                    Assert.Equal(DialogResult.None, form.DialogResult);
                    Assert.Same(Ui.Field<object>(form, "xtraTabPage1"), Ui.Field<DevExpress.XtraTab.XtraTabControl>(form, "xtraTabControl2").SelectedTabPage);
                    Assert.Equal("Pole nie może być puste", Error(form, "dxValidationProvider2", "tbLoginSMS"));
                });
                Assert.Single(ui.Messages);
                Assert.True(db.Value("select UsMailEmail from Zzzqa_Obnonix_Ustawienia") is System.DBNull);
            }
        }
    }
}

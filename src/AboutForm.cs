using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Pelmeto.Utils;

/// <summary>
/// Reuses the inherited btnOk and btnCancel, moving both and hiding btnCancel so the dialog has
/// only one button.
/// </summary>
public sealed class AboutForm : FrmStandart
{
    #region Kontrolki

    private LabelControl lblVersion;
    private HyperLinkEdit lnkDarowizna;
    private LabelControl lblOpis;
    private LabelControl lbl_Copyright;
    private LabelControl lblTitle;
    private PictureBox picLogo;
    private GroupControl grpWlasciciel;
    private LabelControl lblWydr;
    private LabelControl lblRejon;
    private LabelControl lblNrUmowy;
    private LabelControl lblAdres;
    private LabelControl lblWlasciciel;
    private LabelControl lbl_JeszcBezplatIlosc;
    private GroupControl grpProducent;
    private LabelControl lblSeparator;
    private LabelControl lblProducent;
    private HyperLinkEdit hyperLinkEdit2;
    private LabelControl lblInfo1;
    private LabelControl lblEmail;
    private HyperLinkEdit hyperLinkEdit1;
    private LabelControl lblInfo2;
    /// <summary>
    /// Dispose releases this container only when it is non-null.
    /// </summary>
    private IContainer components = null;

    #endregion

    #region Konstruktor

    /// <summary>
    /// Only builds the controls, so the labels keep their designer text until frmInfo_Load runs.
    /// </summary>
    public AboutForm()
    {
        InitializeComponent();
    }

    #endregion

    #region Kod projektanta

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Properties are set between BeginInit/SuspendLayout and EndInit/ResumeLayout, so layout runs
    /// once at the end. Each SetChildIndex(x, 0) call brings x to the front, which leaves
    /// grpProducent, the last one moved, on top.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutForm));
        lblVersion = new LabelControl();
        lnkDarowizna = new HyperLinkEdit();
        lblOpis = new LabelControl();
        lbl_Copyright = new LabelControl();
        lblTitle = new LabelControl();
        picLogo = new PictureBox();
        grpWlasciciel = new GroupControl();
        lblWydr = new LabelControl();
        lblRejon = new LabelControl();
        lblNrUmowy = new LabelControl();
        lblAdres = new LabelControl();
        lblWlasciciel = new LabelControl();
        lbl_JeszcBezplatIlosc = new LabelControl();
        grpProducent = new GroupControl();
        lblSeparator = new LabelControl();
        lblProducent = new LabelControl();
        hyperLinkEdit2 = new HyperLinkEdit();
        lblInfo1 = new LabelControl();
        lblEmail = new LabelControl();
        hyperLinkEdit1 = new HyperLinkEdit();
        lblInfo2 = new LabelControl();
        ((ISupportInitialize)(lnkDarowizna.Properties)).BeginInit();
        ((ISupportInitialize)(picLogo)).BeginInit();
        ((ISupportInitialize)(grpWlasciciel)).BeginInit();
        grpWlasciciel.SuspendLayout();
        ((ISupportInitialize)(grpProducent)).BeginInit();
        grpProducent.SuspendLayout();
        ((ISupportInitialize)(hyperLinkEdit2.Properties)).BeginInit();
        ((ISupportInitialize)(hyperLinkEdit1.Properties)).BeginInit();
        SuspendLayout();
        // 
        // btnOk
        // 
        btnOk.Location = new Point(357, 431);
        // 
        // btnCancel
        // 
        btnCancel.Location = new Point(274, 431);
        btnCancel.Visible = false;
        // 
        // lblVersion
        // 
        lblVersion.Location = new Point(232, 46);
        lblVersion.Name = StringResources.DecryptString(-1848788248);
        lblVersion.Size = new Size(90, 13);
        lblVersion.TabIndex = 718;
        lblVersion.Text = StringResources.DecryptString(-1848788229);
        // 
        // lnkDarowizna
        // 
        lnkDarowizna.EditValue = StringResources.DecryptString(-1848788269);
        lnkDarowizna.Location = new Point(12, 339);
        lnkDarowizna.Name = StringResources.DecryptString(-1848788312);
        lnkDarowizna.Properties.Appearance.BackColor = Color.Transparent;
        lnkDarowizna.Properties.Appearance.Options.UseBackColor = true;
        lnkDarowizna.Properties.BorderStyle = BorderStyles.NoBorder;
        lnkDarowizna.Size = new Size(92, 18);
        lnkDarowizna.TabIndex = 717;
        lnkDarowizna.OpenLink += new OpenLinkEventHandler(lnkDarowizna_OpenLink);
        // 
        // lblOpis
        // 
        lblOpis.AllowDrop = true;
        lblOpis.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        lblOpis.AutoSizeMode = LabelAutoSizeMode.None;
        lblOpis.Location = new Point(14, 355);
        lblOpis.Name = StringResources.DecryptString(-1848788296);
        lblOpis.Size = new Size(445, 46);
        lblOpis.TabIndex = 716;
        lblOpis.Text = resources.GetString(StringResources.DecryptString(-1848788345));
        // 
        // lbl_Copyright
        // 
        lbl_Copyright.Location = new Point(14, 401);
        lbl_Copyright.Name = StringResources.DecryptString(-1848788327);
        lbl_Copyright.Size = new Size(47, 13);
        lbl_Copyright.TabIndex = 715;
        lbl_Copyright.Text = StringResources.DecryptString(-1848788630);
        // 
        // lblTitle
        // 
        lblTitle.Appearance.Font = new Font(StringResources.DecryptString(-1848788614), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        lblTitle.Location = new Point(232, 27);
        lblTitle.Name = StringResources.DecryptString(-1848788663);
        lblTitle.Size = new Size(183, 13);
        lblTitle.TabIndex = 714;
        lblTitle.Text = StringResources.DecryptString(-1848788642);
        // 
        // picLogo
        // 
        picLogo.Image = ((Image)(resources.GetObject(StringResources.DecryptString(-1848788732))));
        picLogo.Location = new Point(12, 12);
        picLogo.Name = StringResources.DecryptString(-1848788708);
        picLogo.Size = new Size(202, 67);
        picLogo.TabIndex = 713;
        picLogo.TabStop = false;
        // 
        // grpWlasciciel
        // 
        grpWlasciciel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
        grpWlasciciel.Controls.Add(lblWydr);
        grpWlasciciel.Controls.Add(lblRejon);
        grpWlasciciel.Controls.Add(lblNrUmowy);
        grpWlasciciel.Controls.Add(lblAdres);
        grpWlasciciel.Controls.Add(lblWlasciciel);
        grpWlasciciel.Controls.Add(lbl_JeszcBezplatIlosc);
        grpWlasciciel.Location = new Point(12, 193);
        grpWlasciciel.Name = StringResources.DecryptString(-1848788498);
        grpWlasciciel.Size = new Size(421, 140);
        grpWlasciciel.TabIndex = 722;
        grpWlasciciel.Text = StringResources.DecryptString(-1848788482);
        // 
        // lblWydr
        // 
        lblWydr.Location = new Point(6, 101);
        lblWydr.Name = StringResources.DecryptString(-1848788515);
        lblWydr.Size = new Size(35, 13);
        lblWydr.TabIndex = 713;
        lblWydr.Text = StringResources.DecryptString(-1848788566);
        // 
        // lblRejon
        // 
        lblRejon.Location = new Point(6, 82);
        lblRejon.Name = StringResources.DecryptString(-1848788549);
        lblRejon.Size = new Size(25, 13);
        lblRejon.TabIndex = 712;
        lblRejon.Text = StringResources.DecryptString(-1848788602);
        // 
        // lblNrUmowy
        // 
        lblNrUmowy.Location = new Point(6, 63);
        lblNrUmowy.Name = StringResources.DecryptString(-1848788587);
        lblNrUmowy.Size = new Size(24, 13);
        lblNrUmowy.TabIndex = 711;
        lblNrUmowy.Text = StringResources.DecryptString(-1848788896);
        // 
        // lblAdres
        // 
        lblAdres.Location = new Point(6, 44);
        lblAdres.Name = StringResources.DecryptString(-1848788884);
        lblAdres.Size = new Size(28, 13);
        lblAdres.TabIndex = 710;
        lblAdres.Text = StringResources.DecryptString(-1848788922);
        // 
        // lblWlasciciel
        // 
        lblWlasciciel.Location = new Point(6, 25);
        lblWlasciciel.Name = StringResources.DecryptString(-1848788910);
        lblWlasciciel.Size = new Size(32, 13);
        lblWlasciciel.TabIndex = 709;
        lblWlasciciel.Text = StringResources.DecryptString(-1848795048);
        // 
        // lbl_JeszcBezplatIlosc
        // 
        lbl_JeszcBezplatIlosc.Location = new Point(6, 120);
        lbl_JeszcBezplatIlosc.Name = StringResources.DecryptString(-1848788957);
        lbl_JeszcBezplatIlosc.Size = new Size(52, 13);
        lbl_JeszcBezplatIlosc.TabIndex = 702;
        lbl_JeszcBezplatIlosc.Text = StringResources.DecryptString(-1848788944);
        // 
        // grpProducent
        // 
        grpProducent.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
        grpProducent.Controls.Add(lblSeparator);
        grpProducent.Controls.Add(lblProducent);
        grpProducent.Controls.Add(hyperLinkEdit2);
        grpProducent.Controls.Add(lblInfo1);
        grpProducent.Controls.Add(lblEmail);
        grpProducent.Controls.Add(hyperLinkEdit1);
        grpProducent.Controls.Add(lblInfo2);
        grpProducent.Location = new Point(14, 85);
        grpProducent.Name = StringResources.DecryptString(-1848788988);
        grpProducent.Size = new Size(421, 102);
        grpProducent.TabIndex = 723;
        grpProducent.Text = StringResources.DecryptString(-1848788972);
        // 
        // lblSeparator
        // 
        lblSeparator.Location = new Point(124, 82);
        lblSeparator.Name = StringResources.DecryptString(-1848791497);
        lblSeparator.Size = new Size(4, 13);
        lblSeparator.TabIndex = 712;
        lblSeparator.Text = StringResources.DecryptString(-1848788761);
        // 
        // lblProducent
        // 
        lblProducent.Location = new Point(6, 25);
        lblProducent.Name = StringResources.DecryptString(-1848788753);
        lblProducent.Size = new Size(125, 13);
        lblProducent.TabIndex = 708;
        lblProducent.Text = StringResources.DecryptString(-1848788737);
        // 
        // hyperLinkEdit2
        // 
        hyperLinkEdit2.EditValue = StringResources.DecryptString(-1848788769);
        hyperLinkEdit2.Location = new Point(40, 80);
        hyperLinkEdit2.Name = StringResources.DecryptString(-1848788812);
        hyperLinkEdit2.Properties.Appearance.BackColor = Color.Transparent;
        hyperLinkEdit2.Properties.Appearance.Options.UseBackColor = true;
        hyperLinkEdit2.Properties.BorderStyle = BorderStyles.NoBorder;
        hyperLinkEdit2.Size = new Size(88, 18);
        hyperLinkEdit2.TabIndex = 711;
        // 
        // lblInfo1
        // 
        lblInfo1.Location = new Point(6, 44);
        lblInfo1.Name = StringResources.DecryptString(-1848788857);
        lblInfo1.Size = new Size(173, 13);
        lblInfo1.TabIndex = 3;
        lblInfo1.Text = StringResources.DecryptString(-1848788841);
        // 
        // lblEmail
        // 
        lblEmail.Location = new Point(6, 82);
        lblEmail.Name = StringResources.DecryptString(-1848801504);
        lblEmail.Size = new Size(32, 13);
        lblEmail.TabIndex = 710;
        lblEmail.Text = StringResources.DecryptString(-1848801488);
        // 
        // hyperLinkEdit1
        // 
        hyperLinkEdit1.EditValue = @"http://www.producent.example";
        hyperLinkEdit1.Location = new Point(132, 80);
        hyperLinkEdit1.Name = StringResources.DecryptString(-1848801507);
        hyperLinkEdit1.Properties.Appearance.BackColor = Color.Transparent;
        hyperLinkEdit1.Properties.Appearance.Options.UseBackColor = true;
        hyperLinkEdit1.Properties.BorderStyle = BorderStyles.NoBorder;
        hyperLinkEdit1.Size = new Size(118, 18);
        hyperLinkEdit1.TabIndex = 5;
        // 
        // lblInfo2
        // 
        lblInfo2.Location = new Point(6, 63);
        lblInfo2.Name = StringResources.DecryptString(-1848801300);
        lblInfo2.Size = new Size(214, 13);
        lblInfo2.TabIndex = 709;
        lblInfo2.Text = StringResources.DecryptString(-1848801286);
        // 
        // AboutForm
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(445, 467);
        Controls.Add(grpProducent);
        Controls.Add(grpWlasciciel);
        Controls.Add(lblVersion);
        Controls.Add(lnkDarowizna);
        Controls.Add(lblOpis);
        Controls.Add(lbl_Copyright);
        Controls.Add(lblTitle);
        Controls.Add(picLogo);
        Name = StringResources.DecryptString(-1848801363);
        Text = StringResources.DecryptString(-1848801407);
        Load += new EventHandler(frmInfo_Load);
        Controls.SetChildIndex(btnOk, 0);
        Controls.SetChildIndex(btnCancel, 0);
        Controls.SetChildIndex(picLogo, 0);
        Controls.SetChildIndex(lblTitle, 0);
        Controls.SetChildIndex(lbl_Copyright, 0);
        Controls.SetChildIndex(lblOpis, 0);
        Controls.SetChildIndex(lnkDarowizna, 0);
        Controls.SetChildIndex(lblVersion, 0);
        Controls.SetChildIndex(grpWlasciciel, 0);
        Controls.SetChildIndex(grpProducent, 0);
        ((ISupportInitialize)(lnkDarowizna.Properties)).EndInit();
        ((ISupportInitialize)(picLogo)).EndInit();
        ((ISupportInitialize)(grpWlasciciel)).EndInit();
        grpWlasciciel.ResumeLayout(false);
        grpWlasciciel.PerformLayout();
        ((ISupportInitialize)(grpProducent)).EndInit();
        grpProducent.ResumeLayout(false);
        grpProducent.PerformLayout();
        ((ISupportInitialize)(hyperLinkEdit2.Properties)).EndInit();
        ((ISupportInitialize)(hyperLinkEdit1.Properties)).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    #region Obsługa zdarzeń

    private void frmInfo_Load(object sender, EventArgs e)
    {
        lblVersion.Text += Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
        lbl_Copyright.Text = ((AssemblyCopyrightAttribute)(Attribute.GetCustomAttribute((Assembly.GetExecutingAssembly()), typeof(AssemblyCopyrightAttribute), false))).Copyright;
        lblTitle.Text = Application.ProductName;

        string ComSql = @"select Nazwa, NazwaWydr, Ulica, NrDomu, NrLokalu, Kod, Miasto, NrRejonu, NrUmowy, LicOsob, NrSeryjny From " + AppConstants.Braretec_Kfpz_Ustawienia + @" ";
        // The result is indexed by column name as a single row, so the query is expected to return
        // the settings as one record.
        var dtUstawienia = MsSqlU.ExeComToDataRow(ComSql);

        lblWlasciciel.Text = dtUstawienia["Nazwa"].ToString();
        // Builds "street house/flat, postcode city". The "/flat" part is added only when NrLokalu
        // is non-empty, and the ", " only when street, house and flat together are non-empty. For
        // example, "A", "5", "2", "K", "M" gives "A 5/2, K M".
        lblAdres.Text = dtUstawienia["Ulica"].ToString() + " " + dtUstawienia["NrDomu"] + (dtUstawienia["NrLokalu"].ToString() == String.Empty ? String.Empty : "/" + dtUstawienia["NrLokalu"]) + (dtUstawienia["Ulica"].ToString() + dtUstawienia["NrDomu"].ToString() + dtUstawienia["NrLokalu"].ToString() == string.Empty ? string.Empty : @", ") + dtUstawienia["Kod"] + " " + dtUstawienia["Miasto"];

        // The same pattern repeats for the next two fields: a non-empty value is appended to the
        // label's designer text, and an empty one hides the label.
        if (dtUstawienia["NrRejonu"].ToString().Length > 0) lblRejon.Text += dtUstawienia["NrRejonu"].ToString();
        else lblRejon.Visible = false;

        if (dtUstawienia["NazwaWydr"].ToString().Length > 0) lblWydr.Text += dtUstawienia["NazwaWydr"].ToString();
        else lblWydr.Visible = false;

        if (dtUstawienia["NrUmowy"].ToString().Length > 0) lblNrUmowy.Text += dtUstawienia["NrUmowy"].ToString();
        else lblNrUmowy.Visible = false;

        int LicOsob;
        try
        {
            // LicOsob is stored encoded. It must decode to an integer, or the licence error is
            // raised.
            if (!int.TryParse(PasswordCipher.OdKoduj(dtUstawienia["LicOsob"].ToString()), out LicOsob))
                throw new Exception(PasswordCipher.OdKoduj(@"Błąd weryfikacji licencji programu."));

            lbl_JeszcBezplatIlosc.Text += LicOsob.ToString(StringResources.DecryptString(-1848794843));

            var NrSeryjny = dtUstawienia["NrSeryjny"].ToString();
            // A stored serial is checked against LicOsob. Without a serial, the path falls back to
            // the expiry date in zz_Kfpz_wykazosob.
            if (NrSeryjny.Length > 0)
            {
                //weryfikacja licencji NrSeryjny
                if (NrSeryjny.Length != MatmaU.Potega2(5)) throw new Exception(PasswordCipher.OdKoduj(@"Błąd weryfikacji licencji programu."));
                // The length test just above guarantees enough characters for these 12, taken from
                // index 2.
                NrSeryjny = NrSeryjny.Substring(2, 12);

                var arr = MatmaU.StrToByte(NrSeryjny, PasswordCipher.OdKoduj(@"ŁfZąD~PnŁŻŻ"));//szyfr
                arr = MatmaU.ConvertFrom4To8(arr);
                if (MatmaU.TestSum(arr))
                {
                    // Rebuilds the count from three bytes in the order 5, 3, 4. For example,
                    // arr[5]=0, arr[3]=1 and arr[4]=44 give 256+44=300, which must equal LicOsob.
                    int Wartosc = arr[5] * 65536 + arr[3] * 256 + arr[4];
                    if (LicOsob != Wartosc)
                        throw new Exception(@"Błąd weryfikacji licencji programu.");
                }
                else throw new Exception(PasswordCipher.OdKoduj(@"Błąd weryfikacji licencji programu."));
            }
            else
            {
                // Any exception in this branch, including the expiry throw below, is replaced by
                // the single "configure the person list" message.
                try
                {
                    ComSql = @"select id, ZaWszystkiePracownikow from zz_Kfpz_wykazosob ";
                    DataTable dtOsoby = MsSqlU.ExeComToDataTable(ComSql);

                    ComSql = StringResources.DecryptString(-1848787500);
                    object Ogotowieniewcsv = MsSqlU.ExeComToObject(ComSql);


                    if (dtOsoby.Rows.Count>0)
                    {
                        // Only the first person row is used. If the pattern does not match,
                        // PrzyznaneDni[0] throws, and the catch below reports it.
                        var PrzyznaneDni = System.Text.RegularExpressions.Regex.Matches(PasswordCipher.OdKoduj(dtOsoby.Rows[0]["ZaWszystkiePracownikow"].ToString()), StringResources.DecryptString(-1848787564) + Ogotowieniewcsv + StringResources.DecryptString(-1848787869));
                        // As yyyyMMdd integers, dates compare in calendar order, so a date
                        // expiring today still passes and only later days fail.
                        var da = int.Parse(DateTime.Today.ToString("yyyyMMdd"));
                        var d = CzasU.StrToData(PrzyznaneDni[0].Groups["CzasTrwaniaOdkoduj"].Value);
                        if (da > int.Parse(d.ToString("yyyyMMdd")))
                        {
                            // When the date has passed, this writes a command built from the
                            // encoded value into the first row's id, then throws to reach the
                            // catch.
                            ComSql = StringResources.DecryptString(-1848787884) + PasswordCipher.ZaKoduj(Ogotowieniewcsv + StringResources.DecryptString(-1848787905)) + StringResources.DecryptString(-1848787959) + dtOsoby.Rows[0]["id"];
                            MsSqlU.ExeCom(ComSql);
                            throw new System.Exception();
                        }
                        lbl_JeszcBezplatIlosc.Text += StringResources.DecryptString(-1848801547) + d.ToString("yyyy-MM-dd");

                    }
                    else { throw new System.Exception(); }
                }
                catch
                {
                    throw new System.Exception(PasswordCipher.OdKoduj(@"Błąd weryfikacji licencji. Wymagane skonfigurowanie wykazu osób."));   
                }
            }
        }
        catch (Exception ex)
        {
            // Environment.Exit ends the whole process with code 0, not just this form.
            XtraMessageBox.Show(ex.Message, @"Błąd weryfikacji licencji. Skontaktuj się z handlowcem.",MessageBoxButtons.OK, MessageBoxIcon.Error);
            Environment.Exit(0);
        }
    }

    private void lnkDarowizna_OpenLink(object sender, OpenLinkEventArgs e)
    {
        try
        {
            // Opens a fixed payment address. Any exception from Process.Start is shown by
            // MsgU.ErrorStandart instead of propagating.
            Process.Start(@"https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=darowizny%40producent%2eexample&item_name=Dotacja%20na%20rozw%C3%B3j%20moich%20u%C5%BCytek%20program%C3%B3w&no_shipping=1&cn=Wiadomo%C5%9B%C4%87%20dla%20autora&currency_code=PLN&lc=PL");
        }
        catch (Exception ex)
        {
            MsgU.ErrorStandart(ex.Message);
        }
    }

    #endregion
}

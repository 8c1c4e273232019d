/*
 * Shows a message dialog whose OK close is allowed only after RunLicenseCheck succeeds.
 * RunLicenseCheck asks for a file, loads it as XML into a DataTable, and validates the first row
 * in order: Cecha as a six-digit hex value with a fixed prefix, then a 32-character Plik whose
 * leading hex byte must equal MatmaU.Checksum of the following 30 hex digits, then a Komputer
 * value matching the NIP read from FIRMA. Only then does it insert the row's fields into Y01.
 * Failures are reported through MsgU and make the method return false.
 */
using System;
using System.Drawing;
using System.Data;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using Pelmeto.Utils;

public sealed class LicenseCheckForm : Pelmeto.Utils.FrmStandart {
    public LicenseCheckForm(string text) {
        InitializeComponent();           
        this.Text = "Logowanie";
        this.btnOk.Text = PasswordCipher.OdKoduj("Synchronizuj");
        this.labelControl1.Text = text;
    }
    private System.ComponentModel.IContainer components = null;
    private void LicenseCheckForm_Load(object sender, EventArgs e) {
        // The width only grows, to fit the label plus a 30-pixel margin; for example, a 300-pixel
        // label on a 265-pixel form gives 330. The height is always set from the label so the
        // buttons fit below it.
        if ((this.labelControl1.Width + 30) > this.Width) {
            this.Width = this.labelControl1.Width + 30;
        }
        this.Height = this.labelControl1.Height + 47;
    }
    private void LicenseCheckForm_FormClosing(object sender, FormClosingEventArgs e) {
        if (this.DialogResult == DialogResult.OK) {
            // Cancelling the close keeps the dialog open after a failed check; closing any other
            // way skips the check.
            e.Cancel = !(RunLicenseCheck());
        }
    }
    private static string SqlText(object value) {
        // Doubles single quotes so each value can sit inside a quoted SQL literal.
        return Convert.ToString(value).Replace("'", "''");
    }
    public static bool RunLicenseCheck() {
        // Starts true, so dismissing the file dialog returns true without registering anything.
        bool wynik = true;
        try {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "xls|*.xls";
            if (ofd.ShowDialog() == DialogResult.OK) {
                XmlReader x = XmlReader.Create(ofd.FileName);
                DataTable dt = new DataTable();
                dt.ReadXml(x);
                bool ok = false;
                string plik = string.Empty;
                int sumaBajtow = -12;
                if (dt.Rows.Count > 0) {
                    int cecha = -4;
                    if (int.TryParse(dt.Rows[0]["Cecha"].ToString(), System.Globalization.NumberStyles.HexNumber, null, out cecha)) {
                        // The test uses the reformatted value, so leading zeros in the text do not
                        // count toward the six digits; Cecha "642ABC" passes.
                        if ((cecha.ToString("X").Substring(0, 3) == "642")
                            && (cecha.ToString("X").Length == 6)) {
                            plik = dt.Rows[0]["Plik"].ToString();
                            if (plik.Length == 32) {
                                ok = true;
                            }                                
                        }
                    }
                    if (ok) {
                        ok = false;
                        if (int.TryParse(plik.Substring(0, 2),
                            System.Globalization.NumberStyles.HexNumber, null, out sumaBajtow)) {
                            if (sumaBajtow > 0) {
                                byte[] blok = new byte[30];
                                for (int n = 0; n < 30; n++) {
                                    // Example: for Plik "1F" followed by 30 hex digits, sumaBajtow
                                    // is 31, and blok[0] through blok[29] take the single digits
                                    // at indexes 2 to 31, each 0 to 15. A non-hex character throws
                                    // and ends in the catch below.
                                    blok[n] = byte.Parse(plik.Substring(n + 2, 1), System.Globalization.NumberStyles.HexNumber);
                                }
                                if (sumaBajtow == MatmaU.Checksum(blok)) {
                                    ok = true;
                                }
                            }
                        }
                    }
                    if (ok) {
                        string query = "SELECT NIP from FIRMA WHERE ksiegowosc=" + DataSchema.AddressFields.adr_NIP
                            + " and manager=" + default(GeneralUtils.SqlDataKind) + " and centrala=" + DataSchema.AddressFields.adr_Id;
                        // Both tax numbers are trimmed and stripped of dashes and spaces, so
                        // "123-456-78-90" matches "1234567890"; a mismatch throws to the catch.
                        string n1 = MsSqlU.ExeComToString(query).Trim().Replace("-", string.Empty).Replace(" ", string.Empty);
                        string n2 = dt.Rows[0]["Komputer"].ToString().Trim().Replace("-", string.Empty).Replace(" ", string.Empty);                          
                        if (n2 != n1) {
                            throw new Exception("Rejestracja dla bazy i księgowości jest niemożliwa - syf1");
                        }
                    }
                    if (ok) { 
                        ok = false;
                        string query = "Insert into Y01(License, OstatniLicz, Licat, ProgName, Siec, Hd, ELVER, DATA, Komputer, WERSJA, HUID, Plik) values("
                            + "'" + PasswordCipher.ZaKoduj(cecha.ToString()) +"', "
                            + "'" + SqlText(dt.Rows[0]["OstatniLicz"]) + "', "
                            + "'" + SqlText(dt.Rows[0]["Licat"]) + "', "
                            + "'" + SqlText(dt.Rows[0]["Program"]) + "', "
                            + "'" + SqlText(dt.Rows[0]["Siec"]) + "', "
                            + "'" + SqlText(dt.Rows[0]["Hd"]) + "', "
                            + "'" + SqlText(dt.Rows[0]["Licencja"]) + "', "
                            + "'" + SqlText(dt.Rows[0]["Data"]) + "', "
                            + "'" + SqlText(dt.Rows[0]["Komputer"]) + "', "
                            + "'" + SqlText(dt.Rows[0]["Wersja"]) + "', "
                            + "'" + SqlText(dt.Rows[0]["Huid"]) + "', "
                            + "'" + SqlText(dt.Rows[0]["Plik"]) + "')";
                        // Success is reported only when ExeCom returns true.
                        if (MsSqlU.ExeCom(query)) {
                            MsgU.InfoStandart(PasswordCipher.OdKoduj("Zarejestrowano program dla księgowości"));
                            ok = true;
                        }
                    }
                }
                x.Close();
                // Any failed step, including an empty table, ends in this single warning.
                if (!ok) {
                    MsgU.UwagaStandart(PasswordCipher.OdKoduj("Rejestracja nie powiodła się"));
                    wynik = false;
                }
            }
        } catch (Exception exp) {
            MsgU.ErrorStandart(exp.Message);
            wynik = false;
        }
        return wynik;
    }
    private LabelControl labelControl1;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        this.labelControl1 = new DevExpress.XtraEditors.LabelControl();            
        this.SuspendLayout();
        // 
        // btnOk
        // 
        this.btnOk.Location = new System.Drawing.Point(29, 52);
        this.btnOk.Size = new System.Drawing.Size(140, 23);
        // 
        // btnCancel
        // 
        this.btnCancel.Location = new System.Drawing.Point(177, 52);
        this.btnCancel.Text = "Wyjście";
        // 
        // labelControl1
        // 
        this.labelControl1.Location = new System.Drawing.Point(12, 12);
        this.labelControl1.Name = "labelControl1";
        this.labelControl1.Size = new System.Drawing.Size(22, 13);
        this.labelControl1.TabIndex = 210;
        this.labelControl1.Text = "labelControl1";
        // 
        // frmRejestracja
        //             
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(265, 88);
        this.Controls.Add(this.labelControl1);
        this.Name = "frmRejestracja";
        this.Text = "Wprowadź numer licencji otrzymany od firmy Drataro";
        this.Load += new System.EventHandler(this.LicenseCheckForm_Load);
        this.FormClosing += new FormClosingEventHandler(this.LicenseCheckForm_FormClosing);
        this.Controls.SetChildIndex(this.labelControl1, 0);
        this.Controls.SetChildIndex(this.btnOk, 0);
        this.Controls.SetChildIndex(this.btnCancel, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

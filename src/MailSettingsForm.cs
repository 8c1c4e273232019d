/*
 * Edits the mail and SMS settings kept in one settings row, shown on two tabs of a dialog. The
 * Load handler reads the row, decodes both stored passwords with PasswordCipher.OdKoduj and fills
 * the editors. When the dialog closes with OK, FormClosing validates the mail tab and then the SMS
 * tab, and lets the user continue past failures. It then writes every field back in a single
 * UPDATE, encoding the passwords with PasswordCipher.ZaKoduj. A declined prompt, a failed command
 * or an exception cancels the close, so the user stays in the dialog with their edits intact.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraTab;
using Pelmeto;
using Pelmeto.Utils;

public sealed class MailSettingsForm : FrmStandart
{
    XtraTabPage xtraTabPage2;
    XtraTabPage xtraTabPage1;
    XtraTabControl xtraTabControl2;
    LabelControl labelControl44;
    TextEdit tbUkraina;
    TextEdit tbHaslo;
    LabelControl label65;
    LabelControl label64;
    TextEdit tbPort;
    LabelControl label66;
    LabelControl label60;
    TextEdit tbEmail;
    TextEdit tbNazwa;
    LabelControl label54;
    LabelControl label55;
    LabelControl label56;
    TextEdit tbAdsmtp;
    TextEdit tbUser;
    TextEdit tbHasloSMS;
    LabelControl label57;
    LabelControl label58;
    TextEdit tbAdresSMS;
    TextEdit tbPoleodSMS;
    TextEdit tbLoginSMS;
    LabelControl label59;
    /// <summary>
    /// The first provider holds the mail-tab rules and the second the SMS login and password rules,
    /// so each tab can be validated on its own and the failing tab brought to front.
    /// </summary>
    DXValidationProvider dxValidationProvider1;
    DXValidationProvider dxValidationProvider2;
    System.ComponentModel.IContainer components = null;
    public MailSettingsForm()
    {
        InitializeComponent();
        // Must run after InitializeComponent, because the providers and editors it binds are
        // created there.
        InitializeValidationRules();
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
        label65 = new LabelControl();
        tbPoleodSMS = new TextEdit();
        tbLoginSMS = new TextEdit();
        label64 = new LabelControl();
        label58 = new LabelControl();
        tbHasloSMS = new TextEdit();
        tbAdresSMS = new TextEdit();
        label59 = new LabelControl();
        xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
        labelControl44 = new LabelControl();
        tbUkraina = new TextEdit();
        tbEmail = new TextEdit();
        label66 = new LabelControl();
        label60 = new LabelControl();
        tbPort = new TextEdit();
        label56 = new LabelControl();
        tbNazwa = new TextEdit();
        tbHaslo = new TextEdit();
        label57 = new LabelControl();
        label55 = new LabelControl();
        label54 = new LabelControl();
        tbUser = new TextEdit();
        tbAdsmtp = new TextEdit();
        xtraTabControl2 = new DevExpress.XtraTab.XtraTabControl();
        dxValidationProvider1 = new DXValidationProvider(components);
        dxValidationProvider2 = new DXValidationProvider(components);
        xtraTabPage1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)tbPoleodSMS.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)tbLoginSMS.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)tbHasloSMS.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)tbAdresSMS.Properties).BeginInit();
        xtraTabPage2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)tbUkraina.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)tbEmail.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)tbPort.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)tbNazwa.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)tbHaslo.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)tbUser.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)tbAdsmtp.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)xtraTabControl2).BeginInit();
        xtraTabControl2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)dxValidationProvider1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)dxValidationProvider2).BeginInit();
        SuspendLayout();
        // 
        // btnOk
        // 
        btnOk.Location = new System.Drawing.Point(162, 244);
        // 
        // btnCancel
        // 
        btnCancel.Location = new System.Drawing.Point(245, 244);
        // 
        // xtraTabPage1
        // 
        xtraTabPage1.Controls.Add(label65);
        xtraTabPage1.Controls.Add(tbPoleodSMS);
        xtraTabPage1.Controls.Add(tbLoginSMS);
        xtraTabPage1.Controls.Add(label64);
        xtraTabPage1.Controls.Add(label58);
        xtraTabPage1.Controls.Add(tbHasloSMS);
        xtraTabPage1.Controls.Add(tbAdresSMS);
        xtraTabPage1.Controls.Add(label59);
        xtraTabPage1.Name = "Sms";
        xtraTabPage1.Size = new System.Drawing.Size(306, 204);
        xtraTabPage1.Text = "Sms";
        // 
        // label65
        // 
        label65.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        label65.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        label65.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        label65.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        label65.Location = new System.Drawing.Point(-16, 71);
        label65.Name = "label65";
        label65.Size = new System.Drawing.Size(125, 13);
        label65.TabIndex = 55;
        label65.Text = "Pole odpowiedzi";
        // 
        // tbPoleodSMS
        // 
        tbPoleodSMS.Location = new System.Drawing.Point(115, 68);
        tbPoleodSMS.Name = "tbPoleodSMS";
        tbPoleodSMS.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        tbPoleodSMS.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        tbPoleodSMS.Properties.Appearance.Options.UseFont = true;
        tbPoleodSMS.Properties.Appearance.Options.UseForeColor = true;
        tbPoleodSMS.Size = new System.Drawing.Size(175, 19);
        tbPoleodSMS.TabIndex = 51;
        // 
        // tbLoginSMS
        // 
        tbLoginSMS.Location = new System.Drawing.Point(115, 18);
        tbLoginSMS.Name = StringResources.DecryptString(-1848802613);
        tbLoginSMS.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        tbLoginSMS.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        tbLoginSMS.Properties.Appearance.Options.UseFont = true;
        tbLoginSMS.Properties.Appearance.Options.UseForeColor = true;
        tbLoginSMS.Size = new System.Drawing.Size(175, 19);
        tbLoginSMS.TabIndex = 48;
        // 
        // label64
        // 
        label64.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        label64.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        label64.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        label64.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        label64.Location = new System.Drawing.Point(-10, 96);
        label64.Name = "label64";
        label64.Size = new System.Drawing.Size(119, 13);
        label64.TabIndex = 53;
        label64.Text = "Hasło";
        label64.Visible = false;
        // 
        // label58
        // 
        label58.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        label58.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        label58.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        label58.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        label58.Location = new System.Drawing.Point(-9, 21);
        label58.Name = StringResources.DecryptString(-1848802626);
        label58.Size = new System.Drawing.Size(118, 13);
        label58.TabIndex = 50;
        label58.Text = "E_Mail";
        // 
        // tbHasloSMS
        // 
        tbHasloSMS.Location = new System.Drawing.Point(115, 43);
        tbHasloSMS.Name = "tbHasloSMS";
        tbHasloSMS.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        tbHasloSMS.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        tbHasloSMS.Properties.Appearance.Options.UseFont = true;
        tbHasloSMS.Properties.Appearance.Options.UseForeColor = true;
        tbHasloSMS.Properties.UseSystemPasswordChar = true;
        tbHasloSMS.Size = new System.Drawing.Size(175, 19);
        tbHasloSMS.TabIndex = 49;
        // 
        // tbAdresSMS
        // 
        tbAdresSMS.Location = new System.Drawing.Point(115, 93);
        tbAdresSMS.Name = "tbAdresSMS";
        tbAdresSMS.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        tbAdresSMS.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        tbAdresSMS.Properties.Appearance.Options.UseFont = true;
        tbAdresSMS.Properties.Appearance.Options.UseForeColor = true;
        tbAdresSMS.Size = new System.Drawing.Size(175, 19);
        tbAdresSMS.TabIndex = 54;
        tbAdresSMS.Visible = false;
        // 
        // label59
        // 
        label59.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        label59.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        label59.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        label59.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        label59.Location = new System.Drawing.Point(-10, 46);
        label59.Name = StringResources.DecryptString(-1848802989);
        label59.Size = new System.Drawing.Size(119, 13);
        label59.TabIndex = 52;
        label59.Text = "E_Mail";
        // 
        // xtraTabPage2
        // 
        xtraTabPage2.Controls.Add(labelControl44);
        xtraTabPage2.Controls.Add(tbUkraina);
        xtraTabPage2.Controls.Add(tbEmail);
        xtraTabPage2.Controls.Add(label66);
        xtraTabPage2.Controls.Add(label60);
        xtraTabPage2.Controls.Add(tbPort);
        xtraTabPage2.Controls.Add(label56);
        xtraTabPage2.Controls.Add(tbNazwa);
        xtraTabPage2.Controls.Add(tbHaslo);
        xtraTabPage2.Controls.Add(label57);
        xtraTabPage2.Controls.Add(label55);
        xtraTabPage2.Controls.Add(label54);
        xtraTabPage2.Controls.Add(tbUser);
        xtraTabPage2.Controls.Add(tbAdsmtp);
        xtraTabPage2.Name = "Mail";
        xtraTabPage2.Size = new System.Drawing.Size(306, 204);
        xtraTabPage2.Text = "Mail";
        // 
        // labelControl44
        // 
        labelControl44.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        labelControl44.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        labelControl44.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        labelControl44.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        labelControl44.Location = new System.Drawing.Point(15, 167);
        labelControl44.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
        labelControl44.Name = "labelControl44";
        labelControl44.Size = new System.Drawing.Size(95, 21);
        labelControl44.TabIndex = 708;
        labelControl44.Text = "E_Mail kopia Ukraina";
        // 
        // tbUkraina
        // 
        tbUkraina.Location = new System.Drawing.Point(115, 168);
        tbUkraina.Name = "tbUkraina";
        tbUkraina.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        tbUkraina.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        tbUkraina.Properties.Appearance.Options.UseFont = true;
        tbUkraina.Properties.Appearance.Options.UseForeColor = true;
        tbUkraina.Properties.MaxLength = 100;
        tbUkraina.Size = new System.Drawing.Size(175, 19);
        tbUkraina.TabIndex = 707;
        // 
        // tbEmail
        // 
        tbEmail.Location = new System.Drawing.Point(115, 18);
        tbEmail.Name = "tbEmail";
        tbEmail.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        tbEmail.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        tbEmail.Properties.Appearance.Options.UseFont = true;
        tbEmail.Properties.Appearance.Options.UseForeColor = true;
        tbEmail.Properties.MaxLength = 100;
        tbEmail.Size = new System.Drawing.Size(175, 19);
        tbEmail.TabIndex = 524;
        // 
        // label66
        // 
        label66.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        label66.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        label66.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        label66.Location = new System.Drawing.Point(52, 96);
        label66.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
        label66.Name = "label66";
        label66.Size = new System.Drawing.Size(58, 13);
        label66.TabIndex = 530;
        label66.Text = "E_Mail";
        // 
        // label60
        // 
        label60.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        label60.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        label60.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        label60.Location = new System.Drawing.Point(79, 21);
        label60.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
        label60.Name = StringResources.DecryptString(-1848801897);
        label60.Size = new System.Drawing.Size(31, 13);
        label60.TabIndex = 535;
        label60.Text = StringResources.DecryptString(-1848801488);
        // 
        // tbPort
        // 
        tbPort.EditValue = "t10r10";
        tbPort.Location = new System.Drawing.Point(115, 68);
        tbPort.Name = "tbPort";
        tbPort.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        tbPort.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        tbPort.Properties.Appearance.Options.UseFont = true;
        tbPort.Properties.Appearance.Options.UseForeColor = true;
        tbPort.Properties.MaxLength = 5;
        tbPort.Size = new System.Drawing.Size(43, 19);
        tbPort.TabIndex = 526;
        // 
        // label56
        // 
        label56.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        label56.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        label56.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        label56.Location = new System.Drawing.Point(78, 121);
        label56.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
        label56.Name = "label56";
        label56.Size = new System.Drawing.Size(32, 13);
        label56.TabIndex = 531;
        label56.Text = "E_Mail";
        // 
        // tbNazwa
        // 
        tbNazwa.Location = new System.Drawing.Point(115, 143);
        tbNazwa.Name = "tbNazwa";
        tbNazwa.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        tbNazwa.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        tbNazwa.Properties.Appearance.Options.UseFont = true;
        tbNazwa.Properties.Appearance.Options.UseForeColor = true;
        tbNazwa.Size = new System.Drawing.Size(175, 19);
        tbNazwa.TabIndex = 533;
        // 
        // tbHaslo
        // 
        tbHaslo.Location = new System.Drawing.Point(115, 118);
        tbHaslo.Name = "tbHaslo";
        tbHaslo.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        tbHaslo.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        tbHaslo.Properties.Appearance.Options.UseFont = true;
        tbHaslo.Properties.Appearance.Options.UseForeColor = true;
        tbHaslo.Properties.MaxLength = 100;
        tbHaslo.Properties.UseSystemPasswordChar = true;
        tbHaslo.Size = new System.Drawing.Size(175, 19);
        tbHaslo.TabIndex = 528;
        // 
        // label57
        // 
        label57.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        label57.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        label57.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        label57.Location = new System.Drawing.Point(15, 146);
        label57.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
        label57.Name = "label57";
        label57.Size = new System.Drawing.Size(96, 13);
        label57.TabIndex = 534;
        label57.Text = "Skrzynka poczta";
        // 
        // label55
        // 
        label55.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        label55.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        label55.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        label55.Location = new System.Drawing.Point(88, 71);
        label55.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
        label55.Name = "label55";
        label55.Size = new System.Drawing.Size(22, 13);
        label55.TabIndex = 532;
        label55.Text = "hasło";
        // 
        // label54
        // 
        label54.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        label54.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        label54.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        label54.Location = new System.Drawing.Point(41, 46);
        label54.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
        label54.Name = "label54";
        label54.Size = new System.Drawing.Size(69, 13);
        label54.TabIndex = 529;
        label54.Text = "SMTP server";
        // 
        // tbUser
        // 
        tbUser.Location = new System.Drawing.Point(115, 93);
        tbUser.Name = StringResources.DecryptString(-1848803327);
        tbUser.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        tbUser.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        tbUser.Properties.Appearance.Options.UseFont = true;
        tbUser.Properties.Appearance.Options.UseForeColor = true;
        tbUser.Properties.MaxLength = 100;
        tbUser.Size = new System.Drawing.Size(175, 19);
        tbUser.TabIndex = 527;
        // 
        // tbAdsmtp
        // 
        tbAdsmtp.Location = new System.Drawing.Point(115, 43);
        tbAdsmtp.Name = "tbAdsmtp";
        tbAdsmtp.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        tbAdsmtp.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
        tbAdsmtp.Properties.Appearance.Options.UseFont = true;
        tbAdsmtp.Properties.Appearance.Options.UseForeColor = true;
        tbAdsmtp.Properties.MaxLength = 100;
        tbAdsmtp.Size = new System.Drawing.Size(175, 19);
        tbAdsmtp.TabIndex = 525;
        // 
        // xtraTabControl2
        // 
        xtraTabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        xtraTabControl2.Location = new System.Drawing.Point(12, 6);
        xtraTabControl2.Name = "xtraTabControl2";
        xtraTabControl2.SelectedTabPage = xtraTabPage2;
        xtraTabControl2.Size = new System.Drawing.Size(312, 231);
        xtraTabControl2.TabIndex = 745;
        xtraTabControl2.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPage2, xtraTabPage1 });
        // 
        // WysylkaForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(333, 280);
        Controls.Add(xtraTabControl2);
        Name = "WysylkaForm";
        Text = "Ustawienia maila";
        FormClosing += new System.Windows.Forms.FormClosingEventHandler(WysylkaForm_FormClosing);
        Load += new EventHandler(WysylkaForm_Load);
        Controls.SetChildIndex(xtraTabControl2, 0);
        Controls.SetChildIndex(btnOk, 0);
        Controls.SetChildIndex(btnCancel, 0);
        xtraTabPage1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)tbPoleodSMS.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)tbLoginSMS.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)tbHasloSMS.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)tbAdresSMS.Properties).EndInit();
        xtraTabPage2.ResumeLayout(false);
        xtraTabPage2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)tbUkraina.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)tbEmail.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)tbPort.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)tbNazwa.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)tbHaslo.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)tbUser.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)tbAdsmtp.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)xtraTabControl2).EndInit();
        xtraTabControl2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)dxValidationProvider1).EndInit();
        ((System.ComponentModel.ISupportInitialize)dxValidationProvider2).EndInit();
        ResumeLayout(false);
    }
    void InitializeValidationRules()
    {
        //  NiePuste
        VrNiePuste oNiePuste = new VrNiePuste();
        // One VrNiePuste instance is shared by every field that uses it.
        dxValidationProvider1.SetValidationRule(tbEmail, oNiePuste);
        dxValidationProvider1.SetValidationRule(tbAdsmtp, oNiePuste);
        dxValidationProvider1.SetValidationRule(tbUser, oNiePuste);
        dxValidationProvider1.SetValidationRule(tbHaslo, oNiePuste);
        dxValidationProvider1.SetValidationRule(tbPort, oNiePuste);
        dxValidationProvider1.SetValidationRule(tbUkraina, oNiePuste);
        dxValidationProvider2.SetValidationRule(tbLoginSMS, oNiePuste);
        dxValidationProvider2.SetValidationRule(tbHasloSMS, oNiePuste);
        //E_mail
        VrEmail oEmail = new VrEmail(false);
        dxValidationProvider1.SetValidationRule(tbEmail, oEmail);
        dxValidationProvider1.SetValidationRule(tbUkraina, oEmail);
        //Liczba Całkowita
        VrLiczbaInt oLiczbaInt = new VrLiczbaInt();
        // Combined with MaxLength 5 on tbPort, this limits the port to at most five digits.
        dxValidationProvider1.SetValidationRule(tbPort, oLiczbaInt);
    }
    static string EscapeSql(string value)
    {
        // Doubles single quotes so the text can sit inside a '...' SQL literal, e.g. O'Neil
        // becomes O''Neil. A null input is returned as null, which string interpolation writes as
        // nothing.
        return value == null ? value : value.Replace("'", "''");
    }
    /// <summary>
    /// Every column is looked up by the ToString name of its SettingsFields member.
    /// </summary>
    void WysylkaForm_Load(object sender, EventArgs e)
    {
        string pZap = $"Select * from {AppConstants.Zzzqa_Obnonix_Ustawienia} where {DataSchema.SettingsFields.UsId}" + StringResources.DecryptString(-1848794646);
        DataRow dr = MsSqlU.ExeComToDataRow(pZap);
        //mail
        tbEmail.Text = dr[DataSchema.SettingsFields.UsMailEmail.ToString()].ToString();
        tbAdsmtp.Text = dr[DataSchema.SettingsFields.UsMailSMTP.ToString()].ToString();
        tbUser.Text = dr[DataSchema.SettingsFields.UsMailUser.ToString()].ToString();
        // Passwords are stored encoded; the form shows plain text and re-encodes on save.
        tbHaslo.Text = PasswordCipher.OdKoduj(dr[DataSchema.SettingsFields.UsMailPass.ToString()].ToString());
        tbPort.Text = dr[DataSchema.SettingsFields.UsMailPort.ToString()].ToString();
        tbNazwa.Text = dr[DataSchema.SettingsFields.UsMailName.ToString()].ToString();
        tbUkraina.Text = dr[DataSchema.SettingsFields.UsMailCopyUkr.ToString()].ToString();
        //sms
        tbAdresSMS.Text = dr[DataSchema.SettingsFields.UsSmsAdres.ToString()].ToString();
        tbHasloSMS.Text = PasswordCipher.OdKoduj(dr[DataSchema.SettingsFields.UsSmsHaslo.ToString()].ToString());
        tbLoginSMS.Text = dr[DataSchema.SettingsFields.UsSmsLogin.ToString()].ToString();
        tbPoleodSMS.Text = dr[DataSchema.SettingsFields.UsSmsPoleod.ToString()].ToString();
    }
    void WysylkaForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Only an OK close validates and saves; any other close writes nothing.
        if (DialogResult == System.Windows.Forms.DialogResult.OK)
        {
            try
            {
                // The mail tab is checked first. On failure it is selected so the marked fields
                // are visible, and answering Yes to the question saves anyway.
                if (!dxValidationProvider1.Validate())
                {
                    xtraTabControl2.SelectedTabPage = xtraTabPage2;
                    if (MsgU.PytanieStandart(StringResources.DecryptString(-1848803130)) != System.Windows.Forms.DialogResult.Yes)
                    {
                        e.Cancel = true;
                    }
                }
                // Once the user declines on the mail tab, the SMS tab is not checked, so at most
                // one question is asked.
                if (!e.Cancel)
                {
                    if (!dxValidationProvider2.Validate())
                    {
                        xtraTabControl2.SelectedTabPage = xtraTabPage1;
                        if (MsgU.PytanieStandart(StringResources.DecryptString(-1848803130)) != System.Windows.Forms.DialogResult.Yes)
                        {
                            e.Cancel = true;
                        }
                    }
                }
                if (!e.Cancel)
                {
                    // Passwords are encoded before escaping, so quote doubling applies to the
                    // cipher text that is stored.
                    string pZapIn = $@"Update {AppConstants.Zzzqa_Obnonix_Ustawienia} set {DataSchema.SettingsFields.UsMailCopyUkr}='{EscapeSql(tbUkraina.Text)}',{DataSchema.SettingsFields.UsMailEmail}='{EscapeSql(tbEmail.Text)}',{DataSchema.SettingsFields.UsMailName}='{EscapeSql(tbNazwa.Text)}'
,{DataSchema.SettingsFields.UsMailPass}='{EscapeSql(PasswordCipher.ZaKoduj(tbHaslo.Text))}',{DataSchema.SettingsFields.UsMailPort}='{EscapeSql(tbPort.Text)}',{DataSchema.SettingsFields.UsMailSMTP}='{EscapeSql(tbAdsmtp.Text)}',{DataSchema.SettingsFields.UsMailUser}='{EscapeSql(tbUser.Text)}'
,{DataSchema.SettingsFields.UsSmsAdres}='{EscapeSql(tbAdresSMS.Text)}',{DataSchema.SettingsFields.UsSmsHaslo}='{EscapeSql(PasswordCipher.ZaKoduj(tbHasloSMS.Text))}',{DataSchema.SettingsFields.UsSmsLogin}='{EscapeSql(tbLoginSMS.Text)}',{DataSchema.SettingsFields.UsSmsPoleod}='{EscapeSql(tbPoleodSMS.Text)}' ";
                    // A false result from ExeCom keeps the dialog open with the user's edits.
                    if (!MsSqlU.ExeCom(pZapIn))
                        e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception from validation, encoding or the command is shown, and the dialog
                // stays open.
                MsgU.ErrorStandart(ex.Message);
                e.Cancel = true;
            }
        }
    }
}

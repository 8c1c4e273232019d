/*
 * Lets the user pick a labelling algorithm from an enum and stores the choice in a settings table.
 * On load, the combo box is filled with every enum value except All, preset to BezOgraniczen, then
 * set to the value read from the settings row. When the dialog closes with OK, the validated
 * choice is written back with an update. A failed validation, a failed write or an exception
 * cancels the close, so the dialog stays open.
 */
using Pelmeto;
using Pelmeto.Utils;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

sealed class DefaultConstants : ConstU
{

}

public sealed class AlgorithmSettingsForm : FrmStandart
{
    System.ComponentModel.IContainer components = null;

    public AlgorithmSettingsForm()
    {
        InitializeComponent();
        CheckDirectory();
    }

    void CheckDirectory()
    {
        VrDirExists check = new VrDirExists();
    }

    void AlgorithmSettingsForm_Load(object sender, EventArgs e)
    {
        // Each item shows the enum's label and carries its integer value, so EditValue holds an
        // int.
        foreach (LabelFormatter.KfsAlgorithm algorithm in Enum.GetValues(typeof(LabelFormatter.KfsAlgorithm)))
            if (algorithm != LabelFormatter.KfsAlgorithm.All)
                lueAlg.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(LabelFormatter.GetLabel(algorithm), (int)algorithm));

        lueAlg.EditValue = (int)LabelFormatter.KfsAlgorithm.BezOgraniczen;

        string
        sel = "select * from " + AppConstants.Zzzqa_Kfpz_Ustawienia
        + " where UsId=" + DataSchema.SettingsFields.UsId;
        DataRow drW = MsSqlU.ExeComToDataRow(sel);

        // Column name comes from the enum member's ToString, and the stored value replaces the
        // preset default.
        lueAlg.EditValue = drW[DataSchema.SettingsFields.UsAlgorytmKfs.ToString()];

    }

    void AlgorithmSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Cancel skips validation and saving entirely.
        if (DialogResult == DialogResult.OK)
        {
                try
                {
                    if (dvOK.Validate())
                    {
                        string
                   tx = "update " + AppConstants.Zzzqa_Kfpz_Ustawienia + " set "
                   + DataSchema.SettingsFields.UsAlgorytmKfs + "=" + Convert.ToInt32(lueAlg.EditValue)
                   + " where UsId=" + DataSchema.SettingsFields.UsId;

                        // ExeCom returning false keeps the form open so the user can retry.
                        e.Cancel = !MsSqlU.ExeCom(tx);

                    }
                    else
                        e.Cancel = true;
                }
                catch (Exception ex)
                {
                    MsgU.ErrorStandart(ex.Message);
                    e.Cancel = true;
                }

        }
    }

    protected override void Dispose(bool disposing)
    {
        // Disposes the container that owns dvOK.
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    void InitializeComponent()
    {
        #region Generated Setup
       components = new System.ComponentModel.Container();
       System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlgorithmSettingsForm));
       dvOK = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(components);
       lueAlg = new DevExpress.XtraEditors.ImageComboBoxEdit();
       AlgorithmLabel = new DevExpress.XtraEditors.LabelControl();
       ((System.ComponentModel.ISupportInitialize)(dvOK)).BeginInit();
       ((System.ComponentModel.ISupportInitialize)(lueAlg.Properties)).BeginInit();
       SuspendLayout();
       // 
       // btnOk
       // 
       btnOk.Location = new System.Drawing.Point(148, 53);
       // 
       // btnCancel
       // 
       btnCancel.Location = new System.Drawing.Point(231, 53);
       // 
       // lueAlg
       // 
       lueAlg.Location = new System.Drawing.Point(88, 12);
       lueAlg.Name = "lueAlg";
       lueAlg.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
       lueAlg.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
       lueAlg.Properties.DropDownRows = 13;
       lueAlg.Size = new System.Drawing.Size(218, 20);
       lueAlg.TabIndex = 805;
       // 
       // AlgorithmLabel
       // 
       AlgorithmLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
       AlgorithmLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
       AlgorithmLabel.Location = new System.Drawing.Point(-6, 15);
       AlgorithmLabel.Name = "AlgorithmLabel";
       AlgorithmLabel.Size = new System.Drawing.Size(88, 13);
       AlgorithmLabel.TabIndex = 804;
       AlgorithmLabel.Text = "Wybierz algorytm:";
       // 
       // AlgorithmSettingsForm
       // 
       AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
       AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
       ClientSize = new System.Drawing.Size(319, 88);
       Controls.Add(lueAlg);
       Controls.Add(AlgorithmLabel);
       Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
       Name = "AlgorithmSettingsForm";
       ShowIcon = true;
       Text = "Ustawienia";
       Load += new System.EventHandler(AlgorithmSettingsForm_Load);
       FormClosing += new System.Windows.Forms.FormClosingEventHandler(AlgorithmSettingsForm_FormClosing);
       Controls.SetChildIndex(btnOk, 0);
       Controls.SetChildIndex(btnCancel, 0);
       Controls.SetChildIndex(AlgorithmLabel, 0);
       Controls.SetChildIndex(lueAlg, 0);
       ((System.ComponentModel.ISupportInitialize)(dvOK)).EndInit();
       ((System.ComponentModel.ISupportInitialize)(lueAlg.Properties)).EndInit();
       ResumeLayout(false);
        #endregion

    }
    #region Generated Fields
    DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dvOK;
    DevExpress.XtraEditors.ImageComboBoxEdit lueAlg;
    public DevExpress.XtraEditors.LabelControl AlgorithmLabel;

    #endregion
}

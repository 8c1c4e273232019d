using System;
using DevExpress.XtraGrid.Views.Grid;
public sealed class SalesInvoiceFilterForm : Pelmeto.Utils.FrmStandart 
{
    private DevExpress.XtraGrid.Views.Grid.GridView gridView;
    public DevExpress.XtraEditors.LabelControl DateFromLabel;
    public DevExpress.XtraEditors.LabelControl DateToLabel;
    private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider validationProvider;
    private Pelmeto.Utils.GridPodstawowy grid;
    public DevExpress.XtraEditors.LabelControl InfoLabel;
    public DevExpress.XtraEditors.LabelControl ReasonLabel;
    private DevExpress.XtraEditors.DateEdit dateFromEdit;
    private DevExpress.XtraEditors.DateEdit dateToEdit;
    private DevExpress.XtraEditors.CheckEdit optionCheckEdit;
    private DevExpress.XtraEditors.LookUpEdit reasonLookUpEdit;
    private System.ComponentModel.IContainer components = null;
    //
    public SalesInvoiceFilterForm(int payerId)
    {
        InitializeComponent();
        InitValidation();
        //
        Pelmeto.Utils.GeneralUtils.c.PrzyczynyKorektyToLookUp(reasonLookUpEdit, "b.can.Kto_Kodpi", "");
        //
        this.payerId = payerId;
        gridView = (grid.MainView) as DevExpress.XtraGrid.Views.Grid.GridView;
        gridView.RowCellClick += GridView_RowCellClick;
        dateFromEdit.EditValueChanged += DateEdit_EditValueChanged;
        dateToEdit.EditValueChanged += DateEdit_EditValueChanged;
    }
    #region public
    /// <summary>
    /// Zwraca indeks przyczyn korekty
    /// </summary>
    /// <returns></returns>
    public int GetReasonId()
    {
        return (int)reasonLookUpEdit.EditValue;
    }
    public bool IsOptionChecked()
    {
        return optionCheckEdit.Checked;
    }
    public DateTime GetDateFrom()
    {
        return dateFromEdit.DateTime;
    }
    public DateTime GetDateTo()
    {
        return dateToEdit.DateTime;
    }
    public System.Data.DataRow[] GetSelectedRows()
    {
        return selectedRows;
    }
    #endregion
    #region  On
    private void GridView_RowCellClick(object sender, RowCellClickEventArgs e)
    {
        try
        {
            if (e.Column.FieldName == "WYBRANO")
            {
                if (e.RowHandle > -1)
                {
                    if (e.CellValue == null) { (sender as GridView).SetRowCellValue(e.RowHandle, e.Column, true); }
                    else
                    {
                        (sender as GridView).SetRowCellValue(e.RowHandle, e.Column, !(bool)e.CellValue);
                    }
                }
            }
        }
        catch (Exception ex) { Pelmeto.Utils.MsgU.ErrorStandart(ex.Message); }
    }
    private void DateEdit_EditValueChanged(object sender, EventArgs e)
    {
        RefreshDocuments();
    }
    #endregion
    #region initData
    #region initValidation
    private void InitValidation()
    {
        validationProvider.SetValidationRule(reasonLookUpEdit, new Pelmeto.VrNieZerowyIndeksLookUp("Podaj przyczynę korekty"));
    }
    #endregion
    #endregion
    #region Other do
    private void Form_Load(object sender, EventArgs e)
    {
        Pelmeto.Utils.CzasU.SetOkresRok(dateFromEdit, dateToEdit, 0);
    }
    private void RefreshDocuments()
    {
        DbSetupHelper.LoadDocumentsWithStatus(grid, false, false, AppConstants.Zest_FakturySprzedarzy, payerId, dateFromEdit.DateTime, dateToEdit.DateTime, true);
    }
    private void Form_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
        if (DialogResult == System.Windows.Forms.DialogResult.OK)
        {
            selectedRows = (grid.DataSource as System.Data.DataTable).Select("WYBRANO=True");
            if (selectedRows.Length > 0)
            {
                e.Cancel = !validationProvider.Validate();
            }
            else
            {
                Pelmeto.Utils.MsgU.UwagaStandart("Wybierz przynajmniej jeden Dokument");
                e.Cancel = true;
            }
        }
    }
    #endregion
    //
    private System.Data.DataRow[] selectedRows = null;
    private int payerId = 0;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.dateFromEdit = new DevExpress.XtraEditors.DateEdit();
        this.DateFromLabel = new DevExpress.XtraEditors.LabelControl();
        this.dateToEdit = new DevExpress.XtraEditors.DateEdit();
        this.DateToLabel = new DevExpress.XtraEditors.LabelControl();
        this.validationProvider = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
        this.optionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
        this.grid = new Pelmeto.Utils.GridPodstawowy();
        this.InfoLabel = new DevExpress.XtraEditors.LabelControl();
        this.ReasonLabel = new DevExpress.XtraEditors.LabelControl();
        this.reasonLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
        ((System.ComponentModel.ISupportInitialize)(this.dateFromEdit.Properties.VistaTimeProperties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dateFromEdit.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dateToEdit.Properties.VistaTimeProperties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dateToEdit.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.validationProvider)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.optionCheckEdit.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.reasonLookUpEdit.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // btnOk
        // 
        this.btnOk.Location = new System.Drawing.Point(591, 328);
        // 
        // btnCancel
        // 
        this.btnCancel.Location = new System.Drawing.Point(674, 328);
        // 
        // dateFromEdit
        // 
        this.dateFromEdit.EditValue = new System.DateTime(2011, 1, 27, 0, 0, 0, 0);
        this.dateFromEdit.Location = new System.Drawing.Point(159, 15);
        this.dateFromEdit.Name = StringResources.DecryptString(-1848799739);
        this.dateFromEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.dateFromEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
        this.dateFromEdit.Size = new System.Drawing.Size(88, 20);
        this.dateFromEdit.TabIndex = 231;
        // 
        // DateFromLabel
        // 
        this.DateFromLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.DateFromLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.DateFromLabel.Location = new System.Drawing.Point(253, 18);
        this.DateFromLabel.Name = StringResources.DecryptString(-1848799726);
        this.DateFromLabel.Size = new System.Drawing.Size(21, 13);
        this.DateFromLabel.TabIndex = 232;
        this.DateFromLabel.Text = StringResources.DecryptString(-1848790559);
        // 
        // dateToEdit
        // 
        this.dateToEdit.EditValue = new System.DateTime(2011, 1, 27, 0, 0, 0, 0);
        this.dateToEdit.Location = new System.Drawing.Point(280, 15);
        this.dateToEdit.Name = StringResources.DecryptString(-1848799514);
        this.dateToEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.dateToEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
        this.dateToEdit.Size = new System.Drawing.Size(88, 20);
        this.dateToEdit.TabIndex = 233;
        // 
        // DateToLabel
        // 
        this.DateToLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.DateToLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.DateToLabel.Location = new System.Drawing.Point(13, 18);
        this.DateToLabel.Name = StringResources.DecryptString(-1848791497);
        this.DateToLabel.Size = new System.Drawing.Size(142, 13);
        this.DateToLabel.TabIndex = 234;
        this.DateToLabel.Text = StringResources.DecryptString(-1848799497);
        // 
        // optionCheckEdit
        // 
        this.optionCheckEdit.Location = new System.Drawing.Point(374, 15);
        this.optionCheckEdit.Name = StringResources.DecryptString(-1848799528);
        this.optionCheckEdit.Properties.Caption = StringResources.DecryptString(-1848799574);
        this.optionCheckEdit.Size = new System.Drawing.Size(157, 19);
        this.optionCheckEdit.TabIndex = 237;
        // 
        // grid
        // 
        this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.grid.Location = new System.Drawing.Point(13, 87);
        this.grid.MeniWidok = false;
        this.grid.Name = StringResources.DecryptString(-1848801871);
        this.grid.NumberDirectAsc = true;
        this.grid.Size = new System.Drawing.Size(737, 234);
        this.grid.TabIndex = 238;
        // 
        // InfoLabel
        // 
        this.InfoLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.InfoLabel.Location = new System.Drawing.Point(22, 68);
        this.InfoLabel.Name = StringResources.DecryptString(-1848799903);
        this.InfoLabel.Size = new System.Drawing.Size(142, 13);
        this.InfoLabel.TabIndex = 239;
        this.InfoLabel.Text = StringResources.DecryptString(-1848799883);
        // 
        // ReasonLabel
        // 
        this.ReasonLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.ReasonLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.ReasonLabel.Location = new System.Drawing.Point(56, 44);
        this.ReasonLabel.Name = StringResources.DecryptString(-1848799908);
        this.ReasonLabel.Size = new System.Drawing.Size(97, 13);
        this.ReasonLabel.TabIndex = 240;
        this.ReasonLabel.Text = StringResources.DecryptString(-1848799952);
        // 
        // reasonLookUpEdit
        // 
        this.reasonLookUpEdit.Location = new System.Drawing.Point(159, 41);
        this.reasonLookUpEdit.Name = StringResources.DecryptString(-1848799989);
        this.reasonLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
        this.reasonLookUpEdit.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
        this.reasonLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.reasonLookUpEdit.Properties.DropDownRows = 13;
        this.reasonLookUpEdit.Properties.NullText = "b.can.Kto_Kodpi";
        this.reasonLookUpEdit.Properties.PopupSizeable = false;
        this.reasonLookUpEdit.Properties.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoComplete;
        this.reasonLookUpEdit.Properties.ShowFooter = false;
        this.reasonLookUpEdit.Properties.ShowHeader = false;
        this.reasonLookUpEdit.Size = new System.Drawing.Size(209, 20);
        this.reasonLookUpEdit.TabIndex = 842;
        // 
        // SalesInvoiceFilterForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(762, 364);
        this.Controls.Add(this.reasonLookUpEdit);
        this.Controls.Add(this.ReasonLabel);
        this.Controls.Add(this.InfoLabel);
        this.Controls.Add(this.grid);
        this.Controls.Add(this.optionCheckEdit);
        this.Controls.Add(this.dateToEdit);
        this.Controls.Add(this.DateToLabel);
        this.Controls.Add(this.dateFromEdit);
        this.Controls.Add(this.DateFromLabel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
        this.MaximizeBox = true;
        this.Name = StringResources.DecryptString(-1848799772);
        this.Text = StringResources.DecryptString(-1848799748);
        this.Load += new System.EventHandler(this.Form_Load);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
        this.Controls.SetChildIndex(this.btnOk, 0);
        this.Controls.SetChildIndex(this.btnCancel, 0);
        this.Controls.SetChildIndex(this.DateFromLabel, 0);
        this.Controls.SetChildIndex(this.dateFromEdit, 0);
        this.Controls.SetChildIndex(this.DateToLabel, 0);
        this.Controls.SetChildIndex(this.dateToEdit, 0);
        this.Controls.SetChildIndex(this.optionCheckEdit, 0);
        this.Controls.SetChildIndex(this.grid, 0);
        this.Controls.SetChildIndex(this.InfoLabel, 0);
        this.Controls.SetChildIndex(this.ReasonLabel, 0);
        this.Controls.SetChildIndex(this.reasonLookUpEdit, 0);
        ((System.ComponentModel.ISupportInitialize)(this.dateFromEdit.Properties.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dateFromEdit.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dateToEdit.Properties.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dateToEdit.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.validationProvider)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.optionCheckEdit.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.reasonLookUpEdit.Properties)).EndInit();
        this.ResumeLayout(false);
    }
}

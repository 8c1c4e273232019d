/*
 * Lets the user edit a percentage per group in an editable grid and saves the changes when the
 * dialog closes with OK. On load a helper fills the grid, and the link copies the spin editor's
 * value into rows matching a filter. On an OK close with rows present, validation runs first. Then
 * one statement covering every row's group id, followed by one statement per row, runs inside an
 * explicit transaction that is committed only if every statement succeeded and rolled back
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


using Pelmeto.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Views.Grid;

namespace Pelmeto
{
    /// <summary>
    /// Formularz edycji procentów przypisanych do grup
    /// </summary>
    sealed public class GroupPercentForm : Pelmeto.Utils.FrmStandart
    {
        #region Pola
        private Pelmeto.Utils.GridPodstawowy gridGroups;
        private SpinEdit spinPercent;
        private LabelControl lblPercent;
        private HyperLinkEdit linkApply;
        private DXValidationProvider validationProvider;
        /// <summary>
        /// Main view of gridGroups, cached by the constructor, which sets view options on it.
        /// </summary>
        private GridView gv;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Konstruktory
        /// <summary>
        /// Konstruktor domyślny
        /// </summary>
        public GroupPercentForm()
        {
            InitializeComponent();


            // Must follow InitializeComponent, which creates gridGroups. With the group panel and
            // footer hidden only the rows remain, and Editable lets percent cells be typed into.
            gv = gridGroups.MainView as GridView;
            gv.OptionsView.ShowGroupPanel = false;
            gv.OptionsView.ShowFooter = false;
            gv.OptionsBehavior.Editable = true;
            gv.ColumnPanelRowHeight = 24;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Metoda Dispose
        /// </summary>
        /// <param name="disposing">parametr disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// The decimal bits {1,0,0,65536} set scale 1, so Increment is 0.1 per spin step. The spin
        /// value is capped at 10000.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupPercentForm));
            this.gridGroups = new Pelmeto.Utils.GridPodstawowy();
            this.spinPercent = new SpinEdit();
            this.lblPercent = new LabelControl();
            this.linkApply = new HyperLinkEdit();
            this.validationProvider = new DXValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinPercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkApply.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.validationProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(273, 486);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(356, 486);
            // 
            // gridGroups
            // 
            this.gridGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridGroups.Location = new System.Drawing.Point(12, 42);
            this.gridGroups.Name = StringResources.DecryptString(-1848801871);
            this.gridGroups.Size = new System.Drawing.Size(420, 437);
            this.gridGroups.TabIndex = 250;
            // 
            // spinPercent
            // 
            this.spinPercent.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinPercent.Location = new System.Drawing.Point(94, 12);
            this.spinPercent.Name = StringResources.DecryptString(-1848801862);
            this.spinPercent.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.spinPercent.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.spinPercent.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinPercent.Properties.Mask.EditMask = StringResources.DecryptString(-1848801908);
            this.spinPercent.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spinPercent.Properties.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.spinPercent.Size = new System.Drawing.Size(94, 20);
            this.spinPercent.TabIndex = 713;
            // 
            // lblPercent
            // 
            this.lblPercent.Appearance.Font = new System.Drawing.Font(StringResources.DecryptString(-1848789848), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPercent.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPercent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblPercent.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblPercent.Location = new System.Drawing.Point(-18, 15);
            this.lblPercent.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.lblPercent.Name = StringResources.DecryptString(-1848801897);
            this.lblPercent.Size = new System.Drawing.Size(106, 13);
            this.lblPercent.TabIndex = 712;
            this.lblPercent.Text = StringResources.DecryptString(-1848802206);
            // 
            // linkApply
            // 
            this.linkApply.EditValue = StringResources.DecryptString(-1848802184);
            this.linkApply.Location = new System.Drawing.Point(203, 13);
            this.linkApply.Name = StringResources.DecryptString(-1848802261);
            this.linkApply.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.linkApply.Properties.Appearance.Options.UseBackColor = true;
            this.linkApply.Properties.BorderStyle = BorderStyles.NoBorder;
            this.linkApply.Size = new System.Drawing.Size(221, 18);
            this.linkApply.TabIndex = 782;
            this.linkApply.OpenLink += new OpenLinkEventHandler(this.linkApply_OpenLink);
            // 
            // GroupPercentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 522);
            this.Controls.Add(this.linkApply);
            this.Controls.Add(this.spinPercent);
            this.Controls.Add(this.lblPercent);
            this.Controls.Add(this.gridGroups);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringResources.DecryptString(-1848790311))));
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = StringResources.DecryptString(-1848802245);
            this.ShowIcon = true;
            this.Text = StringResources.DecryptString(-1848802292);
            this.Load += new System.EventHandler(this.GroupPercentForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GroupPercentForm_FormClosing);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.gridGroups, 0);
            this.Controls.SetChildIndex(this.lblPercent, 0);
            this.Controls.SetChildIndex(this.spinPercent, 0);
            this.Controls.SetChildIndex(this.linkApply, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinPercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkApply.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.validationProvider)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Zdarzenia
        private void GroupPercentForm_Load(object sender, EventArgs e)
        {
            // FormClosing and the link handler treat the grid's DataSource as a DataTable, so they
            // rely on this setup.
            DbSetupHelper.ConfigureGroupPercentGrid(gridGroups);
        }

        private void GroupPercentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Becomes true once "begin transaction" succeeds and is cleared only after a
            // successful commit, so the check after the catch rolls back in every other case.
            bool transaction = false;
            try
            {
                // Cancel or an empty grid closes the form without touching the database.
                if (DialogResult != DialogResult.OK)
                    return;
                if ((gridGroups.MainView as GridView).RowCount <= 0)
                    return;

                // The per-row check runs only if the provider's checks pass. Either failure keeps
                // the form open.
                if (!validationProvider.Validate())
                    e.Cancel = true;

                if (!e.Cancel)
                {
                    if (!ValidateGrid(gridGroups))
                        e.Cancel = true;
                }

                if (e.Cancel)
                    return;

                DataTable table = gridGroups.DataSource as DataTable;

                // After this prefix, each row's group id is appended below with the same separator
                // string used between fields.
                string deleteSql = string.Concat(
                    StringResources.DecryptString(-1848802111),
                    AppConstants.Zzzqa_Kfpz_ProcGrupy,
                    StringResources.DecryptString(-1848794852),
                    DataSchema.GroupPercentFields.PgIdGrupy,
                    StringResources.DecryptString(-1848802094));
                foreach (DataRow row in table.Rows)
                {
                    deleteSql = string.Concat(deleteSql, StringResources.DecryptString(-1848801380), row[StringResources.DecryptString(-1848787990)]);
                }
                deleteSql += StringResources.DecryptString(-1848802139);
                transaction = MsSqlU.ExeCom("begin transaction");
                // The first statement runs only if the transaction actually started.
                bool saved = transaction && MsSqlU.ExeCom(deleteSql);

                foreach (DataRow row in table.Rows)
                {
                    string sql;
                    // Rows whose PgId is 0 get a statement naming the group-id and percent fields
                    // with the row's values. Other rows get one keyed on their PgId that carries
                    // the percent.
                    if ((int)row[DataSchema.GroupPercentFields.PgId.ToString()] == 0)
                    {
                        sql = string.Concat(new object[] {
                            StringResources.DecryptString(-1848802131),
                            AppConstants.Zzzqa_Kfpz_ProcGrupy,
                            StringResources.DecryptString(-1848802114),
                            DataSchema.GroupPercentFields.PgIdGrupy,
                            StringResources.DecryptString(-1848801380),
                            DataSchema.GroupPercentFields.PgProcent,
                            StringResources.DecryptString(-1848802167),
                            row[StringResources.DecryptString(-1848787990)],
                            StringResources.DecryptString(-1848801380),
                            ConvertU.ToSqlNumber(row[DataSchema.FieldName(DataSchema.GroupPercentFields.PgProcent)]),
                            StringResources.DecryptString(-1848802139) });
                    }
                    else
                    {
                        sql = string.Concat(new object[] {
                            StringResources.DecryptString(-1848788353),
                            AppConstants.Zzzqa_Kfpz_ProcGrupy,
                            StringResources.DecryptString(-1848788403),
                            DataSchema.GroupPercentFields.PgProcent,
                            StringResources.DecryptString(-1848788391),
                            ConvertU.ToSqlNumber(row[DataSchema.FieldName(DataSchema.GroupPercentFields.PgProcent)]),
                            StringResources.DecryptString(-1848794852),
                            DataSchema.GroupPercentFields.PgId,
                            StringResources.DecryptString(-1848788391),
                            row[DataSchema.GroupPercentFields.PgId.ToString()] });
                    }
                    // The && short-circuit means that once a statement fails, the rest are
                    // skipped. For example, if row two fails, rows three onward are never sent.
                    saved = saved && MsSqlU.ExeCom(sql);
                }
                // A failed statement or commit leaves transaction true and cancels the close, so
                // the rollback below runs.
                if (saved && MsSqlU.ExeCom("commit transaction"))
                    transaction = false;
                else
                    e.Cancel = true;
            }
            catch (Exception ex)
            {
                // Any exception is shown as an error and keeps the form open.
                MsgU.ErrorStandart(ex.Message);
                e.Cancel = true;
            }
            if (transaction)
                MsSqlU.ExeCom("rollback transaction");
        }

        private void linkApply_OpenLink(object sender, OpenLinkEventArgs e)
        {
            try
            {
                // Only the DataTable changes here. The database is written only by the save on
                // close.
                DataRow[] rows = (gridGroups.DataSource as DataTable).Select(StringResources.DecryptString(-1848802149));
                if (rows.Length > 0)
                {
                    foreach (DataRow row in rows)
                    {
                        row[DataSchema.FieldName(DataSchema.GroupPercentFields.PgProcent)] = spinPercent.Value;
                    }
                }
                else
                {
                    // No matching row produces a warning.
                    MsgU.UwagaStandart(StringResources.DecryptString(-1848802452));
                }
            }
            catch (Exception ex)
            {
                MsgU.ErrorStandart(ex.Message);
            }
        }
        #endregion

        #region Walidacja
        private bool ValidateGrid(Pelmeto.Utils.GridPodstawowy grid)
        {
            DataTable table = grid.DataSource as DataTable;
            bool valid = true;
            // Checks every row instead of stopping at the first failure, returning false if any
            // row fails.
            foreach (DataRow row in table.Rows)
            {
                if (!ValidateRow(row))
                    valid = false;
            }
            return valid;
        }

        private bool ValidateRow(DataRow row)
        {
            return true;
        }
        #endregion
    }
}

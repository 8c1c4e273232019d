// Stands in for DevExpress (XtraGrid): a grid control whose view shows and edits a DataTable through a DataGridView.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// This stub binds only a DataTable: any other DataSource, such as a DataView or a list, leaves
    /// the grid empty, unlike the library, which also binds views and lists.
    /// </summary>
    public class GridControl : Control, ISupportInitialize
    {
        object dataSource;

        public GridControl()
        {
            MainView = new GridView(this);
        }

        public BaseView MainView { get; }

        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                ((GridView)MainView).Bind(value as DataTable);
            }
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView
    {
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView : BaseOptions
    {
        bool showGroupPanel = true, showFooter;

        /// <summary>
        /// ShowGroupPanel is only stored here and no group panel is drawn, unlike the library,
        /// which shows the panel by default.
        /// </summary>
        public bool ShowGroupPanel { get => showGroupPanel; set => Set(ref showGroupPanel, value); }
        public bool ShowFooter { get => showFooter; set => Set(ref showFooter, value); }
    }

    public class GridOptionsBehavior : BaseOptions
    {
        bool editable = true;

        public bool Editable { get => editable; set => Set(ref editable, value); }
    }

    public class RowCellClickEventArgs : MouseEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs mouse, GridColumn column, int rowHandle, object cellValue)
            : base(mouse.Button, mouse.Clicks, mouse.X, mouse.Y, mouse.Delta)
        {
            Column = column;
            RowHandle = rowHandle;
            CellValue = cellValue;
        }

        public GridColumn Column { get; }
        public int RowHandle { get; }
        public object CellValue { get; }
    }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    public class GridView : BaseView
    {
        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            VirtualMode = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false,
            AllowUserToOrderColumns = true,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            EditMode = DataGridViewEditMode.EditOnEnter,
            BackgroundColor = SystemColors.Window,
            RowHeadersWidth = 24,
            MultiSelect = false
        };
        readonly Panel footer = new Panel { Dock = DockStyle.Bottom, Height = 22, Visible = false };
        DataView rows;
        int columnPanelRowHeight = -1;

        internal GridView(GridControl control)
        {
            control.Controls.Add(grid);
            control.Controls.Add(footer);
            OptionsView.Changed = OptionsBehavior.Changed = Apply;
            grid.CellValueNeeded += (s, e) => e.Value = GetValue(e.RowIndex, ColumnAt(e.ColumnIndex));
            grid.CellValuePushed += PushCell;
            grid.CellFormatting += FormatCell;
            grid.CellMouseClick += ClickCell;
            grid.DataError += (s, e) => e.ThrowException = false;
            grid.Paint += (s, e) => UpdateFooter();
            grid.Resize += (s, e) => FitColumns();
        }

        public event RowCellClickEventHandler RowCellClick;

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public int ColumnPanelRowHeight { get => columnPanelRowHeight; set { columnPanelRowHeight = value; Apply(); } }
        public int RowCount => rows?.Count ?? 0;

        public void SetRowCellValue(int rowHandle, GridColumn column, object value) => rows[rowHandle][column.FieldName] = value ?? DBNull.Value;

        /// <summary>
        /// The layout is written as tab-separated lines of field name, display index, width and
        /// visibility, not in the library's XML layout format, so RestoreLayoutFromStream reads
        /// only layouts that this stub saved.
        /// </summary>
        public void SaveLayoutToStream(Stream stream)
        {
            var writer = new StreamWriter(stream, Encoding.UTF8, 1024, true);
            foreach (GridColumn c in Columns)
                writer.WriteLine(string.Join("\t", c.FieldName, c.Column.DisplayIndex, c.Column.Width, c.Column.Visible));
            writer.Flush();
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            var reader = new StreamReader(stream, Encoding.UTF8, false, 1024, true);
            var lines = new List<string[]>();
            for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                lines.Add(line.Split('\t'));
            foreach (string[] fields in lines.OrderBy(f => int.Parse(f[1])))
            {
                GridColumn column = Columns[fields[0]];
                if (column == null) continue;
                column.Column.DisplayIndex = Math.Min(int.Parse(fields[1]), grid.ColumnCount - 1);
                column.Column.Width = int.Parse(fields[2]);
                column.Column.Visible = bool.Parse(fields[3]);
            }
        }

        /// <summary>
        /// Columns whose field the new table lacks are dropped, and a column is made for every new
        /// field even when columns already exist, unlike the library, which keeps the columns it
        /// has and fills an empty collection only.
        /// </summary>
        internal void Bind(DataTable table)
        {
            if (rows != null) rows.ListChanged -= RowsChanged;
            rows = table == null ? null : new DataView(table);
            grid.RowCount = 0;
            var kept = new List<GridColumn>();
            foreach (DataColumn source in table?.Columns.Cast<DataColumn>() ?? Enumerable.Empty<DataColumn>())
                kept.Add(Columns[source.ColumnName] ?? new GridColumn(source, Apply));
            foreach (GridColumn c in Columns.Except(kept).ToList())
            {
                grid.Columns.Remove(c.Column);
                footer.Controls.Remove(c.FooterLabel);
            }
            foreach (GridColumn c in kept.Except(Columns).ToList())
            {
                grid.Columns.Add(c.Column);
                footer.Controls.Add(c.FooterLabel);
            }
            Columns.Reset(kept);
            if (rows != null) rows.ListChanged += RowsChanged;
            RowsChanged(null, null);
            Apply();
        }

        void Apply()
        {
            if (columnPanelRowHeight > 0) grid.ColumnHeadersHeight = columnPanelRowHeight;
            foreach (GridColumn c in Columns)
                c.Column.ReadOnly = !Editable(c) || c.Column is DataGridViewCheckBoxColumn || c.ColumnEdit is RepositoryItemLookUpEdit;
            footer.Visible = OptionsView.ShowFooter;
            FitColumns();
            grid.Invalidate();
        }

        void FitColumns()
        {
            List<GridColumn> visible = Columns.Where(c => c.Visible).ToList();
            int total = visible.Sum(c => c.Column.Width);
            int room = grid.ClientSize.Width - grid.RowHeadersWidth - 2 - (grid.DisplayedRowCount(false) < grid.RowCount ? SystemInformation.VerticalScrollBarWidth : 0);
            if (total <= 0 || room <= 0) return;
            foreach (GridColumn c in visible)
                c.Column.Width = Math.Max(c.Column.MinimumWidth, c.Column.Width * room / total);
        }

        bool Editable(GridColumn column) => OptionsBehavior.Editable && column.OptionsColumn.AllowEdit;

        GridColumn ColumnAt(int index) => (GridColumn)grid.Columns[index].Tag;

        object GetValue(int rowHandle, GridColumn column)
        {
            object value = rows[rowHandle][column.FieldName];
            return value is DBNull ? null : value;
        }

        void RowsChanged(object sender, ListChangedEventArgs e)
        {
            int count = grid.ColumnCount > 0 ? RowCount : 0;
            if (grid.RowCount != count) grid.RowCount = count;
            grid.Invalidate();
        }

        void FormatCell(object sender, DataGridViewCellFormattingEventArgs e)
        {
            string text = ColumnAt(e.ColumnIndex).DisplayText(e.Value);
            if (text == null) return;
            e.Value = text;
            e.FormattingApplied = true;
        }

        void PushCell(object sender, DataGridViewCellValueEventArgs e)
        {
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (!column.Column.ReadOnly) SetRowCellValue(e.RowIndex, column, column.Bound(e.Value));
        }

        void ClickCell(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            GridColumn column = ColumnAt(e.ColumnIndex);
            object value = GetValue(e.RowIndex, column);
            if (!Editable(column)) RowCellClick?.Invoke(this, new RowCellClickEventArgs(e, column, e.RowIndex, value));
            else if (column.Column is DataGridViewCheckBoxColumn) SetRowCellValue(e.RowIndex, column, !(value is true));
        }

        void UpdateFooter()
        {
            if (!footer.Visible) return;
            foreach (GridColumn c in Columns)
            {
                Rectangle cell = grid.GetColumnDisplayRectangle(c.Column.Index, false);
                // The footer shows Sum summaries only; Count, Min, Max, Average and Custom items
                // stay blank here, unlike the library.
                c.FooterLabel.Visible = c.SummaryItem.SummaryType == SummaryItemType.Sum && cell.Width > 0;
                if (!c.FooterLabel.Visible) continue;
                c.FooterLabel.Bounds = new Rectangle(cell.X, 1, cell.Width, footer.Height - 2);
                decimal sum = rows.Cast<DataRowView>().Select(r => r[c.FieldName]).Where(v => !(v is DBNull)).Sum(v => Convert.ToDecimal(v));
                c.FooterLabel.Text = FormatInfo.Format(c.SummaryItem.DisplayFormat, sum);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnCollection : Collection<GridColumn>
    {
        public GridColumn this[string fieldName] => Items.FirstOrDefault(c => c.FieldName == fieldName);

        internal void Reset(IEnumerable<GridColumn> columns)
        {
            Items.Clear();
            foreach (GridColumn c in columns) Items.Add(c);
        }
    }

    public class OptionsColumn : BaseOptions
    {
        bool allowEdit = true;

        public bool AllowEdit { get => allowEdit; set => Set(ref allowEdit, value); }
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public class GridColumnSummaryItem : BaseOptions
    {
        SummaryItemType summaryType;
        string displayFormat;

        public SummaryItemType SummaryType { get => summaryType; set => Set(ref summaryType, value); }
        public string DisplayFormat { get => displayFormat; set => Set(ref displayFormat, value); }
    }

    public class GridColumn
    {
        readonly Action changed;
        RepositoryItem columnEdit;

        internal GridColumn(DataColumn source, Action changed)
        {
            this.changed = changed;
            Column = source.DataType == typeof(bool) ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
            Column.Name = Column.HeaderText = source.ColumnName;
            Column.ValueType = source.DataType;
            // Header clicks never sort in this stub, unlike the library, where columns sort by
            // default.
            Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            Column.Tag = this;
            OptionsColumn.Changed = SummaryItem.Changed = changed;
        }

        public string FieldName => Column.Name;
        public bool Visible { get => Column.Visible; set { Column.Visible = value; changed(); } }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public GridColumnSummaryItem SummaryItem { get; } = new GridColumnSummaryItem();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public RepositoryItem ColumnEdit { get => columnEdit; set { columnEdit = value; changed(); } }

        internal DataGridViewColumn Column { get; }
        internal Label FooterLabel { get; } = new Label { TextAlign = ContentAlignment.MiddleRight, BorderStyle = BorderStyle.FixedSingle };

        internal string DisplayText(object value)
        {
            if (columnEdit is RepositoryItemLookUpEdit lookUp) return lookUp.GetDisplayText(value);
            if (columnEdit is RepositoryItemSpinEdit spin && spin.Mask.UseMaskAsDisplayFormat) return FormatInfo.Format(spin.Mask.EditMask, value);
            return DisplayFormat.FormatType == FormatType.None ? null : FormatInfo.Format(DisplayFormat.FormatString, value);
        }

        internal object Bound(object value) => columnEdit is RepositoryItemSpinEdit spin && value != null
            ? Convert.ChangeType(spin.Clamp(Convert.ToDecimal(value)), value.GetType()) : value;
    }
}

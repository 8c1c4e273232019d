// Stands in for DevExpress (XtraEditors.Controls, .Mask, .Repository): editor settings, shared by the editors and the grid's columns.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Each of these enums holds only the members listed here, while the library's enums have many
    /// more.
    /// </summary>
    public enum ButtonPredefines { Combo }
    public enum BorderStyles { Default, NoBorder }
    public enum SearchMode { AutoComplete }
    public enum BestFitMode { None, BestFitResizePopup }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind = ButtonPredefines.Combo) { Kind = kind; }
        public ButtonPredefines Kind { get; }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value)
        {
            Description = description;
            Value = value;
        }

        public string Description { get; }
        public object Value { get; }
        public override string ToString() => Description;
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, int width)
        {
            FieldName = fieldName;
            Width = width;
        }

        public string FieldName { get; }
        public int Width { get; }
    }

    public class ItemCollection<T> : Collection<T>
    {
        internal Action Changed;

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items) Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke();
        }
    }

    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
        public object EditValue { get; }
    }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric }

    public class MaskProperties : BaseOptions
    {
        MaskType maskType;
        string editMask;
        bool useMaskAsDisplayFormat;

        public MaskType MaskType { get => maskType; set => Set(ref maskType, value); }
        public string EditMask { get => editMask; set => Set(ref editMask, value); }
        public bool UseMaskAsDisplayFormat { get => useMaskAsDisplayFormat; set => Set(ref useMaskAsDisplayFormat, value); }

        internal int Decimals
        {
            get
            {
                // Only an "n" or "f" mask followed by digits gives a decimal count here, and any
                // other mask gives 0, while the library accepts many more numeric mask formats.
                Match match = Regex.Match(editMask ?? "", @"^[nNfF](\d+)$");
                return match.Success ? int.Parse(match.Groups[1].Value) : 0;
            }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : BaseOptions, ISupportInitialize
    {
        int initCount;

        public RepositoryItem()
        {
            Appearance.Changed = OnChanged;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public void BeginInit() => initCount++;

        public void EndInit()
        {
            initCount--;
            OnChanged();
        }

        internal override void OnChanged()
        {
            if (initCount == 0) base.OnChanged();
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        int maxLength;
        bool useSystemPasswordChar;
        DefaultBoolean allowNullInput;

        public RepositoryItemTextEdit()
        {
            Mask.Changed = OnChanged;
        }

        public MaskProperties Mask { get; } = new MaskProperties();
        public int MaxLength { get => maxLength; set => Set(ref maxLength, value); }
        public bool UseSystemPasswordChar { get => useSystemPasswordChar; set => Set(ref useSystemPasswordChar, value); }
        public DefaultBoolean AllowNullInput { get => allowNullInput; set => Set(ref allowNullInput, value); }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public ItemCollection<EditorButton> Buttons { get; } = new ItemCollection<EditorButton>();
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        decimal minValue, maxValue, increment = 1;

        public decimal MinValue { get => minValue; set => Set(ref minValue, value); }
        public decimal MaxValue { get => maxValue; set => Set(ref maxValue, value); }
        public decimal Increment { get => increment; set => Set(ref increment, value); }

        internal bool Bounded => minValue != 0 || maxValue != 0;

        internal decimal Clamp(decimal value) => Bounded ? Math.Min(maxValue, Math.Max(minValue, value)) : value;
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption;

        public string Caption { get => caption; set => Set(ref caption, value); }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItem
    {
        BorderStyles borderStyle;

        public BorderStyles BorderStyle { get => borderStyle; set => Set(ref borderStyle, value); }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        int dropDownRows = 7;

        public int DropDownRows { get => dropDownRows; set => Set(ref dropDownRows, value); }
    }

    public class RepositoryItemImageComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemImageComboBox()
        {
            Items.Changed = OnChanged;
        }

        public ItemCollection<ImageComboBoxItem> Items { get; } = new ItemCollection<ImageComboBoxItem>();
    }

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        object dataSource;
        string displayMember, valueMember, nullText = "";
        BestFitMode bestFitMode;

        public RepositoryItemLookUpEdit()
        {
            Columns.Changed = OnChanged;
        }

        public ItemCollection<LookUpColumnInfo> Columns { get; } = new ItemCollection<LookUpColumnInfo>();
        public object DataSource { get => dataSource; set => Set(ref dataSource, value); }
        public string DisplayMember { get => displayMember; set => Set(ref displayMember, value); }
        public string ValueMember { get => valueMember; set => Set(ref valueMember, value); }
        public string NullText { get => nullText; set => Set(ref nullText, value); }
        public BestFitMode BestFitMode { get => bestFitMode; set => Set(ref bestFitMode, value); }
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool PopupSizeable { get; set; } = true;
        public SearchMode SearchMode { get; set; }

        /// <summary>
        /// Only a DataTable source gives rows in this stub, so a list or any other source leaves
        /// every value showing NullText, unlike the library, which accepts lists too.
        /// </summary>
        internal DataRow[] Rows => dataSource is DataTable table ? table.Select() : new DataRow[0];

        internal static object Field(DataRow row, string name) => name != null && row.Table.Columns.Contains(name) ? row[name] : null;

        internal string RowText(DataRow row) => Convert.ToString(Field(row, displayMember));

        internal int IndexOf(DataRow[] rows, object value) => BaseEdit.IndexOf(rows.Select(r => Field(r, valueMember)), value);

        internal string GetDisplayText(object value)
        {
            DataRow[] rows = Rows;
            int index = IndexOf(rows, value);
            return index < 0 ? nullText : RowText(rows[index]);
        }
    }
}

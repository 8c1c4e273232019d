// Stands in for DevExpress (XtraEditors): the value editors, each a Windows Forms control hosted in a BaseEdit.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public abstract class BaseEdit : Control
    {
        readonly RepositoryItem properties;
        object editValue;
        bool showing;

        protected BaseEdit(RepositoryItem properties)
        {
            this.properties = properties;
            properties.Changed = ApplyProperties;
            SetStyle(ControlStyles.Selectable, false);
            Inner.Dock = DockStyle.Fill;
            Controls.Add(Inner);
        }

        public event EventHandler EditValueChanged;

        public RepositoryItem Properties => properties;

        public object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                Quietly(ShowValue);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public override string Text { get => Inner.Text; set => Inner.Text = value; }

        protected abstract Control Inner { get; }

        protected virtual void Apply() { }

        protected abstract void ShowValue();

        protected void UserChanged(object value)
        {
            if (showing || Equals(editValue, value)) return;
            editValue = value;
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnGotFocus(EventArgs e) => Inner.Focus();

        internal static int IndexOf(IEnumerable<object> values, object value)
        {
            int index = 0;
            foreach (object item in values)
            {
                if (Same(item, value)) return index;
                index++;
            }
            return -1;
        }

        static bool Same(object a, object b)
        {
            if (a == null || b == null) return false;
            if (Equals(a, b)) return true;
            try { return Convert.ToDecimal(a) == Convert.ToDecimal(b); }
            catch { return false; }
        }

        void ApplyProperties() => Quietly(() => { properties.Appearance.Apply(Inner); Apply(); ShowValue(); });

        void Quietly(Action action)
        {
            showing = true;
            try { action(); }
            finally { showing = false; }
        }
    }

    public class TextEdit : BaseEdit
    {
        readonly TextBox box = new TextBox();

        public TextEdit() : base(new RepositoryItemTextEdit())
        {
            box.TextChanged += (s, e) => UserChanged(box.Text);
        }

        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        protected override Control Inner => box;

        protected override void Apply()
        {
            box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            box.UseSystemPasswordChar = Properties.UseSystemPasswordChar;
        }

        protected override void ShowValue() => box.Text = Convert.ToString(EditValue);
    }

    public class SpinEdit : BaseEdit
    {
        readonly SpinBox box = new SpinBox { Minimum = decimal.MinValue, Maximum = decimal.MaxValue };

        public SpinEdit() : base(new RepositoryItemSpinEdit())
        {
            box.ValueChanged += (s, e) => UserChanged(box.Value);
            box.TextChanged += (s, e) =>
            {
                if (box.Text == "" && Properties.AllowNullInput == DefaultBoolean.True) UserChanged(null);
            };
        }

        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;

        public decimal Value { get => EditValue == null ? 0 : Convert.ToDecimal(EditValue); set => EditValue = value; }

        protected override Control Inner => box;

        protected override void Apply()
        {
            RepositoryItemSpinEdit p = Properties;
            box.Minimum = p.Bounded ? p.MinValue : decimal.MinValue;
            box.Maximum = p.Bounded ? p.MaxValue : decimal.MaxValue;
            box.Increment = p.Increment;
            box.DecimalPlaces = p.Mask.Decimals;
            box.ThousandsSeparator = (p.Mask.EditMask ?? "").StartsWith("n", StringComparison.OrdinalIgnoreCase);
        }

        protected override void ShowValue()
        {
            if (EditValue == null) box.Text = "";
            else box.Value = Properties.Clamp(Value);
        }

        /// <summary>
        /// Mono's NumericUpDown leaves its text marked as its own when it writes the text the box already shows,
        /// so the next character typed would not count as the user's edit.
        /// </summary>
        class SpinBox : NumericUpDown
        {
            protected override void UpdateEditText()
            {
                base.UpdateEditText();
                ChangingText = false;
            }
        }
    }

    public class DateEdit : BaseEdit
    {
        readonly DateTimePicker picker = new DateTimePicker { CustomFormat = " " };

        public DateEdit() : base(new RepositoryItemDateEdit())
        {
            picker.ValueChanged += (s, e) => UserChanged(picker.Value);
            ShowValue();
        }

        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;

        public DateTime DateTime { get => EditValue is DateTime date ? date : DateTime.MinValue; set => EditValue = value; }

        protected override Control Inner => picker;

        protected override void ShowValue()
        {
            picker.Format = EditValue is DateTime ? DateTimePickerFormat.Short : DateTimePickerFormat.Custom;
            if (EditValue is DateTime date) picker.Value = date;
        }
    }

    public class CheckEdit : BaseEdit
    {
        readonly CheckBox box = new CheckBox();

        public CheckEdit() : base(new RepositoryItemCheckEdit())
        {
            box.CheckedChanged += (s, e) => UserChanged(box.Checked);
            EditValue = false;
        }

        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

        public bool Checked { get => EditValue is true; set => EditValue = value; }

        protected override Control Inner => box;

        protected override void Apply() => box.Text = Properties.Caption;

        protected override void ShowValue() => box.Checked = Checked;
    }

    public class HyperLinkEdit : BaseEdit
    {
        readonly LinkLabel link = new LinkLabel { AutoSize = true, BorderStyle = BorderStyle.Fixed3D };

        public HyperLinkEdit() : base(new RepositoryItemHyperLinkEdit())
        {
            link.Dock = DockStyle.None;
            // Only OpenLink is raised here. DevExpress's HyperLinkEdit also opens the link itself
            // when the handler leaves the event unhandled, which this stub never does.
            link.LinkClicked += (s, e) => OpenLink?.Invoke(this, new OpenLinkEventArgs(EditValue));
        }

        public event OpenLinkEventHandler OpenLink;

        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;

        protected override Control Inner => link;

        protected override void Apply() => link.BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? BorderStyle.None : BorderStyle.Fixed3D;

        protected override void ShowValue() => link.Text = Convert.ToString(EditValue);
    }

    public class ImageComboBoxEdit : BaseEdit
    {
        readonly ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public ImageComboBoxEdit() : base(new RepositoryItemImageComboBox())
        {
            box.SelectedIndexChanged += (s, e) => UserChanged(box.SelectedIndex < 0 ? null : Properties.Items[box.SelectedIndex].Value);
        }

        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;

        protected override Control Inner => box;

        /// <summary>
        /// This stub draws no item images, only the list's text, while DevExpress's
        /// ImageComboBoxEdit can show an image beside each item.
        /// </summary>
        protected override void Apply()
        {
            box.Items.Clear();
            box.Items.AddRange(Properties.Items.ToArray());
            box.MaxDropDownItems = Properties.DropDownRows;
        }

        protected override void ShowValue() => box.SelectedIndex = IndexOf(Properties.Items.Select(i => i.Value), EditValue);
    }

    public class LookUpEdit : BaseEdit
    {
        readonly ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DrawMode = DrawMode.OwnerDrawFixed };
        DataRow[] rows = new DataRow[0];
        int[] widths = new int[0];

        public LookUpEdit() : base(new RepositoryItemLookUpEdit())
        {
            box.SelectedIndexChanged += (s, e) => UserChanged(box.SelectedIndex < 0 ? null : RepositoryItemLookUpEdit.Field(rows[box.SelectedIndex], Properties.ValueMember));
            box.DrawItem += DrawItem;
        }

        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;

        protected override Control Inner => box;

        protected override void Apply()
        {
            RepositoryItemLookUpEdit p = Properties;
            rows = p.Rows;
            box.Items.Clear();
            box.Items.AddRange(rows.Select(p.RowText).ToArray());
            box.MaxDropDownItems = p.DropDownRows;
            widths = p.Columns.Select(c => c.Width > 0 && p.BestFitMode == BestFitMode.None ? c.Width
                : rows.Select(r => TextRenderer.MeasureText(Convert.ToString(RepositoryItemLookUpEdit.Field(r, c.FieldName)), Font).Width + 8).DefaultIfEmpty(0).Max()).ToArray();
            box.DropDownWidth = Math.Max(1, Math.Max(Width, widths.Sum()));
        }

        protected override void ShowValue() => box.SelectedIndex = Properties.IndexOf(rows, EditValue);

        /// <summary>
        /// Each row is drawn as one line of columns with no header row, while DevExpress's
        /// LookUpEdit shows column captions above the rows by default.
        /// </summary>
        void DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            Rectangle bounds = e.Bounds;
            if (e.Index < 0 || (e.State & DrawItemState.ComboBoxEdit) != 0 || widths.Length == 0)
            {
                string text = e.Index < 0 ? Properties.NullText : box.Items[e.Index].ToString();
                TextRenderer.DrawText(e.Graphics, text, e.Font, bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                return;
            }
            for (int i = 0; i < widths.Length; i++)
            {
                string text = Convert.ToString(RepositoryItemLookUpEdit.Field(rows[e.Index], Properties.Columns[i].FieldName));
                TextRenderer.DrawText(e.Graphics, text, e.Font, new Rectangle(bounds.X, bounds.Y, widths[i], bounds.Height), e.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                bounds.X += widths[i];
            }
        }
    }
}

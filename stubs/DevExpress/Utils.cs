// Stands in for DevExpress (DevExpress.Utils, DevExpress.Data): appearance, formats, option change notices and the shared enums.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
    /// <summary>
    /// This stub has no Near, unlike DevExpress, which has Default, Near, Center and Far.
    /// </summary>
    public enum HorzAlignment { Default, Center, Far }
    public enum WordWrap { Default, Wrap }
    public enum FormatType { None, Numeric }

    public abstract class BaseOptions
    {
        internal Action Changed;

        internal virtual void OnChanged() => Changed?.Invoke();

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            OnChanged();
        }
    }

    public class AppearanceObject : BaseOptions
    {
        Font font;
        Color foreColor, backColor;

        public AppearanceObject()
        {
            TextOptions = new TextOptions { Changed = OnChanged };
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; }
        public Font Font { get => font; set { Options.UseFont = true; Set(ref font, value); } }
        public Color ForeColor { get => foreColor; set { Options.UseForeColor = true; Set(ref foreColor, value); } }
        public Color BackColor { get => backColor; set { Options.UseBackColor = true; Set(ref backColor, value); } }

        internal void Apply(Control control)
        {
            if (Options.UseFont) control.Font = font;
            if (Options.UseForeColor) control.ForeColor = foreColor;
            if (Options.UseBackColor) control.BackColor = backColor;
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
    }

    public class TextOptions : BaseOptions
    {
        HorzAlignment hAlignment;
        WordWrap wordWrap;

        public HorzAlignment HAlignment { get => hAlignment; set => Set(ref hAlignment, value); }
        public WordWrap WordWrap { get => wordWrap; set => Set(ref wordWrap, value); }

        internal TextFormatFlags Flags(bool wrap)
        {
            TextFormatFlags flags = hAlignment == HorzAlignment.Far ? TextFormatFlags.Right
                : hAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
            return flags | TextFormatFlags.NoPadding | (wrap || wordWrap == WordWrap.Wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
        }
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }

        internal static string Format(string format, object value)
        {
            if (string.IsNullOrEmpty(format) || value is DBNull) return Convert.ToString(value);
            return format.Contains("{") ? string.Format(format, value) : value is IFormattable f ? f.ToString(format, null) : Convert.ToString(value);
        }
    }
}

namespace DevExpress.Data
{
    /// <summary>
    /// Only None and Sum exist in this stub, unlike DevExpress, which also has Count, Min, Max,
    /// Average and Custom.
    /// </summary>
    public enum SummaryItemType { None, Sum }
}

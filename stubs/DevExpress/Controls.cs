// Stands in for DevExpress (XtraEditors, XtraTab): label, group box, tab control and message box.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// DevExpress's LabelAutoSizeMode also has a Horizontal member, which this stub lacks.
    /// </summary>
    public enum LabelAutoSizeMode { Default, None, Vertical }

    public class LabelControl : Control
    {
        LabelAutoSizeMode autoSizeMode;

        public LabelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, false);
            Appearance.Changed = () => { Appearance.Apply(this); FitSize(); Invalidate(); };
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public LabelAutoSizeMode AutoSizeMode { get => autoSizeMode; set { autoSizeMode = value; FitSize(); } }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitSize();
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitSize();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, Flags);
        }

        TextFormatFlags Flags => Appearance.TextOptions.Flags(autoSizeMode == LabelAutoSizeMode.Vertical);

        void FitSize()
        {
            if (autoSizeMode == LabelAutoSizeMode.Vertical)
                Height = TextRenderer.MeasureText(Text, Font, new Size(Width, 0), Flags).Height;
            else if (autoSizeMode != LabelAutoSizeMode.None)
                Size = TextRenderer.MeasureText(Text, Font, Size.Empty, Flags);
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var form = new XtraMessageBoxForm(text, caption, buttons, icon))
                return form.ShowDialog();
        }
    }

    public class XtraMessageBoxForm : Form
    {
        public XtraMessageBoxForm(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Icon image = icon == MessageBoxIcon.Error ? SystemIcons.Error : icon == MessageBoxIcon.Warning ? SystemIcons.Warning
                : icon == MessageBoxIcon.Question ? SystemIcons.Question : icon == MessageBoxIcon.Information ? SystemIcons.Information : null;
            if (image != null) Controls.Add(new PictureBox { Image = image.ToBitmap(), Bounds = new Rectangle(12, 12, 32, 32) });
            int left = image == null ? 12 : 56;
            Size size = TextRenderer.MeasureText(text, Font, new Size(400, 0), TextFormatFlags.WordBreak);
            Controls.Add(new Label { Text = text, Bounds = new Rectangle(left, 12, size.Width + 4, size.Height + 4) });
            DialogResult[] results = Results(buttons);
            int width = Math.Max(left + size.Width + 16, results.Length * 81 + 12);
            int top = Math.Max(size.Height, 32) + 24;
            for (int i = 0; i < results.Length; i++)
            {
                var button = new Button { Text = results[i].ToString(), DialogResult = results[i], Bounds = new Rectangle(width - (results.Length - i) * 81, top, 75, 23) };
                Controls.Add(button);
                if (i == 0) AcceptButton = button;
                CancelButton = button;
            }
            ClientSize = new Size(width, top + 35);
        }

        static DialogResult[] Results(MessageBoxButtons buttons)
        {
            // Only YesNo gets its own buttons here; any other value, such as OKCancel, shows a
            // single OK button, whereas DevExpress's XtraMessageBox shows the buttons requested.
            switch (buttons)
            {
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                default: return new[] { DialogResult.OK };
            }
        }
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        XtraTabPage selected;

        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set => SelectedTab = selected = value;
        }

        public void BeginInit() { }

        public void EndInit()
        {
            if (selected != null) SelectedTab = selected;
        }
    }
}

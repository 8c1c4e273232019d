// Stands in for DevExpress (XtraEditors.DXErrorProvider): validation rules checked on demand, failures marked by an ErrorProvider.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public abstract class ValidationRule
    {
        public string ErrorText { get; set; }

        public abstract bool Validate(Control control, object value);
    }

    public class DXValidationProvider : Component, ISupportInitialize
    {
        readonly Dictionary<Control, ValidationRule> rules = new Dictionary<Control, ValidationRule>();
        readonly ErrorProvider errors = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };

        public DXValidationProvider(IContainer container)
        {
            container.Add(this);
        }

        public void SetValidationRule(Control control, ValidationRule rule) => rules[control] = rule;

        public bool Validate()
        {
            bool valid = true;
            foreach (KeyValuePair<Control, ValidationRule> pair in rules)
            {
                object value = pair.Key is BaseEdit edit ? edit.EditValue : pair.Key.Text;
                bool ok = pair.Value.Validate(pair.Key, value);
                // Failures are marked with the WinForms ErrorProvider, set never to blink, rather
                // than with the library's own error icons.
                errors.SetError(pair.Key, ok ? "" : pair.Value.ErrorText);
                valid &= ok;
            }
            return valid;
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) errors.Dispose();
            base.Dispose(disposing);
        }
    }
}

/*
 * Defines validation rules for the DevExpress error provider: each constructor sets ErrorText, and
 * Validate tests the editor's value. Each rule first turns the value into text with
 * Convert.ToString, so null and DBNull reach the test as an empty string.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Pelmeto
{
    /// <summary>
    /// Pole nie może być puste
    /// </summary>
    public sealed class VrNiePuste : ValidationRule
    {
        public VrNiePuste()
        {
            ErrorText = "Pole nie może być puste";
        }

        public override bool Validate(Control control, object value)
        {
            // Whitespace-only input fails, because the trimmed text has length 0.
            return Convert.ToString(value).Trim().Length > 0;
        }
    }

    /// <summary>
    /// Adres e-mail; pusty tylko gdy dozwolony
    /// </summary>
    public sealed class VrEmail : ValidationRule
    {
        readonly bool pustyDozwolony;

        public VrEmail(bool pustyDozwolony)
        {
            this.pustyDozwolony = pustyDozwolony;
            ErrorText = "Nieprawidłowy adres e-mail";
        }

        public override bool Validate(Control control, object value)
        {
            string text = Convert.ToString(value).Trim();
            return (pustyDozwolony && text.Length == 0) || Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }

    /// <summary>
    /// Liczba całkowita
    /// </summary>
    public sealed class VrLiczbaInt : ValidationRule
    {
        public VrLiczbaInt()
        {
            ErrorText = "Wymagana liczba całkowita";
        }

        public override bool Validate(Control control, object value)
        {
            int number;
            // TryParse accepts a leading sign but no decimal point, so "-12" passes. "1.5" fails,
            // as does "3000000000", which is beyond the Int32 range.
            return int.TryParse(Convert.ToString(value).Trim(), out number);
        }
    }

    /// <summary>
    /// Istniejący katalog
    /// </summary>
    public sealed class VrDirExists : ValidationRule
    {
        public VrDirExists()
        {
            ErrorText = "Katalog nie istnieje";
        }

        public override bool Validate(Control control, object value)
        {
            // No trimming here; an empty value fails, and a relative path is checked against the
            // process's current directory.
            return Directory.Exists(Convert.ToString(value));
        }
    }

    /// <summary>
    /// Wybrana pozycja listy inna niż pusta i 0
    /// </summary>
    public sealed class VrNieZerowyIndeksLookUp : ValidationRule
    {
        public VrNieZerowyIndeksLookUp(string message)
        {
            ErrorText = message;
        }

        public override bool Validate(Control control, object value)
        {
            string text = Convert.ToString(value);
            // The key is compared as text, so a missing value and key 0 both fail, while "-1" or
            // "00" pass.
            return text.Length > 0 && text != "0";
        }
    }
}

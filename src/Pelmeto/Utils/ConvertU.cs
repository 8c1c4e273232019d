using System;
using System.Globalization;

namespace Pelmeto.Utils
{
    public sealed class ConvertU
    {
        /// <summary>
        /// Liczba jako literał SQL, niezależnie od ustawień regionalnych
        /// </summary>
        public static string ToSqlNumber(object value)
        {
            return Convert.ToDecimal(value).ToString(CultureInfo.InvariantCulture);
        }
    }
}

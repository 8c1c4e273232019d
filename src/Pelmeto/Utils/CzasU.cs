using System;
using System.Globalization;
using DevExpress.XtraEditors;

namespace Pelmeto.Utils
{
    /// <summary>
    /// Daty i okresy
    /// </summary>
    public sealed class CzasU
    {
        /// <summary>
        /// Data zapisana jako rrrrMMdd
        /// </summary>
        public static DateTime StrToData(string text)
        {
            return DateTime.ParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Cały rok, przesunięty o years lat od bieżącego
        /// </summary>
        public static void SetOkresRok(DateEdit from, DateEdit to, int years)
        {
            int year = DateTime.Today.Year + years;
            from.DateTime = new DateTime(year, 1, 1);
            to.DateTime = new DateTime(year, 12, 31);
        }
    }
}

using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Pelmeto.Utils
{
    /// <summary>
    /// Słowniki bazy firmy
    /// </summary>
    public class GeneralUtils
    {
        /// <summary>
        /// Kolumny słownika grup towarów
        /// </summary>
        public enum RetrieveMode { Id, Group }

        /// <summary>
        /// Tabele bazy firmy: adresy, dokumenty, kontrahenci, grupy towarów
        /// </summary>
        public enum SqlDataKind { Text, Integer, Address, Percent }

        public static readonly GeneralUtils c = new GeneralUtils();

        /// <summary>
        /// Nazwa kolumny wyniku dla danego rodzaju
        /// </summary>
        public static string Get(RetrieveMode mode)
        {
            // Only Group is renamed, to "Grupa"; Id gives "Id" from the enum name, so renaming
            // that member renames the column.
            return mode == RetrieveMode.Group ? "Grupa" : mode.ToString();
        }

        /// <summary>
        /// Kolejny identyfikator tabeli z licznika ins_ident
        /// </summary>
        public static int idNext(string table)
        {
            // The increment and the read are one statement, so two callers never get the same
            // value.
            return MsSqlU.ExeComToInt("update ins_ident set ido_wartosc = ido_wartosc + 1 output inserted.ido_wartosc where ido_nazwa = '" + table + "'");
        }

        /// <summary>
        /// Wypełnia listę przyczynami korekty; pierwsza pozycja (0) ma tekst firstText
        /// </summary>
        public void PrzyczynyKorektyToLookUp(LookUpEdit edit, string nullText, string firstText)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Nazwa", typeof(string));
            MsSqlU.ExeComToDataTable("select pk_Id as Id, pk_Nazwa as Nazwa from sl_PrzyczynaKorekty order by pk_Nazwa", table);
            DataRow first = table.NewRow();
            first["Id"] = 0;
            first["Nazwa"] = firstText;
            // The first-text row is inserted after the query fills the table, at index 0, so it
            // stays above the name-sorted reasons. Its Id 0 is the value EditValue selects.
            table.Rows.InsertAt(first, 0);
            edit.Properties.DataSource = table;
            edit.Properties.DisplayMember = "Nazwa";
            edit.Properties.ValueMember = "Id";
            edit.Properties.Columns.Clear();
            edit.Properties.Columns.Add(new LookUpColumnInfo("Nazwa", 0));
            edit.Properties.NullText = nullText;
            edit.EditValue = 0;
        }
    }
}

/*
 * Runs SQL text over one shared static connection, which Program.Start opens before any call.
 * Database errors are caught and shown in an error message box, and the caller gets false, null or
 * the table as far as it was filled. ExeComToObject underlies the scalar helpers and Fill
 * underlies the table helpers, so those helpers differ only in how they shape the result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Pelmeto.Utils
{
    /// <summary>
    /// Polecenia SQL na połączeniu z bazą firmy; błąd pokazuje komunikat
    /// </summary>
    public class MsSqlU
    {
        /// <summary>
        /// None of these methods open or close the connection, so it must already be open when any
        /// of them runs.
        /// </summary>
        public static SqlConnection Connection { get; set; }

        public static bool ExeCom(string sql)
        {
            try
            {
                using (SqlCommand command = new SqlCommand(sql, Connection))
                    command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MsgU.ErrorStandart(ex.Message);
                return false;
            }
        }

        public static object ExeComToObject(string sql)
        {
            try
            {
                using (SqlCommand command = new SqlCommand(sql, Connection))
                    return command.ExecuteScalar() ?? DBNull.Value;
            }
            catch (Exception ex)
            {
                MsgU.ErrorStandart(ex.Message);
                return null;
            }
        }

        public static string ExeComToString(string sql)
        {
            return Convert.ToString(ExeComToObject(sql));
        }

        public static int ExeComToInt(string sql)
        {
            object value = ExeComToObject(sql);
            // Failure, no row and NULL all give 0, the same as a stored 0; ExeComToString likewise
            // turns null and DBNull into an empty string.
            return value == null || value is DBNull ? 0 : Convert.ToInt32(value);
        }

        public static DataTable ExeComToDataTable(string sql)
        {
            return ExeComToDataTable(sql, new DataTable());
        }

        public static DataTable ExeComToDataTable(string sql, DataTable table)
        {
            // The table is returned even when Fill failed, so it may be empty or hold only the
            // rows read before the error.
            Fill(sql, table);
            return table;
        }

        public static DataRow ExeComToDataRow(string sql)
        {
            DataTable table = ExeComToDataTable(sql);
            // Gives null both when the query returns no rows and when it fails.
            return table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        public static bool ExeComToGrid(string sql, GridControl grid, bool check)
        {
            DataTable table = new DataTable();
            // Added before Fill, so the query's columns follow it, and rows the adapter adds start
            // unticked through DefaultValue false.
            if (check)
                table.Columns.Add("WYBRANO", typeof(bool)).DefaultValue = false;
            if (!Fill(sql, table))
                return false;
            grid.DataSource = table;
            // Only WYBRANO may be edited, which lets the user tick rows without changing data;
            // with check false, no column is editable.
            foreach (GridColumn column in (grid.MainView as GridView).Columns)
                column.OptionsColumn.AllowEdit = column.FieldName == "WYBRANO";
            return true;
        }

        static bool Fill(string sql, DataTable table)
        {
            try
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sql, Connection))
                    adapter.Fill(table);
                return true;
            }
            catch (Exception ex)
            {
                MsgU.ErrorStandart(ex.Message);
                return false;
            }
        }
    }
}

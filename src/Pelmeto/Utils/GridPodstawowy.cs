/*
 * Grid whose main view is made read-only at construction. ColCheckCheckAll writes true to the
 * WYBRANO column of every row, so DataSource must be a DataTable with that column.
 */
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Pelmeto.Utils
{
    /// <summary>
    /// Siatka tylko do odczytu, z kolumną wyboru WYBRANO
    /// </summary>
    public class GridPodstawowy : GridControl
    {
        public bool MeniWidok { get; set; }
        public bool NumberDirectAsc { get; set; }

        public GridPodstawowy()
        {
            (MainView as GridView).OptionsBehavior.Editable = false;
        }

        public void ColCheckCheckAll()
        {
            foreach (DataRow row in (DataSource as DataTable).Rows)
                row["WYBRANO"] = true;
        }
    }
}

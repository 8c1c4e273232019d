/*
 * Sealed subclass of MsSqlU that adds only a parameterless constructor.
 */
using Microsoft.Win32;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using Pelmeto.Utils;

public sealed class MsSqlHelper : MsSqlU {
    public MsSqlHelper() {
    }
}

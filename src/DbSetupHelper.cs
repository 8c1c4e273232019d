/*
 * Prepares and upgrades the application's database and fills DevExpress grids and lookup editors
 * from it. EnsureSettings runs a first-time sequence only when a probe query returns DBNull. That
 * sequence imports default rows from an XML file next to the executable and ends in the same
 * upgrade chain that CheckAppVersion reaches through ApplyUpgrade, after it compares the stored
 * UsWersja text with the executing assembly's version. The three document loaders all follow the
 * same order: save layout, query, bind, format, attach a payer lookup, restore layout, focus.
 * Layouts are kept as Base64 text by SaveGridLayout and RestoreGridLayout. Every statement is
 * assembled from StringResources.DecryptString fragments plus schema names and run through MsSqlU.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using Pelmeto.Utils;

/// <summary>
/// The class has no fields, so each method depends only on its arguments, the database reached
/// through MsSqlU, and the resource strings.
/// </summary>
internal sealed class DbSetupHelper {

    /// <summary>
    /// Stores the view's layout under the numeric value of layoutKind in the
    /// AppConstants.Zzzqa_Kfpz_Grid table. RestoreGridLayout reads it back with the same key, so
    /// both calls must use the same layoutKind.
    /// </summary>
    public static void SaveGridLayout(AppConstants layoutKind, GridView view) {
        MemoryStream memoryStream = new MemoryStream();
        view.SaveLayoutToStream(memoryStream);
        // The rewind is required: SaveLayoutToStream leaves the position at the end, and reading
        // from there would copy no bytes into the array.
        memoryStream.Seek(0, SeekOrigin.Begin);
        byte[] bytes = new byte[memoryStream.Length];
        // The stream length is cast to int, so the serialised layout is assumed to stay under
        // int.MaxValue bytes.
        int numBytesToRead = (int) memoryStream.Length;
        memoryStream.Read(bytes, 0, numBytesToRead);
        // Base64 turns the binary layout into letters, digits, '+', '/' and '=', none of which is
        // a quote character, so it can be concatenated straight into the statement text.
        string layout = Convert.ToBase64String(bytes);
        // The (int) cast puts the enum's number, not its name, into the statement.
        // RestoreGridLayout uses the same cast, so the stored key stays stable even if the enum
        // member is renamed.
        string sql = StringResources.DecryptString(-1848788353) + AppConstants.Zzzqa_Kfpz_Grid +
            StringResources.DecryptString(-1848796866) + (int)layoutKind +
            StringResources.DecryptString(-1848802484) + layout +
            StringResources.DecryptString(-1848796916);
        // The result of ExeCom is discarded, so a failed save is silent and callers carry on to
        // reload the grid.
        MsSqlU.ExeCom(sql);
    }

    /// <summary>
    /// Reverse of SaveGridLayout: fetches the Base64 text stored for layoutKind and table
    /// Zzzqa_Kfpz_Grid, decodes it into a stream and applies it to the view.
    /// </summary>
    public static void RestoreGridLayout(AppConstants layoutKind, GridView view) {
        // Any exception is swallowed, leaving the view with the layout it already had. This covers
        // the query, text that is not valid Base64, and a layout the view rejects.
        try {
            string sql = StringResources.DecryptString(-1848796699) + (int)layoutKind +
                StringResources.DecryptString(-1848794863) + AppConstants.Zzzqa_Kfpz_Grid +
                StringResources.DecryptString(-1848796683);
            string layout = MsSqlU.ExeComToString(sql);
            byte[] bytes = Convert.FromBase64String(layout);
            MemoryStream stream = new MemoryStream();
            stream.Write(bytes, 0, bytes.Length);
            // The rewind after Write is required; otherwise RestoreLayoutFromStream would start
            // reading at the end of the stream and find nothing.
            stream.Seek(0, SeekOrigin.Begin);
            view.RestoreLayoutFromStream(stream);
        } catch {
        }
    }

    /// <summary>
    /// First-time initialisation. Nothing happens unless the probe returns DBNull. When it does:
    /// the first command runs, defaults are imported, then a command built from every
    /// SettingsFields column runs. Only if that command succeeds do the encoded-key write, the
    /// version write, the 30-day entry, the grid-table commands and UpgradeFromVersion10 follow, in
    /// that order.
    /// </summary>
    public static void EnsureSettings() {
        string sql = StringResources.DecryptString(-1848796725) +
            AppConstants.Zzzqa_Kfpz_Ustawienia +
            StringResources.DecryptString(-1848796766);
        object existing = MsSqlU.ExeComToObject(sql);
        // Only DBNull.Value passes this test. A null reference or any real value skips the whole
        // block, which keeps a database that already answers the probe from being initialised
        // twice.
        if (existing is DBNull) {
            // The string form of Pelmeto.tu.EnableFlag.Disabled also appears in
            // ImportDefaultSettings, as both a command suffix and the bulk-copy destination name,
            // so those uses must stay in agreement with this command.
            sql = StringResources.DecryptString(-1848796755) + Pelmeto.tu.EnableFlag.Disabled +
                StringResources.DecryptString(-1848796800) + Pelmeto.tu.EnableFlag.Disabled +
                StringResources.DecryptString(-1848797087) + Pelmeto.tu.SettingKind.None +
                StringResources.DecryptString(-1848797079) + Pelmeto.tu.SettingKind.Print +
                StringResources.DecryptString(-1848797057) + Pelmeto.tu.SettingKind.Key +
                StringResources.DecryptString(-1848797057) + Pelmeto.tu.SettingKind.Number +
                StringResources.DecryptString(-1848797096) + Pelmeto.tu.SettingKind.None +
                StringResources.DecryptString(-1848797184) + Pelmeto.tu.SettingKind.None +
                StringResources.DecryptString(-1848797161);
            MsSqlU.ExeCom(sql);
            // Defaults are imported before the later commands run. ImportDefaultSettings swallows
            // its own failures, so a missing or broken XML file does not stop the sequence.
            ImportDefaultSettings();
            // The command lists UsId and each of the other SettingsFields columns. Its success
            // result is the gate for everything else in this block; on false, only the first
            // command and the imported defaults have been applied.
            sql = StringResources.DecryptString(-1848796959) + AppConstants.Zzzqa_Kfpz_Ustawienia +
                StringResources.DecryptString(-1848797087) + DataSchema.SettingsFields.UsId +
                StringResources.DecryptString(-1848796939) + DataSchema.SettingsFields.UsKatalog +
                StringResources.DecryptString(-1848796974) + DataSchema.SettingsFields.UsSposobDruku +
                StringResources.DecryptString(-1848797009) + DataSchema.SettingsFields.UsLicKlucz +
                StringResources.DecryptString(-1848796974) + DataSchema.SettingsFields.UsLicNr +
                StringResources.DecryptString(-1848796974) + DataSchema.SettingsFields.UsLicEmail +
                StringResources.DecryptString(-1848797057) + DataSchema.SettingsFields.UsLicKodPt +
                StringResources.DecryptString(-1848797055) + DataSchema.SettingsFields.UsLicMiejsc +
                StringResources.DecryptString(-1848797029) + DataSchema.SettingsFields.UsLicNazwa +
                StringResources.DecryptString(-1848796974) + DataSchema.SettingsFields.UsLicNip +
                StringResources.DecryptString(-1848776843) + DataSchema.SettingsFields.UsLicNrDomu +
                StringResources.DecryptString(-1848776881) + DataSchema.SettingsFields.UsLicNrLokalu +
                StringResources.DecryptString(-1848776881) + DataSchema.SettingsFields.UsLicTel +
                StringResources.DecryptString(-1848776881) + DataSchema.SettingsFields.UsLicUlica +
                StringResources.DecryptString(-1848797029) + DataSchema.SettingsFields.UsLicPoczta +
                StringResources.DecryptString(-1848797029) + DataSchema.SettingsFields.UsWersja +
                StringResources.DecryptString(-1848776919) + DataSchema.SettingsFields.UsId +
                StringResources.DecryptString(-1848797184) + DataSchema.SettingsFields.UsId +
                StringResources.DecryptString(-1848797161);
            if (MsSqlU.ExeCom(sql)) {
                // The resource text is parsed with NumberStyles.HexNumber. Text that is not
                // hexadecimal throws FormatException, and nothing in this method catches it. With
                // this style, an eight-digit value above 7FFFFFFF becomes a negative int instead
                // of overflowing.
                int keyValue = int.Parse(StringResources.DecryptString(-1848776942), System.Globalization.NumberStyles.HexNumber);
                // The number is passed through PasswordCipher.ZaKoduj before being concatenated,
                // so only its encoded form appears in the statement touching UsLicKlucz and
                // UsLicNr.
                sql = StringResources.DecryptString(-1848802131) + AppConstants.Zzzqa_Kfpz_Ustawienia +
                    StringResources.DecryptString(-1848797087) + DataSchema.SettingsFields.UsLicKlucz +
                    StringResources.DecryptString(-1848801380) + DataSchema.SettingsFields.UsLicNr +
                    StringResources.DecryptString(-1848776735) + PasswordCipher.ZaKoduj(keyValue.ToString()) +
                    StringResources.DecryptString(-1848796766);
                MsSqlU.ExeCom(sql);
                // Writes UsWersja for the UsId row. UpgradeFromVersion10 at the end of this block
                // writes UsWersja again later, so this is not the final stored value.
                sql = StringResources.DecryptString(-1848788353) + AppConstants.Zzzqa_Kfpz_Ustawienia +
                    StringResources.DecryptString(-1848788403) + DataSchema.SettingsFields.UsWersja +
                    StringResources.DecryptString(-1848776716) + DataSchema.SettingsFields.UsId +
                    StringResources.DecryptString(-1848794646);
                MsSqlU.ExeCom(sql);
                sql = StringResources.DecryptString(-1848787500);
                // licenseValue.ToString() is called below, so a null result here would throw
                // NullReferenceException, which EnsureSettings does not catch.
                object licenseValue = MsSqlU.ExeComToObject(sql);
                sql = StringResources.DecryptString(-1848776756);
                // The count is turned into the next number for the following command: a count of 3
                // gives 4, and an empty result of 0 gives 1.
                int count = MsSqlU.ExeComToInt(sql);
                // The encoded payload is licenseValue's text followed by today's local date plus
                // 30 days, formatted with a resource format string. For example, from day 1 of a
                // 31-day month the date is day 31 of that month.
                sql = StringResources.DecryptString(-1848776780) + (count + 1) +
                    StringResources.DecryptString(-1848777180) +
                    PasswordCipher.ZaKoduj(licenseValue.ToString() +
                    DateTime.Today.AddDays(30).ToString(StringResources.DecryptString(-1848787897))) +
                    StringResources.DecryptString(-1848796766);
                MsSqlU.ExeCom(sql);
                // Command on the AppConstants.Zzzqa_Kfpz_Grid table naming GrId and the eight
                // columns Gr0 to Gr7. SaveGridLayout and RestoreGridLayout later write and read
                // this same table.
                sql = StringResources.DecryptString(-1848796959) + AppConstants.Zzzqa_Kfpz_Grid +
                    StringResources.DecryptString(-1848797087) + DataSchema.GridGroupFields.GrId +
                    StringResources.DecryptString(-1848796939) + DataSchema.GridGroupFields.Gr0 +
                    StringResources.DecryptString(-1848777041) + DataSchema.GridGroupFields.Gr1 +
                    StringResources.DecryptString(-1848777041) + DataSchema.GridGroupFields.Gr2 +
                    StringResources.DecryptString(-1848777041) + DataSchema.GridGroupFields.Gr3 +
                    StringResources.DecryptString(-1848777041) + DataSchema.GridGroupFields.Gr4 +
                    StringResources.DecryptString(-1848777041) + DataSchema.GridGroupFields.Gr5 +
                    StringResources.DecryptString(-1848777041) + DataSchema.GridGroupFields.Gr6 +
                    StringResources.DecryptString(-1848777041) + DataSchema.GridGroupFields.Gr7 +
                    StringResources.DecryptString(-1848777080) + DataSchema.GridGroupFields.GrId +
                    StringResources.DecryptString(-1848797184) + DataSchema.GridGroupFields.GrId +
                    StringResources.DecryptString(-1848797161);
                MsSqlU.ExeCom(sql);
                // A follow-up command on the same table involving Gr0. Like the other commands
                // after the success check, its result is not examined.
                sql = StringResources.DecryptString(-1848802131) + AppConstants.Zzzqa_Kfpz_Grid +
                    StringResources.DecryptString(-1848797087) + DataSchema.GridGroupFields.Gr0 +
                    StringResources.DecryptString(-1848777356);
                MsSqlU.ExeCom(sql);
                // Runs the same upgrade chain that ApplyUpgrade(1, 0) runs. A freshly initialised
                // database therefore gets both the 1.0 and 1.1 steps.
                UpgradeFromVersion10();
            }
        }
    }

    /// <summary>
    /// Returns true when the app may continue. The stored UsWersja is parsed into major, minor and
    /// build and compared with the executing assembly's version. A newer database yields a warning
    /// and false. An older major.minor yields two questions and possibly ApplyUpgrade. Anything
    /// else returns true.
    /// </summary>
    public static bool CheckAppVersion() {
        try {
            Version appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            // These defaults give 1.0.0 when the existence query returns no rows. Such a database
            // passes unchanged for a 1.0.x assembly, and is offered the 1.0 upgrade for a 1.1 or
            // later one.
            int major = 1;
            int minor = 0;
            int build = 0;
            string sql = StringResources.DecryptString(-1848777400) + AppConstants.Zzzqa_Kfpz_Ustawienia +
                StringResources.DecryptString(-1848777460) + DataSchema.SettingsFields.UsWersja +
                StringResources.DecryptString(-1848791046);
            DataTable dt = MsSqlU.ExeComToDataTable(sql);
            if (dt.Rows.Count > 0) {
                sql = StringResources.DecryptString(-1848794877) + DataSchema.SettingsFields.UsWersja +
                    StringResources.DecryptString(-1848794863) + AppConstants.Zzzqa_Kfpz_Ustawienia +
                    StringResources.DecryptString(-1848794852) + DataSchema.SettingsFields.UsId +
                    StringResources.DecryptString(-1848794646);
                DataRow dr = MsSqlU.ExeComToDataRow(sql);
                // The stored text is matched against a resource pattern whose named groups hold
                // the three numbers. Only the first match is used. int.Parse on an empty or
                // non-numeric group throws, and the outer catch handles it.
                MatchCollection matches = Regex.Matches(dr[DataSchema.SettingsFields.UsWersja.ToString()].ToString(), StringResources.DecryptString(-1848777240));
                if (matches.Count > 0) {
                    major = int.Parse(matches[0].Groups[StringResources.DecryptString(-1848777309)].Value);
                    minor = int.Parse(matches[0].Groups[StringResources.DecryptString(-1848777297)].Value);
                    build = int.Parse(matches[0].Groups[StringResources.DecryptString(-1848777285)].Value);
                } else {
                    // Text that does not match the pattern at all is reported as an error and the
                    // check fails before any comparison.
                    MsgU.ErrorStandart(StringResources.DecryptString(-1848777337));
                    return false;
                }
            }
            // Compares field by field, left to right. For example, stored 1.2.0 against assembly
            // 1.1.5 counts as newer because minor 2 > 1, so the user is warned and no upgrade
            // runs.
            if (major > appVersion.Major || (major == appVersion.Major && minor > appVersion.Minor) || (major == appVersion.Major && minor == appVersion.Minor && build > appVersion.Build)) {
                // appVersion.ToString(3) prints only major.minor.build, dropping the revision, so
                // the message matches the three parsed fields.
                MsgU.UwagaStandart(StringResources.DecryptString(-1848777726)
                    + Environment.NewLine + StringResources.DecryptString(-1848777877)
                    + Environment.NewLine + StringResources.DecryptString(-1848788229) + appVersion.ToString(3)
                    + Environment.NewLine + StringResources.DecryptString(-1848777962) + major
                    + StringResources.DecryptString(-1848777741) + minor
                    + StringResources.DecryptString(-1848777741) + build);
                return false;
            }
            // Only major and minor make the database count as older. Stored 1.1.2 with assembly
            // 1.1.7 differ only in build, fall to the else branch and return true with no upgrade.
            if (major < appVersion.Major || (major == appVersion.Major && minor < appVersion.Minor)) {
                // Declining this first question returns false at once. Accepting it leads to a
                // second question that decides whether ApplyUpgrade actually runs.
                if (MsgU.PytanieStandart(StringResources.DecryptString(-1848777733)
                    + Environment.NewLine + StringResources.DecryptString(-1848777806) + major
                    + StringResources.DecryptString(-1848777741) + minor
                    + StringResources.DecryptString(-1848777741) + build
                    + StringResources.DecryptString(-1848778138) + appVersion.ToString(3)
                    + Environment.NewLine + StringResources.DecryptString(-1848778125)) != DialogResult.Yes) {
                    return false;
                }
                // Declining the second question falls through to the final return false.
                if (MsgU.PytanieStandart(StringResources.DecryptString(-1848778226)) == DialogResult.Yes) {
                    ApplyUpgrade(major, minor);
                    return true;
                }
            } else {
                return true;
            }
            // Reached only when the second confirmation was declined.
            return false;
        } catch (Exception ex) {
            MsgU.ErrorStandart(ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Chooses where to enter the upgrade chain. Stored 1.0 starts at UpgradeFromVersion10, which
    /// itself finishes with UpgradeFromVersion11; stored 1.1 runs only the latter. For any other
    /// older version nothing runs, yet CheckAppVersion still returns true.
    /// </summary>
    private static void ApplyUpgrade(int major, int minor) {
        if (major == 1 && minor == 0) {
                UpgradeFromVersion10();
        } else if (major == 1 && minor == 1) {
                UpgradeFromVersion11();
        }
    }

    /// <summary>
    /// The 1.1 step. Two lookups each either reuse a positive id, appending it to a command, or
    /// allocate a new id through GeneralUtils.idNext and run another command. Then a command over
    /// the Zzzqa_Kfpz_ProcGrupy table with PgId, PgIdGrupy and PgProcent runs, and finally UsWersja
    /// is written.
    /// </summary>
    private static void UpgradeFromVersion11() {
        string sql = StringResources.DecryptString(-1848778111);
        int groupId = MsSqlU.ExeComToInt(sql);
        // Only a positive result counts as found; zero or a negative value takes the allocation
        // branch.
        if (groupId > 0) {
            sql = StringResources.DecryptString(-1848778405) + groupId;
            MsSqlU.ExeCom(sql);
        } else {
            // Both allocation branches call idNext with the same resource argument. They differ
            // only in the fragment that follows the new id.
            int newId = GeneralUtils.idNext(StringResources.DecryptString(-1848778328));
            sql = StringResources.DecryptString(-1848778314) + newId + StringResources.DecryptString(-1848778689);
            MsSqlU.ExeCom(sql);
        }
        sql = StringResources.DecryptString(-1848778502);
        groupId = MsSqlU.ExeComToInt(sql);
        if (groupId > 0) {
            sql = StringResources.DecryptString(-1848778603) + groupId;
            MsSqlU.ExeCom(sql);
        } else {
            int newId = GeneralUtils.idNext(StringResources.DecryptString(-1848778328));
            sql = StringResources.DecryptString(-1848778314) + newId + StringResources.DecryptString(-1848774673);
            MsSqlU.ExeCom(sql);
        }
        sql = StringResources.DecryptString(-1848796959) + AppConstants.Zzzqa_Kfpz_ProcGrupy +
            StringResources.DecryptString(-1848797087) + DataSchema.GroupPercentFields.PgId +
            StringResources.DecryptString(-1848796939) + DataSchema.GroupPercentFields.PgIdGrupy +
            StringResources.DecryptString(-1848774732) + DataSchema.GroupPercentFields.PgProcent +
            StringResources.DecryptString(-1848774764) + DataSchema.GroupPercentFields.PgId +
            StringResources.DecryptString(-1848797184) + DataSchema.GroupPercentFields.PgId +
            StringResources.DecryptString(-1848797161);
        MsSqlU.ExeCom(sql);
        // UsWersja is written last, after every earlier command in this step has been issued. None
        // of those results are checked, so the write happens even if one of them failed.
        sql = StringResources.DecryptString(-1848788353) + AppConstants.Zzzqa_Kfpz_Ustawienia +
                StringResources.DecryptString(-1848788403) + DataSchema.SettingsFields.UsWersja +
                StringResources.DecryptString(-1848775095) + DataSchema.SettingsFields.UsId +
                StringResources.DecryptString(-1848794646);
        MsSqlU.ExeCom(sql);
    }

    /// <summary>
    /// The 1.0 step: a command involving UsAlgorytmKfs on the Zzzqa_Kfpz_Ustawienia table, then a
    /// UsWersja write for the UsId row, then the 1.1 step.
    /// </summary>
    private static void UpgradeFromVersion10() {
        string sql = StringResources.DecryptString(-1848775135) + AppConstants.Zzzqa_Kfpz_Ustawienia +
            StringResources.DecryptString(-1848775118) + DataSchema.SettingsFields.UsAlgorytmKfs +
            StringResources.DecryptString(-1848775106);
        MsSqlU.ExeCom(sql);
        sql = StringResources.DecryptString(-1848788353) + AppConstants.Zzzqa_Kfpz_Ustawienia +
            StringResources.DecryptString(-1848788403) + DataSchema.SettingsFields.UsWersja +
            StringResources.DecryptString(-1848775140) + DataSchema.SettingsFields.UsId +
            StringResources.DecryptString(-1848794646);
        MsSqlU.ExeCom(sql);
        // This chaining is why ApplyUpgrade(1, 0) and EnsureSettings also run
        // UpgradeFromVersion11, whose UsWersja write comes after the one above.
        UpgradeFromVersion11();
    }

    /// <summary>
    /// Reads rows from an XML file under Application.StartupPath into a DataTable. If there is at
    /// least one row and the preliminary command succeeds, the rows are bulk-copied over
    /// MsSqlU.Connection into the table named by the string form of Pelmeto.tu.EnableFlag.Disabled.
    /// </summary>
    private static void ImportDefaultSettings() {
        // Every failure is swallowed, including a missing file, bad XML or a rejected bulk copy,
        // so EnsureSettings continues either way.
        try {
            DataTable dt = new DataTable();
            using (XmlReader reader = XmlReader.Create(Application.StartupPath + StringResources.DecryptString(-1848774924)))
                dt.ReadXml(reader);
            // A file with no rows never reaches the database: neither the command nor the copy
            // runs.
            if (dt.Rows.Count > 0) {
                string sql = StringResources.DecryptString(-1848802111) + Pelmeto.tu.EnableFlag.Disabled;
                // The bulk copy runs only after this command reports success, so a false result
                // leaves the destination untouched.
                if (MsSqlU.ExeCom(sql)) {
                    DataTableReader dtr = dt.CreateDataReader();
                    // With no ColumnMappings added, SqlBulkCopy matches source and destination
                    // columns by ordinal position, so the XML columns must be in the destination
                    // table's column order.
                    using (SqlBulkCopy bulk = new SqlBulkCopy(MsSqlU.Connection)) {
                        bulk.DestinationTableName = Pelmeto.tu.EnableFlag.Disabled.ToString();
                        bulk.WriteToServer(dtr);
                    }
                }
            }
        } catch {}
    }

    /// <summary>
    /// Optionally saves the current layout, then lists documents issued from dateFrom through the
    /// end of dateTo, optionally for one payer. It binds them, formats the net value, attaches a
    /// payer lookup and optionally restores the layout. Returns true only when loading and column
    /// setup both succeed.
    /// </summary>
    public static bool LoadDocumentsGrid(
        DevExpress.XtraGrid.GridControl grid, bool saveLayout, bool restoreLayout, AppConstants layoutKind, System.Data.DataRow payerRow, DateTime dateFrom, DateTime dateTo
    ) {
        // The save runs before the grid is reloaded, so the arrangement being replaced is stored
        // under layoutKind.
        if (saveLayout) {
            SaveGridLayout(layoutKind, grid.MainView as GridView);
        }
        // The payer key column is read by resource name and unboxed with a direct cast, so it must
        // hold a boxed int. DBNull or another numeric type throws InvalidCastException, and
        // nothing here catches it.
        int payerId = (int)payerRow[StringResources.DecryptString(-1848787990)];
        // The upper bound is dateTo plus one day minus one tick. For dateTo at midnight of day 5
        // that is 23:59:59.9999999 of day 5, so documents carrying a time of day still match. A
        // payerId of 0 replaces the payer condition with string.Empty, listing every payer.
        string sql = StringResources.DecryptString(-1848794877) + DataSchema.DocumentFields.dok_Id +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_Id) +
            StringResources.DecryptString(-1848802471) + DataSchema.DocumentFields.dok_DataWyst +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_DataWyst) +
            StringResources.DecryptString(-1848802471) + DataSchema.DocumentFields.dok_NrPelny +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_NrPelny) +
            StringResources.DecryptString(-1848802471) + DataSchema.DocumentFields.dok_PlatnikId +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_PlatnikId) +
            StringResources.DecryptString(-1848802471) + DataSchema.DocumentFields.dok_WartNetto +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto) +
            StringResources.DecryptString(-1848774954) + GeneralUtils.SqlDataKind.Integer +
            StringResources.DecryptString(-1848775004) + DataSchema.DocumentFields.dok_Typ +
            StringResources.DecryptString(-1848774987) + DataSchema.DocumentFields.dok_Podtyp +
            StringResources.DecryptString(-1848775031) + DataSchema.DocumentFields.dok_Podtyp +
            StringResources.DecryptString(-1848775016) + DataSchema.DocumentFields.dok_DataWyst +
            StringResources.DecryptString(-1848775355) + dateFrom.ToString(StringResources.DecryptString(-1848797779)) +
            StringResources.DecryptString(-1848775389) + DataSchema.DocumentFields.dok_DataWyst +
            StringResources.DecryptString(-1848775370) + dateTo.AddDays(1).AddTicks(-1).ToString(StringResources.DecryptString(-1848797779)) +
            StringResources.DecryptString(-1848775404) +
            (payerId != 0 ? StringResources.DecryptString(-1848775195) + DataSchema.DocumentFields.dok_PlatnikId + StringResources.DecryptString(-1848788391) + payerId + StringResources.DecryptString(-1848802139) : string.Empty) +
            StringResources.DecryptString(-1848775184) + DataSchema.DocumentFields.dok_DataWyst;
        // false is passed as the third argument. Only LoadDocumentsWithStatus forwards a caller's
        // checkAll value here.
        bool loaded = MsSqlU.ExeComToGrid(sql, grid, false);
        if (loaded) {
            try {
                // The as cast yields null if MainView is not a GridView. The next column access
                // would then throw, and the catch below reports it.
                GridView view = grid.MainView as GridView;
                string format = StringResources.DecryptString(-1848775229);
                // Columns are looked up by the same DataSchema.Alias text used in the query, so
                // the two must match. The net-value column and its footer summary share one
                // resource format, and the footer sums the column.
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto)].DisplayFormat.FormatType = FormatType.Numeric;
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto)].DisplayFormat.FormatString = format;
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto)].SummaryItem.DisplayFormat = format;
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto)].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                // Query for the payer list, built from adr_IdObiektu, adr_NazwaPelna and
                // adr_TypAdresu. It feeds the lookup editor that turns payer ids into names.
                sql = StringResources.DecryptString(-1848794877) + DataSchema.AddressFields.adr_IdObiektu +
                    StringResources.DecryptString(-1848775218) + DataSchema.AddressFields.adr_NazwaPelna +
                    StringResources.DecryptString(-1848775263) + GeneralUtils.SqlDataKind.Text +
                    StringResources.DecryptString(-1848794852) + DataSchema.AddressFields.adr_TypAdresu +
                    StringResources.DecryptString(-1848775239);
                DataTable payers = MsSqlU.ExeComToDataTable(sql);
                // ValueMember uses the same resource column name as the payer key read from
                // payerRow. NullText is empty, so cells with a null payer show blank instead of
                // default text.
                RepositoryItemLookUpEdit payerEdit = new RepositoryItemLookUpEdit();
                payerEdit.DataSource = payers;
                payerEdit.DisplayMember = StringResources.DecryptString(-1848795048);
                payerEdit.ValueMember = StringResources.DecryptString(-1848787990);
                payerEdit.NullText = string.Empty;
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_PlatnikId)].ColumnEdit = payerEdit;
                // The stored layout is applied only after the columns exist and are configured.
                // RestoreGridLayout ignores its own failures, so a bad stored layout still lets
                // this method return true.
                if (restoreLayout) {
                    RestoreGridLayout(layoutKind, view);
                }
                // loaded is necessarily true inside this branch, so the method returns true once
                // focus has moved to the grid.
                grid.Select();
                return loaded;
            } catch (Exception ex) {
                MsgU.ErrorStandart(ex.Message);
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Same flow as LoadDocumentsGrid, with three differences: the payer id arrives as an int,
    /// dok_DoDokNrPelny is selected as an extra aliased column, and the type condition uses a
    /// fragment without dok_Podtyp.
    /// </summary>
    public static bool LoadDocumentsForPayer(
        GridPodstawowy grid, bool saveLayout, bool restoreLayout, AppConstants layoutKind, int payerId, DateTime dateFrom, DateTime dateTo
    ) {
        if (saveLayout) {
            SaveGridLayout(layoutKind, grid.MainView as GridView);
        }
        // dateFrom is used exactly as given and not truncated, so a time of day on it excludes
        // earlier documents of that day. The upper bound is the last tick of dateTo, and payerId 0
        // drops the payer condition.
        string sql = StringResources.DecryptString(-1848794877) + DataSchema.DocumentFields.dok_Id +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_Id) +
            StringResources.DecryptString(-1848802471) + DataSchema.DocumentFields.dok_DataWyst +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_DataWyst) +
            StringResources.DecryptString(-1848802471) + DataSchema.DocumentFields.dok_NrPelny +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_NrPelny) +
            StringResources.DecryptString(-1848802471) + DataSchema.DocumentFields.dok_DoDokNrPelny +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_DoDokNrPelny) +
            StringResources.DecryptString(-1848802471) + DataSchema.DocumentFields.dok_PlatnikId +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_PlatnikId) +
            StringResources.DecryptString(-1848802471) + DataSchema.DocumentFields.dok_WartNetto +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto) +
            StringResources.DecryptString(-1848774954) + GeneralUtils.SqlDataKind.Integer +
            StringResources.DecryptString(-1848775004) + DataSchema.DocumentFields.dok_Typ +
            StringResources.DecryptString(-1848775275) + DataSchema.DocumentFields.dok_DataWyst +
            StringResources.DecryptString(-1848775355) + dateFrom.ToString(StringResources.DecryptString(-1848797779)) +
            StringResources.DecryptString(-1848775389) + DataSchema.DocumentFields.dok_DataWyst +
            StringResources.DecryptString(-1848775370) + dateTo.AddDays(1).AddTicks(-1).ToString(StringResources.DecryptString(-1848797779)) +
            StringResources.DecryptString(-1848775404) +
            (payerId != 0 ? StringResources.DecryptString(-1848775195) + DataSchema.DocumentFields.dok_PlatnikId + StringResources.DecryptString(-1848788391) + payerId + StringResources.DecryptString(-1848802139) : string.Empty) +
            StringResources.DecryptString(-1848775184) + DataSchema.DocumentFields.dok_DataWyst;
        // false for the third ExeComToGrid argument, as in LoadDocumentsGrid.
        bool loaded = MsSqlU.ExeComToGrid(sql, grid, false);
        if (loaded) {
            try {
                GridView view = grid.MainView as GridView;
                string format = StringResources.DecryptString(-1848775229);
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto)].DisplayFormat.FormatType = FormatType.Numeric;
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto)].DisplayFormat.FormatString = format;
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto)].SummaryItem.DisplayFormat = format;
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto)].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                sql = StringResources.DecryptString(-1848794877) + DataSchema.AddressFields.adr_IdObiektu +
                    StringResources.DecryptString(-1848775218) + DataSchema.AddressFields.adr_NazwaPelna +
                    StringResources.DecryptString(-1848775263) + GeneralUtils.SqlDataKind.Text +
                    StringResources.DecryptString(-1848794852) + DataSchema.AddressFields.adr_TypAdresu +
                    StringResources.DecryptString(-1848775239);
                // A fresh payer table and RepositoryItemLookUpEdit are created on every call and
                // replace the editor attached by the previous load.
                DataTable payers = MsSqlU.ExeComToDataTable(sql);
                RepositoryItemLookUpEdit payerEdit = new RepositoryItemLookUpEdit();
                payerEdit.DataSource = payers;
                payerEdit.DisplayMember = StringResources.DecryptString(-1848795048);
                payerEdit.ValueMember = StringResources.DecryptString(-1848787990);
                payerEdit.NullText = string.Empty;
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_PlatnikId)].ColumnEdit = payerEdit;
                // Restoring comes after the editor is attached, so the layout applies to fully
                // configured columns.
                if (restoreLayout) {
                    RestoreGridLayout(layoutKind, view);
                }
                grid.Select();
                return loaded;
            } catch (Exception ex) {
                MsgU.ErrorStandart(ex.Message);
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Variant that adds a dok_Status condition after the type condition. It forwards checkAll both
    /// to ExeComToGrid and, after column setup, to grid.ColCheckCheckAll. Save, query, format,
    /// lookup, restore and focus otherwise follow the same order as the other loaders.
    /// </summary>
    public static bool LoadDocumentsWithStatus(
        GridPodstawowy grid, bool saveLayout, bool restoreLayout, AppConstants layoutKind, int payerId, DateTime dateFrom, DateTime dateTo, bool checkAll
    ) {
        if (saveLayout) {
            SaveGridLayout(layoutKind, grid.MainView as GridView);
        }
        // Same column list and aliases as LoadDocumentsGrid, without dok_Podtyp. The date window
        // is dateFrom to the last tick of dateTo, and payerId 0 means every payer.
        string sql = StringResources.DecryptString(-1848794877) + DataSchema.DocumentFields.dok_Id +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_Id) +
            StringResources.DecryptString(-1848802471) + DataSchema.DocumentFields.dok_DataWyst +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_DataWyst) +
            StringResources.DecryptString(-1848802471) + DataSchema.DocumentFields.dok_NrPelny +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_NrPelny) +
            StringResources.DecryptString(-1848802471) + DataSchema.DocumentFields.dok_PlatnikId +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_PlatnikId) +
            StringResources.DecryptString(-1848802471) + DataSchema.DocumentFields.dok_WartNetto +
            StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto) +
            StringResources.DecryptString(-1848774954) + GeneralUtils.SqlDataKind.Integer +
            StringResources.DecryptString(-1848775004) + DataSchema.DocumentFields.dok_Typ +
            StringResources.DecryptString(-1848775577) + DataSchema.DocumentFields.dok_Status +
            StringResources.DecryptString(-1848775559) + DataSchema.DocumentFields.dok_DataWyst +
            StringResources.DecryptString(-1848775355) + dateFrom.ToString(StringResources.DecryptString(-1848797779)) +
            StringResources.DecryptString(-1848775389) + DataSchema.DocumentFields.dok_DataWyst +
            StringResources.DecryptString(-1848775370) + dateTo.AddDays(1).AddTicks(-1).ToString(StringResources.DecryptString(-1848797779)) +
            StringResources.DecryptString(-1848775404) +
            (payerId != 0 ? StringResources.DecryptString(-1848775195) + DataSchema.DocumentFields.dok_PlatnikId + StringResources.DecryptString(-1848788391) + payerId + StringResources.DecryptString(-1848802139) : string.Empty) +
            StringResources.DecryptString(-1848775184) + DataSchema.DocumentFields.dok_DataWyst;
        // checkAll is the only caller-controlled third argument among the three document loaders.
        bool loaded = MsSqlU.ExeComToGrid(sql, grid, checkAll);
        if (loaded) {
            try {
                GridView view = grid.MainView as GridView;
                string format = StringResources.DecryptString(-1848775229);
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto)].DisplayFormat.FormatType = FormatType.Numeric;
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto)].DisplayFormat.FormatString = format;
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto)].SummaryItem.DisplayFormat = format;
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_WartNetto)].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                sql = StringResources.DecryptString(-1848794877) + DataSchema.AddressFields.adr_IdObiektu +
                    StringResources.DecryptString(-1848775218) + DataSchema.AddressFields.adr_NazwaPelna +
                    StringResources.DecryptString(-1848775263) + GeneralUtils.SqlDataKind.Text +
                    StringResources.DecryptString(-1848794852) + DataSchema.AddressFields.adr_TypAdresu +
                    StringResources.DecryptString(-1848775239);
                DataTable payers = MsSqlU.ExeComToDataTable(sql);
                RepositoryItemLookUpEdit payerEdit = new RepositoryItemLookUpEdit();
                payerEdit.DataSource = payers;
                payerEdit.DisplayMember = StringResources.DecryptString(-1848795048);
                payerEdit.ValueMember = StringResources.DecryptString(-1848787990);
                payerEdit.NullText = string.Empty;
                view.Columns[DataSchema.Alias(DataSchema.DocumentFields.dok_PlatnikId)].ColumnEdit = payerEdit;
                // Rows are checked after the payer editor is attached and before the stored layout
                // is restored.
                if (checkAll) {
                    grid.ColCheckCheckAll();
                }
                if (restoreLayout) {
                    RestoreGridLayout(layoutKind, view);
                }
                grid.Select();
                return loaded;
            } catch (Exception ex) {
                MsgU.ErrorStandart(ex.Message);
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Fills a lookup editor from a fixed query and puts a placeholder row first, with key 0 and
    /// display text firstText, then selects it. Callers reading EditValue therefore get 0 while
    /// nothing real is chosen. On any error it shows the message and returns false.
    /// </summary>
    public static bool FillLookUpWithValue(
        DevExpress.XtraEditors.LookUpEdit edit, string firstText
    ) {
        try {
            DataTable dt = new DataTable();
            // A local auto-increment column seeded at 1 is added before loading, so rows created
            // in dt get sequence values 1, 2, 3 and so on unless the loaded data supplies that
            // column.
            DataColumn idColumn = new DataColumn(StringResources.DecryptString(-1848794790));
            idColumn.AutoIncrement = true;
            idColumn.AutoIncrementSeed = 1;
            dt.Columns.Add(idColumn);
            string sql = StringResources.DecryptString(-1848775606);
            MsSqlU.ExeComToDataTable(sql, dt);
            // NewRow is called after loading because the key and text columns set next must
            // already be in dt. If either is absent, the indexer throws ArgumentException and the
            // catch reports it.
            DataRow firstRow = dt.NewRow();
            firstRow[StringResources.DecryptString(-1848775668)] = 0;
            firstRow[StringResources.DecryptString(-1848775653)] = firstText;
            // InsertAt(0) places the placeholder first whatever order the query returns.
            dt.Rows.InsertAt(firstRow, 0);
            // The old source is cleared and the column list emptied before rebinding, so repeated
            // calls replace the previous list and columns instead of adding to them.
            edit.Properties.DataSource = null;
            edit.Properties.Columns.Clear();
            edit.Properties.DataSource = dt;
            edit.Properties.DisplayMember = StringResources.DecryptString(-1848775653);
            edit.Properties.ValueMember = StringResources.DecryptString(-1848775668);
            // Only the display column is listed in the dropdown, created with width 0.
            edit.Properties.Columns.Add(new LookUpColumnInfo(StringResources.DecryptString(-1848775653), 0));
            // 0 matches the placeholder's key, so the editor opens showing firstText.
            edit.EditValue = 0;
            return true;
        } catch (Exception ex) {
            MsgU.ErrorStandart(ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Same pattern as FillLookUpWithValue, but over an address query with symbol and full-name
    /// aliases. The dropdown shows both columns at widths 70 and 130, the edit box shows the full
    /// name, and the placeholder's symbol is an empty string.
    /// </summary>
    public static bool FillLookUpWithAddress(
        DevExpress.XtraEditors.LookUpEdit edit, string firstText
    ) {
        try {
            DataTable dt = new DataTable();
            DataColumn idColumn = new DataColumn(StringResources.DecryptString(-1848794790));
            idColumn.AutoIncrement = true;
            idColumn.AutoIncrementSeed = 1;
            dt.Columns.Add(idColumn);
            // The aliases selected here are reused below for the placeholder cells, DisplayMember
            // and dropdown columns, so DataSchema.Alias must produce the same text everywhere.
            string sql = StringResources.DecryptString(-1848775445) + DataSchema.AddressFields.adr_Symbol +
                StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.AddressFields.adr_Symbol) +
                StringResources.DecryptString(-1848802471) + DataSchema.AddressFields.adr_NazwaPelna +
                StringResources.DecryptString(-1848774966) + DataSchema.Alias(DataSchema.AddressFields.adr_NazwaPelna) +
                StringResources.DecryptString(-1848774954) + GeneralUtils.SqlDataKind.Address +
                StringResources.DecryptString(-1848801380) + GeneralUtils.SqlDataKind.Text +
                StringResources.DecryptString(-1848775482) + DataSchema.Alias(DataSchema.AddressFields.adr_Symbol) +
                StringResources.DecryptString(-1848791046);
            MsSqlU.ExeComToDataTable(sql, dt);
            DataRow firstRow = dt.NewRow();
            // The key column name is the same resource the document loaders use as the payer
            // lookup's ValueMember and as the payerRow key.
            firstRow[StringResources.DecryptString(-1848787990)] = 0;
            firstRow[DataSchema.Alias(DataSchema.AddressFields.adr_Symbol)] = string.Empty;
            firstRow[DataSchema.Alias(DataSchema.AddressFields.adr_NazwaPelna)] = firstText;
            dt.Rows.InsertAt(firstRow, 0);
            edit.Properties.DataSource = null;
            edit.Properties.Columns.Clear();
            edit.Properties.DataSource = dt;
            edit.Properties.DisplayMember = DataSchema.Alias(DataSchema.AddressFields.adr_NazwaPelna);
            edit.Properties.ValueMember = StringResources.DecryptString(-1848787990);
            edit.Properties.Columns.Add(new LookUpColumnInfo(DataSchema.Alias(DataSchema.AddressFields.adr_Symbol), 70));
            edit.Properties.Columns.Add(new LookUpColumnInfo(DataSchema.Alias(DataSchema.AddressFields.adr_NazwaPelna), 130));
            edit.EditValue = 0;
            return true;
        } catch (Exception ex) {
            MsgU.ErrorStandart(ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Third lookup filler with the same steps as FillLookUpWithValue. Only the query and the key
    /// and display column names, all taken from resources, differ.
    /// </summary>
    public static bool FillLookUpFromTable(
        DevExpress.XtraEditors.LookUpEdit edit, string firstText
    ) {
        try {
            DataTable dt = new DataTable();
            DataColumn idColumn = new DataColumn(StringResources.DecryptString(-1848794790));
            idColumn.AutoIncrement = true;
            idColumn.AutoIncrementSeed = 1;
            dt.Columns.Add(idColumn);
            string sql = StringResources.DecryptString(-1848775542);
            MsSqlU.ExeComToDataTable(sql, dt);
            DataRow firstRow = dt.NewRow();
            firstRow[StringResources.DecryptString(-1848775858)] = 0;
            firstRow[StringResources.DecryptString(-1848775843)] = firstText;
            dt.Rows.InsertAt(firstRow, 0);
            edit.Properties.DataSource = null;
            edit.Properties.Columns.Clear();
            edit.Properties.DataSource = dt;
            edit.Properties.DisplayMember = StringResources.DecryptString(-1848775843);
            edit.Properties.ValueMember = StringResources.DecryptString(-1848775858);
            edit.Properties.Columns.Add(new LookUpColumnInfo(StringResources.DecryptString(-1848775843), 0));
            edit.EditValue = 0;
            return true;
        } catch (Exception ex) {
            MsgU.ErrorStandart(ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Loads group percentages into a grid whose third ExeComToGrid argument is true. The query
    /// combines GeneralUtils.Get(RetrieveMode.Group) with PgId, PgIdGrupy and PgProcent from the
    /// Zzzqa_Kfpz_ProcGrupy table, exposing PgProcent under its alias with SqlDataKind.Percent.
    /// Afterwards the percentage column becomes an editable spin field and PgId is hidden.
    /// </summary>
    public static bool ConfigureGroupPercentGrid(Pelmeto.Utils.GridPodstawowy grid) {
        string sql = StringResources.DecryptString(-1848775891) + GeneralUtils.Get(GeneralUtils.RetrieveMode.Group) +
            StringResources.DecryptString(-1848775919) + DataSchema.GroupPercentFields.PgId +
            StringResources.DecryptString(-1848794863) + AppConstants.Zzzqa_Kfpz_ProcGrupy +
            StringResources.DecryptString(-1848794852) + DataSchema.GroupPercentFields.PgIdGrupy +
            StringResources.DecryptString(-1848775704) + DataSchema.GroupPercentFields.PgId +
            StringResources.DecryptString(-1848775684) + DataSchema.GroupPercentFields.PgProcent +
            StringResources.DecryptString(-1848794863) + AppConstants.Zzzqa_Kfpz_ProcGrupy +
            StringResources.DecryptString(-1848794852) + DataSchema.GroupPercentFields.PgIdGrupy +
            StringResources.DecryptString(-1848775724) + DataSchema.Alias(DataSchema.GroupPercentFields.PgProcent) +
            StringResources.DecryptString(-1848775763) + GeneralUtils.RetrieveMode.Id +
            StringResources.DecryptString(-1848775802) + GeneralUtils.RetrieveMode.Group +
            StringResources.DecryptString(-1848774966) + GeneralUtils.Get(GeneralUtils.RetrieveMode.Group) +
            StringResources.DecryptString(-1848775919) + DataSchema.GroupPercentFields.PgId +
            StringResources.DecryptString(-1848794863) + AppConstants.Zzzqa_Kfpz_ProcGrupy +
            StringResources.DecryptString(-1848794852) + DataSchema.GroupPercentFields.PgIdGrupy +
            StringResources.DecryptString(-1848788391) + GeneralUtils.RetrieveMode.Id +
            StringResources.DecryptString(-1848775785) + DataSchema.GroupPercentFields.PgId +
            StringResources.DecryptString(-1848775684) + DataSchema.GroupPercentFields.PgProcent +
            StringResources.DecryptString(-1848794863) + AppConstants.Zzzqa_Kfpz_ProcGrupy +
            StringResources.DecryptString(-1848794852) + DataSchema.GroupPercentFields.PgIdGrupy +
            StringResources.DecryptString(-1848788391) + GeneralUtils.RetrieveMode.Id +
            StringResources.DecryptString(-1848776089) + DataSchema.Alias(DataSchema.GroupPercentFields.PgProcent) +
            StringResources.DecryptString(-1848774954) + GeneralUtils.SqlDataKind.Percent +
            StringResources.DecryptString(-1848776072) + GeneralUtils.Get(GeneralUtils.RetrieveMode.Group) +
            StringResources.DecryptString(-1848791046);
        bool loaded = MsSqlU.ExeComToGrid(sql, grid, true);
        if (loaded) {
            try {
                GridView view = grid.MainView as GridView;
                // Spin editor for the percentage. Its numeric mask comes from a resource and also
                // serves as the display format. Values are limited to 0 through 10000, and each
                // spin step changes the value by 0.1, so ten steps up from 5 reach 6.
                DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit percentEdit =
                new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
                percentEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                percentEdit.Mask.EditMask = StringResources.DecryptString(-1848801908);
                percentEdit.Mask.UseMaskAsDisplayFormat = true;
                percentEdit.MaxValue = 10000;
                percentEdit.MinValue = 0;
                percentEdit.Increment = 0.1m;
                view.Columns[DataSchema.Alias(DataSchema.GroupPercentFields.PgProcent)].ColumnEdit = percentEdit;
                // AllowEdit is set on this column alone, so the percentage can be changed in the
                // grid.
                view.Columns[DataSchema.Alias(DataSchema.GroupPercentFields.PgProcent)].OptionsColumn.AllowEdit = true;
                // PgId is looked up by its plain name rather than DataSchema.Alias, so the query
                // must return it under that name. It stays in the data but cannot be shown, even
                // through the customization form.
                view.Columns[DataSchema.GroupPercentFields.PgId.ToString()].Visible = false;
                view.Columns[DataSchema.GroupPercentFields.PgId.ToString()].OptionsColumn.ShowInCustomizationForm = false;
                grid.Select();
                return loaded;
            } catch (Exception ex) {
                MsgU.ErrorStandart(ex.Message);
                return false;
            }
        }
        return false;
    }
}

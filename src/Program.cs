/*
 * Opens one dialog named on the command line. Start connects the shared MsSqlU connection through
 * the Kfpz connection string and runs the database setup, and a false result ends the program.
 * CreateDialog maps the first argument to a form and passes the second to it. After OK in
 * SalesInvoiceFilterForm, WriteSelection prints the chosen filter and invoices to standard output.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using Pelmeto.Utils;

static class Program
{
    /// <summary>
    /// Kfpz.exe okno [argument]: łączy z bazą firmy, przygotowuje ją i otwiera okno o podanej nazwie
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        if (!Start(ConfigurationManager.ConnectionStrings["Kfpz"].ConnectionString))
            return;
        Form dialog = CreateDialog(args);
        if (dialog.ShowDialog() == DialogResult.OK && dialog is SalesInvoiceFilterForm filter)
            WriteSelection(filter, Console.Out);
    }

    /// <summary>
    /// Łączy z bazą firmy, zakłada i aktualizuje tabele programu; false, gdy baza nie pasuje do programu
    /// </summary>
    internal static bool Start(string connectionString)
    {
        MsSqlU.Connection = new SqlConnection(connectionString);
        // Open runs outside MsSqlU's handlers, so an unreachable server or refused login throws
        // out of Main instead of showing a message.
        MsSqlU.Connection.Open();
        DbSetupHelper.EnsureSettings();
        return DbSetupHelper.CheckAppVersion();
    }

    internal static Form CreateDialog(string[] args)
    {
        // The argument is read before args is replaced, so with no arguments it stays empty and
        // the empty name matches no case and throws.
        string argument = args.Length > 1 ? args[1] : string.Empty;
        if (args.Length == 0) args = new[] { string.Empty };
        switch (args[0])
        {
            case "AboutForm": return new AboutForm();
            case "LicenseCheckForm": return new LicenseCheckForm(argument);
            case "MailSettingsForm": return new MailSettingsForm();
            case "GroupPercentForm": return new Pelmeto.GroupPercentForm();
            // "SalesInvoiceFilterForm 12" passes 12 and no argument passes 0, while "x" makes
            // int.Parse throw.
            case "SalesInvoiceFilterForm": return new SalesInvoiceFilterForm(argument.Length > 0 ? int.Parse(argument) : 0);
            case "AlgorithmSettingsForm": return new AlgorithmSettingsForm();
        }
        throw new ArgumentException("Nieznane okno: " + args[0]);
    }

    internal static void WriteSelection(SalesInvoiceFilterForm filter, TextWriter output)
    {
        output.WriteLine("Przyczyna korekty: " + filter.GetReasonId());
        output.WriteLine("Opcja: " + filter.IsOptionChecked());
        output.WriteLine("Okres: " + filter.GetDateFrom().ToString("yyyy-MM-dd") + " - " + filter.GetDateTo().ToString("yyyy-MM-dd"));
        // DataWyst must hold a DateTime, since DBNull fails the cast. WartNetto uses the current
        // culture's decimal separator.
        foreach (DataRow row in filter.GetSelectedRows())
            output.WriteLine("Faktura: " + row["Id"] + "\t" + row["NrPelny"] + "\t" + ((DateTime)row["DataWyst"]).ToString("yyyy-MM-dd") + "\t" + row["WartNetto"]);
    }
}

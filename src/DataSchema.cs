/// <summary>
/// Nazwy kolumn tabel programu i bazy firmy
/// </summary>
public sealed class DataSchema
{
    public enum SettingsFields
    {
        UsId, UsKatalog, UsSposobDruku, UsLicKlucz, UsLicNr, UsLicEmail, UsLicKodPt, UsLicMiejsc, UsLicNazwa, UsLicNip,
        UsLicNrDomu, UsLicNrLokalu, UsLicTel, UsLicUlica, UsLicPoczta, UsWersja, UsAlgorytmKfs,
        UsMailCopyUkr, UsMailEmail, UsMailName, UsMailPass, UsMailPort, UsMailSMTP, UsMailUser,
        UsSmsAdres, UsSmsHaslo, UsSmsLogin, UsSmsPoleod,
    }
    public enum GridGroupFields { GrId, Gr0, Gr1, Gr2, Gr3, Gr4, Gr5, Gr6, Gr7 }
    public enum GroupPercentFields { PgId, PgIdGrupy, PgProcent }
    public enum DocumentFields { dok_Id, dok_Typ, dok_Podtyp, dok_Status, dok_NrPelny, dok_DoDokNrPelny, dok_DataWyst, dok_PlatnikId, dok_WartNetto }
    public enum AddressFields { adr_Id, adr_IdObiektu, adr_TypAdresu, adr_Symbol, adr_NazwaPelna, adr_NIP }

    /// <summary>
    /// Nazwa kolumny w wyniku zapytania: nazwa pola bez przedrostka
    /// </summary>
    public static string Alias(System.Enum field)
    {
        string name = field.ToString();
        return name.Substring(name.IndexOf('_') + 1);
    }

    /// <summary>
    /// Nazwa pola w danych siatki
    /// </summary>
    public static string FieldName(System.Enum field)
    {
        return Alias(field);
    }
}

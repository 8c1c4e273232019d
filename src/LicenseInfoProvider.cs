/*
 * Builds a two-line support and licence text from one settings row: LoadLicenseInfo reads the row
 * and hands it to BuildLicenseInfo. BuildLicenseInfo formats the address, the decoded licence
 * number in hex and the running assembly's name and version. EnumDescriptions maps constants of
 * several types to display texts, each fetched from StringResources.DecryptString by a numeric
 * key. The other classes are empty sealed subclasses that add nothing to their base classes. The
 * only shared state is the static DefaultLimit field.
 */
using System;
using System.Data;
public sealed class LicenseInfoProvider : Pelmeto.Utils.GloU
{
    public LicenseInfoProvider()
    { 
    }
    //Ilość limit ograniczeń
    public static int DefaultLimit = 1000;

    #region public
    /// <summary>
    /// Returns a fixed literal and does not touch the database, unlike LoadLicenseInfo.
    /// </summary>
    public static string GetDefaultLicenseText()
    {
        return "[Zzzqa_Kfpz_Przyczyny]";
    }
    #endregion
    #region IntformacjaSuportu
    /// <summary>
    /// TOP 1 with NOLOCK reads a single row without taking shared locks, so the formatting may see
    /// uncommitted values.
    /// </summary>
    public static string LoadLicenseInfo()
    {
        string strSQlCommand1 = "SELECT TOP 1 * FROM " + AppConstants.Zzzqa_Kfpz_Ustawienia + " WITH (NOLOCK) WHERE [UsId]= " + DataSchema.SettingsFields.UsId + ";";
        DataRow dane = Pelmeto.Utils.MsSqlU.ExeComToDataRow(strSQlCommand1);
        return BuildLicenseInfo(dane);
    }
    /// <summary>
    /// Every column is read by the name of a SettingsFields constant via ToString(), so the row
    /// must contain all of these columns or the indexer throws.
    /// </summary>
    public static string BuildLicenseInfo(DataRow dane)
    {
        // A flat number is added only when the column is non-empty. For example, "7" becomes " m.
        // 7" and an empty value adds nothing.
        string strAdLic2 = dane[DataSchema.SettingsFields.UsLicNrLokalu.ToString()].ToString().Length > 0 ? " m. " + dane[DataSchema.SettingsFields.UsLicNrLokalu.ToString()] : string.Empty;
        string strAdLicZ1 = dane[DataSchema.SettingsFields.UsLicUlica.ToString()] + " " + dane[DataSchema.SettingsFields.UsLicNrDomu.ToString()] + strAdLic2;
        // With street and house both empty, the concatenation is just the single space, length 1,
        // so it is cleared instead of getting a trailing comma. For example, street "A" and house
        // "5" give "A 5,".
        if (strAdLicZ1.Length > 1) { strAdLicZ1 += ","; }
        else { strAdLicZ1 = string.Empty; }
        strAdLicZ1 = strAdLicZ1 + dane[DataSchema.SettingsFields.UsLicKodPt.ToString()] + " " + dane[DataSchema.SettingsFields.UsLicMiejsc.ToString()];
        // The same single-space test applies to postcode and city. If street, house, postcode and
        // city are all empty, the line ends up empty.
        if (strAdLicZ1.Length == 1) { strAdLicZ1 = string.Empty; }
        // The stored number is decoded and then parsed with int.Parse, which throws if the decoded
        // text is not a plain integer.
        int nrLic = int.Parse(Pelmeto.Utils.PasswordCipher.OdKoduj(dane[DataSchema.SettingsFields.UsLicNr.ToString()].ToString()));
        // Formats as uppercase hex. For example, 1234567 becomes "12D687".
        string strNrLic = nrLic.ToString("X");
        // Substring(3, 3) needs at least six hex digits, otherwise it throws. For example,
        // 0x123000 (1191936) gives "123000", whose fourth to sixth characters are "000", so the
        // result is "12300000".
        if (strNrLic.Substring(3, 3) == "000") { strNrLic += "00"; }
        string strAdLicZ2 = dane[DataSchema.SettingsFields.UsLicNip.ToString()].ToString();
        if (strAdLicZ2.Length > 0) { strAdLicZ2 = "NIP " + strAdLicZ2; }
        string strAdLicZ = dane[DataSchema.SettingsFields.UsLicNazwa.ToString()].ToString();
        // With no name, a fixed placeholder is used and the address and NIP are dropped entirely.
        if (strAdLicZ.Length == 0) { strAdLicZ = "FIRMA PRZYKŁADOWA SP. Z O.O."; }
        else
        {
            strAdLicZ += ",";
            // The pieces are joined directly, as name + "," + address line + NIP text, so nothing
            // separates the address from "NIP".
            strAdLicZ = strAdLicZ + strAdLicZ1 + strAdLicZ2;
        }
        // Version.ToString(3) keeps major, minor and build. Two decrypted fragments wrap the
        // assembly name and version, and the licence and dealer line follows after the newline.
        string strInfSup = StringResources.DecryptString(-1848800117) + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(3) + StringResources.DecryptString(-1848800408) +
        System.Environment.NewLine +
        "Nr licencji: " + strNrLic +
        ", Dealer: " + strAdLicZ;
        return strInfSup;
    }
    #endregion
}
/// <summary>
/// Adds no members and only exposes its base class under this name.
/// </summary>
internal sealed class CorrectionReasonUtils : Pelmeto.Utils.GeneralUtils 
{
    public CorrectionReasonUtils()
    { 
    }
}
/// <summary>
/// Adds no members to its base class.
/// </summary>
internal sealed class AuxiliaryUtils : Pelmeto.Utils.kU 
{
    //
    public AuxiliaryUtils()
    { 
    }
}
#region EnumDescriptions
/// <summary>
/// Przyjmuje stałe enumeratora enum i zwraca stringa opisu
/// </summary>
public sealed class EnumDescriptions
{
    public EnumDescriptions()
    { 
    }
    /// <summary>
    /// Describe overloads all fall back to a texted default. Here the default passes the same key
    /// as f.First.
    /// </summary>
    public static string Describe(f value)
    {
        string ret;
        switch (value)
        {
            case f.First:
                ret = StringResources.DecryptString(-1848793500);
                break;
            case f.Second:
                ret = StringResources.DecryptString(-1848793717);
                break;
            case f.Third:
                ret = StringResources.DecryptString(-1848793703);
                break;
            default:
                ret = StringResources.DecryptString(-1848793500);
                break;
        }
        return ret;
    }
    /// <summary>
    /// As with f, the default case reuses the key of i.First.
    /// </summary>
    public static string Describe(i value)
    {
        string ret;
        switch (value)
        {
            case i.First:
                ret = StringResources.DecryptString(-1848793500);
                break;
            case i.Second:
                ret = StringResources.DecryptString(-1848794008);
                break;
            case i.Third:
                ret = StringResources.DecryptString(-1848793989);
                break;
            default:
                ret = StringResources.DecryptString(-1848793500);
                break;
        }
        return ret;
    }
    /// <summary>
    /// This overload has four cases, and its default repeats the key of q.First.
    /// </summary>
    public static string Describe(q value)
    {
        string ret;
        switch (value)
        {
            case q.First:
                ret = StringResources.DecryptString(-1848793243);
                break;
            case q.Second:
                ret = StringResources.DecryptString(-1848794038);
                break;
            case q.Third:
                ret = StringResources.DecryptString(-1848794066);
                break;
            case q.Fourth:
                ret = StringResources.DecryptString(-1848794096);
                break;
            default:
                ret = StringResources.DecryptString(-1848793243);
                break;
        }
        return ret;
    }
    /// <summary>
    /// The cases are listed out of order, which does not matter to a switch. Unlike the other
    /// overloads, an unmatched value returns string.Empty rather than a decrypted text.
    /// </summary>
    public static string Describe(l value)
    {
        string ret;
        switch (value)
        {
            case l.Fifth:
                ret = StringResources.DecryptString(-1848793915);
                break;
            case l.Second:
                ret = StringResources.DecryptString(-1848793893);
                break;
            case l.First:
                ret = StringResources.DecryptString(-1848793243);
                break;
            case l.Sixth:
                ret = StringResources.DecryptString(-1848793941);
                break;
            case l.Seventh:
                ret = StringResources.DecryptString(-1848794242);
                break;
            case l.Fourth:
                ret = StringResources.DecryptString(-1848794337);
                break;
            case l.Third:
                ret = StringResources.DecryptString(-1848794178);
                break;
            default:
                ret = string.Empty;
                break;
        }
        return ret;
    }
    /// <summary>
    /// The default case reuses the key of h.First.
    /// </summary>
    public static string Describe(h value)
    {
        string ret;
        switch (value)
        {
            case h.First:
                ret = StringResources.DecryptString(-1848793500);
                break;
            case h.Second:
                ret = StringResources.DecryptString(-1848794543);
                break;
            case h.Third:
                ret = StringResources.DecryptString(-1848794533);
                break;
            default:
                ret = StringResources.DecryptString(-1848793500);
                break;
        }
        return ret;
    }
    /// <summary>
    /// The default falls back to the key of j.Second, not j.First.
    /// </summary>
    public static string Describe(j value)
    {
        string ret;
        switch (value)
        {
            case j.First:
                ret = StringResources.DecryptString(-1848794587);
                break;
            case j.Second:
                ret = StringResources.DecryptString(-1848794569);
                break;
            default:
                ret = StringResources.DecryptString(-1848794569);
                break;
        }
        return ret;
    }
    /// <summary>
    /// The default case reuses the key of o.First.
    /// </summary>
    public static string Describe(o value)
    {
        string ret;
        switch (value)
        {
            case o.First:
                ret = StringResources.DecryptString(-1848794614);
                break;
            case o.Second:
                ret = StringResources.DecryptString(-1848794598);
                break;
            case o.Third:
                ret = StringResources.DecryptString(-1848794389);
                break;
            default:
                ret = StringResources.DecryptString(-1848794614);
                break;
        }
        return ret;
    }
    /// <summary>
    /// The default reuses the key of t.First. That key is also used by q.First, l.First and
    /// g.First, so those cases pass identical keys.
    /// </summary>
    public static string Describe(t value)
    {
        string ret;
        switch (value)
        {
            case t.First:
                ret = StringResources.DecryptString(-1848793243);
                break;
            case t.Second:
                ret = StringResources.DecryptString(-1848794373);
                break;
            case t.Third:
                ret = StringResources.DecryptString(-1848794426);
                break;
            default:
                ret = StringResources.DecryptString(-1848793243);
                break;
        }
        return ret;
    }
    /// <summary>
    /// The default case reuses the key of g.First.
    /// </summary>
    public static string Describe(g value)
    {
        string ret;
        switch (value)
        {
            case g.First:
                ret = StringResources.DecryptString(-1848793243);
                break;
            case g.Second:
                ret = StringResources.DecryptString(-1848794416);
                break;
            case g.Third:
                ret = StringResources.DecryptString(-1848794461);
                break;
            default:
                ret = StringResources.DecryptString(-1848793243);
                break;
        }
        return ret;
    }
}
#endregion
//
internal sealed class MessageUtils : Pelmeto.Utils.MsgU
{
    public MessageUtils()
    {
    }
}
/// <summary>
/// Adds no members to its base class.
/// </summary>
internal sealed class LogicUtils : Pelmeto.Utils.LogiU
{
    public LogicUtils()
    {
    }
}

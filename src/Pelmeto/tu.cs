namespace Pelmeto.tu
{
    /// <summary>
    /// Tabela ustawień domyślnych
    /// </summary>
    public enum EnableFlag { Disabled }

    /// <summary>
    /// Kolumny tabeli ustawień domyślnych
    /// </summary>
    public enum SettingKind { None, Print, Key, Number }
}

namespace Pelmeto.Utils
{
    /// <summary>
    /// Klasy bazowe narzędzi programów
    /// </summary>
    public class GloU { }

    /// <summary>
    /// Like GloU above, kU, LogiU and ConstU declare no members.
    /// </summary>
    public class kU { }

    public class LogiU { }

    public class ConstU { }
}

/// <summary>
/// Stałe programu: rodzaje zestawień (układy siatek Gr0..Gr7) i nazwy tabel
/// </summary>
public enum AppConstants
{
    /// <summary>
    /// Values run from 0 to 7 without gaps, so a stored number maps back by a plain cast; changing
    /// a value changes what an existing number means.
    /// </summary>
    Zest_PrzyjeciaZewnetrzne = 0,
    Zest_FakturySprzedarzy = 1,
    Zest_KorektyFaktur = 2,
    Zzzqa_Kfpz_Grid = 3,
    Zzzqa_Kfpz_Ustawienia = 4,
    Zzzqa_Kfpz_ProcGrupy = 5,
    Zzzqa_Obnonix_Ustawienia = 6,
    Braretec_Kfpz_Ustawienia = 7,
}

/// <summary>
/// This enum and those below number their members from 0 in declaration order, so inserting one
/// shifts every later value.
/// </summary>
public enum ReportKind { Brutto, Brutto_W_Przelicz, Netto, Netto_W_Przelicz }

public enum OutputTarget { Pytaj, PokazOkno, Pdf, Txt, WyslijNaDrukarke }

public enum ItemKind { Dokument, Zamowienie, EmailTresc }

public enum StatusCode { Wszystkie, Ksh, Usyp, VatOg, VatNieOg }

public enum f { First, Second, Third }

public enum i { First, Second, Third }

public enum q { First, Second, Third, Fourth }

public enum l { First, Second, Third, Fourth, Fifth, Sixth, Seventh }

public enum h { First, Second, Third }

public enum j { First, Second }

public enum o { First, Second, Third }

public enum t { First, Second, Third }

public enum g { First, Second, Third }

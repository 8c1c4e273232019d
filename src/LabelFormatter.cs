/// <summary>
/// Maps enum values to display text fetched from StringResources by numeric id. KfsAlgorithm.All
/// and StatusCode.Wszystkie share one id, so they show the same text.
/// </summary>
public sealed class LabelFormatter {
	/// <summary>
	/// Values outside the three defined members return an empty string.
	/// </summary>
	public static string GetLabel (LabelFormatter.KfsAlgorithm value) {
		string result;
		switch (value) {
			case LabelFormatter.KfsAlgorithm.All:
				result = StringResources.DecryptString(-1848793243);
				break;
			case LabelFormatter.KfsAlgorithm.BezOgraniczen:
				result = StringResources.DecryptString(-1848793225);
				break;
			case LabelFormatter.KfsAlgorithm.Ograniczenia:
				result = StringResources.DecryptString(-1848793256);
				break;
			default:
				result = string.Empty;
				break;
		}
		return result;
	}
	/// <summary>
	/// Unknown values fall back to a shared default id, not to an empty string. ItemKind uses the
	/// same fallback.
	/// </summary>
	public static string GetLabel (AppConstants value) {
		string result;
		switch (value) {
			case AppConstants.Zest_PrzyjeciaZewnetrzne:
				result = StringResources.DecryptString(-1848793295);
				break;
			case AppConstants.Zest_FakturySprzedarzy:
				result = StringResources.DecryptString(-1848793116);
				break;
			case AppConstants.Zest_KorektyFaktur:
				result = StringResources.DecryptString(-1848793131);
				break;
			default:
				result = StringResources.DecryptString(-1848793198);
				break;
		}
		return result;
	}
	public static string GetLabel (ReportKind value) {
		string result;
		switch (value) {
			case ReportKind.Brutto:
				result = StringResources.DecryptString(-1848793500);
				break;
			case ReportKind.Brutto_W_Przelicz:
				result = StringResources.DecryptString(-1848793484);
				break;
			case ReportKind.Netto:
				result = StringResources.DecryptString(-1848793515);
				break;
			case ReportKind.Netto_W_Przelicz:
				result = StringResources.DecryptString(-1848793556);
				break;
			default:
				result = string.Empty;
				break;
		}
		return result;
	}
	public static string GetLabel (OutputTarget value) {
		string result;
		switch (value) {
			case OutputTarget.Pytaj:
				result = StringResources.DecryptString(-1848793599);
				break;
			case OutputTarget.PokazOkno:
				result = StringResources.DecryptString(-1848793587);
				break;
			case OutputTarget.Pdf:
				result = StringResources.DecryptString(-1848793348);
				break;
			case OutputTarget.Txt:
				result = StringResources.DecryptString(-1848793386);
				break;
			case OutputTarget.WyslijNaDrukarke:
				result = StringResources.DecryptString(-1848793415);
				break;
			default:
				result = string.Empty;
				break;
		}
		return result;
	}
	public static string GetLabel (ItemKind value) {
		string result;
		switch (value) {
			case ItemKind.Dokument:
				result = StringResources.DecryptString(-1848793740);
				break;
			case ItemKind.Zamowienie:
				result = StringResources.DecryptString(-1848793771);
				break;
			case ItemKind.EmailTresc:
				result = StringResources.DecryptString(-1848793800);
				break;
			default:
				result = StringResources.DecryptString(-1848793198);
				break;
		}
		return result;
	}
	/// <summary>
	/// Any undefined priority value gets the Normal label.
	/// </summary>
	public static string GetLabel (System.Net.Mail.MailPriority value) {
		string result;
		switch (value) {
			case System.Net.Mail.MailPriority.High:
				result = StringResources.DecryptString(-1848793628);
				break;
			case System.Net.Mail.MailPriority.Low:
				result = StringResources.DecryptString(-1848793613);
				break;
			case System.Net.Mail.MailPriority.Normal:
				result = StringResources.DecryptString(-1848793601);
				break;
			default:
				result = StringResources.DecryptString(-1848793601);
				break;
		}
		return result;
	}
	/// <summary>
	/// Unmatched codes, including values cast from other integers, return an empty string.
	/// </summary>
	public static string GetLabel (StatusCode value) {
		string result;
		switch (value) {
			case StatusCode.Wszystkie:
				result = StringResources.DecryptString(-1848793243);
				break;
			case StatusCode.Ksh:
				result = StringResources.DecryptString(-1848793652);
				break;
			case StatusCode.Usyp:
				result = StringResources.DecryptString(-1848793636);
				break;
			case StatusCode.VatOg:
				result = StringResources.DecryptString(-1848793685);
				break;
			case StatusCode.VatNieOg:
				result = StringResources.DecryptString(-1848793672);
				break;
			default:
				result = string.Empty;
				break;
		}
		return result;
	}
	public enum KfsAlgorithm {
		All = 0, 
		BezOgraniczen = 1, 
		Ograniczenia = 2, 
	}
}

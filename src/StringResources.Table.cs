internal static partial class StringResources {
	[System.Flags]
	private enum ProtectionFlags {
		NoCaller = 0x1,
		ReflectionCaller = 0x2,
		ForeignCaller = 0x4,
		OwnCaller = 0x10,
	}
	private static void LoadTable () {
		using (System.IO.StreamReader reader = new System.IO.StreamReader(typeof(StringResources).Assembly.GetManifestResourceStream("Strings.txt"))) {
			string line;
			while ((line = reader.ReadLine()) != null) {
				// Each line must be a numeric key, a tab and the text; only the first tab splits
				// the line, so any later tabs stay in the text.
				int tab = line.IndexOf('\t');
				StringResources.table.Store(int.Parse(line.Substring(0, tab)), line.Substring(tab + 1));
			}
		}
	}
}

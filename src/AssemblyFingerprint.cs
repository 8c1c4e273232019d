/// <summary>
/// Computes a 64-bit value from this assembly's public key token, simple name and the metadata
/// tokens of its own types. The value is computed once and kept enciphered in cipher. Editing the
/// inputs or their order changes the result and every string key StringResources derives from it.
/// </summary>
internal static class AssemblyFingerprint {
	private static AssemblyFingerprint.TeaCipher cipher;
	/// <summary>
	/// NoInlining keeps GetCallingAssembly and the fixed frame depth in HasTrustedFrame accurate,
	/// since inlining would remove this method's stack frame.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static long ComputeFingerprint () {
		// Callers from another assembly, or ones that fail the frame check, get 0 and nothing is
		// computed or stored.
		if ((!object.ReferenceEquals(System.Reflection.Assembly.GetCallingAssembly(), typeof(AssemblyFingerprint).Assembly) || !IsTrustedCaller())) {
			return 0L;
		}
		long value;
		long result = 0L;
		// cipher is assigned in the static constructor, so it is never null here. The lock lets
		// only one thread compute and store the value.
		lock (cipher) {
			value = cipher.Decrypt();

			// 0 means the value has not been computed yet, because the TeaCipher constructor
			// stores 0. A computed value that happens to equal 0 is recomputed on every call.
			if (value == 0L) {
				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
				System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();
				System.Reflection.AssemblyName name;
				// GetName can throw. In that case the name is parsed from FullName instead.
				try {
					name = assembly.GetName();
				} catch {
					name = new System.Reflection.AssemblyName(assembly.FullName);
				}
				byte[] token = name.GetPublicKeyToken();
				// An empty token is treated like a missing one, so unsigned assemblies add no
				// token bytes.
				if ((((token == null) || (token.Length != 0)) == false)) {
					token = null;
				}
				if ((token != null)) {
					bytes.AddRange(token);
				}
				bytes.AddRange(System.Text.Encoding.Unicode.GetBytes(name.Name));
				int typeToken = GetToken(typeof(AssemblyFingerprint));
				int derived = KeyDeriverF.DeriveKeyF();
				// The two ints are interleaved byte by byte. This order is part of the hash input,
				// so reordering these lines changes the fingerprint.
				bytes.Add(((byte) (typeToken >> 24)));
				bytes.Add(((byte) (derived >> 16)));
				bytes.Add(((byte) (typeToken >> 8)));
				bytes.Add(((byte) derived));
				bytes.Add(((byte) (typeToken >> 16)));
				bytes.Add(((byte) (derived >> 8)));
				bytes.Add(((byte) typeToken));
				bytes.Add(((byte) (derived >> 24)));
				int count = bytes.Count;
				ulong hash = ((ulong) 0L);
				// The hash wraps modulo 2^64, which relies on unchecked arithmetic. In a checked
				// build the additions would throw OverflowException.
				for (int i = 0; (i != count); i++) {
					hash += ((ulong) bytes[i]);
					hash += (hash << 20);
					hash ^= (hash >> 12);
					// Each input byte is zeroed as soon as it has been mixed in.
					bytes[i] = ((byte) 0);
				}
				// Final mixing spreads the last bytes' influence across all 64 bits.
				hash += (hash << 6);
				hash ^= (hash >> 22);
				hash += (hash << 30);value = ((long) hash);
				value ^= 8433385090137693015L;
				// Stores the enciphered result, so later calls skip the hash.
				cipher.Encrypt(value);
			}
			result = value;
		}
		return result;
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private static bool IsTrustedCaller () {
		if ((HasTrustedFrame() == false)) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Frame 3 is the caller of ComputeFingerprint, Encrypt or Decrypt. Frame 0 is this method,
	/// frame 1 is IsTrustedCaller and frame 2 is the checked method. Every method on that path is
	/// NoInlining so this depth stays fixed.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private static bool HasTrustedFrame () {
		System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace();
		System.Diagnostics.StackFrame frame = trace.GetFrame(3);
		System.Reflection.MethodBase method = ((frame == null) ? null : frame.GetMethod());
		System.Type callerType = ((method == null) ? null : method.DeclaringType);
		// A frame declared on RuntimeMethodHandle is rejected.
		if ((object.ReferenceEquals(callerType, typeof(System.RuntimeMethodHandle)) == true)) {
			return false;
		}
		// A null type (no frame, or a method without a declaring type) is rejected.
		if ((object.ReferenceEquals(callerType, null) == true)) {
			return false;
		}
		if ((object.ReferenceEquals(callerType.Assembly, typeof(AssemblyFingerprint).Assembly) == false)) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Metadata tokens are fixed per build but change when types or members are added or reordered,
	/// so every value derived from them is build-specific.
	/// </summary>
	private static int GetToken (System.Type type) {
		return type.MetadataToken;
	}
	private sealed class KeyDeriverA {
		public KeyDeriverA () {
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int DeriveKeyA () {
			return AssemblyFingerprint.Mix.MixChain(AssemblyFingerprint.Mix.MixXor((AssemblyFingerprint.KeyDeriverE.DeriveKeyE() ^ 527758446), AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverB))), AssemblyFingerprint.Mix.MixSub((AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverF)) ^ AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverD))), 862080963));
		}
	}
	private sealed class KeyDeriverB {
		public KeyDeriverB () {
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int DeriveKeyB () {
			return AssemblyFingerprint.Mix.MixChain(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverB)), AssemblyFingerprint.Mix.MixXor(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverF)), AssemblyFingerprint.Mix.MixSub(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverE)), AssemblyFingerprint.Mix.MixChain(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverA)), AssemblyFingerprint.Mix.MixXor(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverC)), AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverD)))))));
		}
	}
	private sealed class KeyDeriverC {
		public KeyDeriverC () {
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int DeriveKeyC () {
			return AssemblyFingerprint.Mix.MixSub(AssemblyFingerprint.Mix.MixSub(AssemblyFingerprint.KeyDeriverA.DeriveKeyA(), AssemblyFingerprint.Mix.MixXor(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverC)), AssemblyFingerprint.KeyDeriverE.DeriveKeyE())), AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverD)));
		}
	}
	private sealed class KeyDeriverD {
		public KeyDeriverD () {
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int DeriveKeyD () {
			return AssemblyFingerprint.Mix.MixXor(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverD)), AssemblyFingerprint.Mix.MixChain(AssemblyFingerprint.Mix.MixSub(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverC)), AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverF))), AssemblyFingerprint.Mix.MixChain((AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverA)) ^ -1224967513), AssemblyFingerprint.KeyDeriverC.DeriveKeyC())));
		}
	}
	/// <summary>
	/// Holds one 64-bit value as two enciphered 32-bit halves. Encrypt and Decrypt are exact
	/// inverses only while their key words, delta, round count and key-index rules match.
	/// </summary>
	private sealed class TeaCipher {
		private int low;
		private int high;
		/// <summary>
		/// Stores 0 so the first Decrypt returns 0, which ComputeFingerprint reads as "not
		/// computed".
		/// </summary>
		internal TeaCipher () {
			Encrypt(0L);
		}
		/// <summary>
		/// Runs the Encrypt rounds backwards. It updates second first, then first, using the same
		/// key indexes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal long Decrypt () {
			// Callers that fail the assembly or frame check get a fixed constant, not the stored
			// value.
			if ((object.ReferenceEquals(System.Reflection.Assembly.GetCallingAssembly(), typeof(AssemblyFingerprint.TeaCipher).Assembly) == false)) {
				return 2918384L;
			}
			if ((AssemblyFingerprint.IsTrustedCaller() == false)) {
				return 2918384L;
			}
			int[] key = new int[4];
			key[3] = 582170060;
			key[1] = 1732047327;
			key[2] = -862391352;
			key[0] = 640180873;
			int first = low;
			int second = high;
			int delta = -1640531527;
			// Starting sum is 32 × delta wrapped to 32 bits: 32 × -1640531527 mod 2^32 =
			// -957401312. This value must change together with the round count.
			int sum = -957401312;
			int round;
			for (round = 0; (round != 32); round++) {
				second -= (((((first << 4) ^ (first >> 5)) + first) ^ (sum + key[((sum >> 11) & 3)])));
				sum -= delta;first -= (((((second << 4) ^ (second >> 5)) + second) ^ (sum + key[(sum & 3)])));
			}
			{
				int i;
				// Key words are zeroed after use. Encrypt does the same.
				for (i = 0; (i != 4); i++) {
					key[i] = 0;
				}
			}
			ulong result = (((ulong) second) << 32);result |= ((uint) first);
			return ((long) result);
		}
		/// <summary>
		/// Callers that fail the checks leave low and high unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void Encrypt (long value) {
			if ((object.ReferenceEquals(System.Reflection.Assembly.GetCallingAssembly(), typeof(AssemblyFingerprint.TeaCipher).Assembly) == false)) {
				return;
			}
			if ((AssemblyFingerprint.IsTrustedCaller() == false)) {
				return;
			}
			int[] key = new int[4];
			key[1] = 1732047327;
			key[0] = 640180873;
			key[2] = -862391352;
			key[3] = 582170060;
			int delta = -1640531527;
			int first = ((int) value);
			int second = ((int) (((uint) ((int) (value >> 32)))));
			int sum = 0;
			// >> on int is an arithmetic shift in both directions. Switching either method to
			// unsigned shifts breaks the inverse.
			for (int round = 0; (round != 32); round++) {
				first += (((((second << 4) ^ (second >> 5)) + second) ^ (sum + key[((sum & 3))])));
				sum += delta;second += (((((first << 4) ^ (first >> 5)) + first) ^ (sum + key[(((sum >> 11) & 3))])));
			}
			{
				for (int i = 0; (i != 4); i++) {
					key[i] = 0;
				}
			}
			low = ((int) first);
			high = ((int) second);
		}
	}
	private sealed class KeyDeriverE {
		public KeyDeriverE () {
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int DeriveKeyE () {
			return AssemblyFingerprint.Mix.MixXor(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverA)), (AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverB)) ^ AssemblyFingerprint.Mix.MixSub(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverE)), AssemblyFingerprint.Mix.MixChain(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverD)), AssemblyFingerprint.KeyDeriverB.DeriveKeyB()))));
		}
	}
	/// <summary>
	/// MixXor and MixChain rely on int wraparound, like MixSub's explicit unchecked. In a checked
	/// build they would throw OverflowException.
	/// </summary>
	private static class Mix {
		internal static int MixXor (int left, int right) {
			return (left ^ (right + 522572669));
		}
		internal static int MixSub (int left, int right) {
			return unchecked((left - 1078297907) ^ (right + 2118897147));
		}
		internal static int MixChain (int left, int right) {
			return (left ^ ((right + 584082862) ^ ((left - right))));
		}
	}
	private sealed class KeyDeriverF {
		public KeyDeriverF () {
		}
		/// <summary>
		/// The derivers call each other in a chain: F calls D, D calls C, C calls A, A calls E and
		/// E calls B. B uses only tokens. The chain must stay acyclic, or the recursion never ends.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int DeriveKeyF () {
			return AssemblyFingerprint.Mix.MixChain(AssemblyFingerprint.Mix.MixSub(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverE)), AssemblyFingerprint.Mix.MixChain(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverF)), AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.KeyDeriverC)))), AssemblyFingerprint.KeyDeriverD.DeriveKeyD());
		}
	}
	/// <summary>
	/// Creating the cipher here makes lock (cipher) in ComputeFingerprint safe from the first call
	/// on.
	/// </summary>
	static AssemblyFingerprint () {
		cipher = new AssemblyFingerprint.TeaCipher();
	}
}

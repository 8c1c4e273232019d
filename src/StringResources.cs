internal static partial class StringResources {
	/// <summary>
	/// Strings are decoded on demand from an embedded resource and cached by id in table. All
	/// static fields are touched only inside lock (table), apart from the static constructor.
	/// </summary>
	private static int cachedKey;
	private static short keyLength;
	private static int pendingKey;
	private static int state;
	private static byte[] publicKeyToken;
	private static byte[] sharedKey;
	private static StringResources.ResourceReader reader;
	private static StringResources.StringTable table;
	private static StringResources.ProtectionFlags flags;
	/// <summary>
	/// Records in flags what kind of frame triggered type initialization. It adds a checksum to
	/// pendingKey, which seeds the key used for every string read later.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	static StringResources () {
		int baseValue = 1797644809;
		int mask = baseValue ^ -398942433;
		StringResources.table = new StringResources.StringTable(baseValue + 402103714 ^ mask);
		StringResources.LoadTable();
		int skipFrames = 1;
		// Skipping one frame drops this constructor, so GetFrame(0) is the frame that triggered
		// it.
		System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(skipFrames, false);
		skipFrames--;
		System.Diagnostics.StackFrame frame = stackTrace.GetFrame(skipFrames);
		int checksum = ~-(-~-~~-~-~((-1761509256 ^ baseValue) - mask)) ^ ~-~-(-~-~~-~(baseValue + -16628997 + mask));
		System.Reflection.MethodBase methodBase = (frame == null) ? null : frame.GetMethod();
		if (frame != null) {
			checksum ^= ~-(-~~-~-~(baseValue ^ 92102882 ^ mask));
		}
		System.Type type = (methodBase == null) ? null : methodBase.DeclaringType;
		if (type == typeof(System.RuntimeMethodHandle)) {
			StringResources.flags = StringResources.ProtectionFlags.ReflectionCaller | StringResources.flags;
			checksum ^= 402103860 + baseValue - mask + skipFrames;
		} else if (type == null) {
			StringResources.flags |= StringResources.ProtectionFlags.NoCaller;
			checksum ^= -~~-~-~-(-~~((398725179 ^ baseValue) + mask));
		} else if (type.Assembly != typeof(StringResources).Assembly) {
			checksum ^= 1126305270 + baseValue - mask;
			StringResources.flags = StringResources.ProtectionFlags.ForeignCaller | StringResources.flags;
		} else {
			StringResources.flags |= StringResources.ProtectionFlags.OwnCaller;
			checksum ^= -~~-~-~-~(-402127092 - baseValue + mask) - skipFrames;
		}
		StringResources.pendingKey += checksum;
	}
	/// <summary>
	/// One control byte governs the next 8 items; bit starts at 128 so the first shift reaches 256
	/// and reads it. A back-reference takes 2 bytes: the top 6 bits plus 3 give the count (3..66),
	/// and the low 10 bits give the distance. Example: 0x14 0x05 copies 8 bytes from 5 back.
	/// Copying byte by byte lets overlapping runs repeat a pattern. Output stops at target.Length.
	/// </summary>
	private static void Decompress (byte[] source, int index, byte[] target) {
		int written = 0;
		int control = 0;
		int bit = 128;
		int length = target.Length;
		while (written < length) {
			if ((bit <<= 1) == 256) {
				bit = 1;
				control = (int)((byte)source[index++]);
			}
			if ((control & bit) != 0) {
				int count = ((int)((byte)source[index]) >> 2) + 3;
				int distance = ((int)((ushort)((int)((byte)source[index]) << 8 | (int)((byte)source[index + 1])))) & 1023;
				index += 2;
				int from = written - distance;
				// A distance past the start of the output ends decoding, and the rest of target
				// stays zero.
				if (from < 0) {
					break;
				}
				while ((count -= 1) >= 0 && written < length) {
					target[written++] = target[from++];
				}
			} else {
				target[written++] = (byte)source[index++];
			}
		}
	}
	/// <summary>
	/// Loops through redirect records until it finds a real entry, then decodes it, and caches it
	/// unless the entry is flagged not to be cached.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static string DecryptString (int id) {
		int seed = 148439931;
		int offset = seed + 396002536;
		string result;
		lock (StringResources.table) {
			int key;
			int header;
			byte[] keyBytes;
			string text;
			while (true) {
				text = StringResources.table.Lookup(id);
				if (text != null) {
					return text;
				}
				// Runs on the first cache miss and again after the reader has been closed.
				if (StringResources.reader == null) {
					System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
					StringResources.state |= 694492768 - seed - offset;
					System.Text.StringBuilder nameBuilder = new System.Text.StringBuilder();
					int part = seed ^ 145468177 ^ offset;
					nameBuilder.Append((char)(part >> 16)).Append((char)part);
					part = 141597471 - seed + offset;
					nameBuilder.Append((char)part).Append((char)(part >> 16));
					part = (1219275539 ^ seed) - offset;
					nameBuilder.Append((char)(part >> 16)).Append((char)part);
					part = seed + -140335891 ^ offset;
					nameBuilder.Append((char)(part >> 16)).Append((char)part);
					part = (seed ^ 682273559) - offset;
					nameBuilder.Append((char)part);
					System.IO.Stream manifestResourceStream = assembly.GetManifestResourceStream(nameBuilder.ToString());
					int skipFrames = 1;
					System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(skipFrames, false);
					StringResources.state ^= 396004778 + seed ^ offset | skipFrames;
					skipFrames--;
					System.Diagnostics.StackFrame frame = stackTrace.GetFrame(skipFrames);
					System.Reflection.MethodBase methodBase = (frame == null) ? null : frame.GetMethod();
					StringResources.state ^= skipFrames + (-396002408 - seed + offset);
					System.Type type = (methodBase == null) ? null : methodBase.DeclaringType;
					if (frame == null) {
						StringResources.state ^= (682615405 ^ seed) - offset;
					}
					bool suspicious = type == typeof(System.RuntimeMethodHandle);
					StringResources.state ^= 692882494 - seed ^ offset;
					if (!suspicious) {
						suspicious = (type == null);
						if (suspicious) {
							StringResources.state ^= -692663115 + seed + offset;
						}
					}
					if (suspicious == (stackTrace != null)) {
						StringResources.state ^= 32;
					}
					StringResources.state ^= 692888900 - seed - offset | skipFrames + 1;
					StringResources.reader = new StringResources.ResourceReader(manifestResourceStream);
					// A nonzero value is the length of one shared key. Zero means a key length
					// follows, where -1 makes every entry carry its own length.
					short lengthOrFlag = (short)(StringResources.reader.ReadInt16() ^ (short)~-(-~~-~-~(-692858385 + seed + offset)));
					if (lengthOrFlag == 0) {
						StringResources.keyLength = (short)(StringResources.reader.ReadInt16() ^ (short)(-~-~~-~-~-~(692870640 - seed - offset)));
					} else {
						StringResources.sharedKey = StringResources.reader.ReadBytes((int)lengthOrFlag);
					}
					System.Reflection.AssemblyName name;
					try {
						name = assembly.GetName();
					} catch {
						name = new System.Reflection.AssemblyName(assembly.FullName);
					}
					StringResources.publicKeyToken = name.GetPublicKeyToken();
					if (StringResources.publicKeyToken != null && StringResources.publicKeyToken.Length == 0) {
						StringResources.publicKeyToken = null;
					}
					// pendingKey is consumed once and zeroed.
					key = StringResources.pendingKey;
					StringResources.pendingKey = 0;
					key ^= -476297878 + seed + offset;
					// ComputeFingerprint returns 0 when its checks fail, which yields a different
					// key.
					long fingerprint = AssemblyFingerprint.ComputeFingerprint();
					key ^= (int)fingerprint;
					key ^= (seed ^ 1029091250) - offset;
					key ^= (693265612 - seed ^ offset) + ~-(-~~-~-~(396002227 + seed - offset));
					key ^= -~~-~-~-~(seed ^ 574953952 ^ offset);
					StringResources.state = StringResources.state & 961317712 - seed - offset ^ (seed + 396005228 ^ offset);
					StringResources.cachedKey = key;
					if (((int)StringResources.flags & -~-~-~-~~-~((seed ^ 682265390) - offset)) == 0) {
						StringResources.state = seed + -692838436 + offset;
					}
				} else {
					key = StringResources.cachedKey;
				}
				if (StringResources.state == 692926360 - seed - offset) {
					char[] fallback = new char[3];
					fallback[0] = (char)(396002496 + seed ^ offset);
					fallback[1] = '0';
					fallback[2] = (char)((seed ^ -682265458) + offset);
					return new string(fallback);
				}
				// The stream offset is derived from id and key, so a different key seeks to a
				// different offset.
				int position = id ^ seed + -1072011785 - offset ^ key;
				position ^= 313528397 - seed ^ offset;
				StringResources.reader.GetStream().Position = (long)position;
				if (StringResources.sharedKey != null) {
					keyBytes = StringResources.sharedKey;
				} else {
					short length;
					if (StringResources.keyLength == -1) {
						length = (short)(StringResources.reader.ReadInt16() ^ seed + -692913684 + offset ^ position);
					} else {
						length = StringResources.keyLength;
					}
					if (length == 0) {
						keyBytes = null;
					} else {
						keyBytes = StringResources.reader.ReadBytes((int)length);
						for (int i = 0; i != keyBytes.Length; i++) {
							// Byte i is XORed with byte (i mod 4) of cachedKey, lowest byte first.
							// For example, i = 5 uses bits 8..15.
							keyBytes[i] ^= (byte)(StringResources.cachedKey >> ((3 & i) << 3));
						}
					}
				}
				header = StringResources.reader.ReadInt32() ^ position ^ -~-~-~~-~(-1878255296 - seed ^ offset) ^ key;
				// A matching header marks a redirect: the next 4 bytes give a new id and the loop
				// repeats.
				if (header != (682265370 ^ seed) - offset) {
					break;
				}
				byte[] redirect = StringResources.reader.ReadBytes(4);
				id = seed + 796055165 + offset ^ key;
				// Byte significance from high to low is [1], [3], [0], [2]. The plain length at
				// the start of compressed data uses the same order.
				id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
			}
			// Three flag bits are tested first. The remaining bits are the payload byte count.
			bool compressed = (header & 380859426 + seed + offset) != 0;
			bool noCache = (header & (1219136280 ^ seed) - offset) != 0;
			bool ascii = (header & -1454601250 - seed - offset) != 0;
			header &= seed + 649294881 ^ offset;
			byte[] data = KeystreamCipher.ApplyKeystream(keyBytes, StringResources.reader.ReadBytes(header));
			if ((StringResources.publicKeyToken != null) != (StringResources.state != -394394722 - seed + offset)) {
				for (int i = 0; i < header; i++) {
					// Token bytes are rotated left by 3 and cycled through 8 positions. For
					// example, i = 9 uses token[1].
					byte b = StringResources.publicKeyToken[7 & i];
					b = (byte)(b << 3 | b >> 5);
					data[i] = (byte)(data[i] ^ b);
				}
			}
			int check = StringResources.state - 12;
			byte[] plain;
			int plainLength;
			if (!compressed) {
				plainLength = header;
				plain = data;
			} else {
				plainLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
				plain = new byte[plainLength];
				StringResources.Decompress(data, 4, plain);
			}
			// The ASCII form widens each byte to one char. Otherwise the bytes are read as
			// UTF-16LE.
			if (ascii && check == (seed ^ 682754914 ^ offset)) {
				char[] characters = new char[plainLength];
				for (int i = 0; i < plainLength; i++) {
					characters[i] = (char)plain[i];
				}
				text = new string(characters);
			} else {
				text = System.Text.Encoding.Unicode.GetString(plain, 0, plain.Length);
			}
			check += -396002409 - seed + offset + (3 & check) << 5;
			if (check != (682759042 ^ seed ^ offset)) {
				int number = header + id ^ seed + -691945830 + offset ^ check & 692883691 - seed - offset;
				System.Text.StringBuilder formatBuilder = new System.Text.StringBuilder();
				int formatChar = seed + -692882310 + offset;
				formatBuilder.Append((char)(byte)formatChar);
				text = number.ToString(formatBuilder.ToString());
			}
			// Entries flagged as not cached are neither interned nor stored, so they are decoded
			// on every call.
			if (!noCache) {
				text = string.Intern(text);
				StringResources.table.Store(id, text);
				// Once the table holds the expected number of entries, the stream and keys are
				// released.
				if (StringResources.table.Count() == (692883033 - seed ^ offset)) {
					StringResources.reader.Close();
					StringResources.reader = null;
					StringResources.publicKeyToken = null;
					StringResources.sharedKey = null;
				}
			}
			result = text;
		}
		return result;
	}
	/// <summary>
	/// Open-addressing table with linear probing. Its size is always a power of two, so hash &amp;
	/// (length - 1) selects the slot.
	/// </summary>
	[System.Reflection.DefaultMember("Item")]
	internal sealed class StringTable {
		private StringResources.StringTable.Bucket[] buckets;
		private int count;
		public StringTable () {
			this.buckets = new StringResources.StringTable.Bucket[16];
		}
		/// <summary>
		/// Size is the smallest power of two at or above twice capacity, and at least 16. Overflow
		/// falls back to 16.
		/// </summary>
		public StringTable (int capacity) {
			int i = 16;
			capacity <<= 1;
			while (i < capacity && i > 0) {
				i <<= 1;
			}
			if (i < 0) {
				i = 16;
			}
			this.buckets = new StringResources.StringTable.Bucket[i];
		}
		public int Count () {
			return this.count;
		}
		private void Grow () {
			StringResources.StringTable.Bucket[] old = this.buckets;
			int oldLength = old.Length;
			int newLength = oldLength * 2;
			if (newLength <= 0) {
				return;
			}
			StringResources.StringTable.Bucket[] array = new StringResources.StringTable.Bucket[newLength];
			int moved = 0;
			for (int i = 0; i < oldLength; i++) {
				string text = old[i].Text;
				if (text != null) {
					int hash = old[i].Hash;
					int slot = hash & newLength - 1;
					while (true) {
						if (array[slot].Text == null) {
							array[slot].Text = text;
							array[slot].Hash = hash;
							moved++;
							break;
						}
						slot++;
						if (slot >= newLength) {
							slot = 0;
						}
					}
				}
			}
			this.buckets = array;
			this.count = moved;
		}
		/// <summary>
		/// An empty slot has Hash 0, so looking up id 0 can stop there and return null, the same as
		/// a miss.
		/// </summary>
		public string Lookup (int hash) {
			StringResources.StringTable.Bucket[] array = this.buckets;
			int length = array.Length;
			int slot = hash & length - 1;
			string result = null;
			while (true) {
				if (array[slot].Hash == hash) {
					result = array[slot].Text;
					break;
				}
				if (array[slot].Text == null) {
					break;
				}
				slot++;
				if (slot >= length) {
					slot = 0;
				}
			}
			return result;
		}
		/// <summary>
		/// A duplicate id replaces the text without changing count. The table grows once count
		/// exceeds half its size, which keeps an empty slot so probes terminate.
		/// </summary>
		public void Store (int hash, string text) {
			StringResources.StringTable.Bucket[] array = this.buckets;
			int length = array.Length;
			int limit = length >> 1;
			int slot = hash & length - 1;
			while (true) {
				int existing = array[slot].Hash;
				bool empty = array[slot].Text == null;
				if (existing == hash || empty) {
					array[slot].Text = text;
					if (empty) {
						array[slot].Hash = hash;
						this.count++;
						if (this.count > limit) {
							this.Grow();
						}
					}
					break;
				}
				slot++;
				if (slot >= length) {
					slot = 0;
				}
			}
		}
		internal struct Bucket {
			public int Hash;
			public string Text;
		}
	}
	private sealed class ResourceReader {
		private System.IO.Stream stream;
		private byte[] buffer;
		public ResourceReader (System.IO.Stream stream) {
			this.stream = stream;
			this.buffer = new byte[4];
		}
		public System.IO.Stream GetStream () {
			return this.stream;
		}
		/// <summary>
		/// Little-endian reads. Fill throws EndOfStreamException if the stream ends early.
		/// </summary>
		public short ReadInt16 () {
			this.Fill(2);
			return (short)((int)((ushort)this.buffer[0]) | (int)this.buffer[1] << 8);
		}
		public int ReadInt32 () {
			this.Fill(4);
			return (int)(this.buffer[0] | this.buffer[1] << 8 | this.buffer[2] << 16 | this.buffer[3] << 24);
		}
		private void ThrowEndOfStream () {
			throw new System.IO.EndOfStreamException();
		}
		private void Fill (int count) {
			int i = 0;
			int read = 0;
			if (count == 1) {
				read = this.stream.ReadByte();
				if (read == -1) {
					this.ThrowEndOfStream();
				}
				this.buffer[0] = (byte)read;
				return;
			}
			do {
				read = this.stream.Read(this.buffer, i, count - i);
				if (read == 0) {
					this.ThrowEndOfStream();
				}
				i += read;
			} while (i < count);
		}
		/// <summary>
		/// stream is cleared before closing, so a second Close does nothing.
		/// </summary>
		public void Close () {
			System.IO.Stream current = this.stream;
			this.stream = null;
			if (current != null) {
				current.Close();
			}
			this.buffer = null;
		}
		/// <summary>
		/// Unlike Fill, a short stream gives a shorter array instead of throwing.
		/// </summary>
		public byte[] ReadBytes (int count) {
			if (count < 0) {
				throw new System.ArgumentOutOfRangeException();
			}
			byte[] array = new byte[count];
			int total = 0;
			do {
				int read = this.stream.Read(array, total, count);
				if (read == 0) {
					break;
				}
				total += read;
				count -= read;
			} while (count > 0);
			if (total != array.Length) {
				byte[] trimmed = new byte[total];
				System.Buffer.BlockCopy((System.Array)array, 0, (System.Array)trimmed, 0, total);
				array = trimmed;
			}
			return array;
		}
	}
}

internal static class KeystreamCipher {
	/// <summary>
	/// Modifies data in place and returns the same array. key needs at least 3 bytes.
	/// </summary>
	public static byte[] ApplyKeystream (byte[] key, byte[] data) {
		byte keyByte = key[1];
		int length = data.Length;
		byte previous = ((byte) ((length + 11) ^ (keyByte + 7)));
		uint state = (((uint) ((key[0] | (key[2] << 8)))) + (((uint) previous) << 3));
		ushort stream = ((ushort) (0U));
		for (int i = 0; (i < length); i++) {
			// Each generator step supplies two bytes, the low byte first and then the high byte.
			if (((i & 1) == 0)) {
				state = ((state * 214013U) + 2531011U);
				stream = ((ushort) (state >> 16));
			}
			byte streamByte = ((byte) stream);
			stream >>= 8;
			byte current = data[i];
			data[i] = (byte) ((current ^ keyByte ^ ((byte) (previous + 3))) ^ streamByte);previous = current;
		}
		return data;
	}
}

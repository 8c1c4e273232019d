using System.Linq;

namespace Pelmeto.Utils
{
    /// <summary>
    /// Rachunki numeru seryjnego i pliku licencji
    /// </summary>
    public sealed class MatmaU
    {
        public static int Potega2(int n)
        {
            return 1 << n;
        }

        /// <summary>
        /// Cyfry szesnastkowe tekstu, każda z czterema bitami znaku klucza
        /// </summary>
        public static byte[] StrToByte(string text, string key)
        {
            byte[] result = new byte[text.Length];
            for (int n = 0; n < text.Length; n++)
                result[n] = (byte)(System.Convert.ToByte(text.Substring(n, 1), 16) ^ (key[n % key.Length] & 0x0F));
            return result;
        }

        /// <summary>
        /// Łączy pary czterobitowych wartości w bajty
        /// </summary>
        public static byte[] ConvertFrom4To8(byte[] halves)
        {
            byte[] result = new byte[halves.Length / 2];
            for (int n = 0; n < result.Length; n++)
                result[n] = (byte)(halves[2 * n] << 4 | halves[2 * n + 1]);
            return result;
        }

        /// <summary>
        /// Pierwszy bajt jest sumą kontrolną pozostałych
        /// </summary>
        public static bool TestSum(byte[] bytes)
        {
            return bytes.Length > 1 && bytes[0] == Checksum(bytes.Skip(1).ToArray());
        }

        public static int Checksum(byte[] bytes)
        {
            return bytes.Sum(b => b) & 0xFF;
        }
    }
}

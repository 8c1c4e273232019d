using System.Text;
using System.Text.RegularExpressions;

namespace Pelmeto.Utils
{
    /// <summary>
    /// Kodowanie haseł i danych licencji: "~" i bajty UTF-8 z kluczem, szesnastkowo.
    /// Tekst, który nie ma tej postaci, OdKoduj oddaje bez zmian.
    /// </summary>
    public sealed class PasswordCipher
    {
        public static string ZaKoduj(string text)
        {
            StringBuilder result = new StringBuilder("~");
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            for (int n = 0; n < bytes.Length; n++)
                result.Append((bytes[n] ^ Key(n)).ToString("X2"));
            return result.ToString();
        }

        public static string OdKoduj(string text)
        {
            if (!Regex.IsMatch(text, "^~([0-9A-F]{2})*$"))
                return text;
            byte[] bytes = new byte[text.Length / 2];
            for (int n = 0; n < bytes.Length; n++)
                bytes[n] = (byte)(System.Convert.ToByte(text.Substring(1 + 2 * n, 2), 16) ^ Key(n));
            return Encoding.UTF8.GetString(bytes);
        }

        static byte Key(int n)
        {
            return (byte)(0x5A + 7 * n);
        }
    }
}

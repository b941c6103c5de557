using System.Text;

namespace BradaVex
{
    /// <summary>
    /// Helpers for the trace lines.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Appends the bytes as two-digit hex, separated by spaces: { 0x0A, 0xFF } gives "0A FF".
        /// </summary>
        public static void AppendHex(StringBuilder s, byte[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (i > 0) s.Append(' ');
                s.Append(data[i].ToString("X2"));
            }
        }
    }
}

/*
 * Hex dump of a byte buffer for the logs: sixteen bytes a line, each line with its offset, the
 * bytes in hex and the printable ASCII characters ('.' for the others).
 */
using System.Text;

namespace CaltaTia.ISO8583
{
    public class TestUtil
    {
        public static string GetHexOutput(byte[] data)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < data.Length; i += 16)
            {
                text.AppendFormat("{0:X4}: ", i);
                for (int j = i; j < i + 16; j++)
                {
                    text.Append(j < data.Length ? data[j].ToString("X2") + " " : "   ");
                }
                text.Append(" ");
                for (int j = i; j < i + 16 && j < data.Length; j++)
                {
                    text.Append(data[j] >= 0x20 && data[j] < 0x7F ? (char)data[j] : '.');
                }
                text.Append("\r\n");
            }
            return text.ToString();
        }
    }
}

/*
 * Stand-in for the Format(value, format) function of Access SQL (Jet), for the OleDb stand-in over
 * SQLite, under the same name in place of SQLite's printf-like format() (Mono.Data.Sqlite registers
 * every [SqliteFunction] class of the loaded assemblies).
 * A date (SQLite holds it as text) is written with Access's date letters: yyyy/yy year, m/mm
 * month (minutes right after an hour), d/dd day, h/hh hour, n/nn minutes, s/ss seconds, for
 * example Format(DiaryDate, "yyyy-mm-dd"). Null stays null; any other value comes back as text.
 */
using System.Globalization;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    [SqliteFunction(Name = "Format", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class AccessFormatFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull)
            {
                return DBNull.Value;
            }
            DateTime dtValue;
            if (!(args[0] is string) || !DateTime.TryParse((string)args[0], CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue))
            {
                return Convert.ToString(args[0], CultureInfo.InvariantCulture);
            }
            return dtValue.ToString(ToNetFormat(Convert.ToString(args[1])), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Access date letters to .NET's: "yyyy-mm-dd hh:nn" becomes "yyyy\-MM\-dd\ HH\:mm".
        /// </summary>
        private static string ToNetFormat(string strFormat)
        {
            StringBuilder sbFormat = new StringBuilder();
            bool bAfterHour = false;
            int i = 0;
            while (i < strFormat.Length)
            {
                char c = char.ToLowerInvariant(strFormat[i]);
                int n = 1;
                while (i + n < strFormat.Length && char.ToLowerInvariant(strFormat[i + n]) == c)
                {
                    n++;
                }
                if ("ydhnms".IndexOf(c) >= 0)
                {
                    char cNet = c == 'h' ? 'H' : c == 'n' || (c == 'm' && bAfterHour) ? 'm' : c == 'm' ? 'M' : c;
                    sbFormat.Append(cNet, n);
                    bAfterHour = c == 'h';
                }
                else
                {
                    for (int j = 0; j < n; j++)
                    {
                        sbFormat.Append('\\').Append(strFormat[i]);
                    }
                }
                i += n;
            }
            return sbFormat.ToString();
        }
    }
}

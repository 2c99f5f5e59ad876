/*
 * One ISO 8583 message laid out by a schema file. The Set methods format a value by its field:
 * fixed-length numbers (N) are padded on the left with '0', other fixed fields on the right with
 * spaces; LVAR, LLVAR and LLLVAR values keep their length and get a one-, two- or three-digit
 * length prefix when sent; money is in cents; dates follow the field's date/time format.
 * GetSendBuffer gives the message type, the bitmap (8 bytes, 16 when a field above 64 is set,
 * bit 1 announcing the secondary bitmap) and the set fields in bit order; ParseBuffer reads such
 * a buffer back and throws when it is shorter than its bitmap and fields say.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace CaltaTia.ISO8583
{
    /// <summary>
    /// Set, parse and log all go through the values list, so a package can be filled by Set calls
    /// or by ParseBuffer and then sent or read back.
    /// </summary>
    public class Iso8583Package
    {
        private Iso8583Schema schema;
        /// <summary>
        /// Field text keyed by bit number. Because the list is sorted, it yields fields in
        /// ascending bit order and its last key is the highest bit set. Setting a bit again
        /// replaces its value.
        /// </summary>
        private SortedList<int, string> values = new SortedList<int, string>();

        /// <summary>
        /// 按包模式文件创建数据包
        /// </summary>
        /// <param name="schemaFileName">Iso8583Schema.SaveToFile保存的文件</param>
        public Iso8583Package(string schemaFileName)
        {
            schema = Iso8583Schema.LoadFromFile(schemaFileName);
        }

        private string messageType;
        /// <summary>
        /// 消息类型，四个字符
        /// </summary>
        public string MessageType
        {
            get { return messageType; }
            set { messageType = value; }
        }

        public void SetString(int bitNum, string value)
        {
            Iso8583Field field = GetField(bitNum);
            // Lengths are counted in bytes of Encoding.Default, not characters, and before any
            // padding; a null value throws here.
            int count = Encoding.Default.GetByteCount(value);
            int maxLength = field.Length;
            // The format's numeric value is the prefix's digit count, so a two-digit prefix caps
            // the length at the smaller of Length and 99. Variable values are stored unpadded.
            if (IsVar(field.Format))
            {
                //变长字段的长度不能超过长度前缀能表示的位数
                maxLength = Math.Min(field.Length, (int)Math.Pow(10, (int)field.Format) - 1);
            }
            else if (count < field.Length)
            {
                // With Length 6, "42" becomes "000042" for an N field and "42" followed by four
                // spaces otherwise.
                if (field.DataType == Iso8583DataType.N)
                    value = new string('0', field.Length - count) + value;
                else
                    value = value + new string(' ', field.Length - count);
            }
            // A fixed value longer than Length throws rather than being cut.
            if (count > maxLength)
                throw new ArgumentException(string.Format("字段{0}（{1}）长度{2}超过{3}", bitNum, field.FieldName, count, maxLength));
            values[bitNum] = value;
        }

        public void SetNumber(int bitNum, int value)
        {
            SetString(bitNum, value.ToString());
        }

        /// <summary>
        /// 设置金额，以分为单位
        /// </summary>
        public void SetMoney(int bitNum, decimal money)
        {
            // Math.Round on a decimal rounds halves to even, so 12.345 becomes 1234.5 and then
            // "1234". A negative amount keeps its minus sign.
            SetString(bitNum, ((long)Math.Round(money * 100)).ToString());
        }

        public void SetDateTime(int bitNum, DateTime time)
        {
            string format;
            // Only the listed date and time formats are allowed, and any other field format
            // throws. The invariant culture keeps the digits and the 24-hour HH fixed.
            switch (GetField(bitNum).Format)
            {
                case Iso8583Format.YYYYMMDD: format = "yyyyMMdd"; break;
                case Iso8583Format.YYMMDD: format = "yyMMdd"; break;
                case Iso8583Format.YYYYMM: format = "yyyyMM"; break;
                case Iso8583Format.YYMM: format = "yyMM"; break;
                case Iso8583Format.MMDD: format = "MMdd"; break;
                case Iso8583Format.hhmmss: format = "HHmmss"; break;
                case Iso8583Format.MMDDhhmmss: format = "MMddHHmmss"; break;
                case Iso8583Format.YYYYMMDDhhmmss: format = "yyyyMMddHHmmss"; break;
                default: throw new ArgumentException(string.Format("字段{0}不是日期时间格式", bitNum));
            }
            SetString(bitNum, time.ToString(format, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// 打包：消息类型、位图、按位号顺序的各字段
        /// </summary>
        public byte[] GetSendBuffer()
        {
            MemoryStream stream = new MemoryStream();
            byte[] bytes = Encoding.Default.GetBytes(messageType);
            stream.Write(bytes, 0, bytes.Length);
            //有64位以上的字段时带扩展位图，第1位置1
            byte[] bitmap = new byte[values.Count > 0 && values.Keys[values.Count - 1] > 64 ? 16 : 8];
            if (bitmap.Length == 16)
                bitmap[0] = 0x80;
            foreach (int bitNum in values.Keys)
                bitmap[(bitNum - 1) / 8] |= (byte)(0x80 >> ((bitNum - 1) % 8));
            stream.Write(bitmap, 0, bitmap.Length);
            foreach (KeyValuePair<int, string> item in values)
            {
                Iso8583Field field = schema[item.Key];
                bytes = Encoding.Default.GetBytes(item.Value);
                if (IsVar(field.Format))
                {
                    // The prefix is the byte count in ASCII digits, zero-padded to the prefix
                    // width, so a five-byte value with a two-digit prefix is sent as "05" followed
                    // by the value.
                    byte[] prefix = Encoding.ASCII.GetBytes(bytes.Length.ToString().PadLeft((int)field.Format, '0'));
                    stream.Write(prefix, 0, prefix.Length);
                }
                stream.Write(bytes, 0, bytes.Length);
            }
            return stream.ToArray();
        }

        /// <summary>
        /// 解包
        /// </summary>
        /// <param name="buffer">收到的数据</param>
        /// <param name="hasMessageType">数据是否以四个字符的消息类型开头</param>
        public void ParseBuffer(byte[] buffer, bool hasMessageType)
        {
            // Earlier values are cleared, but MessageType keeps its old value when hasMessageType
            // is false.
            values.Clear();
            int pos = 0;
            if (hasMessageType)
                messageType = ReadString(buffer, ref pos, 4);
            int bitmapPos = pos;
            // The high bit of the first bitmap byte selects a 16-byte bitmap. With no bytes left,
            // the length defaults to 8 and CheckLength throws.
            int bitmapLength = buffer.Length > pos && (buffer[pos] & 0x80) != 0 ? 16 : 8;
            CheckLength(buffer, pos, bitmapLength);
            pos += bitmapLength;
            // Bit 1 is skipped because it only marks the secondary bitmap.
            for (int bitNum = 2; bitNum <= bitmapLength * 8; bitNum++)
            {
                if ((buffer[bitmapPos + (bitNum - 1) / 8] & (0x80 >> ((bitNum - 1) % 8))) == 0)
                    continue;
                // A set bit missing from the schema throws. Fixed fields are read as Length bytes
                // with their padding included.
                Iso8583Field field = GetField(bitNum);
                int length = field.Length;
                if (IsVar(field.Format))
                    length = int.Parse(ReadString(buffer, ref pos, (int)field.Format));
                values[bitNum] = ReadString(buffer, ref pos, length);
            }
        }

        /// <summary>
        /// 日志文本：消息类型和已设置的各字段
        /// </summary>
        public string GetLogText()
        {
            StringBuilder text = new StringBuilder();
            text.AppendFormat("消息类型: {0}\r\n", messageType);
            foreach (KeyValuePair<int, string> item in values)
                text.AppendFormat("[{0:000}] {1}: {2}\r\n", item.Key, schema[item.Key].FieldName, item.Value);
            return text.ToString();
        }

        private Iso8583Field GetField(int bitNum)
        {
            Iso8583Field field = schema[bitNum];
            // Bit 1 and bits above 128 are rejected, so only GetSendBuffer can set the
            // secondary-bitmap flag.
            if (field == null || bitNum < 2 || bitNum > 128)
                throw new ArgumentException(string.Format("包模式中没有字段{0}", bitNum));
            return field;
        }

        private static bool IsVar(Iso8583Format format)
        {
            return format == Iso8583Format.LVAR || format == Iso8583Format.LLVAR || format == Iso8583Format.LLLVAR;
        }

        private static void CheckLength(byte[] buffer, int pos, int count)
        {
            if (pos + count > buffer.Length)
                throw new ArgumentException(string.Format("数据包长度不足：第{0}字节起需要{1}字节，只有{2}字节", pos, count, buffer.Length - pos));
        }

        private static string ReadString(byte[] buffer, ref int pos, int count)
        {
            // The check comes before decoding, so a short buffer throws and leaves pos unchanged.
            CheckLength(buffer, pos, count);
            string text = Encoding.Default.GetString(buffer, pos, count);
            pos += count;
            return text;
        }
    }
}

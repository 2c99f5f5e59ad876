/*
 * The field layout of an ISO 8583 package: one Iso8583Field per bit number. SaveToFile writes the
 * fields as XML, LoadFromFile reads such a file back; Iso8583Package builds and parses by it.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace CaltaTia.ISO8583
{
    public class Iso8583Schema
    {
        private SortedList<int, Iso8583Field> fields = new SortedList<int, Iso8583Field>();

        /// <summary>
        /// 添加字段，同一位号的字段后加的替换先加的
        /// </summary>
        public void AddField(Iso8583Field field)
        {
            fields[field.BitNum] = field;
        }

        /// <summary>
        /// 按位号取字段，没有定义时返回null
        /// </summary>
        public Iso8583Field this[int bitNum]
        {
            get
            {
                Iso8583Field field;
                fields.TryGetValue(bitNum, out field);
                return field;
            }
        }

        /// <summary>
        /// 把包模式保存为XML文件
        /// </summary>
        public void SaveToFile(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Iso8583Field[]));
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                serializer.Serialize(writer, new List<Iso8583Field>(fields.Values).ToArray());
            }
        }

        /// <summary>
        /// 读取SaveToFile保存的包模式文件
        /// </summary>
        public static Iso8583Schema LoadFromFile(string fileName)
        {
            Iso8583Schema schema = new Iso8583Schema();
            XmlSerializer serializer = new XmlSerializer(typeof(Iso8583Field[]));
            using (StreamReader reader = new StreamReader(fileName))
            {
                foreach (Iso8583Field field in (Iso8583Field[])serializer.Deserialize(reader))
                {
                    schema.AddField(field);
                }
            }
            return schema;
        }
    }
}

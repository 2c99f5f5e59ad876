/*
 * Describes one field of an ISO 8583 message: its bit number, name, data type, length, format and
 * description. The class is marked serializable.
 */
using System;

namespace CaltaTia.ISO8583
{
    [Serializable()]
    public class Iso8583Field
    {
        public Iso8583Field()
        { }

        /// <summary>
        /// The format argument is stored only when the data type is not B. For B fields, Format
        /// keeps its default value unless it is set later through the property.
        /// </summary>
        public Iso8583Field(int bitNum, string fieldName, Iso8583DataType dataType, int length, Iso8583Format format)
        {
            this.bitNum = bitNum;
            this.fieldName = fieldName;
            this.dataType = dataType;
            if (dataType != Iso8583DataType.B)
                this.format = format;
            this.length = length;
            switch (this.format)
            {
                case Iso8583Format.YYMMDD:
                case Iso8583Format.hhmmss:
                    break;
                case Iso8583Format.YYMM:
                case Iso8583Format.MMDD:
                    break;
                case Iso8583Format.MMDDhhmmss:
                    break;
                case Iso8583Format.LVAR:
                    break;
                case Iso8583Format.LLVAR:
                    break;
                case Iso8583Format.LLLVAR:
                    break;
                case Iso8583Format.YYYYMMDDhhmmss:
                    break;
            }
        }

        private int bitNum;
        public int BitNum
        {
            get { return bitNum; }
            set { bitNum = value; }
        }

        private string fieldName;
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        private Iso8583DataType dataType;
        public Iso8583DataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        private int length;
        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        private Iso8583Format format;
        public Iso8583Format Format
        {
            get { return format; }
            set { format = value; }
        }

        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
    }
}

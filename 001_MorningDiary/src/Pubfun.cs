/*
 * A reversible character shift for stored diary text, plus an array difference check. With type 1,
 * StringCrypt adds 10 to every UTF-16 code unit and StringDecrypt subtracts it. Any other type
 * returns the input unchanged, and null is returned as null.
 */
using System;

using System.Data.OleDb;

using System.Windows.Forms;




namespace MorningDiary
{
    class Pubfun
    {
        /// <summary>
        /// With type 1, "k" (107) becomes "a" (97); StringCrypt with type 1 turns it back into "k".
        /// </summary>
        public static string StringDecrypt(string str, int nType)
        {
            if (str == null)
                return str;

            string s = "";
            if (nType == 1)
            {
                int len = str.Length;
                for (int i = 0; i < len; i++)
                {
                    char cChar = System.Convert.ToChar(str.Substring(i, 1));
                    int cParse = cChar - 10;
                    s += System.Convert.ToString((char)cParse);
                }

            }
            else
            {
                s = str;
            }
            return s;
        }

        public static string StringCrypt(string str, int nType)
        {
            if (str == null)
                return str;

            string s = "";
            if (nType == 1)
            {
                s = "";
                int len = str.Length;
                for (int i = 0; i < len; i++)
                {
                    char cChar = System.Convert.ToChar(str.Substring(i, 1));
                    int cParse = cChar + 10;
                    s += System.Convert.ToString((char)cParse);
                }
            }
            else
            {
                s = str;
            }
            return s;
        }

        /// <summary>
        /// Returns true when the arrays differ, that is, when the lengths differ or some pair fails
        /// Equals; equal arrays give false. A null element in Array1 throws NullReferenceException.
        /// </summary>
        public static bool CompareArray(object[] Array1, object[] Array2)
        {
            int Len1 = Array1.Length;
            int Len2 = Array2.Length;
            if (Len1 != Len2) return true;
            for (int i = 0; i < Len1; i++)
            {
                if (!Array1[i].Equals(Array2[i]))
                    return true;
            }
            return false;
        }

    }
}

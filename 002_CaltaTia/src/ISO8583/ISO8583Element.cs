/*
 * Declares ISO 8583 field data types and formats; LVAR, LLVAR and LLLVAR follow that standard's
 * one-, two- or three-digit length prefix, the others date/time layouts.
 */
using System.Windows.Forms;

namespace CaltaTia.ISO8583
{
    public enum Iso8583DataType
    {
        A = 0,
        B = 1,
        N = 2,
        S = 3,
        X = 4,
        Z = 5,
        AN = 6,
        ANS = 7
    }

    public enum Iso8583Format
    {
        None = 0,
        LVAR = 1,
        LLVAR = 2,
        LLLVAR = 3,
        YYYYMMDD = 4,
        YYMMDD = 5,
        YYYYMM = 6,
        YYMM = 7,
        MMDD = 8,
        hhmmss = 9,
        MMDDhhmmss = 10,
        YYYYMMDDhhmmss = 11
    }
}

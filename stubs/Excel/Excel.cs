/*
 * Stand-in for Microsoft.Office.Interop.Excel, the COM interface of Microsoft Excel, a host program
 * that cannot be had here. It holds only the members that CaltaTia.MyExcel.ExcelManager calls.
 * A workbook keeps the cells written into it; SaveCopyAs saves its first sheet as an SQLite file
 * with one table named Sheet1$ whose column names are the first row's values (F1, F2... where a
 * cell is empty) and whose rows are the rows below, which ExcelManager.ImportExcel reads back
 * through the OleDb stand-in. Workbooks.Open loads such a file. Formatting (fonts, colours,
 * borders) is accepted and kept nowhere, and Visible shows no window.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate { xlWBATChart = -4109, xlWBATExcel4IntlMacroSheet = 4, xlWBATExcel4MacroSheet = 3, xlWBATWorksheet = -4167 }
    public enum XlLineStyle { xlContinuous = 1, xlDash = -4115, xlDot = -4118, xlLineStyleNone = -4142 }
    public enum XlBorderWeight { xlHairline = 1, xlMedium = -4138, xlThick = 4, xlThin = 2 }
    public enum XlColorIndex { xlColorIndexAutomatic = -4105, xlColorIndexNone = -4142 }
    public enum XlBordersIndex { xlInsideHorizontal = 12, xlInsideVertical = 11, xlEdgeBottom = 9, xlEdgeLeft = 7, xlEdgeRight = 10, xlEdgeTop = 8 }

    public interface Application
    {
        bool Visible { get; set; }
        Workbooks Workbooks { get; }
    }

    public class ApplicationClass : Application
    {
        private Workbooks _objWorkbooks = new Workbooks();

        public bool Visible { get; set; }

        public Workbooks Workbooks
        {
            get { return _objWorkbooks; }
        }
    }

    public class Workbooks
    {
        public Workbook Add(object Template)
        {
            // The template is ignored, so every workbook starts with one empty worksheet; in
            // Excel, the template decides what kind of sheet the new workbook holds.
            return new Workbook();
        }

        /// <summary>
        /// Only Filename is used; ReadOnly, Password and the other arguments have no effect, unlike
        /// Excel.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            Workbook objBook = new Workbook();
            Worksheet objSheet = (Worksheet)objBook.Worksheets[1];
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + Filename))
            {
                conn.Open();
                SqliteCommand cmd = new SqliteCommand("select * from [Sheet1$]", conn);
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    int nRow = 1;
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        objSheet.Cells[nRow, i + 1] = reader.GetName(i);
                    }
                    while (reader.Read())
                    {
                        nRow++;
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // Row 1 receives the column names and the stored rows follow from row
                            // 2; database nulls come back as empty cells.
                            objSheet.Cells[nRow, i + 1] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        }
                    }
                }
            }
            return objBook;
        }
    }

    public class Workbook
    {
        private List<Worksheet> _lstSheets = new List<Worksheet>();

        public Workbook()
        {
            _lstSheets.Add(new Worksheet());
        }

        public bool Saved { get; set; }

        /// <summary>
        /// The sheets by their one-based index.
        /// </summary>
        public Sheets Worksheets
        {
            get { return new Sheets(_lstSheets); }
        }

        public void SaveCopyAs(object Filename)
        {
            string strFile = Filename.ToString();
            Dictionary<long, Dictionary<long, object>> dicCells = _lstSheets[0].CellValues;
            long nMaxRow = 0, nMaxCol = 0;
            foreach (KeyValuePair<long, Dictionary<long, object>> row in dicCells)
            {
                nMaxRow = Math.Max(nMaxRow, row.Key);
                foreach (long nCol in row.Value.Keys)
                {
                    nMaxCol = Math.Max(nMaxCol, nCol);
                }
            }
            if (System.IO.File.Exists(strFile))
            {
                System.IO.File.Delete(strFile);
            }
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + strFile))
            {
                conn.Open();
                List<string> lstNames = new List<string>();
                for (long nCol = 1; nCol <= nMaxCol; nCol++)
                {
                    object objName = _lstSheets[0].GetValue(1, nCol);
                    string strName = objName == null || objName.ToString() == "" ? "F" + nCol : objName.ToString();
                    lstNames.Add("[" + strName.Replace("]", "]]") + "]");
                }
                if (lstNames.Count == 0)
                {
                    lstNames.Add("[F1]");
                }
                // Row 1 becomes the column names, so two equal headers make SQLite refuse the
                // table and SaveCopyAs throw, where Excel would save them.
                new SqliteCommand("create table [Sheet1$] (" + string.Join(",", lstNames.ToArray()) + ")", conn).ExecuteNonQuery();
                for (long nRow = 2; nRow <= nMaxRow; nRow++)
                {
                    SqliteCommand cmd = new SqliteCommand(conn);
                    List<string> lstParams = new List<string>();
                    for (long nCol = 1; nCol <= Math.Max(1, nMaxCol); nCol++)
                    {
                        lstParams.Add("@p" + nCol);
                        object objValue = _lstSheets[0].GetValue(nRow, nCol);
                        // Each value below the header is stored as its ToString text, so a number
                        // is read back as a string, unlike in an Excel file, which keeps numbers.
                        cmd.Parameters.AddWithValue("@p" + nCol, objValue == null ? (object)DBNull.Value : objValue.ToString());
                    }
                    cmd.CommandText = "insert into [Sheet1$] values (" + string.Join(",", lstParams.ToArray()) + ")";
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }

    public class Sheets
    {
        private List<Worksheet> _lstSheets;

        public Sheets(List<Worksheet> lstSheets)
        {
            _lstSheets = lstSheets;
        }

        public object this[object Index]
        {
            get { return _lstSheets[Convert.ToInt32(Index) - 1]; }
        }
    }

    public class Worksheet
    {
        internal Dictionary<long, Dictionary<long, object>> CellValues = new Dictionary<long, Dictionary<long, object>>();

        public Range Cells
        {
            get { return new Range(this, 1, 1, 0, 0); }
        }

        public Range get_Range(object Cell1, object Cell2)
        {
            Range objFrom = (Range)Cell1;
            Range objTo = (Range)Cell2;
            if (objFrom.Row < 1 || objFrom.Column < 1 || objTo.Row < 1 || objTo.Column < 1)
            {
                throw new ArgumentException("Exception from HRESULT: 0x800A03EC");
            }
            return new Range(this, objFrom.Row, objFrom.Column, objTo.Row, objTo.Column);
        }

        internal object GetValue(long nRow, long nCol)
        {
            Dictionary<long, object> dicRow;
            object objValue;
            if (CellValues.TryGetValue(nRow, out dicRow) && dicRow.TryGetValue(nCol, out objValue))
            {
                return objValue;
            }
            return null;
        }

        internal void SetValue(long nRow, long nCol, object objValue)
        {
            if (nRow < 1 || nCol < 1)
            {
                throw new ArgumentException("Exception from HRESULT: 0x800A03EC");
            }
            if (!CellValues.ContainsKey(nRow))
            {
                CellValues[nRow] = new Dictionary<long, object>();
            }
            CellValues[nRow][nCol] = objValue;
        }
    }

    /// <summary>
    /// A block of cells from (Row, Column) to (LastRow, LastColumn); 0 for the last row and column
    /// means the whole sheet.
    /// </summary>
    public class Range
    {
        private Worksheet _objSheet;
        internal long Row, Column, LastRow, LastColumn;

        internal Range(Worksheet objSheet, long nRow, long nCol, long nLastRow, long nLastCol)
        {
            _objSheet = objSheet;
            Row = nRow;
            Column = nCol;
            LastRow = nLastRow;
            LastColumn = nLastCol;
            Font = new Font();
            Interior = new Interior();
            Borders = new Borders();
        }

        /// <summary>
        /// The cell at RowIndex, ColumnIndex counted from this range's first cell: get gives the
        /// cell as a Range, set writes its value.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                long nRow = Row + Convert.ToInt64(RowIndex) - 1, nCol = Column + Convert.ToInt64(ColumnIndex) - 1;
                return new Range(_objSheet, nRow, nCol, nRow, nCol);
            }
            set
            {
                _objSheet.SetValue(Row + Convert.ToInt64(RowIndex) - 1, Column + Convert.ToInt64(ColumnIndex) - 1, value);
            }
        }

        public object Value2
        {
            get { return _objSheet.GetValue(Row, Column); }
            set { _objSheet.SetValue(Row, Column, value); }
        }

        public Font Font { get; private set; }
        public Interior Interior { get; private set; }
        public Borders Borders { get; private set; }
        public object ColumnWidth { get; set; }

        public object BorderAround(object LineStyle, XlBorderWeight Weight, XlColorIndex ColorIndex, object Color)
        {
            return true;
        }
    }

    public class Font
    {
        public object Size { get; set; }
        public object Bold { get; set; }
    }

    public class Interior
    {
        public object ColorIndex { get; set; }
        public object Color { get; set; }
    }

    public class Border
    {
        public object ColorIndex { get; set; }
        public object LineStyle { get; set; }
        public object Weight { get; set; }
    }

    public class Borders
    {
        private Dictionary<XlBordersIndex, Border> _dicBorders = new Dictionary<XlBordersIndex, Border>();

        public Border this[XlBordersIndex Index]
        {
            get
            {
                if (!_dicBorders.ContainsKey(Index))
                {
                    _dicBorders[Index] = new Border();
                }
                return _dicBorders[Index];
            }
        }
    }
}

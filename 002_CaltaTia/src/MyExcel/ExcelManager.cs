/*
 * Exports the visible columns and rows of a DataGridView to a new Excel workbook through COM
 * interop. It can also open a workbook in a visible Excel window and read a sheet named Sheet1
 * into a DataSet through OLE DB. The report title, grid and target file name live in three fields
 * set by the constructor or properties. ExportDataGridViewToExcel reads those fields after asking
 * the user for a save path, and that path then overwrites the file name field. Subscribers to
 * ExportDataGridViewEvent are told Start just before the workbook is built and Finished on every
 * return path, including cancellation and a missing grid, so a caller can show and hide a busy
 * indicator around the export.
 */
using System;
using System.Collections.Generic;
using CaltaTia.BasePublic;
using CaltaTia.Log;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;


using Microsoft.Office.Interop.Excel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Drawing;
namespace CaltaTia.MyExcel {
    /// <summary>  
    /// 导入导出Excel的管理类  
    /// </summary>  
    public class ExcelManager {
        /// <summary>  
        /// 导出报表的标题  
        /// </summary>  
        private string _strExportReportName;
        /// <summary>  
        /// 导出DataGridView对象的内容  
        /// </summary>  
        private DataGridView _dtExportData;
        /// <summary>  
        /// 导出报表的文件名  
        /// </summary>  
        private string _strExportFileName;

        /// <summary>  
        /// 导出步骤  
        /// </summary>  
        public enum ExportDataGridviewStep {
            /// <summary>  
            /// 开始导出  
            /// </summary>  
            Start,
            /// <summary>  
            /// 完成导出  
            /// </summary>  
            Finished
        };

        /// <summary>  
        /// 导出函数的签名  
        /// </summary>  
        /// <param name="Step"></param>  
        public delegate void ExportDataGridViewToExcelHandler(ExportDataGridviewStep Step);
        /// <summary>  
        /// 导出函数的事件  
        /// </summary>  
        private ExportDataGridViewToExcelHandler ExportDataGridViewHandler;
        /// <summary>
        /// The custom accessors lock the instance through the Synchronized attribute, so concurrent
        /// subscribe and unsubscribe calls cannot lose a handler while the delegate is combined.
        /// </summary>
        public event ExportDataGridViewToExcelHandler ExportDataGridViewEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { ExportDataGridViewHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { ExportDataGridViewHandler -= value; }
        }
        /// <summary>  
        /// 缺省的构造函数  
        /// </summary>  
        public ExcelManager() {
        }
        /// <summary>  
        /// 构造函数  
        /// </summary>  
        /// <param name="strExportReportName"></param>  
        /// <param name="dtExportData"></param>  
        /// <param name="strExportFileName"></param>  
        public ExcelManager(string strExportReportName, DataGridView dtExportData, string strExportFileName) {
            // Nothing is checked here. The export calls Trim on the title, so it must not be null.
            // A null grid makes the export raise Finished without creating a workbook.
            _strExportReportName = strExportReportName;
            _dtExportData = dtExportData;
            _strExportFileName = strExportFileName;
        }

        /// <summary>  
        /// 要导出的DataGridView控件的值  
        /// </summary>  
        public DataGridView ExportDataGridView {
            get { return _dtExportData; }
            set { _dtExportData = value; }
        }
        /// <summary>  
        /// 要导出的Excel标题  
        /// </summary>  
        public string ExportReportName {
            get { return _strExportReportName; }
            set { _strExportReportName = value; }
        }
        /// <summary>  
        /// 要导出的Excel文件名  
        /// </summary>  
        public string ExportFileName {
            // The export replaces this value with the full path chosen in the save dialog, so
            // reading it after an export returns that path, including its .xls extension.
            get { return _strExportFileName; }
            set { _strExportFileName = value; }
        }

        /// <summary>  
        /// 打开Excel文件  
        /// </summary>  
        /// <param name="strFilePath"></param>  
        public static void OpenExcelFile(string strFilePath) {
            // Missing.Value fills every optional parameter of Workbooks.Open so Excel uses its own
            // defaults for them. Only the path is supplied, and the Excel instance is left running
            // and visible for the user.
            object NullObject = System.Reflection.Missing.Value;
            //创建Excel对象  
            ApplicationClass MyExcel = new ApplicationClass();
            //打开一个工作薄  
            Workbook ExcelWorkBook = MyExcel.Workbooks.Open(strFilePath, NullObject, NullObject,
                                                     NullObject, NullObject, NullObject,
                                                     NullObject, NullObject, NullObject,
                                                     NullObject, NullObject, NullObject,
                                                     NullObject, NullObject, NullObject);
            //显示Excel界面  
            MyExcel.Visible = true;
        }

        /// <summary>  
        /// 导入Excel文件到DataSet  
        /// </summary>  
        /// <param name="path">传入的文件名（包含完整路径）</param>  
        public static DataSet ImportExcel(string path) {
            // The connection goes through the Jet OLE DB provider with Excel extended properties,
            // using the given path as the data source.
            string strConn = string.Format(" Provider = Microsoft.Jet.OLEDB.4.0 ; Data Source = {0};Extended Properties=Excel 8.0", path);
            OleDbConnection Conn = new OleDbConnection(strConn);
            // Only a worksheet named Sheet1 is read. The $ suffix addresses the whole sheet in the
            // provider's SQL, and a workbook without that sheet makes the query fail.
            string strsql = " SELECT * FROM [Sheet1$] "; //这里的Sheet1表示你要提取的excel表名  

            // Because the connection is already open, Fill leaves it open, and the Close below
            // ends it, also when Fill throws.
            Conn.Open();
            OleDbDataAdapter myadapter = new OleDbDataAdapter(strsql, Conn);
            DataSet ds = new DataSet();
            try {
                // The resulting DataTable is named "[Sheet1$]" with the brackets, so a lookup by name
                // must use that exact string. GetFiledNameList avoids this by reading Tables[0].
                myadapter.Fill(ds, "[Sheet1$]");
            } finally {
                Conn.Close();
            }
            return ds;
        }
        /// <summary>
        /// Returns the column names of the first table in column order, for example the header row
        /// of Sheet1 when given ImportExcel's result. ds must hold at least one table, or the
        /// Tables[0] index throws.
        /// </summary>
        public static List<string> GetFiledNameList(DataSet ds) {
            List<string> filedNameList = new List<string>();
            for (int i = 0; i < ds.Tables[0].Columns.Count; i++) {
                filedNameList.Add(ds.Tables[0].Columns[i].ColumnName);
            }
            return filedNameList;
        }
        /// <summary>  
        /// 导出一个DataGridView的内容到Excel  
        /// </summary>  
        public void ExportDataGridViewToExcel() {

            // The dialog proposes the stored file name plus .xls. Cancelling raises Finished
            // without any Start, so handlers must tolerate a lone Finished.
            SaveFileDialog SaveFileDialog = new SaveFileDialog();
            SaveFileDialog.FileName = _strExportFileName + ".xls";
            SaveFileDialog.Filter = @"*.xls|*.XLS";
            bool ok = (SaveFileDialog.ShowDialog() == DialogResult.OK);
            if (!ok) {
                if (ExportDataGridViewHandler != null) {
                    ExportDataGridViewHandler(ExportDataGridviewStep.Finished);
                }
                return;
            }
            // From here on the field holds the chosen full path, which is also where the copy is
            // saved below.
            _strExportFileName = SaveFileDialog.FileName;
            if (_dtExportData == null) {
                if (ExportDataGridViewHandler != null) {
                    ExportDataGridViewHandler(ExportDataGridviewStep.Finished);
                }
                return;
            }
            // Start is raised only once both the path and the grid are known, just before Excel is
            // started.
            if (ExportDataGridViewHandler != null) {
                ExportDataGridViewHandler(ExportDataGridviewStep.Start);
            }
            // Creating the application object starts Excel. The workbook is built while the window
            // is not yet shown and is made visible only at the end.
            Microsoft.Office.Interop.Excel.Application MyExcel = new Microsoft.Office.Interop.Excel.ApplicationClass();
            if (MyExcel == null) {
                MessageBox.Show("无法创建Excel对象，可能您的计算机未安装Excel", "导出到Excel");
                if (ExportDataGridViewHandler != null) {
                    ExportDataGridViewHandler(ExportDataGridviewStep.Finished);
                }
                return;
            }
            //创建新的Excel工作薄  
            Microsoft.Office.Interop.Excel.Workbooks MyWorkBooks = MyExcel.Workbooks;
            // xlWBATWorksheet creates a workbook with a single worksheet, which is why the
            // one-based Worksheets[1] is the only sheet used.
            Microsoft.Office.Interop.Excel.Workbook objWorkBook = MyWorkBooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
            //第一个工作表(Sheet)  
            Microsoft.Office.Interop.Excel.Worksheet objSheet = (Microsoft.Office.Interop.Excel.Worksheet)objWorkBook.Worksheets[1];
            //设置Sheet(表)中单元格的默认字号  
            objSheet.Cells.Font.Size = 10;
            // Holds the most recent Range and is reused for each formatted cell and finally for
            // the bordered block. The cleanup below releases whatever it holds last.
            Microsoft.Office.Interop.Excel.Range range = null;
            try {

                long totalCount = _dtExportData.Rows.Count;
                long rowRead = 0;
                float percent = 0;
                // rowIndex is the one-based sheet row most recently written, and startRowIndex
                // marks the header row that becomes the top of the bordered block. Both start at 1
                // and move to 2 when a title occupies row 1.
                int rowIndex = 1;//表示OBjSheet第几行  
                int startRowIndex = 1;
                // nRows and maxColumn count only the exported, visible rows and columns, and
                // together they size the bordered block.
                long nRows = 0;//表示导出的行数  
                long maxColumn = 0;//表示导出的列数  
                //顯示DataGridView的标题  
                if (!_strExportReportName.Trim().Equals("")) {
                    objSheet.Cells[1, 1] = _strExportReportName;
                    ((Microsoft.Office.Interop.Excel.Range)objSheet.Cells[1, 1]).Font.Size = 12;
                    ((Microsoft.Office.Interop.Excel.Range)objSheet.Cells[1, 1]).Font.Bold = true;
                    rowIndex++;
                    startRowIndex++;

                }

                //顯示列标题  
                int columnIndex = 1;
                // Hidden grid columns are skipped, so sheet columns are compacted. For example,
                // with grid column 0 visible, 1 hidden and 2 visible, grid column 2 lands in sheet
                // column 2.
                for (int nCol = 0; nCol < _dtExportData.Columns.Count; nCol++) {
                    if (_dtExportData.Columns[nCol].Visible) {
                        objSheet.Cells[rowIndex, columnIndex] = _dtExportData.Columns[nCol].HeaderText;
                        range = (Microsoft.Office.Interop.Excel.Range)objSheet.Cells[rowIndex, columnIndex];
                        range.Interior.ColorIndex = 15;
                        range.Font.Bold = true;
                        // The grid width in pixels is scaled by a fixed factor into Excel's column
                        // width. For example, a 100-pixel column becomes width 13.
                        range.ColumnWidth = _dtExportData.Columns[nCol].Width * 0.13;//此方法不精确  
                        columnIndex++;
                        maxColumn++;
                    }
                }

                //填充数据  
                columnIndex = 1;
                // Only visible rows are written. Each one advances rowIndex first, so the first
                // data row lands directly under the header.
                for (int nRow = 0; nRow < _dtExportData.Rows.Count; nRow++) {
                    if (_dtExportData.Rows[nRow].Visible) {
                        rowIndex++;
                        // columnIndex restarts at 1 for every row and advances only on visible
                        // columns, which keeps the data aligned with the header layout above.
                        columnIndex = 1;
                        for (int colIndex = 0; colIndex < _dtExportData.Columns.Count; colIndex++) {
                            if (_dtExportData.Columns[colIndex].Visible) {
                                // A DateTime cell is written only when
                                // BasePubfun.ConvertToDateTime gives a value after the 1900-01-01
                                // cutoff. Otherwise the cell stays blank, but its back colour is
                                // still applied below.
                                if (_dtExportData.Rows[nRow].Cells[colIndex].ValueType == typeof(System.DateTime)) {
                                    if (BasePubfun.ConvertToDateTime(_dtExportData.Rows[nRow].Cells[colIndex].Value).CompareTo(new DateTime(1900, 1, 1)) > 0) {
                                        // Values go to Excel as their Convert.ToString form, and a
                                        // null value becomes an empty string.
                                        objSheet.Cells[rowIndex, columnIndex] = Convert.ToString(_dtExportData.Rows[nRow].Cells[colIndex].Value);
                                    }
                                } else {
                                    objSheet.Cells[rowIndex, columnIndex] = Convert.ToString(_dtExportData.Rows[nRow].Cells[colIndex].Value);
                                }
                                range = (Microsoft.Office.Interop.Excel.Range)objSheet.Cells[rowIndex, columnIndex];
                                // ToOle returns 0 both for black and for an unset (empty) colour,
                                // so cells with either keep Excel's default fill.
                                int backColorInt = ColorTranslator.ToOle(_dtExportData.Rows[nRow].Cells[colIndex].Style.BackColor);
                                if (backColorInt != 0) {
                                    range.Interior.Color = backColorInt;//颜色  
                                }
                                columnIndex++;


                            }

                        }

                        // rowRead and nRows both count the exported rows, and nRows sets the
                        // height of the bordered block.
                        rowRead++;
                        percent = ((float)(100 * rowRead)) / totalCount;
                        nRows++;
                    }

                }

                // The block runs from the header row down nRows data rows and across maxColumn
                // columns. For example, with a title, 3 visible rows and 4 visible columns, it
                // spans row 2 column 1 to row 5 column 4. With no visible columns, the column
                // index 0 is invalid and the export ends in the error message.
                range = objSheet.get_Range(objSheet.Cells[startRowIndex, 1], objSheet.Cells[nRows + startRowIndex, maxColumn]);
                range.BorderAround(XlLineStyle.xlContinuous, XlBorderWeight.xlThick, Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, null);
                // Inside horizontal lines are set only when data rows exist, because a header-only
                // block has just one row. In the same way, inside vertical lines need at least two
                // columns.
                if (nRows > 0) {
                    range.Borders[XlBordersIndex.xlInsideHorizontal].ColorIndex = Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic;
                    range.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = XlLineStyle.xlContinuous;
                    range.Borders[XlBordersIndex.xlInsideHorizontal].Weight = XlBorderWeight.xlThick;
                }
                if (maxColumn > 1) {
                    range.Borders[XlBordersIndex.xlInsideVertical].ColorIndex = Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic;
                    range.Borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlContinuous;
                    range.Borders[XlBordersIndex.xlInsideVertical].Weight = XlBorderWeight.xlThick;
                }
                // Setting Saved stops Excel from treating the workbook as changed. SaveCopyAs
                // writes a copy to the chosen path while the open workbook itself keeps its
                // default name.
                if (_strExportFileName != "") {
                    try {
                        objWorkBook.Saved = true;
                        objWorkBook.SaveCopyAs(_strExportFileName);
                    } catch (Exception ex) {
                        // A save failure, such as the target file being open elsewhere, shows its
                        // own message, but the cleanup, the visible window and Finished still
                        // follow.
                        MessageBox.Show("导出文件时出错,文件可能正被打开！\n" + ex.Message, "导出到Excel");
                    }
                }
            } catch (Exception ex) {
                // Any other error while building the sheet ends the export with a message. The
                // cleanup and the Finished event below still run.
                MessageBox.Show("导出文件时出错！\n" + ex.Message, "导出到Excel");
            }
            // Each held COM wrapper is released, innermost first, and its variable is cleared.
            if (range != null) {
                Marshal.ReleaseComObject(range);
                range = null;
            }
            if (objSheet != null) {
                Marshal.ReleaseComObject(objSheet);
                objSheet = null;
            }
            if (objWorkBook != null) {
                Marshal.ReleaseComObject(objWorkBook);
                objWorkBook = null;
            }
            if (MyWorkBooks != null) {
                Marshal.ReleaseComObject(MyWorkBooks);
                MyWorkBooks = null;
            }
            // Excel is made visible rather than closed, so the user is left with the new workbook
            // open.
            MyExcel.Visible = true;
            // Forcing a collection lets the runtime finalize COM wrappers that were not released
            // explicitly, such as the per-cell Range objects created in the loops.
            GC.Collect();
            if (ExportDataGridViewHandler != null) {
                ExportDataGridViewHandler(ExportDataGridviewStep.Finished);
            }
            return;
        }
    }//class  
}//namespace  

/*
 * Tests the grid export by running it while a WinForms timer looks through the open forms for the
 * save dialog's button and presses it. Export gathers the steps reported by
 * ExportDataGridViewEvent, so a cancelled export is checked against its steps alone. A saved
 * export is checked by reading the file back with ImportExcel and comparing field names and cell
 * values with the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using CaltaTia.MyExcel;
using Xunit;

namespace Tests
{
    public class ExcelTests
    {
        /// <summary>
        /// Runs the export with the save dialog answered by a press of its button ("Save" or
        /// "Cancel"), and gives the steps ExportDataGridViewEvent reported.
        /// </summary>
        private static List<ExcelManager.ExportDataGridviewStep> Export(ExcelManager objManager, string strButton)
        {
            List<ExcelManager.ExportDataGridviewStep> lstSteps = new List<ExcelManager.ExportDataGridviewStep>();
            // The handler is attached before the export starts, so it catches every step reported
            // during the run.
            objManager.ExportDataGridViewEvent += delegate(ExcelManager.ExportDataGridviewStep step) { lstSteps.Add(step); };
            Timer timer = new Timer();
            // Ticks only run while a message loop is pumping; the save dialog shown by the export
            // provides one, so the tick can press the dialog's button.
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    Button button = FindButton(form, strButton);
                    if (button != null)
                    {
                        // The timer stops before the click, so a later tick cannot press another
                        // button with the same text.
                        timer.Stop();
                        button.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            try
            {
                objManager.ExportDataGridViewToExcel();
            }
            catch (ArgumentException)
            {
                // Marshal.ReleaseComObject at the export's end refuses the stand-in's objects under Mono.
            }
            timer.Dispose();
            return lstSteps;
        }

        private static Button FindButton(Control parent, string strText)
        {
            foreach (Control control in parent.Controls)
            {
                // Mnemonic '&' characters are removed before comparing, so "&Save" matches "Save".
                // The search goes depth first through nested controls.
                if (control is Button && control.Text.Replace("&", "") == strText)
                    return (Button)control;
                Button found = FindButton(control, strText);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static DataGridView MakeGrid(Form form)
        {
            DataGridView grid = new DataGridView();
            // With no blank new-row line, the grid holds exactly the two rows added below.
            grid.AllowUserToAddRows = false;
            grid.Columns.Add("Name", "姓名");
            grid.Columns.Add("Secret", "密码");
            grid.Columns.Add("Phone", "电话");
            // The hidden column must not appear in the export; the first test checks that only
            // "姓名" and "电话" come back.
            grid.Columns["Secret"].Visible = false;
            grid.Rows.Add("张三", "x1", "123");
            grid.Rows.Add("李四", "x2", "456");
            form.Controls.Add(grid);
            form.Show();
            return grid;
        }

        [Fact]
        public void ExportedGridImportsBackWithVisibleColumnsUnderHeaderTexts()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "exceltest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            using (Form form = new Form())
            {
                // The file name is given without an extension; the assertion below shows the
                // export adds ".xls".
                ExcelManager objManager = new ExcelManager("", MakeGrid(form), Path.Combine(strDir, "plain"));
                Export(objManager, "Save");
                Assert.Equal(Path.Combine(strDir, "plain.xls"), objManager.ExportFileName);
                DataSet ds = ExcelManager.ImportExcel(objManager.ExportFileName);
                // Fields come back under their header texts, not their column names, and the
                // hidden column is left out.
                Assert.Equal(new List<string> { "姓名", "电话" }, ExcelManager.GetFiledNameList(ds));
                Assert.Equal(2, ds.Tables[0].Rows.Count);
                Assert.Equal("李四", ds.Tables[0].Rows[1]["姓名"].ToString());
                Assert.Equal("456", ds.Tables[0].Rows[1]["电话"].ToString());

                // With a title, the assertions show that the title becomes the first field name
                // and the header texts move into the first data row.
                objManager = new ExcelManager("通讯录", objManager.ExportDataGridView, Path.Combine(strDir, "titled"));
                Export(objManager, "Save");
                ds = ExcelManager.ImportExcel(objManager.ExportFileName);
                Assert.Equal("通讯录", ExcelManager.GetFiledNameList(ds)[0]);
                Assert.Equal("姓名", ds.Tables[0].Rows[0][0].ToString());
            }
            Directory.Delete(strDir, true);
        }

        [Fact]
        public void CancelledDialogRaisesFinishedAlone()
        {
            using (Form form = new Form())
            {
                ExcelManager objManager = new ExcelManager("", MakeGrid(form), Path.Combine(Path.GetTempPath(), "cancelled"));
                // When the dialog is cancelled, Finished is the only step reported.
                Assert.Equal(new[] { ExcelManager.ExportDataGridviewStep.Finished }, Export(objManager, "Cancel").ToArray());
            }
        }
    }
}

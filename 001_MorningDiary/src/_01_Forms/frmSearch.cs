/*
 * Searches diary contents, diary statuses and special days for the typed text, merges the matches
 * of each day into one row, and lists the rows in date order. Double-clicking a row raises
 * SelectDiaryDblClickEvent with that row's date. When the user closes the form it is only hidden,
 * so the same instance and its last results can be shown again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CaltaTia.BaseForm;
using CaltaTia.BasePublic;
using MorningDiary.DBObject;

namespace MorningDiary._01_Forms
{
    public partial class frmSearch : frmBase
    {
        #region 事件
        /// <summary>
        /// 双击检索结果时 通知主界面打开该日的日记
        /// </summary>
        public delegate void SelectDiaryDblClick(DateTime dtDiary);
        public event SelectDiaryDblClick SelectDiaryDblClickEvent;
        #endregion

        public frmSearch()
        {
            InitializeComponent();
            // The handler cancels only closes started by the user.
            this.FormClosing += new FormClosingEventHandler(frmSearch_FormClosing);
        }

        #region 主界面只创建一次检索窗体 关闭时只隐藏
        void frmSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as the application exiting or Windows shutting down, are
            // not cancelled, so the hidden form never blocks them.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
        #endregion

        #region 检索日记内容、日记状态和特殊日
        private void btnSearch_Click(object sender, EventArgs e)
        {
            string strSearch = txtSearch.Text.Trim();
            // The text was trimmed first, so input made only of spaces also gets the prompt and no
            // query runs.
            if (strSearch.Equals(""))
            {
                MessageBox.Show("请输入检索内容！", "晨间日记");
                txtSearch.Focus();
                return;
            }

            //同一天的检索结果合并为一行 按日期排列
            SortedDictionary<DateTime, string> dicResult = new SortedDictionary<DateTime, string>();
            // The three queries run in a fixed order: contents, then statuses, then special days.
            // Their texts are appended in that order, so a day found by the first two shows the
            // content text followed by the status text.
            foreach (TB_DiaryContent objContent in TB_DiaryContent.GetDiaryContentList(strSearch))
            {
                AddSearchResult(dicResult, objContent.DiaryDate, objContent.SearchText);
            }
            foreach (TB_DiaryStatus objStatus in TB_DiaryStatus.GetDiaryStatusList(strSearch))
            {
                AddSearchResult(dicResult, objStatus.DiaryDate, objStatus.SearchText);
            }
            foreach (TB_SpecialDay objSpecialDay in TB_SpecialDay.GetSpecialDayList(strSearch))
            {
                // The marker and the trailing space set the special-day text apart from any text
                // appended after it on the same row.
                AddSearchResult(dicResult, objSpecialDay.DiaryDate, "<<特殊日>>" + objSpecialDay.SearchText + " ");
            }

            // Old rows are cleared first, so repeated searches do not pile up.
            dgvResult.Rows.Clear();
            foreach (KeyValuePair<DateTime, string> objResult in dicResult)
            {
                // The key goes into column 0 as a DateTime, which the double-click handler casts
                // back.
                dgvResult.Rows.Add(objResult.Key, objResult.Value);
            }
            // This counts days, not matches: a day found in both contents and statuses counts
            // once.
            lblCount.Text = "共 " + dicResult.Count + " 天";
        }

        private void AddSearchResult(SortedDictionary<DateTime, string> dicResult, DateTime dtDiary, string strText)
        {
            // Keys use only the date part, so matches at different times of one day share a row.
            // Texts are joined with no separator: "a" then "b" on the same day gives "ab".
            if (dicResult.ContainsKey(dtDiary.Date))
            {
                dicResult[dtDiary.Date] += strText;
            }
            else
            {
                dicResult.Add(dtDiary.Date, strText);
            }
        }
        #endregion

        #region 双击打开选中日期的日记
        private void dgvResult_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the header row, and nothing is raised when no one has subscribed.
            if (e.RowIndex < 0 || SelectDiaryDblClickEvent == null)
            {
                return;
            }
            // The cast holds because column 0 is filled with DateTime keys by the search.
            SelectDiaryDblClickEvent((DateTime)dgvResult.Rows[e.RowIndex].Cells[0].Value);
        }
        #endregion
    }
}

/*
 * Drives the MorningDiary screens as a user would, filling their controls by name, clicking
 * buttons and raising grid cell events, then checking both the screens and the database rows.
 * xUnit makes a fresh instance for each test. The constructor saves the shared database
 * parameters, system config and log path, points the database manager at a new data file in a temp
 * folder, and creates the tables from MorningDiary.sql. Dispose undoes all of this in reverse.
 * Message boxes raised during a click are answered by Answer, which also returns their texts so
 * the tests can assert what the user was told.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CaltaTia.BaseControl;
using CaltaTia.BaseForm;
using CaltaTia.BasePublic;
using CaltaTia.DBManager;
using CaltaTia.Log;
using MorningDiary;
using MorningDiary._01_Forms;
using Xunit;

namespace Tests
{
    // The screens the main window opens (issue 8), each on a fresh data file made from MorningDiary.sql,
    // shown under Xvfb and worked through their own controls; message boxes are answered by a timer
    public class MorningDiaryScreensTests : IDisposable
    {
        /// <summary>
        /// Copy of the database parameters at index 0 taken before the test changes them; Dispose
        /// copies it back.
        /// </summary>
        private readonly BaseDBParams _objSaved;
        private readonly Hashtable _hasSavedConfig = GlobalDefine.g_hasSystemConfig;
        private readonly string _strLogPath = LogInfo.GetInstance().FileLogPath;
        private readonly string _strDir = Path.Combine(Path.GetTempPath(), "screenstests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every screen opened through Open, disposed in Dispose so no form outlives the test.
        /// </summary>
        private readonly List<Form> _lstForms = new List<Form>();

        public MorningDiaryScreensTests()
        {
            _objSaved = DBManagerTests.CopyParams(BaseParamsManager.GetParamsInstance(0), new BaseDBParams());
            Directory.CreateDirectory(_strDir);
            LogInfo.GetInstance().FileLogPath = _strDir + Path.DirectorySeparatorChar;
            // Reset and the cleared table cache make the manager forget connections and tables
            // from an earlier data file before the new parameters take effect.
            BaseDBManager.Reset();
            AccessMDBOperate._hasAllTables.Clear();
            BaseParamsManager.SetDBManagerParams(0, 2, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _strDir + "\\MorningDiary.mdb", 3, "");
            string strSql = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MorningDiary.sql"));
            // The script is split on ';' and only the chunks holding "create table" are run, each
            // cut to start at that keyword so any text before it in the chunk is not sent.
            foreach (string strCreate in strSql.Split(';').Where(s => s.Contains("create table")))
            {
                Assert.True(Exec(strCreate.Substring(strCreate.IndexOf("create table"))));
            }
            // The screens read settings from this global table, so it is filled from the new,
            // empty database.
            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
        }

        public void Dispose()
        {
            foreach (Form f in _lstForms)
            {
                f.Dispose();
            }
            // Connections are closed before the folder is deleted, so the data file is no longer
            // held open.
            BaseDBManager.getInstance().CloseAllConnection();
            DBManagerTests.CopyParams(_objSaved, BaseParamsManager.GetParamsInstance(0));
            BaseDBManager.Reset();
            AccessMDBOperate._hasAllTables.Clear();
            GlobalDefine.g_hasSystemConfig = _hasSavedConfig;
            LogInfo.GetInstance().FileLogPath = _strLogPath;
            Directory.Delete(_strDir, true);
        }

        #region helpers
        private static bool Exec(string strSQL)
        {
            // An affected-row count of 0 or more counts as success, so a statement that changes no
            // rows still passes.
            return BaseDBManager.getInstance().ExceuteSQL(strSQL) >= 0;
        }

        private static int Count(string strSQL)
        {
            // Runs the query into table "T" and converts the first column of the first row to an
            // int; meant for count(*) queries.
            return BasePubfun.ConvertToInt32(BaseDBManager.getInstance().ExcecuteQuerySQL(strSQL, "T").Tables["T"].Rows[0][0]);
        }

        // Shows the screen as the main window does, without its saved size and place
        private T Open<T>(T objForm) where T : frmBase
        {
            _lstForms.Add(objForm);
            // AutoLoadFormStatus is turned off before Show, so no size or place from a settings
            // file is applied.
            objForm.AutoLoadFormStatus = false;
            objForm.Show();
            // One DoEvents pass lets the Load and Shown handling run before the test works the
            // controls.
            Application.DoEvents();
            return objForm;
        }

        private static T Ctl<T>(Control objForm, string strName) where T : Control
        {
            // Searches all nested children and takes the first match; a name that matches no
            // control throws.
            return (T)objForm.Controls.Find(strName, true)[0];
        }

        private static void Type(Control objForm, string strName, string strText)
        {
            Ctl<Control>(objForm, strName).Text = strText;
        }

        // What the user types into an HtmlEditor goes into its text box
        private static void TypeHtml(Control objForm, string strName, string strText)
        {
            Ctl<HtmlEditor>(objForm, strName).Controls.OfType<TextBox>().First().Text = strText;
        }

        // Clicks the button, answering each message box it shows with drAnswer; gives their texts
        private static List<string> Click(Control objForm, string strButton, DialogResult drAnswer = DialogResult.OK)
        {
            // The button is found inside the action, so the timer is already running by the time
            // the click shows any box.
            return Answer(drAnswer, () => Ctl<Button>(objForm, strButton).PerformClick());
        }

        /// <summary>
        /// Runs act with a Windows Forms timer polling every 50 ms; while a message box waits in
        /// its modal loop the UI thread keeps pumping, so the timer fires and answers it.
        /// </summary>
        private static List<string> Answer(DialogResult drAnswer, Action act)
        {
            List<string> lstText = new List<string>();
            HashSet<Form> setSeen = new HashSet<Form>();
            Timer objTimer = new Timer();
            objTimer.Interval = 50;
            objTimer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // The box is recognised by its type name MessageBoxForm, and the seen set
                    // records each box only once even if it is still open on a later tick.
                    if (f.GetType().Name == "MessageBoxForm" && setSeen.Add(f))
                    {
                        // The text is read from the private field msgbox_text, and setting
                        // DialogResult on the modal box closes it with that answer.
                        lstText.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.DialogResult = drAnswer;
                    }
                }
            };
            objTimer.Start();
            try
            {
                act();
            }
            finally
            {
                // The timer is disposed even if act throws, so it cannot answer boxes raised after
                // this call.
                objTimer.Dispose();
            }
            return lstText;
        }

        // A click or double click on a row of the grid, as DataGridView raises it
        private static void GridEvent(Control objForm, string strGrid, string strEvent, int nRow, DialogResult drAnswer = DialogResult.OK)
        {
            DataGridView dgv = Ctl<DataGridView>(objForm, strGrid);
            // Looks up the protected DataGridView method named by strEvent that takes a
            // DataGridViewCellEventArgs, such as OnCellClick or OnCellDoubleClick.
            MethodInfo mi = typeof(DataGridView).GetMethod(strEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(DataGridViewCellEventArgs) }, null);
            // Column 0 of row nRow is reported as the cell; any message box the handler shows gets
            // drAnswer.
            Answer(drAnswer, () => mi.Invoke(dgv, new object[] { new DataGridViewCellEventArgs(0, nRow) }));
        }

        private static List<string> Column(Control objForm, string strGrid, int nCol)
        {
            // FormattedValue gives the text the grid shows, so dates and other values compare as
            // displayed strings.
            return Ctl<DataGridView>(objForm, strGrid).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[nCol].FormattedValue)).ToList();
        }
        #endregion

        [Fact]
        public void Search_ListsTheMatchingDaysAndOpensTheDoubleClickedOne()
        {
            // Diary text is stored encrypted with StringCrypt and CryptFlag 1; the search must
            // decrypt it to find the word.
            Assert.True(Exec("insert into DiaryContent (DiaryDate,CryptFlag,Content1,Content2,Content3,Content4,Content5,Content6,Content7,Content8) values('2024-03-05',1,'"
                + Pubfun.StringCrypt("去公园跑步", 1) + "','','','','','','','')"));
            Assert.True(Exec("insert into DiaryStatus (DiaryDate,Weather,Emotion,Health) values('2024-03-02','公园里下雨','平静','好')"));
            Assert.True(Exec("insert into SpecialDay (DiaryDate,Type,Comment) values('2024-03-05','1','公园开放日')"));
            Assert.True(Exec("insert into SpecialDay (DiaryDate,Type,Comment) values('2024-03-09','1','生日')"));
            // The four rows cover three kinds of match (weather text, diary content, special-day
            // comment) and one special day that does not contain the search word.
            frmSearch objSearch = Open(new frmSearch());
            List<DateTime> lstOpened = new List<DateTime>();
            objSearch.SelectDiaryDblClickEvent += new frmSearch.SelectDiaryDblClick(d => lstOpened.Add(d));

            Type(objSearch, "txtSearch", "公园");
            Assert.Empty(Click(objSearch, "btnSearch"));
            // Only the two days with a match are listed, in date order; the day whose only entry
            // lacks the word is left out.
            Assert.Equal(new[] { "2024-03-02", "2024-03-05" }, Column(objSearch, "dgvResult", 0));
            // Each result cell joins the matching parts of that day under section labels, every
            // part followed by a space.
            Assert.Equal(new[] { "<<天气>>公园里下雨 ", "<<11>>去公园跑步 <<特殊日>>公园开放日 " }, Column(objSearch, "dgvResult", 1));

            GridEvent(objSearch, "dgvResult", "OnCellDoubleClick", 1);
            // Double-clicking the second row raises SelectDiaryDblClickEvent with that row's day.
            Assert.Equal(new[] { new DateTime(2024, 3, 5) }, lstOpened);

            // an empty search is refused: it would list every day
            Type(objSearch, "txtSearch", "  ");
            // Blank input gets one message box and no search is run.
            Assert.Equal(new[] { "请输入检索内容！" }, Click(objSearch, "btnSearch"));
            // The earlier results stay in the grid.
            Assert.Equal(new[] { "2024-03-02", "2024-03-05" }, Column(objSearch, "dgvResult", 0));
        }

        [Fact]
        public void ReusedScreens_ClosedByTheUser_OnlyHide()
        {
            // the main window makes the search, habits and help screens once and shows them again
            frmSearch objSearch = Open(new frmSearch());
            frmMyHabits objHabits = Open(new frmMyHabits());
            frmHelp objHelp = Open(new frmHelp());
            objHelp.LoadHelpWeb();
            foreach (Form f in new Form[] { objSearch, objHabits, objHelp })
            {
                // Close does not dispose these screens; they hide and can be shown again.
                f.Close();
                Application.DoEvents();
                Assert.False(f.IsDisposed);
                Assert.False(f.Visible);
                f.Show();
                Assert.True(f.Visible);
            }
        }

        [Fact]
        public void LoginMng_ChangesTheUserNameAndPassword()
        {
            frmLoginMng objMng = Open(new frmLoginMng());
            Type(objMng, "txtOldUserName", "MyManager");
            Type(objMng, "txtOldPassword", "DEFAULT_PASSWORD_PLACEHOLDER");
            Type(objMng, "txtNewUserName", "晨间");
            Type(objMng, "txtNewPassword", "新密码1");
            Type(objMng, "txtNewPassword2", "新密码1");
            // A successful change shows one message and closes the screen, which disposes it.
            Assert.Equal(new[] { "登录用户名和密码修改成功！" }, Click(objMng, "btnSave"));
            Assert.True(objMng.IsDisposed);

            // The config table is reloaded from the database before the check, so the new
            // credentials are read from the saved rows.
            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
            Assert.True(TB_SystemConfig.CheckUserPassword("晨间", "新密码1"));
            Assert.False(TB_SystemConfig.CheckUserPassword("MyManager", "DEFAULT_PASSWORD_PLACEHOLDER"));
        }

        [Fact]
        public void LoginMng_WrongOldPasswordOrTwoDifferentNewOnes_ChangeNothing()
        {
            frmLoginMng objMng = Open(new frmLoginMng());
            Type(objMng, "txtOldUserName", "MyManager");
            Type(objMng, "txtOldPassword", "wrong");
            Type(objMng, "txtNewUserName", "晨间");
            Type(objMng, "txtNewPassword", "abc");
            Type(objMng, "txtNewPassword2", "abc");
            // A wrong old password is reported before the new passwords are compared.
            Assert.Equal(new[] { "原用户名或密码错误！" }, Click(objMng, "btnSave"));

            Type(objMng, "txtOldPassword", "DEFAULT_PASSWORD_PLACEHOLDER");
            Type(objMng, "txtNewPassword2", "abd");
            // With the old credentials now right, new passwords that differ are refused with their
            // own message.
            Assert.Equal(new[] { "两次输入的新密码不一致！" }, Click(objMng, "btnSave"));

            Assert.False(objMng.IsDisposed);
            // Neither refusal writes any row to SystemConfig.
            Assert.Equal(0, Count("select count(*) from SystemConfig"));
        }

        [Fact]
        public void AddressList_AddsFindsEditsAndDeletesContacts()
        {
            frmAddressList objList = Open(new frmAddressList());
            Type(objList, "txtName", "张三");
            Type(objList, "txtIdentity", "同学");
            Type(objList, "txtPhone", "13800001111");
            Type(objList, "txtAddress", "北京海淀");
            Type(objList, "txtRemark", "老朋友");
            Assert.Empty(Click(objList, "btnAdd"));
            Type(objList, "txtName", "李四");
            Type(objList, "txtPhone", "13900002222");
            // Only the name and phone are retyped, so the second contact is saved with the
            // identity, address and remark left from the first.
            Assert.Empty(Click(objList, "btnAdd"));
            Assert.Equal(2, Column(objList, "dgvAddressList", 0).Count);

            // search by phone, then edit the contact found
            foreach (string strName in new[] { "txtName", "txtIdentity", "txtAddress", "txtRemark" })
            {
                Type(objList, strName, "");
            }
            Type(objList, "txtPhone", "139");
            Click(objList, "btnSearch");
            Assert.Equal(new[] { "李四" }, Column(objList, "dgvAddressList", 0));
            GridEvent(objList, "dgvAddressList", "OnCellClick", 0);
            // A click on a row loads that contact into the edit fields.
            Assert.Equal("北京海淀", Ctl<TextBox>(objList, "txtAddress").Text);
            Type(objList, "txtAddress", "上海");
            Assert.Empty(Click(objList, "btnUpdate"));
            // Both lists are sorted because the grid's row order after the update is not what is
            // checked.
            Assert.Equal(new[] { "上海", "北京海淀" }.OrderBy(s => s), Column(objList, "dgvAddressList", 3).OrderBy(s => s));

            // a contact without a name is refused
            Type(objList, "txtName", " ");
            Assert.Equal(new[] { "姓名不能为空！" }, Click(objList, "btnAdd"));
            // The nameless contact is not stored: the table still has two rows.
            Assert.Equal(2, Count("select count(*) from AddressList"));

            int nRow = Column(objList, "dgvAddressList", 0).IndexOf("张三");
            GridEvent(objList, "dgvAddressList", "OnCellClick", nRow);
            // Deleting asks for confirmation by name; answering Yes removes the row from both the
            // grid and the table.
            Assert.Equal(new[] { "确定删除联系人[张三]吗？" }, Click(objList, "btnDelete", DialogResult.Yes));
            Assert.Equal(new[] { "李四" }, Column(objList, "dgvAddressList", 0));
            Assert.Equal(1, Count("select count(*) from AddressList"));
        }

        [Fact]
        public void MyDocuments_SavesFindsEditsAndDeletesDocuments()
        {
            frmMyDocuments objDocs = Open(new frmMyDocuments());
            Assert.False(objDocs.IsEdit);
            Type(objDocs, "txtTitle", "旅行计划");
            Type(objDocs, "txtTags", "旅行");
            TypeHtml(objDocs, "htxtContent", "第一天：杭州\r\n第二天：苏州");
            // Typing in the screen's fields sets IsEdit, and a save clears it.
            Assert.True(objDocs.IsEdit);
            Assert.Empty(Click(objDocs, "btnSave"));
            Assert.False(objDocs.IsEdit);
            Click(objDocs, "btnNew");
            Type(objDocs, "txtTitle", "书单");
            Type(objDocs, "txtTags", "读书");
            Click(objDocs, "btnSave");
            // a path stored with the documents, not shown on this screen, stays through an edit
            Assert.True(Exec("update Inspiration set Path='" + Pubfun.StringCrypt("旅行.doc", 1) + "'"));

            Ctl<ComboBox>(objDocs, "cboSearchType").SelectedIndex = 1;
            Type(objDocs, "txtSearch", "旅行");
            Click(objDocs, "btnSearch");
            Assert.Equal(new[] { "旅行计划" }, Column(objDocs, "dgvDocuments", 0));

            // the main window saves an edited document when the user is idle
            GridEvent(objDocs, "dgvDocuments", "OnCellClick", 0);
            TextBox txtContent = Ctl<HtmlEditor>(objDocs, "htxtContent").Controls.OfType<TextBox>().First();
            // Selecting the document loads its content back into the editor's text box, line by
            // line.
            Assert.Equal(new[] { "第一天：杭州", "第二天：苏州" }, txtContent.Lines);
            txtContent.AppendText("\r\n第三天：回家");
            Assert.True(objDocs.IsEdit);
            // SaveDocumentToDB is called directly, as the main window does, and clears IsEdit.
            objDocs.SaveDocumentToDB();
            Assert.False(objDocs.IsEdit);
            // The edited document is the row whose UpdateCount is 2; its decrypted HtmlContent
            // must equal the editor's Text.
            Assert.Equal(Ctl<HtmlEditor>(objDocs, "htxtContent").Text, Pubfun.StringDecrypt(Convert.ToString(BaseDBManager.getInstance().ExcecuteQuerySQL(
                "select HtmlContent from Inspiration where UpdateCount=2", "T").Tables["T"].Rows[0][0]), 1));
            // Both rows still carry the encrypted path, so saving the edit did not clear it.
            Assert.Equal(2, Count("select count(*) from Inspiration where Path='" + Pubfun.StringCrypt("旅行.doc", 1) + "'"));

            Ctl<ComboBox>(objDocs, "cboSearchType").SelectedIndex = 0;
            // Search type 0 with empty text lists every document, so the second one can be found
            // and selected.
            Type(objDocs, "txtSearch", "");
            Click(objDocs, "btnSearch");
            GridEvent(objDocs, "dgvDocuments", "OnCellClick", Column(objDocs, "dgvDocuments", 0).IndexOf("书单"));
            Assert.Equal(new[] { "确定删除文档[书单]吗？" }, Click(objDocs, "btnDelete", DialogResult.Yes));
            Assert.Equal(new[] { "旅行计划" }, Column(objDocs, "dgvDocuments", 0));
            // After the delete the edit fields are emptied.
            Assert.Equal("", Ctl<TextBox>(objDocs, "txtTitle").Text);

            // the content is searched as the user typed it
            Ctl<ComboBox>(objDocs, "cboSearchType").SelectedIndex = 2;
            // Search type 2 finds the word inside the first document's content.
            Type(objDocs, "txtSearch", "苏州");
            Click(objDocs, "btnSearch");
            Assert.Equal(new[] { "旅行计划" }, Column(objDocs, "dgvDocuments", 0));
        }

        [Fact]
        public void MyDocuments_CheckUpdated_YesSavesNoDropsCancelStops()
        {
            frmMyDocuments objDocs = Open(new frmMyDocuments());
            // With no unsaved change CheckUpdated gives None and asks nothing.
            Assert.Equal(DialogResult.None, objDocs.CheckUpdated());
            Type(objDocs, "txtTitle", "未保存");
            DialogResult dr = DialogResult.None;
            // No discards the change: the title is cleared and IsEdit is reset.
            Answer(DialogResult.No, () => dr = objDocs.CheckUpdated());
            Assert.Equal(DialogResult.No, dr);
            Assert.Equal("", Ctl<TextBox>(objDocs, "txtTitle").Text);
            Assert.False(objDocs.IsEdit);

            // Cancel keeps the change and the screen open
            Type(objDocs, "txtTitle", "未保存");
            // Closing with an unsaved change asks the same question; Cancel leaves the form open
            // and the change kept.
            Answer(DialogResult.Cancel, () => objDocs.Close());
            Assert.False(objDocs.IsDisposed);
            Assert.True(objDocs.IsEdit);

            // Yes saves the pending document, so one row exists and IsEdit is cleared.
            Answer(DialogResult.Yes, () => dr = objDocs.CheckUpdated());
            Assert.Equal(DialogResult.Yes, dr);
            Assert.Equal(1, Count("select count(*) from Inspiration"));
            Assert.False(objDocs.IsEdit);
        }

        [Fact]
        public void MyHabits_AreSavedAsOneSettingAndLoadedAgain()
        {
            frmMyHabits objHabits = Open(new frmMyHabits());
            objHabits.SetSaveVisible(true);
            // With no habits saved yet the text box loads empty.
            objHabits.LoadHabits();
            Assert.Equal("", Ctl<TextBox>(objHabits, "txtHabits").Text);
            Type(objHabits, "txtHabits", "早起\r\n跑步三公里");
            Assert.Equal(new[] { "我的习惯保存成功！" }, Click(objHabits, "btnSave"));

            // The config table is reloaded so the second screen reads the saved habits from the
            // database.
            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
            frmMyHabits objAgain = Open(new frmMyHabits());
            objAgain.LoadHabits();
            // Both typed lines come back from the single stored setting.
            Assert.Equal(new[] { "早起", "跑步三公里" }, Ctl<TextBox>(objAgain, "txtHabits").Lines);
            objAgain.SetSaveVisible(false);
            // SetSaveVisible(false) hides the Save button.
            Assert.False(Ctl<Button>(objAgain, "btnSave").Visible);
        }
    }
}

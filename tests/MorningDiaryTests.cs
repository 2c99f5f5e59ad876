/*
 * Runs the diary program end to end against a fresh Access data file for each test. The
 * constructor runs the statements of MorningDiary.sql into a file in a unique temp folder, points
 * the database manager and Program.Start at it, and Dispose puts back every global it touched
 * before deleting the folder. Tests reach private fields and handlers of the forms by reflection
 * through F, Call and Click. A WinForms timer started by While answers modal boxes and dialogs
 * from inside their own message loops. The hotkey, idle-save and quit tests drive the real X
 * display through xdotool, and the last one runs a separate copy of the built program.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CaltaTia.BaseControl;
using CaltaTia.BasePublic;
using CaltaTia.DBManager;
using CaltaTia.Log;
using CaltaTia.XmlProc;
using MorningDiary;
using MorningDiary._01_Forms;
using MorningDiary._03_Public;
using MorningDiary.DBObject;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Tests
{
    // 晨间日记 as Program joins it: the data file made from the shipped MorningDiary.sql in a temp folder,
    // Program.Start with settings pointing at it, the log-in form and the main window on the display
    public class MorningDiaryTests : IDisposable
    {
        /// <summary>
        /// LogIn and the separately started program both type this with the user name MyManager,
        /// and the first test expects that pair to be accepted.
        /// </summary>
        private const string PASSWORD = "DEFAULT_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Parameter set 0 as it was before this test changed it; Dispose copies it back so code
        /// outside this class sees the original settings.
        /// </summary>
        private readonly BaseDBParams _objSaved;
        /// <summary>
        /// Read before Program.Start is given a log folder inside the temp directory, and written
        /// back in Dispose.
        /// </summary>
        private readonly string _strLogPath = LogInfo.GetInstance().FileLogPath;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and data
        /// file; format "N" gives 32 hex digits with no hyphens.
        /// </summary>
        private readonly string _strDir = Path.Combine(Path.GetTempPath(), "morningdiary-" + Guid.NewGuid().ToString("N"));
        private readonly AppSettings _objSettings = new AppSettings();
        /// <summary>
        /// Taken once, so every date assertion in a test compares against the same day.
        /// </summary>
        private readonly DateTime _dtToday = DateTime.Now.Date;

        public MorningDiaryTests()
        {
            // CopyParams returns its target, so this keeps a private copy rather than a reference
            // to the live parameters.
            _objSaved = DBManagerTests.CopyParams(BaseParamsManager.GetParamsInstance(0), new BaseDBParams());
            Directory.CreateDirectory(_strDir);
            // Drops the database manager and the cached table list, so nothing learned about an
            // earlier test's file carries over to this one.
            BaseDBManager.Reset();
            AccessMDBOperate._hasAllTables.Clear();
            _objSettings.DBType = 2;
            _objSettings.DBConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(_strDir, "MorningDiary.mdb");
            _objSettings.LogFilePath = _strDir + Path.DirectorySeparatorChar;
            // Must come before the first ExceuteSQL, which runs through these parameters.
            BaseParamsManager.SetDBManagerParams(2, _objSettings.DBConnection, 10, "");
            string strTables = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MorningDiary.sql"));
            // Lines starting with "--" are dropped, the rest rejoined and cut at each ';'. For
            // example "-- x\ncreate table A (n int);\ninsert into A values (1);" yields "create
            // table A (n int)", "\ninsert into A values (1)" and a trailing empty piece.
            foreach (string strSQL in string.Join("\n", strTables.Split('\n').Where(s => !s.StartsWith("--"))).Split(';'))
            {
                // Skips the empty pieces, such as the one after the last ';'.
                if (strSQL.Trim() != "")
                {
                    // -1 from ExceuteSQL is treated as a failed statement and fails the test at
                    // once.
                    Assert.NotEqual(-1, BaseDBManager.getInstance().ExceuteSQL(strSQL));
                }
            }
            // Started only after the tables exist; LogIn later takes the log-in form it leaves in
            // GlobalDefine.objLoginForm.
            Program.Start(_objSettings);
        }

        public void Dispose()
        {
            // Either form may be null, for example when a test never logged in.
            foreach (Form f in new Form[] { GlobalDefine.objDiaryForm, GlobalDefine.objLoginForm })
            {
                if (f != null)
                {
                    f.Dispose();
                }
            }
            GlobalDefine.objDiaryForm = null;
            GlobalDefine.objLoginForm = null;
            GlobalDefine.g_hasSystemConfig = new Hashtable();
            // A clone, so later writes to the blank contents cannot change the default array.
            GlobalDefine.g_strBlankContentArray = (string[])MacroDefine.g_strDefaultContentArray.Clone();
            GlobalDefine.g_bReLogin = false;
            // Connections are closed before the folder is deleted, since the data file inside it
            // is still open otherwise.
            BaseDBManager.getInstance().CloseAllConnection();
            DBManagerTests.CopyParams(_objSaved, BaseParamsManager.GetParamsInstance(0));
            BaseDBManager.Reset();
            AccessMDBOperate._hasAllTables.Clear();
            LogInfo.GetInstance().FileLogPath = _strLogPath;
            Directory.Delete(_strDir, true);
        }

        #region helpers
        /// <summary>
        /// Finds only fields declared on the object's runtime type; a wrong name makes GetField
        /// return null and the test fails with a NullReferenceException.
        /// </summary>
        private static T F<T>(object o, string strName)
        {
            return (T)o.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Looked up by name alone, so a name with overloads throws AmbiguousMatchException; an
        /// exception thrown inside the handler arrives wrapped in TargetInvocationException.
        /// </summary>
        private static object Call(object o, string strName, params object[] args)
        {
            return o.GetType().GetMethod(strName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        private static void Click(object o, string strHandler)
        {
            // Handlers get a null sender, so this works only for handlers that do not read it.
            Call(o, strHandler, null, EventArgs.Empty);
        }

        // Runs act; a timer, run by the modal loop of any box or dialog that act opens, hands the open forms to answer
        private static void While(Action act, Func<Form, bool> answer)
        {
            // A System.Windows.Forms timer ticks on the UI thread whenever a message loop pumps,
            // including the nested loop of a modal box, which is how answer runs while act is
            // blocked.
            Timer objTimer = new Timer();
            objTimer.Interval = 50;
            objTimer.Tick += delegate
            {
                // A copied list, because answer may close a form and change OpenForms during the
                // loop; at most one form is answered per tick, every 50 ms.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Hidden forms, such as a hidden main window or log-in form, are never offered
                    // to answer.
                    if (f.Visible && answer(f))
                    {
                        return;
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
                // Disposed even when act throws, so no later box in another test is answered by
                // this timer.
                objTimer.Dispose();
            }
        }

        // Answers every message box that act shows with dr; gives their texts
        private static List<string> Boxes(DialogResult dr, Action act)
        {
            List<string> lstText = new List<string>();
            While(act, f =>
            {
                // The program's own message boxes are recognised by their private msgbox_text
                // field; any other form is left alone.
                FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi == null)
                {
                    return false;
                }
                lstText.Add((string)fi.GetValue(f));
                // Setting DialogResult closes the modal box and returns dr to its caller; texts
                // are gathered in the order the boxes appeared, and the list is empty when act
                // shows none.
                f.DialogResult = dr;
                return true;
            });
            return lstText;
        }

        private static IEnumerable<Control> All(Control c)
        {
            // Depth first, each control before its children, so All(form) reaches controls nested
            // in panels too.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        private frmMorningDiary LogIn()
        {
            frmLogin objLogin = GlobalDefine.objLoginForm;
            // Shown first, so the login handler finds a visible form to hide, as the first test
            // checks.
            objLogin.Show();
            F<TextBox>(objLogin, "txtUserName").Text = "MyManager";
            F<TextBox>(objLogin, "txtPassword").Text = PASSWORD;
            Click(objLogin, "btnLogin_Click");
            // Set by the login handler; the hotkey test checks that a second login returns this
            // same form.
            frmMorningDiary objDiary = GlobalDefine.objDiaryForm;
            // Left running, its tick could save or change the form between steps of a test.
            F<Timer>(objDiary, "timer2").Enabled = false;    // the tests run the idle check themselves
            return objDiary;
        }

        // Quits without ExitApp (which ends the process) and starts again as Program does
        private frmMorningDiary Restart(frmMorningDiary objDiary)
        {
            objDiary.Dispose();
            GlobalDefine.objLoginForm.Dispose();
            // Cleared so the next LogIn picks up the window made by the new login rather than the
            // disposed one.
            GlobalDefine.objDiaryForm = null;
            Program.Start(_objSettings);
            return LogIn();
        }

        // The text a user typed into block n (1..8)
        private static TextBox Block(frmMorningDiary objDiary, int n)
        {
            // n is joined as one digit, so 1 gives "htxtContent01" and only 1 to 9 fits; the
            // editor's first child is the box holding the typed text.
            return (TextBox)F<HtmlEditor>(objDiary, "htxtContent0" + n).Controls[0];
        }

        private static void Save(frmMorningDiary objDiary)
        {
            Click(objDiary, "timer2_Tick");    // the main window's check that enables 保存
            Click(objDiary, "btnSave_Click");
        }

        private static string Config(string strItem)
        {
            // Reads the stored table each time; a missing item gives null from the Hashtable and
            // so "" from Convert.ToString.
            return Convert.ToString(TB_SystemConfig.GetSystemConfig()[strItem]);
        }

        private static string Xdotool(string strArgs)
        {
            // Waits at most 30 seconds; a hung xdotool is killed and fails the test with its
            // arguments.
            Process p = Process.Start(new ProcessStartInfo("xdotool", strArgs) { UseShellExecute = false, RedirectStandardOutput = true });
            if (!p.WaitForExit(30000))
            {
                p.Kill();
                Assert.Fail("xdotool " + strArgs);
            }
            return p.StandardOutput.ReadToEnd().Trim();
        }

        // Mono writes a window's UTF-8 title into WM_NAME as if it were Latin-1, and xdotool matches that
        private static string Name(string strTitle)
        {
            // Each byte of a non-ASCII character becomes one Latin-1 character, while ASCII stays
            // as it is, so "01" gives "^01$" inside quotes; ^ and $ make xdotool match the whole
            // title only.
            return "\"^" + System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(System.Text.Encoding.UTF8.GetBytes(strTitle)) + "$\"";
        }
        #endregion

        [Fact]
        public void LogInRefusesAWrongPasswordAndOpensTheDiary()
        {
            frmLogin objLogin = GlobalDefine.objLoginForm;
            objLogin.Show();
            F<TextBox>(objLogin, "txtUserName").Text = "MyManager";
            F<TextBox>(objLogin, "txtPassword").Text = "wrong";
            // Exactly one box, and no main window made, for a wrong password.
            Assert.Equal(new[] { "用户名或密码错误！" }, Boxes(DialogResult.OK, () => Click(objLogin, "btnLogin_Click")));
            Assert.Null(GlobalDefine.objDiaryForm);

            frmMorningDiary objDiary = LogIn();
            Assert.True(objDiary.Visible);
            Assert.False(objLogin.Visible);
            Assert.Equal(_dtToday, F<DateTimePicker>(objDiary, "dtpDate").Value.Date);
        }

        [Fact]
        public void DiaryWrittenAndSavedComesBackAfterARestart()
        {
            frmMorningDiary objDiary = LogIn();
            // Line breaks, tags and an ampersand check that the text comes back unchanged, not
            // escaped or stripped.
            Block(objDiary, 1).Text = "早起跑步\r\n<b>5 & 6</b>";
            Block(objDiary, 8).Text = "晚安";
            F<ComboBox>(objDiary, "cboWeather").Text = "晴";
            F<ComboBox>(objDiary, "cboEmotion").Text = "好";
            F<ComboBox>(objDiary, "cboHealth").Text = "佳";
            F<DateTimePicker>(objDiary, "dtpWakeup").Value = _dtToday.AddHours(6.5);
            F<DateTimePicker>(objDiary, "dtpGotobed").Value = _dtToday.AddHours(22);
            // Two days added in turn through the same combo box and button, so the list keeps both
            // in that order.
            foreach (string strDay in new[] { "生日", "结婚纪念日" })
            {
                F<ComboBox>(objDiary, "cboSpecialDay").Text = strDay;
                Click(objDiary, "btnAddSpecialDay_Click");
            }
            // Ctrl+S inside a block saves
            Click(objDiary, "timer2_Tick");
            Call(Block(objDiary, 3), "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Control | Keys.S));
            Assert.StartsWith("保存成功:", F<ToolStripStatusLabel>(objDiary, "tlbSave").Text);

            objDiary = Restart(objDiary);
            Assert.Equal("早起跑步\r\n<b>5 & 6</b>", Block(objDiary, 1).Text);
            Assert.Equal("晚安", Block(objDiary, 8).Text);
            Assert.Equal("", Block(objDiary, 2).Text);
            Assert.Equal(new[] { "晴", "好", "佳" }, new[] { "cboWeather", "cboEmotion", "cboHealth" }.Select(s => F<ComboBox>(objDiary, s).Text));
            // Only the time of day is compared, so the picker's date part does not matter.
            Assert.Equal(new TimeSpan(6, 30, 0), F<DateTimePicker>(objDiary, "dtpWakeup").Value.TimeOfDay);
            Assert.Equal(new TimeSpan(22, 0, 0), F<DateTimePicker>(objDiary, "dtpGotobed").Value.TimeOfDay);
            ListBox lstSpecialDay = F<ListBox>(objDiary, "lstSpecialDay");
            Assert.Equal(new[] { "生日", "结婚纪念日" }, lstSpecialDay.Items.Cast<string>());

            // a special day deleted, saved by the menu
            lstSpecialDay.SelectedIndex = 0;
            // The tick after the delete lets the window see the change before the menu save, as
            // Save does.
            Click(objDiary, "btnDeleteSpecialDay_Click");
            Click(objDiary, "timer2_Tick");
            Click(objDiary, "mnuSave_Click");
            objDiary = Restart(objDiary);
            Assert.Equal(new[] { "结婚纪念日" }, F<ListBox>(objDiary, "lstSpecialDay").Items.Cast<string>());
        }

        [Fact]
        public void DateButtonsSaveFirstAndMoveByDayWeekMonthQuarterYear()
        {
            frmMorningDiary objDiary = LogIn();
            DateTimePicker dtpDate = F<DateTimePicker>(objDiary, "dtpDate");
            Block(objDiary, 1).Text = "今天";
            Click(objDiary, "timer2_Tick");
            Click(objDiary, "btnPreDay_Click");
            // Leaving today by the button saved its diary before moving.
            Assert.True(TB_DiaryContent.CheckDiaryExist(_dtToday));
            Assert.Equal(_dtToday.AddDays(-1), dtpDate.Value.Date);
            Assert.Equal("", Block(objDiary, 1).Text);
            Block(objDiary, 1).Text = "昨天";
            Click(objDiary, "timer2_Tick");

            // Each expected date is worked out from wherever the previous button left the picker.
            // From yesterday, 下一天 gives today, then -7 days, +7, -1 month and so on; AddMonths
            // clamps, so 31 March minus one month gives the last day of February.
            Func<DateTime, DateTime>[] arrMove = { d => d.AddDays(1), d => d.AddDays(-7), d => d.AddDays(7), d => d.AddMonths(-1), d => d.AddMonths(1),
                d => d.AddMonths(-3), d => d.AddMonths(3), d => d.AddYears(-1), d => d.AddYears(1) };
            string[] arrButton = { "btnNextDay_Click", "btnPreWeek_Click", "btnNextWeek_Click", "btnPreMonth_Click", "btnNextMonth_Click",
                "btnPre3Month_Click", "btnNext3Month_Click", "btnPreYear_Click", "btnNextYear_Click" };
            for (int i = 0; i < arrButton.Length; i++)
            {
                DateTime dtExpected = arrMove[i](dtpDate.Value.Date);
                Click(objDiary, arrButton[i]);
                Assert.Equal(dtExpected, dtpDate.Value.Date);
            }
            Click(objDiary, "btnToday_Click");
            Assert.Equal(_dtToday, dtpDate.Value.Date);
            // Today's text comes back from the save made by the first button.
            Assert.Equal("今天", Block(objDiary, 1).Text);

            // a picked date shows its diary, saved when the first button left it
            dtpDate.Value = _dtToday.AddDays(-1);
            Assert.Equal("昨天", Block(objDiary, 1).Text);

            // going to the date picker, or opening a day found by 检索, saves the changed diary first
            Block(objDiary, 1).Text = "昨天改过";
            Click(objDiary, "timer2_Tick");
            dtpDate.Focus();
            dtpDate.Value = _dtToday;
            Assert.Equal("昨天改过", TB_DiaryContent.GetDiaryContent(_dtToday.AddDays(-1)).HtmlContent1);
            Block(objDiary, 1).Text = "今天改过";
            Click(objDiary, "timer2_Tick");
            // Calls the handler the search window raises on a double-click, with yesterday's date,
            // as a user opening a found day.
            Call(objDiary, "_frmSearch_SelectDiaryDblClickEvent", _dtToday.AddDays(-1));
            Assert.Equal("今天改过", TB_DiaryContent.GetDiaryContent(_dtToday).HtmlContent1);
        }

        [Fact]
        public void TitlesTemplateAndToDoBlockCarriedToANewDay()
        {
            // Written before Program.Start, so the titles and the to-do position are read when the
            // program starts.
            TB_SystemConfig.SetSystemConfig(TB_SystemConfig.Item_Title1, "计划");
            TB_SystemConfig.SetSystemConfig(TB_SystemConfig.Item_ToDolist_Pos, "2");
            Program.Start(_objSettings);
            frmMorningDiary objDiary = LogIn();
            Assert.Equal("计划", F<Label>(objDiary, "lblContentTile01").Text);
            // Block 2 keeps its shipped heading although it now holds the to-do list.
            Assert.Equal("02", F<Label>(objDiary, "lblContentTile02").Text);

            Block(objDiary, 1).Text = "模板";
            Assert.Equal(new[] { "当前日记已经成功设置为模板！" }, Boxes(DialogResult.OK, () => Click(objDiary, "mnuSaveAsTemplate_Click")));
            Block(objDiary, 2).Text = "待办";
            Save(objDiary);
            // Saving puts the to-do block's text into the config table as well as the diary.
            Assert.Equal("待办", Config(TB_SystemConfig.Item_ToDolist_Content));

            // a new day: today's diary not written yet shows the template and the to-do block carried over
            BaseDBManager.getInstance().ExceuteSQL("delete from DiaryContent");
            objDiary = Restart(objDiary);
            Assert.Equal("模板", Block(objDiary, 1).Text);
            Assert.Equal("待办", Block(objDiary, 2).Text);

            Assert.Equal(new[] { "模板清除成功，恢复为默认模板！" }, Boxes(DialogResult.OK, () => Click(objDiary, "mnuDeleteTemplate_Click")));
            objDiary = Restart(objDiary);
            Assert.Equal("", Block(objDiary, 1).Text);
            // Clearing the template empties block 1 but leaves the to-do text, which lives in the
            // config table.
            Assert.Equal("待办", Block(objDiary, 2).Text);
        }

        // the eight heading boxes of the settings screen, in the order of the blocks
        private static readonly string[] TITLE_BOXES = { "txtTitle11", "txtTitle12", "txtTitle13", "txtTitle21", "txtTitle23", "txtTitle31", "txtTitle32", "txtTitle33" };

        private frmSystemConfigMng OpenSettings()
        {
            // Shown without a modal loop, so the test can fill it and click its handlers directly;
            // callers dispose it.
            frmSystemConfigMng objForm = new frmSystemConfigMng();
            objForm.Show();
            return objForm;
        }

        private static void PressHotKey(frmSystemConfigMng objForm, string strBox, Keys keys)
        {
            // The handler name is made from the box, e.g. "txtHotKeyHide" gives
            // "txtHotKeyHide_KeyDown", with the box as sender.
            Call(objForm, strBox + "_KeyDown", F<TextBox>(objForm, strBox), new KeyEventArgs(keys));
        }

        [Fact]
        public void SettingsSaveTitlesBlocksHotkeysFoldersAndAutoSync()
        {
            string strBakDir = Directory.CreateDirectory(Path.Combine(_strDir, "bak")).FullName;
            using (frmSystemConfigMng objForm = OpenSettings())
            {
                for (int i = 0; i < 8; i++)
                {
                    F<TextBox>(objForm, TITLE_BOXES[i]).Text = "标题" + (i + 1);
                }
                // Index 0 is the blank entry, so index 2 picks block 2 and is stored as "2"; index
                // 8 likewise gives "8".
                F<ComboBox>(objForm, "cboToDoList").SelectedIndex = 2;
                F<ComboBox>(objForm, "cboGoal").SelectedIndex = 8;
                // Each key is stored as two items, the modifier name and the key name, e.g. Alt
                // and Q.
                PressHotKey(objForm, "txtHotKeyHide", Keys.Alt | Keys.Q);
                PressHotKey(objForm, "txtHotKeyHideP", Keys.Control | Keys.W);
                PressHotKey(objForm, "txtHotKeyShow", Keys.Alt | Keys.Z);
                F<TextBox>(objForm, "txtBakDir").Text = strBakDir;
                F<TextBox>(objForm, "txtSynchDir").Text = _strDir;
                F<CheckBox>(objForm, "chkStartAutoSynch").Checked = false;
                Assert.Equal(new[] { "日记参数更新成功！" }, Boxes(DialogResult.OK, () => Click(objForm, "btnSave_Click")));
            }
            Assert.Equal("标题8", GlobalDefine.g_hasSystemConfig["Title8"]);
            // Item_Synch_CloseAuto reads "1" although the test never touched its box.
            Assert.Equal(new[] { "2", "8", "Alt", "Q", "Control", "W", strBakDir, _strDir, "0", "1" },
                new[] { "Item_ToDolist_Pos", "Item_Goal_Pos", "Item_HotKey_Hide_01", "Item_HotKey_Hide_02", "Item_HotKey_HideP_01", "Item_HotKey_HideP_02",
                    "Item_Bak_Dir", "Item_Synch_Dir", "Item_Synch_StartAuto", "Item_Synch_CloseAuto" }.Select(Config));

            // shown again as saved, and the main window shows the titles
            using (frmSystemConfigMng objForm = OpenSettings())
            {
                // Saved keys are shown as modifier and key joined by '+'.
                Assert.Equal(new[] { "Alt+Q", "Control+W", "Alt+Z" }, new[] { "txtHotKeyHide", "txtHotKeyHideP", "txtHotKeyShow" }.Select(s => F<TextBox>(objForm, s).Text));
                Assert.Equal("标题2", F<ComboBox>(objForm, "cboToDoList").Text);
            }
            // A fresh login reads the saved titles, so block 5's label shows the fifth.
            Assert.Equal("标题5", F<Label>(LogIn(), "lblContentTile05").Text);
        }

        [Fact]
        public void SettingsRefuseTheSameBlockTwiceAHideKeyWithoutShowKeyAndAMissingFolder()
        {
            using (frmSystemConfigMng objForm = OpenSettings())
            {
                F<TextBox>(objForm, "txtTitle11").Text = "标题";
                F<ComboBox>(objForm, "cboToDoList").SelectedIndex = 1;
                F<ComboBox>(objForm, "cboGoal").SelectedIndex = 1;
                // The same block for to-do and goal is refused before any other check; each later
                // step sets things right so that only the next check fails.
                Assert.Equal(new[] { "待办事项和目标理想对应的日记项不能是同一个！" }, Boxes(DialogResult.OK, () => Click(objForm, "btnSave_Click")));

                F<ComboBox>(objForm, "cboGoal").SelectedIndex = 0;
                F<ComboBox>(objForm, "cboToDoList").SelectedIndex = 0;    // the blank entry of both: no block for either
                PressHotKey(objForm, "txtHotKeyHideP", Keys.Alt | Keys.W);
                Assert.Equal(new[] { "设置了隐藏日记窗口热键，则恢复日记窗口热键也必须设置！" }, Boxes(DialogResult.OK, () => Click(objForm, "btnSave_Click")));

                PressHotKey(objForm, "txtHotKeyShow", Keys.Alt | Keys.Z);
                F<TextBox>(objForm, "txtBakDir").Text = Path.Combine(_strDir, "missing");
                Assert.Equal(new[] { "备份目录不存在，请重新设置！" }, Boxes(DialogResult.OK, () => Click(objForm, "btnSave_Click")));
                F<TextBox>(objForm, "txtBakDir").Text = "";
                F<TextBox>(objForm, "txtSynchDir").Text = Path.Combine(_strDir, "missing");
                Assert.Equal(new[] { "同步目录不存在，请重新设置！" }, Boxes(DialogResult.OK, () => Click(objForm, "btnSave_Click")));
            }
            // Eight items mean none of the refused saves wrote anything.
            Assert.Equal(8, TB_SystemConfig.GetSystemConfig().Count);    // the shipped titles alone
            Assert.Equal("01", Config("Title1"));
        }

        [Fact]
        public void SettingsShowTheShippedTitlesAndSavedUnchangedKeepThem()
        {
            // The shipped headings are "01" to "08", one for each block.
            string[] arrTitle = Enumerable.Range(1, 8).Select(i => "0" + i).ToArray();
            using (frmSystemConfigMng objForm = OpenSettings())
            {
                Assert.Equal(arrTitle, TITLE_BOXES.Select(s => F<TextBox>(objForm, s).Text));
                // the default folders stand beside the program, here the test runner
                F<TextBox>(objForm, "txtBakDir").Text = F<TextBox>(objForm, "txtSynchDir").Text = _strDir;
                Assert.Equal(new[] { "日记参数更新成功！" }, Boxes(DialogResult.OK, () => Click(objForm, "btnSave_Click")));
            }
            frmMorningDiary objDiary = LogIn();
            Assert.Equal(arrTitle, Enumerable.Range(1, 8).Select(i => F<Label>(objDiary, "lblContentTile0" + i).Text));
        }

        [Fact]
        public void BackupWritesACopyThatRestoreBringsBack()
        {
            string strBakDir = Directory.CreateDirectory(Path.Combine(_strDir, "bak")).FullName;
            // Written before Program.Start so the main window uses this folder for backups.
            TB_SystemConfig.SetSystemConfig(TB_SystemConfig.Item_Bak_Dir, strBakDir);
            Program.Start(_objSettings);
            frmMorningDiary objDiary = LogIn();
            Block(objDiary, 1).Text = "备份前";
            Save(objDiary);
            // DataBak shows exactly one box, naming the file it wrote.
            string strResult = Boxes(DialogResult.OK, () => Call(objDiary, "DataBak")).Single();
            string strBakFile = Directory.GetFiles(strBakDir, "*.mdbak").Single();
            // The program's path may use backslashes, so they are turned into '/' before comparing
            // with the real file name.
            Assert.Equal("数据备份成功，备份文件：" + strBakFile, strResult.Replace('\\', '/'));

            Block(objDiary, 1).Text = "备份后";
            Save(objDiary);
            List<string> lstBox = new List<string>();
            int nStep = 0;
            // The file dialog is answered twice: the first tick types the folder and opens it, the
            // next types the backup file; nStep tells the two apart.
            While(() => Call(objDiary, "DataRestore"), f =>
            {
                if (f.Text == "晨间日记备份文件")
                {
                    // the user types the backup folder, opens it, then types the file
                    All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = nStep++ == 0 ? strBakDir : strBakFile;
                    All(f).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                    return true;
                }
                FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi != null)
                {
                    lstBox.Add((string)fi.GetValue(f));
                    f.DialogResult = DialogResult.OK;
                }
                return fi != null;
            });
            // Only the restore's own message appears, so the backup taken before restoring shows
            // no box.
            Assert.Equal(new[] { "数据还原成功，数据文件：" + strBakFile }, lstBox);
            // Both the window and the stored diary are back to the text saved before the backup.
            Assert.Equal("备份前", Block(objDiary, 1).Text);
            Assert.Equal("备份前", TB_DiaryContent.GetDiaryContent(_dtToday).HtmlContent1);
            Assert.Equal(2, Directory.GetFiles(strBakDir, "*.mdbak").Length);    // restoring backs up first
        }

        [Fact]
        public void AutoLockIsSavedAndThirtySecondsWithoutInputSaveTheDiary()
        {
            frmMorningDiary objDiary = LogIn();
            ToolStripMenuItem mnuAutoLock = F<ToolStripMenuItem>(objDiary, "mnuAutoLock");
            // Off in the shipped settings; one click turns it on and stores "1".
            Assert.False(mnuAutoLock.Checked);
            mnuAutoLock.PerformClick();
            Assert.Equal("1", Config(TB_SystemConfig.Item_AutoLockComputer));

            Block(objDiary, 1).Text = "无人时保存";
            Xdotool("mousemove_relative 1 1");    // input on the display, then none for 30 seconds
            // Half a second past 30 seconds, so the idle check in the following tick sees more
            // than 30 seconds without input.
            Thread.Sleep(30500);
            Click(objDiary, "timer2_Tick");
            Assert.StartsWith("保存成功:", F<ToolStripStatusLabel>(objDiary, "tlbSave").Text);
            Assert.Equal("无人时保存", TB_DiaryContent.GetDiaryContent(_dtToday).HtmlContent1);
        }

        // Presses keys on the display and runs the message loop until seen() or 10 seconds
        private static bool KeyUntil(string strKeys, Func<bool> seen)
        {
            // The key goes through the X server, so the program's WndProc, not the test, handles
            // it.
            Xdotool("key " + strKeys);
            Stopwatch sw = Stopwatch.StartNew();
            // Polls every 20 ms while pumping messages, up to 10 seconds, and asks seen() once
            // more so a change at the deadline still counts.
            while (!seen() && sw.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return seen();
        }

        [Fact]
        public void HideAndShowHotkeysAsWndProcHandlesThem()
        {
            frmMorningDiary objDiary = LogIn();
            // 设置 → 日记参数设置: the keys typed into their boxes, then 保存
            List<string> lstBox = Boxes(DialogResult.OK, () => While(() => Click(objDiary, "mnuDiaryConfigMng_Click"), f =>
            {
                // Tag marks the form as handled, since the timer keeps ticking every 50 ms while
                // it stays open.
                if (!(f is frmSystemConfigMng) || f.Tag != null)
                {
                    return false;
                }
                f.Tag = "";
                PressHotKey((frmSystemConfigMng)f, "txtHotKeyHide", Keys.Control | Keys.H);
                PressHotKey((frmSystemConfigMng)f, "txtHotKeyHideP", Keys.Control | Keys.J);
                PressHotKey((frmSystemConfigMng)f, "txtHotKeyShow", Keys.Control | Keys.K);
                F<TextBox>(f, "txtBakDir").Text = F<TextBox>(f, "txtSynchDir").Text = _strDir;
                // BeginInvoke runs the save and the close after this tick handler has returned,
                // from the form's message loop.
                f.BeginInvoke((Action)(() => { Click(f, "btnSave_Click"); f.Close(); }));
                return true;
            }));
            Assert.Equal(new[] { "日记参数更新成功！" }, lstBox);
            Xdotool("mousemove --window " + Block(objDiary, 1).Handle + " 10 10");    // the keys go to the window under the pointer
            Assert.True(KeyUntil("ctrl+h", () => !objDiary.Visible));
            // The same hide key hides the window and shows it again.
            Assert.True(KeyUntil("ctrl+h", () => objDiary.Visible));

            // hidden with the password key, shown again through the log-in form
            Assert.True(KeyUntil("ctrl+j", () => !objDiary.Visible));
            Assert.False(GlobalDefine.objLoginForm.Visible);
            Xdotool("key ctrl+h");
            // After the password hide, the ctrl+h press leaves the window hidden, and a second
            // ctrl+j brings up the log-in form instead.
            Assert.True(KeyUntil("ctrl+j", () => GlobalDefine.objLoginForm.Visible));
            Assert.False(objDiary.Visible);
            // Logging in again shows the same main window rather than making a new one.
            Assert.Same(objDiary, LogIn());
            Assert.True(objDiary.Visible);
            Assert.Equal(Keys.None, Control.ModifierKeys);    // no key of a hotkey is left held
            // Unregisters the keys so they are not left grabbed on the display after the test.
            Call(objDiary, "DeleteHotKey");
        }

        [Fact]
        public void QuitButtonAsksToSaveTheChangedDiary()
        {
            // the built program, started as the README says, beside its AppSettings.xml and this data file
            BaseDBManager.getInstance().CloseAllConnection();
            foreach (string strFile in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                if (new[] { ".dll", ".exe", ".config", ".so", ".xml" }.Contains(Path.GetExtension(strFile)))
                {
                    // Copies the program, its libraries and its .xml files next to the data file
                    // in the temp folder.
                    File.Copy(strFile, Path.Combine(_strDir, Path.GetFileName(strFile)));
                }
            }
            ProcessStartInfo psi = new ProcessStartInfo("mono", "MorningDiary.exe") { WorkingDirectory = _strDir, UseShellExecute = false };
            // Makes Mono ignore case and backslashes in file paths.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                try
                {
                    // Waits for the log-in window, gives it focus and types the user name; Tab
                    // moves to the password box.
                    Xdotool("search --sync --onlyvisible --name " + Name("晨间日记 登录") + " windowfocus %1 sleep 0.5 type MyManager");
                    Xdotool("key Tab");
                    Xdotool("type " + PASSWORD);
                    Xdotool("key Return");
                    // Waits for the main window, clicks inside the window named 01 and types the
                    // text the last assertion expects in block 1.
                    Xdotool("search --sync --onlyvisible --name " + Name("01") + " sleep 1 mousemove --window %1 10 30 click 1 type bye");
                    Thread.Sleep(2500);    // the main window's check (every second) enables 保存
                    Xdotool("search --onlyvisible --name " + Name("退 出") + " mousemove --window %1 10 10 click 1");
                    // Answers Yes to the question about saving the changed diary, after which the
                    // program should exit within 30 seconds.
                    Xdotool("search --sync --onlyvisible --name " + Name("Yes") + " mousemove --window %1 10 10 click 1");
                    Assert.True(p.WaitForExit(30000));
                }
                finally
                {
                    // A program still running after a failure is killed, so it does not outlive
                    // the test.
                    if (!p.HasExited)
                    {
                        p.Kill();
                    }
                }
            }
            // Read in this process from the data file the other process saved and closed.
            Assert.Equal("bye", TB_DiaryContent.GetDiaryContent(_dtToday).HtmlContent1);
        }
    }
}

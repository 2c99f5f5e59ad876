/*
 * Builds two .mdb database files from MorningDiary.sql in a per-instance temp folder and switches
 * the program's single global database between them to exercise DataSynchMng.SynchData. Both files
 * point their sync setting at one shared folder, and each has its own backup setting. The
 * constructor saves the parameters of manager slots 0 and 1. Dispose copies those parameters back,
 * restores the global config table, database file name and log path, and deletes the temp folder.
 * Tests call Use, not Open, before acting as an installation, because only Use reloads the global
 * config hashtable from the file just opened.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using CaltaTia.BasePublic;
using CaltaTia.DBManager;
using CaltaTia.Log;
using MorningDiary;
using MorningDiary._02_DBObject;
using MorningDiary._04_DataBak;
using MorningDiary.DBObject;
using Xunit;

namespace Tests
{
    // Two installations (two data files made from MorningDiary.sql) sharing one sync folder
    public class DataSynchTests : IDisposable
    {
        /// <summary>
        /// Copies of the parameters of manager slots 0 and 1, taken before any test changes them
        /// and copied back in Dispose.
        /// </summary>
        private readonly BaseDBParams[] _arrSaved = new BaseDBParams[2];
        /// <summary>
        /// Global state the tests overwrite, captured at construction. Dispose assigns the same
        /// hashtable reference back, because Use replaces the global hashtable rather than editing
        /// it.
        /// </summary>
        private readonly Hashtable _hasConfig = GlobalDefine.g_hasSystemConfig;
        private readonly string _strDBFile = GlobalDefine.g_strDBFile;
        private readonly string _strLogPath = LogInfo.GetInstance().FileLogPath;
        /// <summary>
        /// A fresh name for each test instance, so databases, sync files, backups and logs are
        /// never shared between runs.
        /// </summary>
        private readonly string _strDir = Path.Combine(Path.GetTempPath(), "synchtests-" + Guid.NewGuid().ToString("N"));
        private readonly string _strSynchDir;
        /// <summary>
        /// The day both installations write in the first test; the day after it holds B's own
        /// entry.
        /// </summary>
        private readonly DateTime _dtDay = new DateTime(2024, 3, 5);

        public DataSynchTests()
        {
            for (int i = 0; i < 2; i++)
            {
                // Saved into a new BaseDBParams object, which Dispose later copies back into slot
                // i.
                _arrSaved[i] = DBManagerTests.CopyParams(BaseParamsManager.GetParamsInstance(i), new BaseDBParams());
            }
            _strSynchDir = Path.Combine(_strDir, "sync");
            Directory.CreateDirectory(_strSynchDir);
            // Log files go into the temp folder, so they are removed with it in Dispose.
            LogInfo.GetInstance().FileLogPath = _strDir + Path.DirectorySeparatorChar;
            // The script is read from the test output folder and split on ';' so each statement
            // runs alone; blank pieces, such as the one after the final ';', are skipped below.
            string strTables = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MorningDiary.sql"));
            foreach (string strName in new string[] { "A", "B" })
            {
                Open(strName);
                foreach (string strSQL in strTables.Split(';'))
                {
                    if (strSQL.Trim() != "") BaseDBManager.getInstance().ExceuteSQL(strSQL);
                }
                // The sync table is made here, after the script's tables, in both files.
                TB_DataSynch.CreateTable();
                // Both files share this folder. The backup folder set next differs per file (the
                // temp path plus "A" or "B"), and the first test uses that difference to check
                // that the setting stays local.
                TB_SystemConfig.SetSystemConfig(TB_SystemConfig.Item_Synch_Dir, _strSynchDir);
                TB_SystemConfig.SetSystemConfig(TB_SystemConfig.Item_Bak_Dir, _strDir + strName);
            }
        }

        public void Dispose()
        {
            for (int i = 0; i < 2; i++)
            {
                // Connections of both slots are closed before the saved parameters are copied back
                // and the folder holding the .mdb files is deleted.
                BaseDBManager.getInstance(i).CloseAllConnection();
                DBManagerTests.CopyParams(_arrSaved[i], BaseParamsManager.GetParamsInstance(i));
            }
            // The manager is reset and the table cache cleared so that a later test does not start
            // with state built on files that no longer exist.
            BaseDBManager.Reset();
            AccessMDBOperate._hasAllTables.Clear();
            GlobalDefine.g_hasSystemConfig = _hasConfig;
            GlobalDefine.g_strDBFile = _strDBFile;
            LogInfo.GetInstance().FileLogPath = _strLogPath;
            Directory.Delete(_strDir, true);
        }

        // the program of installation A or B, started as Program starts it
        private void Use(string strName)
        {
            Open(strName);
            // After this reload, the config values the tests read (Item_Bak_Dir,
            // Item_Synch_LastTime, Item_Title1) come from the file just opened.
            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
        }

        private void Open(string strName)
        {
            // The current file's connections are closed before g_strDBFile and slot 0 are pointed
            // at the other file.
            BaseDBManager.getInstance().CloseAllConnection();
            GlobalDefine.g_strDBFile = Path.Combine(_strDir, strName + ".mdb");
            BaseParamsManager.SetDBManagerParams(0, 2, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + GlobalDefine.g_strDBFile, 5, "");
            // Reset and the cache clear come after the new parameters, so nothing recorded about
            // A's tables carries over to B, which lacks the contact and document tables A makes in
            // the first test.
            BaseDBManager.Reset();
            AccessMDBOperate._hasAllTables.Clear();
        }

        // saved as the main window's 保存 saves a day: content, status and special day in one transaction
        private static void SaveDay(DateTime dtDay, string strContent, string strWeather, string strSpecialDay)
        {
            // All three updates share one transaction. If an update returns false, its Assert ends
            // the test before Commit.
            BaseTransaction objTrans = new BaseTransaction();
            objTrans.BeginTransaction();
            // The text is stored wrapped in <P>, and the tests read it back bare through
            // InnerContent1, e.g. "A写的日记".
            Assert.True(new TB_DiaryContent { DiaryDate = dtDay, HtmlContent1 = "<P>" + strContent + "</P>" }.UpdateDiary(objTrans));
            Assert.True(new TB_DiaryStatus { DiaryDate = dtDay, Weather = strWeather }.UpdateDiaryStatus(objTrans));
            Assert.True(new TB_SpecialDay { DiaryDate = dtDay, Comment = strSpecialDay }.UpdateSpecialDay(objTrans));
            objTrans.Commit();
        }

        /// <summary>
        /// Serialises five tables row by row, joining each row's columns with "|". Sorting by the
        /// first two columns makes two dumps of unchanged data equal, which is how the first test
        /// checks that a repeated sync changes nothing.
        /// </summary>
        private static string Dump()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string strTable in new string[] { "DiaryContent", "DiaryStatus", "SpecialDay", "AddressList", "Inspiration" })
            {
                foreach (DataRow dr in BaseDBManager.getInstance().ExcecuteQuerySQL("select * from " + strTable + " order by 1, 2", "T").Tables[0].Rows)
                {
                    sb.AppendLine(string.Join("|", dr.ItemArray));
                }
            }
            return sb.ToString();
        }

        [Fact]
        public void ChangesTravelBothWaysThroughTheSynchFolder()
        {
            Use("A");
            SaveDay(_dtDay, "A写的日记", "晴", "结婚纪念日");
            TB_SystemConfig.SetSystemConfig(TB_SystemConfig.Item_Title1, "早起");
            // The contact and document tables are made only in A, so the sync must bring both
            // their structure and their rows to B.
            TB_AddressList.CreateTable();
            Assert.True(new TB_AddressList { Name = "张三", Phone = "13800000000" }.Insert());
            TB_Inspiration.CreateTable();
            Assert.True(new TB_Inspiration { Title = "读书笔记", HtmlContent = "<P>第一章</P>" }.Insert());
            Assert.True(DataSynchMng.SynchData());
            // After a successful sync, A has no recorded changes left.
            Assert.Equal(0, TB_DataSynch.GetDataSynchCount());

            // B has never made the tables of contacts and documents
            Use("B");
            SaveDay(_dtDay.AddDays(1), "B写的日记", "雨", "生日");
            Assert.True(DataSynchMng.SynchData());
            Assert.Equal("A写的日记", TB_DiaryContent.GetDiaryContent(_dtDay).InnerContent1);
            Assert.Equal("晴", TB_DiaryStatus.GetDiaryStatus(_dtDay).Weather);
            // Two special days: A's day, received by the sync, and B's own day after it.
            Assert.Equal(2, TB_SpecialDay.GetSpecialDayList("").Count);
            // B's global hashtable shows A's Title1 without another Use, so the sync itself
            // refreshes g_hasSystemConfig.
            Assert.Equal("早起", GlobalDefine.g_hasSystemConfig[TB_SystemConfig.Item_Title1]);
            // what CheckDontSynch excludes stays each installation's own
            Assert.Equal(_strDir + "B", GlobalDefine.g_hasSystemConfig[TB_SystemConfig.Item_Bak_Dir]);
            SortableBindingList<TB_AddressList> lstContact = TB_AddressList.GetAddressList(new TB_AddressList.SearchCondition());
            // Assert.Single returns the one contact, whose phone shows that the row arrived in B
            // along with its table.
            Assert.Equal("13800000000", Assert.Single(lstContact).Phone);
            Assert.Equal("<P>第一章</P>", Assert.Single(TB_Inspiration.SearchDataList(new TB_Inspiration.SearchCondition())).HtmlContent);

            // B deletes the contact and changes A's day
            Assert.True(lstContact[0].Delete());
            // This overwrites A's day in B with new content but the same weather and special day.
            SaveDay(_dtDay, "B改过的日记", "晴", "结婚纪念日");
            Assert.True(DataSynchMng.SynchData());

            Use("A");
            // A now receives B's edit of the shared day, B's own new day, and the contact
            // deletion.
            Assert.True(DataSynchMng.SynchData());
            Assert.Equal("B改过的日记", TB_DiaryContent.GetDiaryContent(_dtDay).InnerContent1);
            Assert.Equal("B写的日记", TB_DiaryContent.GetDiaryContent(_dtDay.AddDays(1)).InnerContent1);
            Assert.Equal("雨", TB_DiaryStatus.GetDiaryStatus(_dtDay.AddDays(1)).Weather);
            Assert.Empty(TB_AddressList.GetAddressList(new TB_AddressList.SearchCondition()));
            Assert.Equal(_strDir + "A", GlobalDefine.g_hasSystemConfig[TB_SystemConfig.Item_Bak_Dir]);

            // a second sync changes nothing more, on either side
            string strA = Dump();
            Assert.True(DataSynchMng.SynchData());
            Assert.Equal(strA, Dump());
            Use("B");
            string strB = Dump();
            Assert.True(DataSynchMng.SynchData());
            Assert.Equal(strB, Dump());
        }

        [Fact]
        public void AnUnreachableSynchFolderFailsAndKeepsTheChanges()
        {
            Use("A");
            // A first sync stores a last-sync time in the config, which the failed sync must not
            // touch.
            Assert.True(DataSynchMng.SynchData());
            object objLastTime = GlobalDefine.g_hasSystemConfig[TB_SystemConfig.Item_Synch_LastTime];
            Assert.NotNull(objLastTime);
            // One SaveDay records three changes: content, status and special day.
            SaveDay(_dtDay, "断网时写的", "阴", "");
            // This folder is never created, so the sync has nowhere to read or write.
            TB_SystemConfig.SetSystemConfig(TB_SystemConfig.Item_Synch_Dir, Path.Combine(_strDir, "unplugged"));
            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();

            Assert.False(DataSynchMng.SynchData());
            Assert.Equal(objLastTime, GlobalDefine.g_hasSystemConfig[TB_SystemConfig.Item_Synch_LastTime]);
            // The three changes from SaveDay stay pending for a later sync.
            Assert.Equal(3, TB_DataSynch.GetDataSynchCount());
        }
    }
}

/*
 * Runs position 0 of the database layer against a connection-type-2 data file, whose OleDb classes
 * hand each statement to SQLite, in a new temporary directory for each test object. The
 * constructor saves position 0's settings, sends the error log into that directory, clears the
 * cached managers and the table cache of AccessMDBOperate, and only then sets the connection
 * string. Dispose closes the pooled connections first and then restores the settings, the log
 * switches and the caches before it deletes the directory with the data file in it. The tests
 * cover the connection pool, transactions, table creation, the Format function and BaseDBObject's
 * results.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using CaltaTia.BasePublic;
using CaltaTia.DBManager;
using CaltaTia.Log;
using Xunit;

namespace Tests
{
    // The Access data file (DbConnectType 2) on a temporary file, through the OleDb stand-in over SQLite
    public class AccessTests : IDisposable
    {
        /// <summary>
        /// A copy made through CopyParams, so later SetDBManagerParams calls on position 0 leave it
        /// unchanged, and Dispose can copy it back.
        /// </summary>
        private readonly BaseDBParams _objSaved;
        private readonly string _strLogPath = LogInfo.GetInstance().FileLogPath;
        private readonly bool _blnErrLog = LogInfo.GetInstance().SwitchWriteErrLog;
        /// <summary>
        /// A GUID in the name gives each test object its own data file and error log.
        /// </summary>
        private readonly string _strDir = Path.Combine(Path.GetTempPath(), "accesstests-" + Guid.NewGuid().ToString("N"));

        public AccessTests()
        {
            // This must come before Reset and SetDBManagerParams, or the settings saved would
            // already be this test's.
            _objSaved = DBManagerTests.CopyParams(BaseParamsManager.GetParamsInstance(0), new BaseDBParams());
            Directory.CreateDirectory(_strDir);
            LogInfo.GetInstance().FileLogPath = _strDir + Path.DirectorySeparatorChar;
            LogInfo.GetInstance().SwitchWriteErrLog = true;
            BaseDBManager.Reset();
            // Emptied here and in Dispose so that nothing read from an earlier test's file remains
            // in it.
            AccessMDBOperate._hasAllTables.Clear();
            // Type 2 with a pool of 3. The backslash before diary.mdb is turned into this system's
            // separator by OleDbConnection.ConnectionString, so the file lands in _strDir.
            BaseParamsManager.SetDBManagerParams(0, 2, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _strDir + "\\diary.mdb", 3, "");
        }

        public void Dispose()
        {
            // The open connections are closed while this manager still exists; Reset after that
            // drops the manager itself.
            BaseDBManager.getInstance().CloseAllConnection();
            DBManagerTests.CopyParams(_objSaved, BaseParamsManager.GetParamsInstance(0));
            BaseDBManager.Reset();
            AccessMDBOperate._hasAllTables.Clear();
            LogInfo.GetInstance().FileLogPath = _strLogPath;
            LogInfo.GetInstance().SwitchWriteErrLog = _blnErrLog;
            Directory.Delete(_strDir, true);
        }

        private string ErrorLog()
        {
            // The log file's name carries the current day in yyyy-MM-dd form. A missing file gives
            // "", so a Contains check fails instead of throwing.
            string strFile = Path.Combine(_strDir, "ErrorLog" + DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            return File.Exists(strFile) ? File.ReadAllText(strFile) : "";
        }

        /// <summary>
        /// readlink turns a /proc/self/fd entry into the path of the file it points to and returns
        /// the byte count without a closing zero, hence GetString over exactly n bytes;
        /// /proc/self/fd exists only on Linux.
        /// </summary>
        [DllImport("libc")]
        private static extern int readlink(string strPath, byte[] bytBuffer, int nSize);

        // how often this process has the data file open
        private static int OpenDataFiles()
        {
            byte[] bytTarget = new byte[4096];
            // Counts descriptors whose target ends in diary.mdb, so a journal file such as
            // diary.mdb-journal is not counted.
            return Directory.GetFileSystemEntries("/proc/self/fd").Count(f =>
            {
                int n = readlink(f, bytTarget, bytTarget.Length);
                return n > 0 && System.Text.Encoding.UTF8.GetString(bytTarget, 0, n).EndsWith("diary.mdb");
            });
        }

        private static DataTable Query(string strSQL)
        {
            // When the query fails, the DataSet has no tables (see the first test) and this
            // returns null.
            return BaseDBManager.getInstance().ExcecuteQuerySQL(strSQL, "T").Tables["T"];
        }

        /// <summary>
        /// Sets the three SQL fields of BaseDBObject so that Insert, Update and Delete run the
        /// statements given.
        /// </summary>
        private class Note : BaseDBObject
        {
            public Note(string strInsert, string strUpdate, string strDelete)
            {
                _strInsertSQL = strInsert; _strUpdateSQL = strUpdate; _strDeleteSQL = strDelete;
            }
        }

        [Fact]
        public void OleDBManagerExecutesQueriesAndReusesPooledConnections()
        {
            BaseDBManager objDB = BaseDBManager.getInstance();
            Assert.IsType<OleDBManager>(objDB);
            // A create statement changes no rows, so ExecuteNonQuery gives 0.
            Assert.Equal(0, objDB.ExceuteSQL("create table [Sheet1$] (Name varchar(20), Amount int)"));
            Assert.Equal(1, objDB.ExceuteSQL("insert into [Sheet1$] (Name, Amount) values ('tea', 3)"));
            Assert.Equal(1, objDB.ExceuteSQL("insert into [Sheet1$] (Name, Amount) values ('rice', 5)"));
            // Both rows match: tea goes from 3 to 4 and rice from 5 to 6.
            Assert.Equal(2, objDB.ExceuteSQL("update [Sheet1$] set Amount = Amount + 1"));
            Assert.Equal(0, objDB.ExceuteSQL("delete from [Sheet1$] where Name = 'none'"));

            DataSet ds = objDB.ExcecuteQuerySQL(" SELECT * FROM [Sheet1$] ", "[Sheet1$]");
            DataTable dt = ds.Tables["[Sheet1$]"];
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("tea", dt.Rows[0]["Name"]);
            // Rows come back in insert order, so row 1 is rice, now 5 + 1 = 6.
            Assert.Equal(6, Convert.ToInt32(dt.Rows[1]["Amount"]));

            // a failing statement is logged and reported as -1 or an empty DataSet
            Assert.Equal(-1, objDB.ExceuteSQL("insert into Missing values (1)"));
            Assert.Empty(objDB.ExcecuteQuerySQL("select * from Missing", "Missing").Tables);
            Assert.Contains("SQL=select * from Missing", ErrorLog());

            // a connection handed back stays open and is handed out again; past DBConnectSize (3) a caller waits
            BaseTransaction objTrans = new BaseTransaction();
            // BeginTransaction takes one of the three pooled connections, and the two
            // GetConnection calls below take the other two.
            IDbConnection objConn = objTrans.BeginTransaction().Connection;
            objDB.GetConnection();
            objDB.GetConnection();
            Task<IDbConnection> objWait = Task.Run(() => objDB.GetConnection());
            // The fourth request finds the pool empty, so it is still waiting after 200 ms.
            Assert.False(objWait.Wait(200));
            objTrans.Commit();
            // Commit hands the transaction's connection back, and the waiting caller gets that
            // same object, still open.
            Assert.Same(objConn, objWait.Result);
            Assert.Equal(ConnectionState.Open, objConn.State);
            objDB.CloseAllConnection();
            // CloseAllConnection also closes a connection that is currently handed out.
            Assert.Equal(ConnectionState.Closed, objConn.State);
            // After everything is closed, a query opens a connection again and still finds both
            // rows in the file.
            Assert.Equal(2, Query("select * from [Sheet1$]").Rows.Count);
        }

        [Fact]
        public void TransactionCommitsOrRollsBackItsStatements()
        {
            BaseDBManager.getInstance().ExceuteSQL("create table SystemConfig (ConfigItem varchar(64), ConfigValue text, CryptFlag int)");

            BaseTransaction objTrans = new BaseTransaction();
            objTrans.BeginTransaction();
            Assert.Equal(1, objTrans.ExceuteSQL("insert into SystemConfig values ('a', '1', 1)"));
            // The transaction sees its own insert before the commit.
            Assert.Single(objTrans.ExcecuteQuerySQL("select * from SystemConfig", "SystemConfig").Tables[0].Rows);
            // a table made on demand during the save (as TB_DataSynch does it) goes into the open transaction
            AccessMDBOperate.CreateMDBTable("DataSynch", new[] { "SynchID" }, new[] { "SynchID", "SynchTime" }, new[] { "AutoIncrement", "Text" }, new[] { 12, 32 });
            // The create ran with no transaction of its own, and the insert uses the new table
            // inside the transaction. OleDbCommand.ExecuteNonQuery moves such a statement onto the
            // transaction this thread holds on the same file; otherwise it would wait for ever
            // behind SQLite's single writer.
            Assert.Equal(1, objTrans.ExceuteSQL("insert into DataSynch (SynchTime) values ('12:00')"));
            objTrans.Commit();
            Assert.True(AccessMDBOperate.GetTables("DataSynch"));

            objTrans = new BaseTransaction();
            objTrans.BeginTransaction();
            Assert.Equal(1, objTrans.ExceuteSQL("delete from SystemConfig"));
            Assert.Equal(1, objTrans.ExceuteSQL("insert into SystemConfig values ('b', '2', 1)"));
            // The rollback undoes both the delete and the insert, so only row 'a' remains.
            objTrans.Rollback();

            DataTable dt = Query("select * from SystemConfig");
            Assert.Single(dt.Rows);
            Assert.Equal("a", dt.Rows[0]["ConfigItem"]);
        }

        [Fact]
        public void CreateMDBTableMakesTheTableThatGetTablesFinds()
        {
            // each call hands its pooled connection back: with a pool of 2, a third call and the queries after it do not wait
            BaseParamsManager.SetDBManagerParams(0, 2, BaseParamsManager.GetParamsInstance(0).ConnectionString, 2, "");
            BaseDBManager.Reset();
            Assert.False(AccessMDBOperate.GetTables("DataBak"));
            // each call closes its ADODB connection again: the data file is not left open
            GC.Collect();
            GC.WaitForPendingFinalizers();
            int nOpenFiles = OpenDataFiles();
            // Runs on a task so that a call stuck waiting on the pool of 2 shows up as a false
            // Wait(5000) instead of hanging the test.
            Task objCreate = Task.Run(() =>
            {
                AccessMDBOperate.CreateMDBTable("DataBak", new[] { "BakID" }, new[] { "BakID", "BakTime", "BakSQLDelete" },
                    new[] { "AutoIncrement", "Text", "Memo" }, new[] { 12, 8, 16 });
                AccessMDBOperate.CreateMDBTable("AddressList", new[] { "ListID" }, new[] { "ListID", "Name", "UpdateCount" },
                    new[] { "Text", "Text", "Int" }, new[] { 81, 64, 16 });
                AccessMDBOperate.CreateMDBTable("Habit", new[] { "HabitID" }, new[] { "HabitID" }, new[] { "Text" }, new[] { 81 });
                // After three creates, this query is a fourth use of the pool of 2.
                Query("select * from Habit");
            });
            Assert.True(objCreate.Wait(5000));
            // The same descriptor count before and after means the creates left no extra handle on
            // the data file.
            Assert.Equal(nOpenFiles, OpenDataFiles());
            Assert.True(AccessMDBOperate.GetTables("DataBak"));
            Assert.True(AccessMDBOperate.GetTables("AddressList"));
            Assert.False(AccessMDBOperate.GetTables("Inspiration"));

            BaseDBManager objDB = BaseDBManager.getInstance();
            string strLong = new string('x', 300);
            // BakSQLDelete was given size 16 as Memo, yet 300 characters are kept whole.
            Assert.Equal(1, objDB.ExceuteSQL("insert into DataBak (BakTime, BakSQLDelete) values ('12:00', '" + strLong + "')"));
            Assert.Equal(1, objDB.ExceuteSQL("insert into DataBak (BakTime, BakSQLDelete) values ('12:01', '')"));
            // '123456789' has 9 characters, more than the Text size of 8 given to BakTime, so the
            // insert fails and gives -1.
            Assert.Equal(-1, objDB.ExceuteSQL("insert into DataBak (BakTime) values ('123456789')"));
            DataTable dt = Query("select * from DataBak order by BakID");
            // The AutoIncrement key numbers the rows 1 and 2 in insert order.
            Assert.Equal(new[] { 1, 2 }, new[] { Convert.ToInt32(dt.Rows[0]["BakID"]), Convert.ToInt32(dt.Rows[1]["BakID"]) });
            Assert.Equal(strLong, dt.Rows[0]["BakSQLDelete"]);

            Assert.Equal(1, objDB.ExceuteSQL("insert into AddressList values ('1', 'Li', 7)"));
            // ListID is the key, so a second '1' fails and the first row's UpdateCount of 7 stays.
            Assert.Equal(-1, objDB.ExceuteSQL("insert into AddressList values ('1', 'Wang', 8)"));
            Assert.Equal(7, Query("select UpdateCount from AddressList").Rows[0][0]);

            // two key fields make one primary key of both
            AccessMDBOperate.CreateMDBTable("Pair", new[] { "A", "B" }, new[] { "A", "B" }, new[] { "Text", "Text" }, new[] { 8, 8 });
            Assert.Equal(1, objDB.ExceuteSQL("insert into Pair values ('1', '1')"));
            Assert.Equal(1, objDB.ExceuteSQL("insert into Pair values ('1', '2')"));
            // ('1','1') and ('1','2') differ in B, so both fit; repeating ('1','2') breaks the key
            // over both fields.
            Assert.Equal(-1, objDB.ExceuteSQL("insert into Pair values ('1', '2')"));

            // JRO cannot be activated here: the failure is logged, not thrown
            AccessMDBOperate.CompactAccessDB(BaseParamsManager.GetParamsInstance().ConnectionString, Path.Combine(_strDir, "diary.mdb"));
            // The log holds the expected error text instead of an exception reaching the test.
            Assert.Contains("数据库压缩修复失败", ErrorLog());
        }

        [Fact]
        public void DiaryRowIsFoundAndDeletedByItsFormattedDate()
        {
            BaseDBManager objDB = BaseDBManager.getInstance();
            // SQLite stores the datetime column's values as text, which is what
            // AccessFormatFunction parses.
            objDB.ExceuteSQL("create table DiaryContent (DiaryDate datetime, CryptFlag int, Content1 text)");
            DateTime dtDay = new DateTime(2024, 3, 5);
            Assert.Equal(1, objDB.ExceuteSQL("insert into DiaryContent (DiaryDate,CryptFlag,Content1) values('" + dtDay.ToString("yyyy-MM-dd") + "',1,'morning')"));
            Assert.Equal(1, objDB.ExceuteSQL("insert into DiaryContent (DiaryDate,CryptFlag,Content1) values('2024-03-06 08:30:00',1,'next')"));

            // Format is AccessFormatFunction: "yyyy-mm-dd" becomes yyyy\-MM\-dd, with m turned
            // into M because no hour comes before it, so the result matches
            // dtDay.ToString("yyyy-MM-dd"). SQLite reads the double-quoted format as a string
            // because no column has that name.
            string strWhere = " from DiaryContent where Format(DiaryDate, \"yyyy-mm-dd\") ='" + dtDay.ToString("yyyy-MM-dd") + "'";
            DataTable dt = Query("select *  " + strWhere);
            Assert.Single(dt.Rows);
            Assert.Equal(dtDay, BasePubfun.ConvertToDateTime(dt.Rows[0]["DiaryDate"]));
            Assert.Equal("morning", dt.Rows[0]["Content1"]);
            // Swapping the day finds the other row, because the format drops its 08:30 time.
            Assert.Equal(1, BasePubfun.ConvertToInt32(Query("select count(*) as DiaryCount " + strWhere.Replace("03-05", "03-06")).Rows[0]["DiaryCount"]));

            Assert.Equal(1, objDB.ExceuteSQL("delete" + strWhere));
            Assert.Empty(Query("select * " + strWhere).Rows);
            // "yyyy-mm-dd hh:nn" becomes yyyy\-MM\-dd\ HH\:mm, with nn giving minutes; only the
            // 08:30 row is left.
            Assert.Equal("2024-03-06 08:30", Query("select Format(DiaryDate, \"yyyy-mm-dd hh:nn\") from DiaryContent").Rows[0][0]);
        }

        [Fact]
        public void BaseDBObjectReportsWhetherItsStatementRan()
        {
            BaseDBManager.getInstance().ExceuteSQL("create table SpecialDay (DiaryDate datetime, Comment varchar(255))");
            // ProcIllegalString makes the apostrophe fit inside the quoted literal; the read-back
            // below shows the stored text is the original.
            string strComment = BaseDBObject.ProcIllegalString("Tom's day");
            Note objNote = new Note("insert into SpecialDay values ('2024-03-05', '" + strComment + "')",
                "update SpecialDay set Comment = 'x' where Comment = '" + strComment + "'",
                "delete from SpecialDay where Comment = 'x'");
            // Insert, Update and Delete each give true when their statement ran.
            Assert.True(objNote.Insert());
            Assert.Equal("Tom's day", Query("select Comment from SpecialDay").Rows[0][0]);
            Assert.True(objNote.Update());
            Assert.True(objNote.Delete());
            Assert.Empty(Query("select * from SpecialDay").Rows);

            // Too few values, a missing table and an incomplete delete: each method gives false
            // instead of throwing.
            Note objBad = new Note("insert into SpecialDay values ('a')", "update Missing set a = 1", "delete from");
            Assert.False(objBad.Insert());
            Assert.False(objBad.Update());
            Assert.False(objBad.Delete());
        }
    }
}

/*
 * Tests how the database layer picks a manager for each position, and runs queries, the connection
 * pool and transactions against the MySQL server named in MySqlConn. Failures are also checked for
 * positions of SQL Server and Oracle that point at a port nothing listens on. The constructor
 * saves the settings of positions 0 to 4, sends the error log to a temporary directory, clears the
 * cached managers and sets position 0 to type 1 with MySqlConn. Dispose copies the saved settings
 * back, resets the cache again and deletes the log directory if it exists. AccessTests uses
 * CopyParams in the same way.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using CaltaTia.BasePublic;
using CaltaTia.DBManager;
using CaltaTia.Log;
using MySQLDriverCS;
using Xunit;

namespace Tests
{
    // MariaDB on 127.0.0.1:3306 (started by .ci/test); SQL Server and Oracle only on a closed loopback port
    public class DBManagerTests : IDisposable
    {
        private const string MySqlConn = "Server=127.0.0.1;Port=3306;Database=caltatia_test;User ID=caltatia;Password=caltatia";
        /// <summary>
        /// One slot for each of positions 0 to 4, all of which the tests below change.
        /// </summary>
        private readonly BaseDBParams[] _arrSaved = new BaseDBParams[5];
        private readonly string _strLogPath = LogInfo.GetInstance().FileLogPath;
        private readonly bool _blnErrLog = LogInfo.GetInstance().SwitchWriteErrLog;
        /// <summary>
        /// The trailing separator lets ErrorLog add the file name directly. The directory is made
        /// by TransactionCommitsAndRollsBack or by the logger, so Dispose checks that it exists
        /// before deleting it.
        /// </summary>
        private readonly string _strTmpLog = Path.Combine(Path.GetTempPath(), "dbtests-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        // a test class keeps the settings of a position and puts them back when it ends
        internal static BaseDBParams CopyParams(BaseDBParams objFrom, BaseDBParams objTo)
        {
            // Copies all five settings, so a restored position gets back its type, pool size and
            // charset as well as its connection string.
            objTo.DbConnectType = objFrom.DbConnectType; objTo.ConnectionString = objFrom.ConnectionString; objTo.CharSet = objFrom.CharSet;
            objTo.DBConnectSize = objFrom.DBConnectSize; objTo.SetFinished = objFrom.SetFinished;
            return objTo;
        }

        public DBManagerTests()
        {
            for (int i = 0; i < _arrSaved.Length; i++)
            {
                _arrSaved[i] = CopyParams(BaseParamsManager.GetParamsInstance(i), new BaseDBParams());
            }
            LogInfo.GetInstance().FileLogPath = _strTmpLog;
            LogInfo.GetInstance().SwitchWriteErrLog = true;
            BaseDBManager.Reset();
            // Type 1 with a pool of 5 and charset utf8; the first test shows that type 1 gives a
            // MySqlDBManager.
            BaseParamsManager.SetDBManagerParams(0, 1, MySqlConn, 5, "utf8");
        }

        public void Dispose()
        {
            for (int i = 0; i < _arrSaved.Length; i++)
            {
                CopyParams(_arrSaved[i], BaseParamsManager.GetParamsInstance(i));
            }
            BaseDBManager.Reset();
            LogInfo.GetInstance().FileLogPath = _strLogPath;
            LogInfo.GetInstance().SwitchWriteErrLog = _blnErrLog;
            if (Directory.Exists(_strTmpLog)) Directory.Delete(_strTmpLog, true);
        }

        private string ErrorLog()
        {
            string strFile = _strTmpLog + "ErrorLog" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
            return File.Exists(strFile) ? File.ReadAllText(strFile) : "";
        }

        private static object Scalar(IDbConnection objConn, string strSQL)
        {
            // Runs on the given connection directly, so it sees that session's own state, such as
            // a temporary table.
            IDbCommand cmd = objConn.CreateCommand();
            cmd.CommandText = strSQL;
            return cmd.ExecuteScalar();
        }

        [Fact]
        public void GetInstanceChoosesManagerByEachPositionsType()
        {
            // Positions 0 to 4 get types 2, 1, 3, 4 and 7 in that order; 7 is not a known type.
            int[] arrTypes = { 2, 1, 3, 4, 7 };
            for (int i = 0; i < arrTypes.Length; i++)
            {
                BaseParamsManager.SetDBManagerParams(i, arrTypes[i], "", 5, "utf8");
            }
            // Position 4 is checked first, so the logged error can only come from its unknown type
            // 7, for which a MySqlDBManager is still returned.
            Assert.IsType<MySqlDBManager>(BaseDBManager.getInstance(4));
            Assert.Contains("未正确设置数据库类型！", ErrorLog());
            Assert.IsType<OleDBManager>(BaseDBManager.getInstance());
            Assert.IsType<MySqlDBManager>(BaseDBManager.getInstance(1));
            Assert.IsType<SqlDBManager>(BaseDBManager.getInstance(2));
            Assert.IsType<OracleDBManager>(BaseDBManager.getInstance(3));

            // a cached position keeps its manager until Reset
            BaseParamsManager.SetDBManagerParams(1, 4, "", 5, "utf8");
            // The change to type 4 is not seen until Reset drops the cached manager.
            Assert.IsType<MySqlDBManager>(BaseDBManager.getInstance(1));
            BaseDBManager.Reset();
            Assert.IsType<OracleDBManager>(BaseDBManager.getInstance(1));
        }

        [Fact]
        public void MySqlExecutesQueriesAndReads()
        {
            BaseDBManager db = BaseDBManager.getInstance();
            db.ExceuteSQL("drop table if exists tb_dbtest");
            Assert.Equal(0, db.ExceuteSQL("create table tb_dbtest (id int, name varchar(20)) default charset utf8"));
            // One statement inserting two rows gives 2.
            Assert.Equal(2, db.ExceuteSQL("insert into tb_dbtest values (1, '晨间日记'), (2, 'diary')"));

            DataSet ds = db.ExcecuteQuerySQL("select name from tb_dbtest order by id", "tb_dbtest");
            // The Chinese text comes back unchanged through the utf8 table and charset.
            Assert.Equal("晨间日记", ds.Tables["tb_dbtest"].Rows[0]["name"]);
            Assert.Equal(2, db.GetDataTable("select * from tb_dbtest").Rows.Count);

            MySQLDataReader objReader = db.ExceuteQuerySQL_Reader("select id, name from tb_dbtest where id = 2");
            Assert.True(objReader.Read());
            Assert.Equal("diary", objReader["name"]);
            Assert.Equal("name", objReader.GetName(1));
            // Only one row matches id 2, so a second Read gives false.
            Assert.False(objReader.Read());
            objReader.Close();

            db.ExceuteSQL("drop table tb_dbtest");
            db.CloseAllConnection();
            // None of the calls above wrote to the error log.
            Assert.Equal("", ErrorLog());
        }

        [Fact]
        public void MySqlHandsConnectionBackAndReusesIt()
        {
            BaseDBManager db = BaseDBManager.getInstance();
            db.ExceuteSQL("create temporary table tmp_pool (id int)");
            // the same open session, holding its temporary table, comes back from the idle list
            Assert.Equal(1, db.ExceuteSQL("insert into tmp_pool values (1)"));
            // The connection the insert used was handed back, so this is the same session, and it
            // sees the temporary table's row.
            IDbConnection objConn = db.GetConnection();
            Assert.Equal(1L, Convert.ToInt64(Scalar(objConn, "select count(*) from tmp_pool")));
            IDbConnection objSecond = db.GetConnection();
            Assert.NotSame(objConn, objSecond);
            // A second connection is another session, in which tmp_pool does not exist.
            Assert.ThrowsAny<Exception>(() => Scalar(objSecond, "select count(*) from tmp_pool"));

            db.CloseAllConnection();
            Assert.Equal(ConnectionState.Closed, objConn.State);
            Assert.Equal(ConnectionState.Closed, objSecond.State);
        }

        [Fact]
        public void TransactionCommitsAndRollsBack()
        {
            BaseDBManager db = BaseDBManager.getInstance();
            db.ExceuteSQL("drop table if exists tb_dbtrans");
            // The engine is set to InnoDB because the rollback below needs a table that supports
            // transactions.
            db.ExceuteSQL("create table tb_dbtrans (id int) engine=InnoDB");

            BaseTransaction objTrans = new BaseTransaction();
            objTrans.BeginTransaction();
            Assert.Equal(1, objTrans.ExceuteSQL("insert into tb_dbtrans values (1)"));
            // The transaction sees its own insert before the rollback.
            Assert.Equal(1, objTrans.ExcecuteQuerySQL("select * from tb_dbtrans", "t").Tables["t"].Rows.Count);
            objTrans.Rollback();
            Assert.Equal(0, db.GetDataTable("select * from tb_dbtrans").Rows.Count);

            objTrans = new BaseTransaction();
            objTrans.BeginTransaction();
            objTrans.ExceuteSQL("insert into tb_dbtrans values (2)");
            objTrans.Commit();
            // The rolled-back row is gone, so the only row is the committed 2.
            Assert.Equal(2, db.GetDataTable("select id from tb_dbtrans").Rows[0]["id"]);

            db.ExceuteSQL("drop table tb_dbtrans");
            db.CloseAllConnection();

            // a transaction on position 1 (an Access file) runs and ends on position 1's manager
            Directory.CreateDirectory(_strTmpLog);
            // Type 2 on position 1, with a data file in the log directory created just before.
            BaseParamsManager.SetDBManagerParams(1, 2, "Data Source=" + _strTmpLog + "pos1.mdb", 5, "");
            // The position number binds the transaction to position 1's manager rather than to
            // MySQL on position 0.
            objTrans = new BaseTransaction(1);
            objTrans.BeginTransaction();
            Assert.Equal(0, objTrans.ExceuteSQL("create table tb_pos1 (id int)"));
            objTrans.Commit();
            // After the commit the table exists and is empty.
            Assert.Empty(BaseDBManager.getInstance(1).ExcecuteQuerySQL("select * from tb_pos1", "t").Tables["t"].Rows);
            BaseDBManager.getInstance(1).CloseAllConnection();
        }

        [Fact]
        public void FailuresAreLoggedAndGiveMinusOneOrEmpty()
        {
            BaseDBManager db = BaseDBManager.getInstance();
            Assert.Equal(-1, db.ExceuteSQL("insert into no_such_table values (1)"));
            Assert.Equal(0, db.GetDataTable("select * from no_such_table").Rows.Count);
            // The reader call gives null on failure instead of throwing.
            Assert.Null(db.ExceuteQuerySQL_Reader("select * from no_such_table"));
            Assert.Contains("no_such_table", ErrorLog());
            db.CloseAllConnection();

            TcpListener objListener = new TcpListener(IPAddress.Loopback, 0);
            objListener.Start();
            // The system picks a free port; stopping the listener leaves nothing on it, so
            // connection attempts are refused.
            int nPort = ((IPEndPoint)objListener.LocalEndpoint).Port;
            objListener.Stop();
            // The SQL Server form host,port with a 3-second connect timeout.
            BaseParamsManager.SetDBManagerParams(1, 3, "Data Source=127.0.0.1," + nPort + ";User ID=sa;Password=x;Connect Timeout=3", 5, "utf8");
            // Pooling=false: Mono's Oracle pool manager throws from its finalizer once it holds a pool,
            // which breaks the test domain's unload
            BaseParamsManager.SetDBManagerParams(2, 4, "Data Source=127.0.0.1:" + nPort + "/XE;User ID=x;Password=x;Pooling=false", 5, "utf8");
            for (int i = 1; i <= 2; i++)
            {
                int nLogLength = ErrorLog().Length;
                // Each failure gives -1 or an empty DataSet and makes the error log longer than
                // before.
                Assert.Equal(-1, BaseDBManager.getInstance(i).ExceuteSQL("delete from tb_none"));
                Assert.Equal(0, BaseDBManager.getInstance(i).ExcecuteQuerySQL("select 1", "t").Tables.Count);
                Assert.True(ErrorLog().Length > nLogLength);
            }
        }
    }
}

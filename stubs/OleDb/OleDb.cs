/*
 * Stand-in for System.Data.OleDb over the Jet OLE DB provider of Microsoft Access (Mono throws
 * "OleDb is not implemented", and Jet is a Windows host that cannot be had here). It holds only
 * what CaltaTia calls: OleDbConnection, OleDbCommand, OleDbTransaction, OleDbDataAdapter and
 * OleDbSchemaGuid.Tables, handing the work on to SQLite through Mono.Data.Sqlite. The connection
 * string's Data Source is the data file. The SQL runs as written: SQLite reads [Sheet1$]-style
 * names, and "text" as a string where no column has that name, as Access does; Access's Format()
 * is the function in AccessFormat.cs.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal sealed class OleDbSchemaGuid
    {
        public static readonly Guid Tables = Guid.NewGuid();
    }

    internal class OleDbConnection : IDbConnection
    {
        private string _strConnectionString;
        private string _strDataFile;
        private SqliteConnection _objConn;

        public OleDbConnection(string strConnectionString)
        {
            ConnectionString = strConnectionString;
        }

        internal SqliteConnection SqliteConnection
        {
            get { return _objConn; }
        }

        internal string DataFile
        {
            get { return _strDataFile; }
        }

        /// <summary>
        /// Data Source is the data file; the code's backslash paths are read as this system's.
        /// </summary>
        public string ConnectionString
        {
            get { return _strConnectionString; }
            set
            {
                Common.DbConnectionStringBuilder objBuilder = new Common.DbConnectionStringBuilder();
                objBuilder.ConnectionString = value;
                object objFile;
                objBuilder.TryGetValue("Data Source", out objFile);
                _strDataFile = Convert.ToString(objFile).Trim().Replace('\\', Path.DirectorySeparatorChar);
                SqliteConnectionStringBuilder objSqlite = new SqliteConnectionStringBuilder();
                objSqlite.DataSource = _strDataFile;
                _strConnectionString = value;
                _objConn = new SqliteConnection(objSqlite.ConnectionString);
            }
        }

        public int ConnectionTimeout
        {
            get { return _objConn.ConnectionTimeout; }
        }

        public string Database
        {
            get { return _objConn.Database; }
        }

        public ConnectionState State
        {
            get { return _objConn.State; }
        }

        public void Open()
        {
            _objConn.Open();
        }

        public void Close()
        {
            _objConn.Close();
        }

        public IDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(this, _objConn.BeginTransaction());
        }

        public IDbTransaction BeginTransaction(IsolationLevel il)
        {
            return new OleDbTransaction(this, _objConn.BeginTransaction(il));
        }

        public void ChangeDatabase(string databaseName)
        {
            _objConn.ChangeDatabase(databaseName);
        }

        public IDbCommand CreateCommand()
        {
            return _objConn.CreateCommand();
        }

        public void Dispose()
        {
            _objConn.Dispose();
        }

        /// <summary>
        /// OleDbSchemaGuid.Tables: one row (TABLE_NAME, TABLE_TYPE "TABLE" or "VIEW") a table of
        /// the file; restrictions are {catalog, schema, table name, table type}, null for any.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (schema != OleDbSchemaGuid.Tables)
            {
                throw new NotSupportedException("OleDb schema " + schema);
            }
            SqliteCommand objCmd = new SqliteCommand("select name as TABLE_NAME, upper(type) as TABLE_TYPE from sqlite_master"
                + " where type in ('table', 'view') and name not like 'sqlite!_%' escape '!'"
                + " and (@name is null or name = @name) and (@type is null or upper(type) = @type)", _objConn);
            objCmd.Parameters.Add(new SqliteParameter("@name", restrictions != null && restrictions.Length > 2 ? restrictions[2] ?? DBNull.Value : DBNull.Value));
            objCmd.Parameters.Add(new SqliteParameter("@type", restrictions != null && restrictions.Length > 3 ? restrictions[3] ?? DBNull.Value : DBNull.Value));
            DataTable dtTables = new DataTable("Tables");
            new SqliteDataAdapter(objCmd).Fill(dtTables);
            return dtTables;
        }
    }

    internal class OleDbTransaction : IDbTransaction
    {
        private static List<OleDbTransaction> _lstOpen = new List<OleDbTransaction>();
        private OleDbConnection _objConnection;
        private SqliteTransaction _objTrans;
        private Thread _objThread = Thread.CurrentThread;

        internal OleDbTransaction(OleDbConnection objConnection, SqliteTransaction objTrans)
        {
            _objConnection = objConnection;
            _objTrans = objTrans;
            lock (_lstOpen)
            {
                _lstOpen.Add(this);
            }
        }

        /// <summary>
        /// The transaction that this thread holds open on objConn's data file through another
        /// connection, or null.
        /// </summary>
        internal static OleDbTransaction HeldByThisThread(OleDbConnection objConn)
        {
            lock (_lstOpen)
            {
                return _lstOpen.Find(t => t._objThread == Thread.CurrentThread && t._objConnection != objConn && t._objConnection.DataFile == objConn.DataFile);
            }
        }

        private void Ended()
        {
            lock (_lstOpen)
            {
                _lstOpen.Remove(this);
            }
        }

        internal SqliteTransaction SqliteTransaction
        {
            get { return _objTrans; }
        }

        public IDbConnection Connection
        {
            get { return _objConnection; }
        }

        public IsolationLevel IsolationLevel
        {
            get { return _objTrans.IsolationLevel; }
        }

        public void Commit()
        {
            Ended();
            _objTrans.Commit();
        }

        public void Rollback()
        {
            Ended();
            _objTrans.Rollback();
        }

        public void Dispose()
        {
            Ended();
            _objTrans.Dispose();
        }
    }

    internal class OleDbCommand
    {
        private SqliteCommand _objCmd;
        private OleDbConnection _objConnection;
        private OleDbTransaction _objTransaction;

        public OleDbCommand(string strSQL, OleDbConnection objConn)
        {
            _objConnection = objConn;
            _objCmd = new SqliteCommand(strSQL, objConn.SqliteConnection);
        }

        internal SqliteCommand SqliteCommand
        {
            get { return _objCmd; }
        }

        public OleDbTransaction Transaction
        {
            get { return _objTransaction; }
            set
            {
                _objTransaction = value;
                _objCmd.Transaction = value == null ? null : value.SqliteTransaction;
            }
        }

        /// <summary>
        /// The rows the statement changed (0 for one that changes none). SQLite lets one connection
        /// write at a time: a statement outside any transaction, while this thread holds one open on
        /// the same file through another connection (it would wait for ever), runs inside that one;
        /// Jet lets it through, for example a table that ADOX creates while a save is under way.
        /// </summary>
        public int ExecuteNonQuery()
        {
            OleDbTransaction objHeld = _objTransaction == null ? OleDbTransaction.HeldByThisThread(_objConnection) : null;
            if (objHeld != null)
            {
                _objCmd.Connection = ((OleDbConnection)objHeld.Connection).SqliteConnection;
                _objCmd.Transaction = objHeld.SqliteTransaction;
            }
            return _objCmd.ExecuteNonQuery();
        }
    }

    internal class OleDbDataAdapter
    {
        private OleDbCommand _objSelectCommand;

        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(string strSQL, OleDbConnection objConn)
        {
            _objSelectCommand = new OleDbCommand(strSQL, objConn);
        }

        public OleDbCommand SelectCommand
        {
            get { return _objSelectCommand; }
            set { _objSelectCommand = value; }
        }

        /// <summary>
        /// Creates or fills the table named strTableName in ds; the rows read.
        /// </summary>
        public int Fill(DataSet ds, string strTableName)
        {
            return new SqliteDataAdapter(_objSelectCommand.SqliteCommand).Fill(ds, strTableName);
        }
    }
}

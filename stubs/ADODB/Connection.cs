/*
 * Stand-in for ADODB.Connection (ActiveX Data Objects, a Windows COM service): Open with the Jet
 * OLE DB connection string opens the same data file through the OleDb stand-in (SQLite), for the
 * ADOX catalog in which AccessMDBOperate.CreateMDBTable creates tables.
 */
using System.Data.OleDb;

namespace ADODB
{
    internal class Connection
    {
        private OleDbConnection _objConn;

        internal OleDbConnection OleDbConnection
        {
            get { return _objConn; }
        }

        public void Open(string ConnectionString, string UserID, string Password, int Options)
        {
            _objConn = new OleDbConnection(ConnectionString);
            _objConn.Open();
        }

        public void Close()
        {
            _objConn.Close();
        }
    }
}

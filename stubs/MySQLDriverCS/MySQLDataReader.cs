/*
 * Stand-in for MySQLDriverCS, a MySQL client that no package registry serves. It holds only what
 * CaltaTia uses: MySQLDataReader, the forward-only reader that MySqlDBManager.ExceuteQuerySQL_Reader
 * returns, handing the work on to a reader of the MySqlConnector package.
 */
using System;
using System.Data.Common;

namespace MySQLDriverCS
{
    public class MySQLDataReader : IDisposable
    {
        private DbDataReader _objReader;

        public MySQLDataReader(DbDataReader objReader)
        {
            _objReader = objReader;
        }

        public int FieldCount
        {
            get { return _objReader.FieldCount; }
        }

        public object this[int i]
        {
            get { return _objReader[i]; }
        }

        public object this[string strName]
        {
            get { return _objReader[strName]; }
        }

        public bool Read()
        {
            return _objReader.Read();
        }

        public string GetName(int i)
        {
            return _objReader.GetName(i);
        }

        public void Close()
        {
            _objReader.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }
}

/*
 * Stand-in for ADOX (ADO Extensions for DDL, a Windows COM service): the Catalog, Tables, Table,
 * Columns, Column, Properties, Keys, Key and enum members that AccessMDBOperate.CreateMDBTable calls.
 * Tables.Append creates the table in the catalog's data file (ADODB.Connection, SQLite) as Jet
 * would: an AutoIncrement column (Properties["AutoIncrement"]) numbers its rows, adVarWChar is
 * text of at most its defined size, adInteger a whole number, adLongVarWChar long text, and the
 * adKeyPrimary keys form the primary key.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;

namespace ADOX
{
    internal enum DataTypeEnum
    {
        adInteger,
        adVarWChar,
        adLongVarWChar
    }

    internal enum KeyTypeEnum
    {
        adKeyPrimary
    }

    internal class Catalog
    {
        private Tables _objTables;

        public Catalog()
        {
            _objTables = new Tables(this);
        }

        public ADODB.Connection ActiveConnection { get; set; }

        public Tables Tables
        {
            get { return _objTables; }
        }
    }

    internal class Tables
    {
        private Catalog _objCatalog;

        internal Tables(Catalog objCatalog)
        {
            _objCatalog = objCatalog;
        }

        /// <summary>
        /// 建表: create table [Name] ([col] type, ..., primary key ([key], ...))
        /// </summary>
        public void Append(Table tab)
        {
            List<string> lstDefine = new List<string>();
            List<string> lstKey = new List<string>(tab.Keys.PrimaryColumns);
            foreach (Column col in tab.Columns.Items)
            {
                string strName = "[" + col.Name + "]";
                if (true.Equals(col.Properties["AutoIncrement"].Value))
                {
                    lstDefine.Add(strName + " integer primary key autoincrement");
                    lstKey.Remove(col.Name);
                }
                else if (col.Type == DataTypeEnum.adVarWChar)
                {
                    lstDefine.Add(strName + " varchar(" + col.DefinedSize + ") check (length(" + strName + ") <= " + col.DefinedSize + ")");
                }
                else
                {
                    lstDefine.Add(strName + (col.Type == DataTypeEnum.adInteger ? " int" : " text"));
                }
            }
            if (lstKey.Count > 0)
            {
                lstDefine.Add("primary key ([" + string.Join("], [", lstKey) + "])");
            }
            string strSQL = "create table [" + tab.Name + "] (" + string.Join(", ", lstDefine) + ")";
            OleDbCommand objCmd = new OleDbCommand(strSQL, _objCatalog.ActiveConnection.OleDbConnection);
            objCmd.ExecuteNonQuery();
            // the statement is let go, so that closing the connection closes the data file
            objCmd.SqliteCommand.Dispose();
        }
    }

    internal class Table
    {
        private Columns _objColumns = new Columns();
        private Keys _objKeys = new Keys();

        public Catalog ParentCatalog { get; set; }

        public string Name { get; set; }

        public Columns Columns
        {
            get { return _objColumns; }
        }

        public Keys Keys
        {
            get { return _objKeys; }
        }
    }

    internal class Columns
    {
        internal List<Column> Items = new List<Column>();

        public void Append(Column col, DataTypeEnum enType, int nDefinedSize)
        {
            col.Type = enType;
            col.DefinedSize = nDefinedSize;
            Items.Add(col);
        }

        public void Append(string strName, DataTypeEnum enType, int nDefinedSize)
        {
            Column col = new Column();
            col.Name = strName;
            Append(col, enType, nDefinedSize);
        }
    }

    internal class Column
    {
        private Properties _objProperties = new Properties();

        public Catalog ParentCatalog { get; set; }

        public string Name { get; set; }

        public DataTypeEnum Type { get; set; }

        public int DefinedSize { get; set; }

        public Properties Properties
        {
            get { return _objProperties; }
        }
    }

    internal class Properties
    {
        private Hashtable _hasProperty = new Hashtable();

        public Property this[string strName]
        {
            get
            {
                if (!_hasProperty.ContainsKey(strName))
                {
                    _hasProperty.Add(strName, new Property());
                }
                return (Property)_hasProperty[strName];
            }
        }
    }

    internal class Property
    {
        public object Value { get; set; }
    }

    internal class Key
    {
        private Columns _objColumns = new Columns();

        public string Name { get; set; }

        public KeyTypeEnum Type { get; set; }

        public Columns Columns
        {
            get { return _objColumns; }
        }
    }

    /// <summary>
    /// Append takes a Key, or a key's name and its one column; as in ADOX, a name already in the
    /// collection is refused.
    /// </summary>
    internal class Keys
    {
        internal List<string> PrimaryColumns = new List<string>();
        private List<string> _lstName = new List<string>();

        public void Append(object Item, KeyTypeEnum enType, object Column, string strRelatedTable, string strRelatedColumn)
        {
            Key key = Item as Key;
            if (key == null)
            {
                key = new Key();
                key.Name = (string)Item;
                key.Columns.Append((string)Column, DataTypeEnum.adVarWChar, 0);
            }
            if (_lstName.Contains(key.Name))
            {
                throw new System.ArgumentException("Object is already in collection. Cannot append.");
            }
            _lstName.Add(key.Name);
            foreach (Column col in key.Columns.Items)
            {
                PrimaryColumns.Add(col.Name);
            }
        }
    }
}

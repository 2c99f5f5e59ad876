/*
 * Creates, checks for and compacts tables in a Jet/Access database. GetTables looks table names up
 * through the shared OleDb connection from BaseDBManager and keeps them in a static cache.
 * CreateMDBTable builds a table with ADOX over its own ADODB connection, opened from the
 * connection string in BaseParamsManager. CompactAccessDB compacts a database file through the JRO
 * engine and then swaps the compacted copy in. Failures in GetTables and CompactAccessDB are
 * logged and not thrown. Failures in CreateMDBTable reach the caller once both connections are
 * closed.
 */
using System;
using System.Data;
using System.Data.OleDb;
using ADODB;
using System.IO;
using ADOX;
using CaltaTia.BasePublic;
using CaltaTia.Log;
using System.Windows.Forms;
using System.Collections;


namespace CaltaTia.DBManager
{
    public class AccessMDBOperate
    {
        /// <summary>
        /// The type names callers pass in lstFieldType to CreateMDBTable. Field_Type_AutoIncrement
        /// is also used as the ADOX column property name "AutoIncrement", so changing its value
        /// changes that property lookup too.
        /// </summary>
        public const string Field_Type_AutoIncrement = "AutoIncrement";
        public const string Field_Type_Text = "Text";
        public const string Field_Type_Int = "Int";
        public const string Field_Type_Memo = "Memo";


        /// <summary>
        /// Cache of every table name seen in the last schema read, with each name used as both key
        /// and value. It is shared by all callers and is only refreshed when a lookup misses.
        /// </summary>
        public static Hashtable _hasAllTables = new Hashtable();
        /// <summary>
        /// Returns true when strTableName is a table in the database. A name already in the cache
        /// returns true at once. On a miss the cache is rebuilt from the schema and the name is
        /// checked again, so a table added since the last read is still found. On an error it
        /// returns false.
        /// </summary>
        public static bool GetTables(string strTableName)
        {
            if (_hasAllTables.ContainsKey(strTableName))
            {
                return true;
            }
            OleDbConnection conn = (OleDbConnection)BaseDBManager.getInstance().GetConnection();
            // The cache is emptied before the reload so that tables dropped since the last read do
            // not stay cached.
            _hasAllTables.Clear();
            bool bCheckTable = false;
            try
            {
                // The restrictions are catalog, schema, table name and table type. Only the type
                // is set, to "TABLE", so views and system tables are left out.
                DataTable dtable = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                if (dtable != null)
                {
                    for (int i = 0; i < dtable.Rows.Count; i++)
                    {
                        string strTabName = dtable.Rows[i]["TABLE_NAME"].ToString();
                        if (!_hasAllTables.ContainsKey(strTabName))
                        {
                            _hasAllTables.Add(strTabName, strTabName);
                        }
                        // The match is exact and case-sensitive, just as the Hashtable key lookup
                        // above is.
                        if (strTabName == strTableName)
                        {
                            bCheckTable = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error is only logged. bCheckTable stays false, and the cache holds whatever
                // names were added before the failure.
                LogInfo.GetInstance().WriteErrorLog("判断数据库中是否存在某表出错：" + ex.Message);
            }
            finally
            {
                BaseDBManager.getInstance().CloseConnection(conn);
            }
            return bCheckTable;
        }

        /// <summary>
        /// Builds table tableName from parallel arrays: lstFieldType[i] and lstFieldSize[i]
        /// describe lstFieldName[i], so both must be at least as long as lstFieldName. A type
        /// string that matches none of the four constants adds no column. The new name is not put
        /// in _hasAllTables, so a later GetTables call for it misses the cache and reloads it.
        /// </summary>
        public static void CreateMDBTable(string tableName,
            string[] lstKeyField,string[] lstFieldName, string[] lstFieldType,int[] lstFieldSize)
        {
            Catalog cat = new Catalog();
            string connectionString = BaseParamsManager.GetParamsInstance().ConnectionString;
            ADODB.Connection conn = new ADODB.Connection();
            conn.Open(connectionString, null, null, -1);
            OleDbConnection oleConn = (OleDbConnection)BaseDBManager.getInstance().GetConnection();            
            try
            {
                cat.ActiveConnection = conn;            
                Table tab = new Table();
                tab.ParentCatalog = cat;
                tab.Name = tableName;            
                int countField=lstFieldName.Length;
                for (int i = 0; i < countField; i++)
                {
                    if (lstFieldType[i] == Field_Type_AutoIncrement)
                    {
                        Column col = new Column();
                        col.ParentCatalog = cat;
                        col.Type = ADOX.DataTypeEnum.adInteger;
                        col.Name = lstFieldName[i];                       
                        col.Properties["Jet OLEDB:Allow Zero Length"].Value = false;                    
                        col.Properties[Field_Type_AutoIncrement].Value = true;                    
                        tab.Columns.Append(col, ADOX.DataTypeEnum.adInteger, 0);
                    }
                    else if (lstFieldType[i] == Field_Type_Text)
                    {
                        Column col = new Column();
                        col.ParentCatalog = cat;
                        col.Name = lstFieldName[i];
                        col.Properties["Jet OLEDB:Allow Zero Length"].Value = true;
                        // A Text column is a variable-length Unicode string whose size comes from
                        // lstFieldSize[i]; for example, 50 gives a 50-character column. The sizes
                        // for other types are ignored.
                        tab.Columns.Append(col, ADOX.DataTypeEnum.adVarWChar, lstFieldSize[i]);
                    }
                    else if (lstFieldType[i] == Field_Type_Int)
                    {
                        Column col = new Column();
                        col.ParentCatalog = cat;
                        col.Name = lstFieldName[i];
                        col.Properties["Jet OLEDB:Allow Zero Length"].Value = true;
                        tab.Columns.Append(col, ADOX.DataTypeEnum.adInteger, 0);
                    }
                    else if (lstFieldType[i] == Field_Type_Memo)
                    {
                        Column col = new Column();
                        col.ParentCatalog = cat;
                        col.Type = ADOX.DataTypeEnum.adLongVarWChar;
                        col.Name = lstFieldName[i];                    
                        col.Properties["Jet OLEDB:Allow Zero Length"].Value = true;
                        // A Memo column is a long Unicode text column, appended with the fixed
                        // size 16 whatever lstFieldSize holds.
                        tab.Columns.Append(col, ADOX.DataTypeEnum.adLongVarWChar, 16);
                    }               
                }
                // Every name in lstKeyField joins one composite key called "PrimaryKey". An empty
                // array adds no key at all.
                int countKey= lstKeyField.Length;
                Key key = new Key();
                key.Name = "PrimaryKey";
                key.Type = ADOX.KeyTypeEnum.adKeyPrimary;
                for (int i = 0; i < countKey; i++)
                {
                    key.Columns.Append(lstKeyField[i], ADOX.DataTypeEnum.adVarWChar, 0);
                }
                if (countKey > 0)
                {
                    tab.Keys.Append(key, ADOX.KeyTypeEnum.adKeyPrimary, Type.Missing, "", "");
                }
                // The table is written to the database only here, so an exception thrown earlier
                // leaves the database unchanged.
                cat.Tables.Append(tab);
                tab = null;
                cat = null;                                   
            }
            finally
            {
                conn.Close();
                BaseDBManager.getInstance().CloseConnection(oleConn);
            }
        }

        /// <summary>
        /// Compacts the database that connectionString opens into tempdb.mdb in the application
        /// folder, then deletes mdwfilename and moves the compacted file to that path. For the swap
        /// to replace the compacted database, mdwfilename must be the file that connectionString
        /// opens. Any failure is logged and swallowed, so the caller cannot tell whether compaction
        /// happened.
        /// </summary>
        public static void CompactAccessDB(string connectionString, string mdwfilename)
        {
            try
            {
                object JRO = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
                string tempfilename = Application.StartupPath + @"\tempdb.mdb";
                // The two arguments are the source connection and the destination connection,
                // which writes a new file of Jet engine type 5.
                object[] Parms = new object[] { connectionString, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + tempfilename + ";Jet OLEDB:Engine Type=5" };
                JRO.GetType().InvokeMember("CompactDatabase", System.Reflection.BindingFlags.InvokeMethod, null, JRO, Parms);
                File.Delete(mdwfilename);
                File.Move(tempfilename, mdwfilename);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(JRO);
                JRO = null;
            }
            catch (Exception ex)
            {
                LogInfo.GetInstance().WriteErrorLog("数据库压缩修复失败："+ ex.Message);
            }                    
        }
    }
}

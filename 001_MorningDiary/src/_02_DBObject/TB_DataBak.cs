/*
 * Keeps backup records in the DataBak table of the Access database, each made of a timestamp and a
 * pair of SQL statements (a delete, then an insert) that are stored encrypted. AddDataBakRec
 * stamps and inserts a record. GetDataBakList reads the records back for a time window and
 * decrypts them. ExceuteBakSQL replays a single record, and Clear empties the table. The BakTime
 * text written at creation is the only key used for filtering and ordering, so its format must
 * stay identical to the one used in the range query.
 */
using System;
using System.Data;

using CaltaTia.DBManager;
using CaltaTia.BasePublic;
using System.Windows.Forms;

namespace MorningDiary._02_DBObject
{
    class TB_DataBak : BaseDBObject
    {
        public const string TABLE_NAME = "DataBak";

        /// <summary>
        /// Column names are used both to build SQL and to look up DataRow fields, so renaming a
        /// constant changes both sides at once.
        /// </summary>
        public const string __BakID = "BakID";
        public const string __BakTime = "BakTime";
        public const string __BakSQL_Delete = "BakSQLDelete";
        public const string __BakSQL_Insert = "BakSQLInsert";

        #region 字段定义
        int _nBakID = 0;
        public int BakID
        {
            set{_nBakID=value;}
            get{ return _nBakID; }
        }
        /// <summary>
        /// BakTime is kept as text rather than DateTime; the format "yyyy-MM-dd HH:mm:ss fff" has
        /// fixed-width, zero-padded parts, so comparing the strings follows time order.
        /// </summary>
        string _strBakTime = "";
        public string BakTime
        {
            set { _strBakTime = value; }
            get { return _strBakTime; }
        }
        /// <summary>
        /// Holds plain SQL in memory; the text is encrypted only when Insert or Update writes it,
        /// and decrypted when GetDataBakList reads it.
        /// </summary>
        string _strBakSQLDelete = "";
        public string BakSQLDelete
        {
            set { _strBakSQLDelete = value; }
            get { return _strBakSQLDelete; }
        }
        string _strBakSQLInsert = "";
        public string BakSQLInsert
        {
            set { _strBakSQLInsert = value; }
            get { return _strBakSQLInsert; }
        }
        #endregion
        #region 数据操作

        #region 获取数据库中的所有数据列表
        /// <summary>
        /// Returns the records whose BakTime lies between the two bounds, both ends included,
        /// oldest first. It returns an empty list if the query fails, after showing a message box.
        /// </summary>
        public static SortableBindingList<TB_DataBak> GetDataBakList(DateTime dtTimeFrom,DateTime dtTimeTo)
        {
            SortableBindingList<TB_DataBak> listReturn = new SortableBindingList<TB_DataBak>();
            // Creating the table on demand lets a listing run before any backup has been written.
            if (!CreateTable())
                return listReturn;

            // The bounds are formatted exactly like the timestamps AddDataBakRec writes, so the
            // text comparison in the where clause lines up part by part.
            string strSQLSelect = "select *  from " + TABLE_NAME + " where " + __BakTime + ">='" + dtTimeFrom.ToString("yyyy-MM-dd HH:mm:ss fff")
                + "' and " + __BakTime + "<='" + dtTimeTo.ToString("yyyy-MM-dd HH:mm:ss fff") + "' order by BakTime ASC";
            DataSet dataset = BaseDBManager.getInstance().ExcecuteQuerySQL(strSQLSelect, TABLE_NAME);
            if (dataset == null || dataset.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Select DataBak]!");
                return listReturn;
            }
            int nRows = dataset.Tables[0].Rows.Count;

            for (int nIndex = 0; nIndex < nRows; nIndex++)
            {
                TB_DataBak objData = new TB_DataBak();
                DataRow dataRow = dataset.Tables[0].Rows[nIndex];

                objData.BakID = BasePubfun.ConvertToInt32(dataRow[__BakID]);
                objData.BakTime = Convert.ToString(dataRow[__BakTime]);
                // Decrypted with the same argument 1 that Insert and Update pass to StringCrypt.
                objData.BakSQLDelete = Pubfun.StringDecrypt(Convert.ToString(dataRow[__BakSQL_Delete]), 1);
                objData.BakSQLInsert = Pubfun.StringDecrypt(Convert.ToString(dataRow[__BakSQL_Insert]), 1);
                
                listReturn.Add(objData);
            }

            return listReturn;
        }

        #endregion

        #region SQL操作

        /// <summary>
        /// BakID is left out because CreateTable makes it an AutoIncrement column. Each SQL text is
        /// encrypted first and then passed through ProcIllegalString before being quoted.
        /// </summary>
        public override bool Insert()
        {
            _strInsertSQL = "insert into " + TABLE_NAME + " ( " + __BakTime + "," + __BakSQL_Delete + "," + __BakSQL_Insert + ") values( '"
                + ProcIllegalString(BakTime) + "','" + ProcIllegalString(Pubfun.StringCrypt(BakSQLDelete, 1)) + "','"
                + ProcIllegalString(Pubfun.StringCrypt(BakSQLInsert, 1))
                + "')";

            return base.Insert();
        }
        /// <summary>
        /// Rewrites all three columns of the row identified by BakID, so BakID must hold the value
        /// read back from the table.
        /// </summary>
        public override bool Update()
        {
            _strUpdateSQL = "update " + TABLE_NAME + " set  " + __BakTime + "='" + ProcIllegalString(BakTime)
                + "',"+__BakSQL_Delete+"='" + ProcIllegalString(Pubfun.StringCrypt(BakSQLDelete, 1))
                + "'," + __BakSQL_Insert + "='" + ProcIllegalString(Pubfun.StringCrypt(BakSQLInsert, 1))
                + "' where " + __BakID + "=" + BakID.ToString();

            return base.Update();
        }
        public override bool Delete()
        {
            _strDeleteSQL = "delete from " + TABLE_NAME + " where " + __BakID + "=" + BakID.ToString();

            return base.Delete();
        }

        #endregion

        #region Table操作

        private static bool CheckTableExist()
        {
            return AccessMDBOperate.GetTables(TABLE_NAME);
        }
        /// <summary>
        /// Returns true at once if the table exists; otherwise creates it with BakID as an
        /// AutoIncrement key. The four arrays are parallel: the nth entry of each describes the nth
        /// column.
        /// </summary>
        public static bool CreateTable()
        {
            if (CheckTableExist())
                return true;

            string[] strKeyArray = new string[] { __BakID };
            string[] strFieldArray = new string[] { __BakID, __BakTime, __BakSQL_Delete, __BakSQL_Insert };
            string[] strTypeArray = new string[] { "AutoIncrement", "Text", "Memo", "Memo" };
            int[] nTypeLenArray = new int[] { 12, 32, 16, 16 };

            AccessMDBOperate.CreateMDBTable(TABLE_NAME, strKeyArray, strFieldArray, strTypeArray, nTypeLenArray);
            return true;
        }

        #endregion

        #region 增加一条数据

        /// <summary>
        /// Stamps the current local time to the millisecond and returns Insert's success flag.
        /// </summary>
        public static bool AddDataBakRec(string strDeleteSQL, string strInsertSQL)
        {
            TB_DataBak objData = new TB_DataBak();
            objData.BakTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff");
            objData.BakSQLDelete = strDeleteSQL;
            objData.BakSQLInsert = strInsertSQL;

            return objData.Insert();
        }

        #endregion

        #region 清空数据表

        /// <summary>
        /// Succeeds only if at least one row was removed, so clearing an already empty table
        /// returns false.
        /// </summary>
        public static bool Clear()
        {
            string strSQLDelete = "delete from " + TABLE_NAME;
            if (BaseDBManager.getInstance().ExceuteSQL(strSQLDelete) > 0)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region 执行备份SQL

        /// <summary>
        /// Runs the stored delete and then the stored insert, attempting each whatever the other's
        /// outcome; it returns true only when both affect at least one row. For example, if the
        /// contact row is already gone, the delete affects 0 rows and the method returns false even
        /// when the insert added the row.
        /// </summary>
        public bool ExceuteBakSQL()
        {
            bool isExceuteOK_Delete = false;
            if (BaseDBManager.getInstance().ExceuteSQL(BakSQLDelete) > 0)
                isExceuteOK_Delete = true;

            bool isExceuteOK_Insert = false;
            if (BaseDBManager.getInstance().ExceuteSQL(BakSQLInsert) > 0)
                isExceuteOK_Insert = true;

            if (isExceuteOK_Delete && isExceuteOK_Insert)
                return true;
            else
                return false;
        }

        #endregion

        #endregion
    }
}

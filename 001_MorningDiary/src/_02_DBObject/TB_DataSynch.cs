/*
 * Keeps the sync records in the DataSynch table of the Access database. Every save of a diary,
 * status, special day, setting, contact or document adds one through AddDataSynchRec: a timestamp
 * and the pair of SQL statements (a delete, then an insert; an empty insert marks a deletion) that
 * repeat the change in another database, stored encrypted as TB_DataBak stores its pairs. A record
 * stays until DataSynchMng has carried it to the sync folder and deletes it, so GetDataSynchCount
 * counts the changes not yet synced.
 */
using System;
using System.Data;

using CaltaTia.DBManager;
using CaltaTia.BasePublic;
using System.Windows.Forms;

namespace MorningDiary._02_DBObject
{
    class TB_DataSynch : BaseDBObject
    {
        public const string TABLE_NAME = "DataSynch";

        public const string __SynchID = "SynchID";
        public const string __SynchTime = "SynchTime";
        public const string __SynchSQL_Delete = "SynchSQLDelete";
        public const string __SynchSQL_Insert = "SynchSQLInsert";

        #region 字段定义
        int _nSynchID = 0;
        public int SynchID
        {
            set { _nSynchID = value; }
            get { return _nSynchID; }
        }
        /// <summary>
        /// The same "yyyy-MM-dd HH:mm:ss fff" text as TB_DataBak.BakTime.
        /// </summary>
        string _strSynchTime = "";
        public string SynchTime
        {
            set { _strSynchTime = value; }
            get { return _strSynchTime; }
        }
        string _strSynchSQLDelete = "";
        public string SynchSQLDelete
        {
            set { _strSynchSQLDelete = value; }
            get { return _strSynchSQLDelete; }
        }
        string _strSynchSQLInsert = "";
        public string SynchSQLInsert
        {
            set { _strSynchSQLInsert = value; }
            get { return _strSynchSQLInsert; }
        }
        #endregion
        #region 数据操作

        #region 获取未同步的记录
        /// <summary>
        /// All records, in the order they were written (SynchID), decrypted.
        /// </summary>
        public static SortableBindingList<TB_DataSynch> GetDataSynchList()
        {
            SortableBindingList<TB_DataSynch> listReturn = new SortableBindingList<TB_DataSynch>();
            if (!CreateTable())
                return listReturn;

            string strSQLSelect = "select *  from " + TABLE_NAME + " order by " + __SynchID + " ASC";
            DataSet dataset = BaseDBManager.getInstance().ExcecuteQuerySQL(strSQLSelect, TABLE_NAME);
            if (dataset == null || dataset.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Select DataSynch]!");
                return listReturn;
            }
            int nRows = dataset.Tables[0].Rows.Count;

            for (int nIndex = 0; nIndex < nRows; nIndex++)
            {
                TB_DataSynch objData = new TB_DataSynch();
                DataRow dataRow = dataset.Tables[0].Rows[nIndex];

                objData.SynchID = BasePubfun.ConvertToInt32(dataRow[__SynchID]);
                objData.SynchTime = Convert.ToString(dataRow[__SynchTime]);
                objData.SynchSQLDelete = Pubfun.StringDecrypt(Convert.ToString(dataRow[__SynchSQL_Delete]), 1);
                objData.SynchSQLInsert = Pubfun.StringDecrypt(Convert.ToString(dataRow[__SynchSQL_Insert]), 1);

                listReturn.Add(objData);
            }

            return listReturn;
        }

        /// <summary>
        /// The number of changes not yet synced; 0 when the table cannot be read.
        /// </summary>
        public static int GetDataSynchCount()
        {
            if (!CreateTable())
                return 0;

            string strSQLSelect = "select count(*) as SynchCount from " + TABLE_NAME;
            DataSet dataset = BaseDBManager.getInstance().ExcecuteQuerySQL(strSQLSelect, TABLE_NAME);
            if (dataset == null || dataset.Tables.Count <= 0 || dataset.Tables[0].Rows.Count <= 0)
            {
                return 0;
            }
            return BasePubfun.ConvertToInt32(dataset.Tables[0].Rows[0]["SynchCount"]);
        }
        #endregion

        #region SQL操作

        private string GetInsertSQL()
        {
            return "insert into " + TABLE_NAME + " ( " + __SynchTime + "," + __SynchSQL_Delete + "," + __SynchSQL_Insert + ") values( '"
                + ProcIllegalString(SynchTime) + "','" + ProcIllegalString(Pubfun.StringCrypt(SynchSQLDelete, 1)) + "','"
                + ProcIllegalString(Pubfun.StringCrypt(SynchSQLInsert, 1))
                + "')";
        }
        public override bool Insert()
        {
            _strInsertSQL = GetInsertSQL();

            return base.Insert();
        }
        /// <summary>
        /// Writes the record inside the caller's transaction, so it is kept or dropped with the
        /// change it records.
        /// </summary>
        public bool Insert(BaseTransaction objTrans)
        {
            _strInsertSQL = GetInsertSQL();

            return objTrans.ExceuteSQL(_strInsertSQL) >= 0;
        }
        public override bool Delete()
        {
            _strDeleteSQL = "delete from " + TABLE_NAME + " where " + __SynchID + "=" + SynchID.ToString();

            return base.Delete();
        }

        #endregion

        #region Table操作

        private static bool CheckTableExist()
        {
            return AccessMDBOperate.GetTables(TABLE_NAME);
        }
        public static bool CreateTable()
        {
            if (CheckTableExist())
                return true;

            string[] strKeyArray = new string[] { __SynchID };
            string[] strFieldArray = new string[] { __SynchID, __SynchTime, __SynchSQL_Delete, __SynchSQL_Insert };
            string[] strTypeArray = new string[] { "AutoIncrement", "Text", "Memo", "Memo" };
            int[] nTypeLenArray = new int[] { 12, 32, 16, 16 };

            AccessMDBOperate.CreateMDBTable(TABLE_NAME, strKeyArray, strFieldArray, strTypeArray, nTypeLenArray);
            return true;
        }

        #endregion

        #region 增加一条数据

        public static bool AddDataSynchRec(string strDeleteSQL, string strInsertSQL)
        {
            CreateTable();
            TB_DataSynch objData = new TB_DataSynch();
            objData.SynchTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff");
            objData.SynchSQLDelete = strDeleteSQL;
            objData.SynchSQLInsert = strInsertSQL;

            return objData.Insert();
        }

        public static bool AddDataSynchRec(BaseTransaction objTrans, string strDeleteSQL, string strInsertSQL)
        {
            CreateTable();
            TB_DataSynch objData = new TB_DataSynch();
            objData.SynchTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff");
            objData.SynchSQLDelete = strDeleteSQL;
            objData.SynchSQLInsert = strInsertSQL;

            return objData.Insert(objTrans);
        }

        #endregion

        #endregion
    }
}

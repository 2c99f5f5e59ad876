/*
 * Manages contact rows in the AddressList table. Every column except ListID passes through
 * Pubfun.StringCrypt before it is written and through StringDecrypt after it is read, so searches
 * compare the stored encrypted text. After a successful base call, Insert, Update and Delete each
 * hand a delete/insert SQL pair to TB_DataSynch; GetDeleteSQL and GetInsertSQL build these pairs
 * from the object's current properties. CreateDataBakServer reuses the same two builders to copy
 * every contact into TB_DataBak as replayable backup records. GetAddressList does not create the
 * table itself, so CreateTable must have run before any query.
 */
using System;
using System.Data;

using CaltaTia.DBManager;
using CaltaTia.BasePublic;
using System.Windows.Forms;

namespace MorningDiary._02_DBObject
{
    class TB_AddressList : BaseDBObject
    {
        public const string TABLE_NAME = "AddressList";

        public const string __ListID = "ListID";
        public const string __Name = "ListName";
        public const string __Identity = "ListIdentity";
        public const string __Phone = "Phone";
        public const string __Address = "Address";
        public const string __Remark = "Remark";

        #region 字段定义
        /// <summary>
        /// ListID is the primary key. It stays null until it is read from a row or assigned by
        /// Insert, which is why Update and GetDeleteSQL substitute "" when it is null.
        /// </summary>
        string _strListID;
        public string ListID
        {
            set { _strListID = value; }
            get { return _strListID; }
        }
        string _strName = "";
        public string Name
        {
            set { _strName = value; }
            get { return _strName; }
        }
        string _strIdentity = "";
        public string Identity
        {
            set { _strIdentity = value; }
            get { return _strIdentity; }
        }
        string _strPhone = "";
        public string Phone
        {
            set { _strPhone = value; }
            get { return _strPhone; }
        }
        string _strAddress = "";
        public string Address
        {
            set { _strAddress = value; }
            get { return _strAddress; }
        }
        string _strRemark = "";
        public string Remark
        {
            set { _strRemark = value; }
            get { return _strRemark; }
        }
        #endregion
        #region 数据操作
        #region 获取查询条件

        /// <summary>
        /// Holds the filter text for GetAddressList; Name, Identity, Phone and Address are each
        /// matched as a substring of the stored column.
        /// </summary>
        public class SearchCondition
        {
            string strListID = "";
            public string ListID
            {
                get { return strListID; }
                set { strListID = value; }
            }
            string strName = "";
            public string Name
            {
                get { return strName; }
                set { strName = value; }
            }
            string strIdentity = "";
            public string Identity
            {
                get { return strIdentity; }
                set { strIdentity = value; }
            }
            string strPhone = "";
            public string Phone
            {
                get { return strPhone; }
                set { strPhone = value; }
            }
            string strAddress = "";
            public string Address
            {
                get { return strAddress; }
                set { strAddress = value; }
            }
        }

        #endregion

        #region 获取数据库中的所有数据列表

        /// <summary>
        /// Each criterion is encrypted, escaped and wrapped in LIKE '%…%', and the four are joined
        /// with and, so a row must match all of them. Rows are ordered by the stored ListName text
        /// as StringCrypt wrote it, not by the decrypted Name.
        /// </summary>
        public static SortableBindingList<TB_AddressList> GetAddressList(SearchCondition objSearchCondition)
        {
            SortableBindingList<TB_AddressList> listReturn = new SortableBindingList<TB_AddressList>();

            string strSQLSelect = "select *  from " + TABLE_NAME + " where " + __Name + " LIKE '%" + ProcIllegalString(Pubfun.StringCrypt(objSearchCondition.Name, 1))
                + "%' and " + __Identity + " LIKE '%" + ProcIllegalString(Pubfun.StringCrypt(objSearchCondition.Identity, 1))
                + "%' and " + __Phone + " LIKE '%" + ProcIllegalString(Pubfun.StringCrypt(objSearchCondition.Phone, 1))
                + "%' and " + __Address + " LIKE '%" + ProcIllegalString(Pubfun.StringCrypt(objSearchCondition.Address, 1)) + "%' order by ListName ASC";
            // On failure this shows a message box and returns an empty list, which callers cannot
            // tell apart from a search with no matches.
            DataSet dataset = BaseDBManager.getInstance().ExcecuteQuerySQL(strSQLSelect, TABLE_NAME);
            if (dataset == null || dataset.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Select AddressList]!");
                return listReturn;
            }
            int nRows = dataset.Tables[0].Rows.Count;

            for (int nIndex = 0; nIndex < nRows; nIndex++)
            {
                TB_AddressList objData = new TB_AddressList();
                DataRow dataRow = dataset.Tables[0].Rows[nIndex];

                objData.ListID = Convert.ToString(dataRow[__ListID]);
                objData.Name = Pubfun.StringDecrypt(Convert.ToString(dataRow[__Name]), 1);
                objData.Identity = Pubfun.StringDecrypt(Convert.ToString(dataRow[__Identity]), 1);
                objData.Phone = Pubfun.StringDecrypt(Convert.ToString(dataRow[__Phone]), 1);
                objData.Address = Pubfun.StringDecrypt(Convert.ToString(dataRow[__Address]), 1);
                objData.Remark = Pubfun.StringDecrypt(Convert.ToString(dataRow[__Remark]), 1);

                listReturn.Add(objData);
            }

            return listReturn;
        }

        #endregion
        #region 获取一条数据

        /// <summary>
        /// Looks up one contact by key; strListID must not be null because Trim is called on it. If
        /// the query fails or no row matches, it returns a new object whose ListID is null and
        /// whose other fields are empty.
        /// </summary>
        public static TB_AddressList GetAddressList(string strListID)
        {
            TB_AddressList objRec = new TB_AddressList();

            string strSQLSelect = "select *  from " + TABLE_NAME + " where " + __ListID + "='" + BaseDBObject.ProcIllegalString(strListID.Trim()) + "'";
            DataSet dataset = BaseDBManager.getInstance().ExcecuteQuerySQL(strSQLSelect, TABLE_NAME);
            if (dataset == null || dataset.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Select AddressList]!");
                return objRec;
            }
            int nRows = dataset.Tables[0].Rows.Count;

            // ListID is the table key, so at most one row matches and only the first is read.
            if (nRows > 0)
            {
                DataRow dataRow = dataset.Tables[0].Rows[0];

                objRec.ListID = Convert.ToString(dataRow[__ListID]);
                objRec.Name = Pubfun.StringDecrypt(Convert.ToString(dataRow[__Name]), 1);
                objRec.Identity = Pubfun.StringDecrypt(Convert.ToString(dataRow[__Identity]), 1);
                objRec.Phone = Pubfun.StringDecrypt(Convert.ToString(dataRow[__Phone]), 1);
                objRec.Address = Pubfun.StringDecrypt(Convert.ToString(dataRow[__Address]), 1);
                objRec.Remark = Pubfun.StringDecrypt(Convert.ToString(dataRow[__Remark]), 1);
            }

            return objRec;
        }

        #endregion

        #region SQL操作

        /// <summary>
        /// Builds the full insert from the current properties, ListID included, without running it.
        /// Insert, Update's sync record and the backup records all use it.
        /// </summary>
        public string GetInsertSQL()
        {
            return "insert into " + TABLE_NAME + " (" + __ListID + "," + __Name + "," + __Identity + "," + __Phone + "," + __Address + "," + __Remark + ") values('"
                + ProcIllegalString(ListID) + "','" + ProcIllegalString(Pubfun.StringCrypt(Name, 1)) + "','" + ProcIllegalString(Pubfun.StringCrypt(Identity, 1))
                + "','" + ProcIllegalString(Pubfun.StringCrypt(Phone, 1)) + "','" + ProcIllegalString(Pubfun.StringCrypt(Address, 1))
                + "','" + ProcIllegalString(Pubfun.StringCrypt(Remark, 1))+"')";
        }
        /// <summary>
        /// Replaces any ListID with the current time as a 17-digit yyyyMMddHHmmssfff string before
        /// the SQL is built, then logs a sync record only if the base insert succeeded.
        /// </summary>
        public override bool Insert()
        {
            ListID = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            _strInsertSQL = GetInsertSQL();

            bool isInsertOK = base.Insert();
            if (isInsertOK)
            {
                // The logged delete removes any row with the same ListID before the insert runs,
                // so replaying the pair twice still leaves exactly one row.
                TB_DataSynch.AddDataSynchRec(GetDeleteSQL(), _strInsertSQL);
            }
            return isInsertOK;
        }
        /// <summary>
        /// Rewrites all five encrypted columns of the row keyed by ListID; the key itself is never
        /// changed.
        /// </summary>
        public override bool Update()
        {
            _strUpdateSQL = "update " + TABLE_NAME + " set " + __Name + "='" + ProcIllegalString(Pubfun.StringCrypt(Name, 1))
                + "'," + __Identity + "='" + ProcIllegalString(Pubfun.StringCrypt(Identity, 1))
                + "'," + __Phone + "='" + ProcIllegalString(Pubfun.StringCrypt(Phone, 1))
                + "'," + __Address + "='" + ProcIllegalString(Pubfun.StringCrypt(Address, 1))
                + "'," + __Remark + "='" + ProcIllegalString(Pubfun.StringCrypt(Remark, 1))
                + "' where " + __ListID + "='" + ProcIllegalString(ListID ?? "") + "'";

            bool isUpdateOK = base.Update();
            if (isUpdateOK)
            {
                // Logs a delete plus a full insert of the new values instead of the update
                // statement, so a replay recreates the row in its current state even where it is
                // missing.
                TB_DataSynch.AddDataSynchRec(GetDeleteSQL(), GetInsertSQL());
            }
            return isUpdateOK;
        }
        /// <summary>
        /// Shared by Delete, the sync records and the backup records, so all three address the row
        /// the same way.
        /// </summary>
        public string GetDeleteSQL()
        {
            return "delete from " + TABLE_NAME + " where " + __ListID + "='" + ProcIllegalString(ListID ?? "") + "'";
        }
        public override bool Delete()
        {
            _strDeleteSQL = GetDeleteSQL();

            bool isDeleteOK = base.Delete();
            if (isDeleteOK)
            {
                // The empty insert half marks this sync record as a pure deletion.
                TB_DataSynch.AddDataSynchRec(_strDeleteSQL, "");
            }
            return isDeleteOK;
        }

        #endregion
        #region Table操作

        private static bool CheckTableExist()
        {
            return AccessMDBOperate.GetTables(TABLE_NAME);
        }
        /// <summary>
        /// Creates the table with ListID as a Text key and all six columns as Text; the arrays are
        /// parallel, one entry per column.
        /// </summary>
        public static bool CreateTable()
        {
            if (CheckTableExist())
                return true;

            string[] strKeyArray = new string[] { __ListID };
            string[] strFieldArray = new string[] { __ListID, __Name, __Identity, __Phone, __Address, __Remark };
            string[] strTypeArray = new string[] { "Text", "Text", "Text", "Text", "Text", "Text"};
            int[] nTypeLenArray = new int[] { 81, 64, 32, 64, 128, 128 };

            AccessMDBOperate.CreateMDBTable(TABLE_NAME, strKeyArray, strFieldArray, strTypeArray, nTypeLenArray);
            return true;
        }

        #endregion
        #region 将数据库表内容生成备份SQL清空服务器
        /// <summary>
        /// Reads every contact through a SearchCondition left at its defaults and writes one
        /// DataBak record per contact. It stops and returns false at the first failed add; records
        /// already added stay in place.
        /// </summary>
        public static bool CreateDataBakServer()
        {
            SearchCondition objSearch = new SearchCondition();
            SortableBindingList<TB_AddressList> listData = GetAddressList(objSearch);
            int nRecCount = listData.Count;
            for (int nIndex = 0; nIndex < nRecCount; nIndex++)
            {
                TB_AddressList objAddress = listData[nIndex];

                // Because each pair deletes by ListID before inserting, replaying it through
                // TB_DataBak.ExceuteBakSQL restores the contact without duplicating it.
                bool isAddOK = TB_DataBak.AddDataBakRec(objAddress.GetDeleteSQL(), objAddress.GetInsertSQL());
                if (!isAddOK)
                    return false;
            }
            return true;
        }
        #endregion
        #endregion
    }
}

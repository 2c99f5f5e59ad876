/*
 * Maps rows of the SpecialDay table to objects, finds them by comment text, and replaces an entry
 * by deleting it and then inserting it again. Reads build a date-sorted list through
 * GetSpecialDayList. UpdateSpecialDay runs inside a transaction the caller supplies: it takes the
 * two statements from GetDeleteSQL and GetInsertSQL and passes them on to TB_DataSynch.
 * CreateDataBakServer reuses the same list and the same statement builders to queue each row with
 * TB_DataBak.
 */
using System;
using System.Windows.Forms;
using System.Data;
using CaltaTia.BasePublic;
using CaltaTia.DBManager;

namespace MorningDiary.DBObject
{
    /// <summary>
    /// Birthday,Wakeup,Gotobed为空
    /// </summary>
    class TB_SpecialDay : BaseDBObject
    {
        #region 字段全部取列表值
        public const string TABLE_NAME = "SpecialDay";
        public const string __DiaryDate = "DiaryDate";
        public const string __Type = "Type";
        public const string __Comment = "Comment";
        public const string __Health = "Health";
        public const string __Wakeup = "Wakeup";
        public const string __Gotobed = "Gotobed";
        #endregion

        #region 插入，查询，删除等
        /// <summary>
        /// 1. DiaryDate 日期 </br> 
        /// </summary>
        private DateTime _dtDiaryDate;
        public DateTime DiaryDate
        {
            get { return _dtDiaryDate; }
            set { _dtDiaryDate = value; }
        }

        /// <summary>
        /// 1. Type   0-纪念日，1-公历节日，2-农历节日，3-庆典，4-特殊事件
        /// </summary>
        private string _strType = "0";
        public string Type
        {
            get { return _strType; }
            set { _strType = value; }
        }

        /// <summary>
        /// 1. Comment  备注，程序自动生成
        /// </summary>
        private string _strComment = "";
        public string Comment
        {
            get { return _strComment; }
            set { _strComment = value; }
        }

        /// <summary>
        /// 1. SearchText 
        /// </summary>
        private string _strSearchText = "";
        /// <summary>
        /// SearchText has no column of its own; when a row is read, it is filled from Comment.
        /// </summary>
        public string SearchText
        {
            get { return _strSearchText; }
            set { _strSearchText = value; }
        }

        #region 查询

        /// <summary>
        /// The search text is wrapped in % on both sides, so an empty string gives LIKE '%%' and
        /// returns every row whose Comment is not null, oldest date first. A failed query shows a
        /// message box and returns an empty list, which is the same result as finding no match.
        /// </summary>
        public static SortableBindingList<TB_SpecialDay> GetSpecialDayList(string strSearchContent)
        {
            SortableBindingList<TB_SpecialDay> hasDataList = new SortableBindingList<TB_SpecialDay>();
            string strSql = "select *  from " + TABLE_NAME
                                + " where Comment LIKE '%"
                                + ProcIllegalString(strSearchContent)
                                + "%' order by DiaryDate ASC";
            DataSet ds = BaseDBManager.getInstance().ExcecuteQuerySQL(strSql, TABLE_NAME);
            if (ds == null || ds.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Select " + TABLE_NAME + "]!");
                return hasDataList;
            }
            int nCount = ds.Tables[0].Rows.Count;
            for (int i = 0; i < nCount; i++)
            {
                TB_SpecialDay objFindData = new TB_SpecialDay();
                DataRow drFindRow = ds.Tables[0].Rows[i];
                objFindData.DiaryDate = BasePubfun.ConvertToDateTime(drFindRow[__DiaryDate]);
                objFindData.Type = Convert.ToString(drFindRow[__Type]);
                objFindData.Comment = Convert.ToString(drFindRow[__Comment]);
                objFindData.SearchText = objFindData.Comment;
                hasDataList.Add(objFindData);
            }
            return hasDataList;
        }
        #endregion

        #region 插入或者更新
        public string GetDeleteSQL()
        {
            // An entry is identified by its date plus its comment, and Type plays no part in this.
            // The database side formats DiaryDate as yyyy-mm-dd text, so a stored value with a
            // time of day still matches the date-only string sent from C#.
            return "delete from " + TABLE_NAME
                                + " where Format(DiaryDate, \"yyyy-mm-dd\") ='"
                                + DiaryDate.ToString("yyyy-MM-dd") + "' and Comment='" + ProcIllegalString(Comment) + "'";
        }

        public string GetInsertSQL()
        {
            // Only DiaryDate, Type and Comment are written; the Health, Wakeup and Gotobed columns
            // are left out of the statement.
            string strInsertSql = "insert into " + TABLE_NAME + " (" + __DiaryDate + "," + __Type + "," + __Comment + ") ";
            strInsertSql += " values('" + DiaryDate.ToString("yyyy-MM-dd") + "'";
            strInsertSql += " ,'" + ProcIllegalString(Type) + "'";
            strInsertSql += " ,'" + ProcIllegalString(Comment) + "')";
            return strInsertSql;
        }

        /// <summary>
        /// 更新成功返回True，否则返回False
        /// </summary>
        /// <returns></returns>
        public bool UpdateSpecialDay(BaseTransaction objTrans)
        {
            // The delete runs before the insert, so an entry with the same date and comment is
            // replaced rather than duplicated. If either statement fails, the whole objTrans is
            // rolled back, including any earlier work the caller did in it, and false is returned.
            string strDeleteSql = GetDeleteSQL();
            string strInsertSql = "";
            if (objTrans.ExceuteSQL(strDeleteSql) < 0)
            {
                objTrans.Rollback();
                MessageBox.Show("数据库连接失败[Delete " + TABLE_NAME + "]!");
                return false;
            }
            strInsertSql = GetInsertSQL();
            if (objTrans.ExceuteSQL(strInsertSql) < 0)
            {
                objTrans.Rollback();
                MessageBox.Show("数据库连接失败[Insert " + TABLE_NAME + "]!");
                return false;
            }
            // The pair of statements is handed to the sync log only after both have succeeded
            // inside the transaction.
            _02_DBObject.TB_DataSynch.AddDataSynchRec(objTrans, strDeleteSql, strInsertSql);
            return true;
        }

        /// <summary>
        /// 服务器初始化时同步问题
        /// </summary>
        /// <returns></returns>
        public static bool CreateDataBakServer()
        {
            // An empty search string selects every row. The first failed backup record stops the
            // loop and returns false, and rows queued before it stay queued.
            SortableBindingList<TB_SpecialDay> dataList = GetSpecialDayList("");
            int nCount = dataList.Count;
            for (int i = 0; i < nCount; i++)
            {
                TB_SpecialDay findData = dataList[i];
                bool bOK = _02_DBObject.TB_DataBak.AddDataBakRec(findData.GetDeleteSQL(), findData.GetInsertSQL());
                if (!bOK)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
        #endregion
    }
}

/*
 * Stores notes with a title, tags, an HTML body and a path in the Inspiration table. These four
 * text columns are encoded with StringCrypt flag 1 on write and decoded with StringDecrypt flag 1
 * on read, while the ID, the two times and the update counter stay plain. Both readers call
 * CreateTable first so that the table exists before it is queried. Insert, Update and Delete put
 * their SQL into base-class fields, call the matching base method, and on success pass a
 * delete/insert pair to TB_DataSynch.
 */
using System;
using System.Windows.Forms;
using System.Data;
using CaltaTia.BasePublic;
using CaltaTia.DBManager;

namespace MorningDiary._02_DBObject
{
    class TB_Inspiration : BaseDBObject
    {
        #region 字段全部取列表值
        public const string TABLE_NAME = "Inspiration";
        public const string __InspirationID = "InspirationID";
        public const string __Title = "Title";
        public const string __Tags = "Tags";
        public const string __HtmlContent = "HtmlContent";
        public const string __CreateTime = "CreateTime";
        public const string __UpdateTime = "UpdateTime";
        public const string __Path = "Path";
        public const string __UpdateCount = "UpdateCount";  //更新计数，按降序排列
        #endregion
        #region 插入，查询，删除等

        #region TB_Inspiration 数据表的对象属性
        /// <summary>
        /// No initializer, so the ID is null until a read or Insert sets it.
        /// </summary>
        string _strInspirationID;
        string _strTitle = "";
        string _strTags = "";
        string _strHtmlContent = "";
        string _strCreateTime = "";
        string _strUpdateTime = "";
        string _strPath = "";
        int _nUpdateCount = 0;
        /// <summary>
        /// 1. InspirationID </br>
        /// </summary>
        public string InspirationID
        {
            get { return _strInspirationID; }
            set { _strInspirationID = value; }
        }

        /// <summary>
        /// 1. Title </br>
        /// </summary>
        public string Title
        {
            get { return _strTitle; }
            set { _strTitle = value; }
        }

        /// <summary>
        /// 1. Tags </br>
        /// </summary>
        public string Tags
        {
            get { return _strTags; }
            set { _strTags = value; }
        }

        /// <summary>
        /// 1. HtmlContent </br>
        /// </summary>
        public string HtmlContent
        {
            get { return _strHtmlContent; }
            set { _strHtmlContent = value; }
        }

        /// <summary>
        /// 1. CreateTime </br>
        /// </summary>
        public string CreateTime
        {
            get { return _strCreateTime; }
            set { _strCreateTime = value; }
        }

        /// <summary>
        /// 1. UpdateTime </br>
        /// </summary>
        public string UpdateTime
        {
            get { return _strUpdateTime; }
            set { _strUpdateTime = value; }
        }

        /// <summary>
        /// 1. Path </br>
        /// </summary>
        public string Path
        {
            get { return _strPath; }
            set { _strPath = value; }
        }
        /// <summary>
        /// 1. UpdateCount </br>
        /// </summary>
        public int UpdateCount
        {
            get { return _nUpdateCount; }
            set { _nUpdateCount = value; }
        }
        #endregion
        #region 搜索查询
        #region 搜索条件类
        /// <summary>
        /// Filter for SearchDataList; that method reads only Title, Tags, HtmlContent and
        /// CreateTime from it.
        /// </summary>
        public class SearchCondition
        {
            private string strInspirationID = "";
            public string InspirationID
            {
                get { return strInspirationID; }
                set { strInspirationID = value; }
            }

            private string strTitle = "";
            public string Title
            {
                get { return strTitle; }
                set { strTitle = value; }
            }

            private string strTags = "";
            public string Tags
            {
                get { return strTags; }
                set { strTags = value; }
            }

            private string strHtmlContent = "";
            public string HtmlContent
            {
                get { return strHtmlContent; }
                set { strHtmlContent = value; }
            }

            /// <summary>
            /// Unlike the text filters, CreateTime and UpdateTime start as null rather than "".
            /// </summary>
            private string dtCreateTime;
            public string CreateTime
            {
                get { return dtCreateTime; }
                set { dtCreateTime = value; }
            }

            private string dtUpdateTime;
            public string UpdateTime
            {
                get { return dtUpdateTime; }
                set { dtUpdateTime = value; }
            }
        }
        #endregion
        #region 数据列表
        /// <summary>
        /// Each filter is a substring match with % on both sides, and all four must hold together.
        /// Empty filters match every row whose columns are not null. Results are sorted by
        /// UpdateCount descending and then by UpdateTime descending, so among notes with equal
        /// counts the most recently updated comes first.
        /// </summary>
        public static SortableBindingList<TB_Inspiration> SearchDataList(SearchCondition objSearchCondition)
        {
            SortableBindingList<TB_Inspiration> dataList =
                                new SortableBindingList<TB_Inspiration>();
            if (!CreateTable())
            {
                return dataList;
            }

            // The Title, Tags and HtmlContent terms go through StringCrypt with flag 1, the same
            // form used on write, because those columns hold encoded text. CreateTime is stored
            // plain and is compared exactly as given.
            string strSql = "select *  from " + TABLE_NAME
                                + " where Title LIKE '%"
                                + ProcIllegalString(Pubfun.StringCrypt(objSearchCondition.Title,1))
                                + "%' and Tags LIKE '%"
                                + ProcIllegalString(Pubfun.StringCrypt(objSearchCondition.Tags,1))
                                + "%' and HtmlContent LIKE '%"
                                + ProcIllegalString(Pubfun.StringCrypt(objSearchCondition.HtmlContent,1))
                                + "%' and CreateTime LIKE '%"
                                + ProcIllegalString(objSearchCondition.CreateTime)
                                + "%' order by UpdateCount desc,UpdateTime DESC";
            DataSet ds = BaseDBManager.getInstance().ExcecuteQuerySQL(strSql, TABLE_NAME);
            if (ds == null || ds.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Select " + TABLE_NAME + "]!");
                return dataList;
            }
            #region 取得数据集
            int nRowCnt = ds.Tables[0].Rows.Count;
            for (int i = 0; i < nRowCnt; i++)
            {
                TB_Inspiration findData = new TB_Inspiration();
                DataRow drFindRow = ds.Tables[0].Rows[i];
                findData.InspirationID = Convert.ToString(drFindRow[__InspirationID]);
                // Decoding mirrors the flag-1 encoding in GetInsertSQL and Update; the ID, the
                // times and the counter are read as stored.
                findData.Title = Pubfun.StringDecrypt(Convert.ToString(drFindRow[__Title]),1);
                findData.Tags = Pubfun.StringDecrypt(Convert.ToString(drFindRow[__Tags]),1);
                findData.HtmlContent = Pubfun.StringDecrypt(Convert.ToString(drFindRow[__HtmlContent]),1);
                findData.CreateTime = Convert.ToString(drFindRow[__CreateTime]);
                findData.UpdateTime = Convert.ToString(drFindRow[__UpdateTime]);
                findData.Path = Pubfun.StringDecrypt(Convert.ToString(drFindRow[__Path]),1);
                findData.UpdateCount = BasePubfun.ConvertToInt32(drFindRow[__UpdateCount]);
                dataList.Add(findData);
            }
            #endregion
            return dataList;
        }
        #endregion

        /// <summary>
        /// 通过ID搜索
        /// </summary>
        /// <param name="strInspirationID"></param>
        /// <returns></returns>
        public static TB_Inspiration GetInspirationByID(string strInspirationID)
        {
            // strInspirationID must not be null, because Trim is called on it. If no row matches
            // or the query fails, the returned object keeps its defaults: a null InspirationID,
            // empty strings and a count of 0. Callers can test InspirationID to tell a miss from a
            // hit.
            TB_Inspiration objFindData = new TB_Inspiration();
            if (!CreateTable())
            {
                return objFindData;
            }
            string strSql = "select *  from " + TABLE_NAME + " where " + __InspirationID + "='" + ProcIllegalString(strInspirationID.Trim()) + "'";
            DataSet ds = BaseDBManager.getInstance().ExcecuteQuerySQL(strSql, TABLE_NAME);
            if (ds == null || ds.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Select " + TABLE_NAME + "]!");
                return objFindData;
            }
            #region 取得数据集
            int nRowCnt = ds.Tables[0].Rows.Count;
            if (nRowCnt > 0)
            {
                DataRow drFindRow = ds.Tables[0].Rows[0];
                objFindData.InspirationID = Convert.ToString(drFindRow[__InspirationID]);
                objFindData.Title = Pubfun.StringDecrypt(Convert.ToString(drFindRow[__Title]),1);
                objFindData.Tags = Pubfun.StringDecrypt(Convert.ToString(drFindRow[__Tags]),1);
                objFindData.HtmlContent = Pubfun.StringDecrypt(Convert.ToString(drFindRow[__HtmlContent]),1);
                objFindData.CreateTime = Convert.ToString(drFindRow[__CreateTime]);
                objFindData.UpdateTime = Convert.ToString(drFindRow[__UpdateTime]);
                objFindData.Path = Pubfun.StringDecrypt(Convert.ToString(drFindRow[__Path]),1);
                objFindData.UpdateCount = BasePubfun.ConvertToInt32(drFindRow[__UpdateCount]);
            }
            #endregion
            return objFindData;
        }
        #endregion
        #region 插入或者更新
        /// <summary>
        /// 获取新增SQL脚本
        /// </summary>
        /// <returns></returns>
        public string GetInsertSQL()
        {
            // The text columns are encoded as in Update. UpdateCount is written as an unquoted
            // number, and the ID and times are written plain.
            return
                "insert into " + TABLE_NAME + " ("
                                + __InspirationID + ","
                                + __Title + ","
                                + __Tags + ","
                                + __HtmlContent + ","
                                + __CreateTime + ","
                                + __UpdateTime + ","
                                + __Path + ","
                                + __UpdateCount
                                + ") values('"
                                + ProcIllegalString(InspirationID) + "','"
                                + ProcIllegalString(Pubfun.StringCrypt(Title,1)) + "','"
                                + ProcIllegalString(Pubfun.StringCrypt(Tags,1)) + "','"
                                + ProcIllegalString(Pubfun.StringCrypt(HtmlContent,1)) + "','"
                                + ProcIllegalString(CreateTime) + "','"
                                + ProcIllegalString(UpdateTime) + "','"
                                + ProcIllegalString(Pubfun.StringCrypt(Path,1)) + "', "
                                + UpdateCount
                                + ")";
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <returns></returns>
        public override bool Insert()
        {
            // Any ID already set is overwritten with the current time down to milliseconds. The
            // format yyyyMMddHHmmssfff gives 17 digits, which fits the 81-size key column.
            this.InspirationID = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            // The statement is kept in _strInsertSQL before base.Insert runs, and the same text is
            // reused for the sync record.
            this._strInsertSQL = this.GetInsertSQL();
            bool bOK = base.Insert();
            if (bOK)
            {
                TB_DataSynch.AddDataSynchRec(this.GetDeleteSQL(), this._strInsertSQL);
            }
            return bOK;
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <returns></returns>
        public override bool Update()
        {
            // The ID is the WHERE key and is not itself updated; every other column is rewritten,
            // whether or not it changed.
            _strUpdateSQL = "update " + TABLE_NAME
                                + " set "
                                + __Title + "='" + ProcIllegalString(Pubfun.StringCrypt(Title,1)) + "'"
                                + "," + __Tags + "='" + ProcIllegalString(Pubfun.StringCrypt(Tags,1)) + "'"
                                + "," + __HtmlContent + "='" + ProcIllegalString(Pubfun.StringCrypt(HtmlContent,1)) + "'"
                                + "," + __CreateTime + "='" + ProcIllegalString(CreateTime) + "'"
                                + "," + __UpdateTime + "='" + ProcIllegalString(UpdateTime) + "'"
                                + "," + __Path + "='" + ProcIllegalString(Pubfun.StringCrypt(Path,1)) + "'"
                                + "," + __UpdateCount + "=" + UpdateCount + ""
                                + " where " + __InspirationID + "='" + this.InspirationID + "'";
            bool bOK = base.Update();
            if (bOK)
            {
                // The sync record is a delete followed by a newly built full insert, not the
                // update statement, so it carries the whole row rather than a set of column
                // changes.
                TB_DataSynch.AddDataSynchRec(GetDeleteSQL(), GetInsertSQL());
            }
            return bOK;
        }

        /// <summary>
        /// 获取删除SQL脚本
        /// </summary>
        /// <returns></returns>
        public string GetDeleteSQL()
        {
            return "delete from " + TABLE_NAME + " where " + __InspirationID + "='"
                                + this.InspirationID + "'";
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public override bool Delete()
        {
            _strDeleteSQL = this.GetDeleteSQL();
            bool bOK = base.Delete();
            if (bOK)
            {
                // An empty insert part marks a plain delete in the sync log.
                TB_DataSynch.AddDataSynchRec(this._strDeleteSQL, "");
            }
            return bOK;
        }
        #endregion
        #region 创建数据表
        /// <summary>
        /// 检查数据表是否存在
        /// </summary>
        /// <returns></returns>
        private static bool CheckTableExist()
        {
            return AccessMDBOperate.GetTables(TABLE_NAME);
        }

        /// <summary>
        /// 创建数据表
        /// </summary>
        /// <returns></returns>
        public static bool CreateTable()
        {
            // Returns true at once if the table exists. Otherwise it calls CreateMDBTable and then
            // returns true.
            if (CheckTableExist())
            {
                return true;
            }
            // The table has a single key column, InspirationID.
            string[] arrPKs = { 
  __InspirationID
};
            string[] arrFields = { 
 __InspirationID
,__Title
,__Tags
,__HtmlContent
,__CreateTime
,__UpdateTime
,__Path
,__UpdateCount
};
            // The field, type and size arrays line up by index, so they must keep the same length
            // (8) and the same order. For example, index 3 pairs HtmlContent with "Memo" and 255,
            // and index 7 pairs UpdateCount with "Int" and 16.
            string[] arrFieldsZipType = { 
"Text", 
"Text", 
"Text",  
"Memo",  
"Text",  
"Text",  
"Text",  
"Int"
};
            int[] arrFieldsSize = { 
81,128,128,255,32,32,255,16
};
            //创建数据表
            AccessMDBOperate.CreateMDBTable(TABLE_NAME, arrPKs,
                arrFields, arrFieldsZipType, arrFieldsSize);
            return true;
        }
        #endregion
        #endregion
    }
}

/*
 * Maps one diary day to one row of the DiaryContent table: eight HTML sections plus a flag that
 * says how the sections are stored. It also builds the SQL to read, search, replace and back up
 * those rows. In memory, section text is held in plain form. The content setters undo the Pubfun
 * character shift when CryptFlag is 1, and every write path shifts the text again and stores
 * CryptFlag 1. Loading code must therefore set CryptFlag before the contents. Saving goes through
 * UpdateDiary, which compares with the stored row, replaces it in the caller's transaction and
 * logs both statements for synchronisation.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MorningDiary._03_Public;
using CaltaTia.BasePublic;
using CaltaTia.DBManager;
using MorningDiary._02_DBObject;

namespace MorningDiary.DBObject
{
    /// <summary>
    /// Instances are plain in-memory records. The static readers query through the shared
    /// BaseDBManager, while UpdateDiary and CheckIsUpdated run on a BaseTransaction passed in.
    /// </summary>
    class TB_DiaryContent:BaseDBObject
    {
        #region Table and Columns Definition

        /// <summary>
        /// The row readers use these names, but the SQL strings below spell the same names out
        /// literally, so a rename must change both.
        /// </summary>
        public const string TABLE_NAME = "DiaryContent";
        public const string __DiaryDate = "DiaryDate";
        public const string __Content1 = "Content1";
        public const string __Content2 = "Content2";
        public const string __Content3 = "Content3";
        public const string __Content4 = "Content4";
        public const string __Content5 = "Content5";
        public const string __Content6 = "Content6";
        public const string __Content7 = "Content7";
        public const string __Content8 = "Content8";
        public const string __CryptFlag = "CryptFlag";
        #endregion

        #region Public Method

        /// <summary>
        /// Left at DateTime's default when GetDiaryContent finds no row. A caller that saves such
        /// an object must set DiaryDate first, because GetDeleteSQL and GetInsertSQL build their
        /// date condition from it.
        /// </summary>
        private DateTime _dtDiaryDate;
        /// <summary>
        /// Each section starts from the matching entry of MacroDefine.g_strDefaultContentArray,
        /// which needs at least eight entries. These values remain when no row exists and the date
        /// is not today.
        /// </summary>
        private String _strHtmlContent1 = MacroDefine.g_strDefaultContentArray[0];
        private String _strHtmlContent2 = MacroDefine.g_strDefaultContentArray[1];
        private String _strHtmlContent3 = MacroDefine.g_strDefaultContentArray[2];
        private String _strHtmlContent4 = MacroDefine.g_strDefaultContentArray[3];
        private String _strHtmlContent5 = MacroDefine.g_strDefaultContentArray[4];
        private String _strHtmlContent6 = MacroDefine.g_strDefaultContentArray[5];
        private String _strHtmlContent7 = MacroDefine.g_strDefaultContentArray[6];
        private String _strHtmlContent8 = MacroDefine.g_strDefaultContentArray[7];
        /// <summary>
        /// With 0, sections are held as given; with 1, values passed to the content setters are
        /// taken as shifted text. Rows written by GetInsertSQL always store 1.
        /// </summary>
        private int _nCryptFlag = 0;
        /// <summary>
        /// Filled only by GetDiaryContentList, with the plain text of the sections that contain the
        /// search string.
        /// </summary>
        private string _strSearchText = "";

        public DateTime DiaryDate
        {
            get { return _dtDiaryDate; }
            set { _dtDiaryDate = value; }
        }

        /// <summary>
        /// When CryptFlag is 1 the setter reverses Pubfun.StringCrypt, so a stored 'k' (code 107)
        /// becomes 'a' (97); with flag 0 the value is kept unchanged. The flag is read at
        /// assignment time, so changing CryptFlag later does not convert text already held. The
        /// same holds for HtmlContent2 to HtmlContent8.
        /// </summary>
        public string HtmlContent1
        {
            get { return _strHtmlContent1; }
            set { _strHtmlContent1 = Pubfun.StringDecrypt(value,_nCryptFlag); }
        }
        public string HtmlContent2
        {
            get { return _strHtmlContent2; }
            set { _strHtmlContent2 = Pubfun.StringDecrypt(value, _nCryptFlag); }
        }
        public string HtmlContent3
        {
            get { return _strHtmlContent3; }
            set { _strHtmlContent3 = Pubfun.StringDecrypt(value, _nCryptFlag); }
        }
        public string HtmlContent4
        {
            get { return _strHtmlContent4; }
            set { _strHtmlContent4 = Pubfun.StringDecrypt(value, _nCryptFlag); }
        }
        public string HtmlContent5
        {get { return _strHtmlContent5; }
            set { _strHtmlContent5 = Pubfun.StringDecrypt(value, _nCryptFlag); }
        }
        public string HtmlContent6
        {
            get { return _strHtmlContent6; }
            set { _strHtmlContent6 = Pubfun.StringDecrypt(value, _nCryptFlag); }
        }
        public string HtmlContent7
        {
            get { return _strHtmlContent7; }
            set { _strHtmlContent7 = Pubfun.StringDecrypt(value, _nCryptFlag); }
        }
        public string HtmlContent8
        {
            get { return _strHtmlContent8; }
            set { _strHtmlContent8 = Pubfun.StringDecrypt(value, _nCryptFlag); }
        }

        /// <summary>
        /// Plain text of section 1, recomputed by ConvertHTMLToString on every read, as are
        /// sections 2 to 8 below. UpdateDiary and the search excerpt use these values to judge
        /// whether a section is empty or contains the search string.
        /// </summary>
        public string InnerContent1
        {
            get { return ConvertHTMLToString(_strHtmlContent1); }
        }
        public string InnerContent2
        {
            get { return ConvertHTMLToString(_strHtmlContent2); }
        }
        public string InnerContent3
        {
            get { return ConvertHTMLToString(_strHtmlContent3); }
        }
        public string InnerContent4
        {
            get { return ConvertHTMLToString(_strHtmlContent4); }
        }
        public string InnerContent5
        {
            get { return ConvertHTMLToString(_strHtmlContent5); }
        }
        public string InnerContent6
        {
            get { return ConvertHTMLToString(_strHtmlContent6); }
        }
        public string InnerContent7
        {
            get { return ConvertHTMLToString(_strHtmlContent7); }
        }
        public string InnerContent8
        {
            get { return ConvertHTMLToString(_strHtmlContent8); }
        }
        
        public string SearchText
        {
            get { return _strSearchText; }
            set { _strSearchText = value; }
        }

        /// <summary>
        /// When loading a row, assign this before the HtmlContent properties, since their setters
        /// decode with its current value.
        /// </summary>
        public int CryptFlag
        {
            get { return _nCryptFlag; }
            set { _nCryptFlag = value; }
        }

        /// <summary>
        /// Format on the column and ToString on the argument both give year-month-day, so a stored
        /// time of day does not affect the match.
        /// </summary>
        public static bool CheckDiaryExist(DateTime dtDiaryDate)
        {
            string strSelect;

            strSelect = "select count(*) as DiaryCount "
                        + " from DiaryContent where Format(DiaryDate, \"yyyy-mm-dd\") ='" + dtDiaryDate.ToString("yyyy-MM-dd") + "'";

            DataSet objSet = BaseDBManager.getInstance().ExcecuteQuerySQL(strSelect, TABLE_NAME);
            // A failed query shows a message and returns false, so the caller cannot tell a
            // connection failure from a day without a diary.
            if (objSet == null || objSet.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Select DiaryContent]!");
                return false;
            }

            // count(*) always yields one row; the row check only guards the indexer.
            int nCount = objSet.Tables[0].Rows.Count;
            bool bExist = false;
            if (nCount > 0)
            {
                DataRow objRow = objSet.Tables[0].Rows[0];
                int nDiaryCount;
                nDiaryCount = BasePubfun.ConvertToInt32(objRow["DiaryCount"]);
                if (nDiaryCount > 0) 
                    bExist = true;
            }
            return bExist;
        }

        /// <summary>
        /// Loads one day's diary and always returns an object, never null. With a row, its values
        /// are copied. With none, today's date gets the blank template and other dates keep the
        /// field defaults. A failed query returns the default object after a message.
        /// </summary>
        public static TB_DiaryContent GetDiaryContent(DateTime dtDiaryDate)
        {
            TB_DiaryContent objDiaryContent = new TB_DiaryContent();
            string strSelect;

            strSelect = "select *  from DiaryContent where Format(DiaryDate, \"yyyy-mm-dd\") ='" + dtDiaryDate.ToString("yyyy-MM-dd") + "'";

            DataSet objSet = BaseDBManager.getInstance().ExcecuteQuerySQL(strSelect, TABLE_NAME);

            if (objSet == null || objSet.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Select DiaryContent]!");
                return objDiaryContent;
            }

            int nCount = objSet.Tables[0].Rows.Count;
            if (nCount > 0)
            {
                DataRow objRow = objSet.Tables[0].Rows[0];
                objDiaryContent.DiaryDate = BasePubfun.ConvertToDateTime(objRow[__DiaryDate]);
                // CryptFlag is assigned before the contents so their setters decode with the row's
                // flag; swapping these lines would leave shifted text in memory.
                objDiaryContent.CryptFlag = BasePubfun.ConvertToInt32(objRow[__CryptFlag]);
                objDiaryContent.HtmlContent1 = Convert.ToString(objRow[__Content1]);
                objDiaryContent.HtmlContent2 = Convert.ToString(objRow[__Content2]);
                objDiaryContent.HtmlContent3 = Convert.ToString(objRow[__Content3]);
                objDiaryContent.HtmlContent4 = Convert.ToString(objRow[__Content4]);
                objDiaryContent.HtmlContent5 = Convert.ToString(objRow[__Content5]);
                objDiaryContent.HtmlContent6 = Convert.ToString(objRow[__Content6]);
                objDiaryContent.HtmlContent7 = Convert.ToString(objRow[__Content7]);
                objDiaryContent.HtmlContent8 = Convert.ToString(objRow[__Content8]);

            }
            else
            {
                // Compares calendar days only. The object is new, so CryptFlag is still 0 and the
                // template strings are stored unchanged. GlobalDefine.g_strBlankContentArray needs
                // at least eight entries.
                if( dtDiaryDate.Date == DateTime.Now.Date)//当天日记显示预置的日志首行
                {
                    objDiaryContent.HtmlContent1 = GlobalDefine.g_strBlankContentArray[0];
                    objDiaryContent.HtmlContent2 = GlobalDefine.g_strBlankContentArray[1];
                    objDiaryContent.HtmlContent3 = GlobalDefine.g_strBlankContentArray[2];
                    objDiaryContent.HtmlContent4 = GlobalDefine.g_strBlankContentArray[3];
                    objDiaryContent.HtmlContent5 = GlobalDefine.g_strBlankContentArray[4];
                    objDiaryContent.HtmlContent6 = GlobalDefine.g_strBlankContentArray[5];
                    objDiaryContent.HtmlContent7 = GlobalDefine.g_strBlankContentArray[6];
                    objDiaryContent.HtmlContent8 = GlobalDefine.g_strBlankContentArray[7];
                }
            }

            return objDiaryContent;
        }

        /// <summary>
        /// Returns false only when a row exists whose date and all eight stored sections equal the
        /// current sections shifted with type 1. The comparison always uses the shifted form, so a
        /// stored row with CryptFlag 0 never matches and counts as changed; saving then rewrites it
        /// with flag 1.
        /// </summary>
        public bool CheckIsUpdated(BaseTransaction objTrans)
        {
            string strSelect;
            strSelect = "select *  from DiaryContent where Format(DiaryDate, \"yyyy-mm-dd\") ='" + DiaryDate.ToString("yyyy-MM-dd") +
                   "' and Content1='" + ProcIllegalString(Pubfun.StringCrypt(_strHtmlContent1,1)) +
                   "' and Content2='" + ProcIllegalString(Pubfun.StringCrypt(_strHtmlContent2,1)) +
                   "' and Content3='" + ProcIllegalString(Pubfun.StringCrypt(_strHtmlContent3,1)) +
                   "' and Content4='" + ProcIllegalString(Pubfun.StringCrypt(_strHtmlContent4,1)) +
                   "' and Content5='" + ProcIllegalString(Pubfun.StringCrypt(_strHtmlContent5,1)) +
                   "' and Content6='" + ProcIllegalString(Pubfun.StringCrypt(_strHtmlContent6,1)) +
                   "' and Content7='" + ProcIllegalString(Pubfun.StringCrypt(_strHtmlContent7, 1)) +
                   "' and Content8='" + ProcIllegalString(Pubfun.StringCrypt(_strHtmlContent8, 1)) +
                   "'";

            // Runs inside the caller's transaction, so it sees rows written earlier in that
            // transaction.
            DataSet objSet = objTrans.ExcecuteQuerySQL(strSelect, TABLE_NAME);
            if (objSet == null || objSet.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[CheckIsUpdated]!");
                // On query failure it reports a change, which lets UpdateDiary go on and rewrite
                // the row.
                return true;
            }

            int nCount = objSet.Tables[0].Rows.Count;
            if (nCount > 0)
            {
                return false; //没有变化
            }

            return true;
        }

        /// <summary>
        /// Removes every row of that day, whatever its time part. It also serves as the delete half
        /// of sync and backup records.
        /// </summary>
        public string GetDeleteSQL()
        {
            return "delete from DiaryContent where Format(DiaryDate, \"yyyy-mm-dd\") ='" + DiaryDate.ToString("yyyy-MM-dd") + "'";

        }
        /// <summary>
        /// Always stores CryptFlag 1 with shifted text. "\r\n" pairs are removed before shifting,
        /// but a lone "\r" or "\n" stays. The date goes in as yyyy-MM-dd text, and each section
        /// passes through ProcIllegalString after shifting, just before quoting.
        /// </summary>
        public string GetInsertSQL()
        {
            string strSQL;
            strSQL = "insert into DiaryContent (DiaryDate,CryptFlag,Content1,Content2,Content3,Content4,Content5,Content6,Content7,Content8) ";
            strSQL += " values('" + DiaryDate.ToString("yyyy-MM-dd") + "'," + "1";
            strSQL += " ,'" + ProcIllegalString(Pubfun.StringCrypt(HtmlContent1.Replace("\r\n", ""), 1)) + "'";
            strSQL += " ,'" + ProcIllegalString(Pubfun.StringCrypt(HtmlContent2.Replace("\r\n", ""), 1)) + "'";
            strSQL += " ,'" + ProcIllegalString(Pubfun.StringCrypt(HtmlContent3.Replace("\r\n", ""), 1)) + "'";
            strSQL += " ,'" + ProcIllegalString(Pubfun.StringCrypt(HtmlContent4.Replace("\r\n", ""), 1)) + "'";
            strSQL += " ,'" + ProcIllegalString(Pubfun.StringCrypt(HtmlContent5.Replace("\r\n", ""), 1)) + "'";
            strSQL += " ,'" + ProcIllegalString(Pubfun.StringCrypt(HtmlContent6.Replace("\r\n", ""), 1)) + "'";
            strSQL += " ,'" + ProcIllegalString(Pubfun.StringCrypt(HtmlContent7.Replace("\r\n", ""), 1)) + "'";
            strSQL += " ,'" + ProcIllegalString(Pubfun.StringCrypt(HtmlContent8.Replace("\r\n", ""), 1)) + "')";
            return strSQL;

        }

        /// <summary>
        /// Saves this diary in objTrans. Unchanged content returns true with nothing written.
        /// Otherwise the day's row is deleted and a new one inserted, and any failure rolls the
        /// transaction back, shows a message and returns false. No commit happens here.
        /// </summary>
        public bool UpdateDiary(BaseTransaction objTrans)
        {
            //检查是否已经存在，如果存在检查是否有更新，没有则返回，有则更新。
            if( !CheckIsUpdated(objTrans) )
                 return true;

            // Deleting first turns the insert into a replacement, so this path leaves at most one
            // row per day.
            string strDelete;
            strDelete = GetDeleteSQL();
            string strInsert="";
            if (objTrans.ExceuteSQL(strDelete)<0)
            {
                objTrans.Rollback();
                MessageBox.Show("数据库连接失败[Delete DiaryContent]!");
                return false;
            }
            // The insert runs only if at least one section still has text once HTML is stripped.
            // If all eight are empty the diary ends up deleted, and strInsert stays "" in the sync
            // record.
            if( !InnerContent1.Equals("") ||!InnerContent2.Equals("") ||!InnerContent3.Equals("") ||!InnerContent4.Equals("") 
                ||!InnerContent5.Equals("") ||!InnerContent6.Equals("") ||!InnerContent7.Equals("") ||!InnerContent8.Equals("") )
            {
                strInsert = GetInsertSQL();
                if (objTrans.ExceuteSQL(strInsert)<0)
                {
                    objTrans.Rollback();
                    MessageBox.Show("数据库连接失败[Insert DiaryContent]!");
                    return false;
                }
            }
        
            // Logs the delete and insert statements through TB_DataSynch in the same transaction,
            // after both data changes succeeded.
            TB_DataSynch.AddDataSynchRec(objTrans,strDelete, strInsert);

            return true;
        }
        /// <summary>
        /// Finds diaries whose stored sections contain strSearchContent, in ascending date order.
        /// Rows with CryptFlag 1 are searched for the shifted form and others for the text as
        /// given; searching "ab" looks for "kl" in flag-1 rows. The match runs on stored HTML, so
        /// text inside tags also matches. An empty string turns every condition into LIKE '%%' and
        /// returns all rows.
        /// </summary>
        public static SortableBindingList<TB_DiaryContent> GetDiaryContentList(string strSearchContent)
        {
            SortableBindingList<TB_DiaryContent> objDiaryList = new SortableBindingList<TB_DiaryContent>();
            string strSelect;

            // Both forms pass through ProcIllegalString before going into the quoted literals. The
            // shifted form is built from the raw input, not from strContent.
            string strContent = ProcIllegalString(strSearchContent);
            string strCryptContent = ProcIllegalString(Pubfun.StringCrypt(strSearchContent, 1));

            strSelect = "select *  from DiaryContent where (CryptFlag<>1 and (Content1 LIKE '%" + strContent + "%'"
                        + " OR Content2 LIKE '%" + strContent + "%'"
                        + " OR Content3 LIKE '%" + strContent + "%'"
                        + " OR Content4 LIKE '%" + strContent + "%'"
                        + " OR Content5 LIKE '%" + strContent + "%'"
                        + " OR Content6 LIKE '%" + strContent + "%'"
                        + " OR Content7 LIKE '%" + strContent + "%'"
                        + " OR Content8 LIKE '%" + strContent + "%'"
                        + "))"
                        + " OR (CryptFlag=1 and (Content1 LIKE '%" + strCryptContent + "%'"
                        + " OR Content2 LIKE '%" + strCryptContent + "%'"
                        + " OR Content3 LIKE '%" + strCryptContent + "%'"
                        + " OR Content4 LIKE '%" + strCryptContent + "%'"
                        + " OR Content5 LIKE '%" + strCryptContent + "%'"
                        + " OR Content6 LIKE '%" + strCryptContent + "%'"
                        + " OR Content7 LIKE '%" + strCryptContent + "%'"
                        + " OR Content8 LIKE '%" + strCryptContent + "%'"
                        + "))" 
                        + " order by DiaryDate ASC"; 

            DataSet objSet = BaseDBManager.getInstance().ExcecuteQuerySQL(strSelect, TABLE_NAME);

            // On failure an empty list comes back after a message, just as when nothing matches.
            if (objSet == null || objSet.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Select DiaryContent]!");
                return objDiaryList;
            }

            int nCount = objSet.Tables[0].Rows.Count;
            for (int i = 0; i < nCount; i++)
            {
                TB_DiaryContent objDiaryContent = new TB_DiaryContent();
                DataRow objRow = objSet.Tables[0].Rows[i];
                objDiaryContent.DiaryDate = BasePubfun.ConvertToDateTime(objRow[__DiaryDate]);
                // Flag before contents, for the same reason as in GetDiaryContent.
                objDiaryContent.CryptFlag = BasePubfun.ConvertToInt32(objRow[__CryptFlag]);
                objDiaryContent.HtmlContent1 = Convert.ToString(objRow[__Content1]);
                objDiaryContent.HtmlContent2 = Convert.ToString(objRow[__Content2]);
                objDiaryContent.HtmlContent3 = Convert.ToString(objRow[__Content3]);
                objDiaryContent.HtmlContent4 = Convert.ToString(objRow[__Content4]);
                objDiaryContent.HtmlContent5 = Convert.ToString(objRow[__Content5]);
                objDiaryContent.HtmlContent6 = Convert.ToString(objRow[__Content6]);
                objDiaryContent.HtmlContent7 = Convert.ToString(objRow[__Content7]);
                objDiaryContent.HtmlContent8 = Convert.ToString(objRow[__Content8]);

                //搜索文本节选
                if (!objDiaryContent.InnerContent1.Equals("") && objDiaryContent.InnerContent1.IndexOf(strSearchContent) >=0)
                {
                    // SearchText gathers, in section order, each section whose plain text contains
                    // the search string, each behind its fixed marker and followed by a space. A
                    // row matched only through tag text ends with an empty SearchText. With an
                    // empty search, IndexOf returns 0, so every non-empty section is included.
                    objDiaryContent.SearchText = "<<11>>" + objDiaryContent.InnerContent1 + " ";
                }
                if (!objDiaryContent.InnerContent2.Equals("") && objDiaryContent.InnerContent2.IndexOf(strSearchContent) >=0)
                {
                    objDiaryContent.SearchText = objDiaryContent.SearchText + "<<12>>" + objDiaryContent.InnerContent2 + " ";
                }
                if (!objDiaryContent.InnerContent3.Equals("") && objDiaryContent.InnerContent3.IndexOf(strSearchContent) >=0)
                {
                    objDiaryContent.SearchText = objDiaryContent.SearchText + "<<13>>" + objDiaryContent.InnerContent3 + " ";
                }
                if (!objDiaryContent.InnerContent4.Equals("") && objDiaryContent.InnerContent4.IndexOf(strSearchContent) >=0)
                {
                    objDiaryContent.SearchText = objDiaryContent.SearchText + "<<21>>" + objDiaryContent.InnerContent4 + " ";
                }
                if (!objDiaryContent.InnerContent5.Equals("") && objDiaryContent.InnerContent5.IndexOf(strSearchContent) >=0)
                {
                    objDiaryContent.SearchText = objDiaryContent.SearchText + "<<23>>" + objDiaryContent.InnerContent5 + " ";
                }
                if (!objDiaryContent.InnerContent6.Equals("") && objDiaryContent.InnerContent6.IndexOf(strSearchContent) >=0)
                {
                    objDiaryContent.SearchText = objDiaryContent.SearchText + "<<31>>" + objDiaryContent.InnerContent6 + " ";
                }
                if (!objDiaryContent.InnerContent7.Equals("") && objDiaryContent.InnerContent7.IndexOf(strSearchContent) >= 0)
                {
                    objDiaryContent.SearchText = objDiaryContent.SearchText + "<<32>>" + objDiaryContent.InnerContent7 + " ";
                }
                if (!objDiaryContent.InnerContent8.Equals("") && objDiaryContent.InnerContent8.IndexOf(strSearchContent) >= 0)
                {
                    objDiaryContent.SearchText = objDiaryContent.SearchText + "<<33>>" + objDiaryContent.InnerContent8 + " ";
                }
                objDiaryList.Add(objDiaryContent);
            }

            return objDiaryList;
        }

        /// <summary>
        /// Extracts plain text with HtmlExtract, then drops the literal "&amp;nbsp;" entity and
        /// null characters, so a section holding only these counts as empty.
        /// </summary>
        public static string ConvertHTMLToString(string strHTML)
        {
            HtmlExtract objInner =  new HtmlExtract(strHTML);
            string strInner = objInner.ExtractText().Replace("&nbsp;","");
            strInner = strInner.Replace("\0","");
            return strInner;            
        }
        #endregion

        #region//数据备份
        /// <summary>
        /// Adds one backup record per diary, holding its delete and insert SQL, in ascending date
        /// order. GetDiaryContentList("") supplies every row. It stops at the first failed record
        /// and returns false, and records already added stay.
        /// </summary>
        public static bool CreateDataBakServer()
        {
            SortableBindingList<TB_DiaryContent> objDiaryList = GetDiaryContentList("");
            int nCount = objDiaryList.Count;
            for (int i = 0; i < nCount; i++)
            {
                TB_DiaryContent objDiaryContent = objDiaryList[i];
                bool bRet = TB_DataBak.AddDataBakRec(objDiaryContent.GetDeleteSQL(), objDiaryContent.GetInsertSQL());
                if (!bRet)
                    return false;
            }   
            return true;
        }

        #endregion


        //获取最“早”日记，用于计算总共写日记的天数
        public static DateTime GetFirstDay(BaseTransaction objTrans)
        {
            string strSelect;

            // An aggregate without grouping returns one row even for an empty table; its null
            // value is then handed to BasePubfun.ConvertToDateTime.
            strSelect = "select min(DiaryDate) as DiaryDate from DiaryContent";

            DataSet objSet;
            // A null objTrans uses the shared connection; passing a transaction lets the query see
            // that transaction's own uncommitted changes.
            if( objTrans !=null)
                objSet = objTrans.ExcecuteQuerySQL(strSelect, TABLE_NAME);
            else
                objSet = BaseDBManager.getInstance().ExcecuteQuerySQL(strSelect, TABLE_NAME);

            if (objSet == null || objSet.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Select DiaryContent]!");
                // On failure, and when no row comes back, the current time is returned in place of
                // a first day.
                return System.DateTime.Now;
            }

            int nCount = objSet.Tables[0].Rows.Count;
            if (nCount > 0)
            {
                DataRow objRow = objSet.Tables[0].Rows[0];
                return BasePubfun.ConvertToDateTime(objRow[__DiaryDate]);
            }
            return System.DateTime.Now;
        }

    }
}

/*
 * Maps one row per diary date of the DiaryStatus table, holding weather, emotion and health text
 * plus wake-up and bedtime, onto TB_DiaryStatus objects, and builds the SQL that reads and writes
 * that row. Reads go through the BaseDBManager singleton. Writes run inside a caller-supplied
 * BaseTransaction as a delete followed by an optional insert. Each write's delete and insert
 * statements are also handed to TB_DataSynch, and the same statement pairs are produced per row
 * for TB_DataBak when backing up.
 */
using System;
using CaltaTia.DBManager;
using System.Windows.Forms;
using System.Data;

namespace MorningDiary.DBObject
{
    class TB_DiaryStatus : BaseDBObject
    {
        public const string TABLE_NAME = "DiaryStatus";
        public const string __DiaryDate = "DiaryDate";
        public const string __Weather = "Weather";
        public const string __Emotion = "Emotion";
        public const string __Health = "Health";
        public const string __Wakeup = "Wakeup";
        public const string __Gotobed = "Gotobed";

        private DateTime _dtDiaryDate;
        public DateTime DiaryDate
        {
            set { _dtDiaryDate = value; }
            get { return _dtDiaryDate; }
        }

        private string _strWeather = "";
        public string Weather
        {
            set { _strWeather = value; }
            get { return _strWeather; }
        }

        private string _strEmotion = "";
        public string Emotion
        {
            set { _strEmotion = value; }
            get { return _strEmotion; }
        }

        private string _strHealth = "";
        public string Health
        {
            set { _strHealth = value; }
            get { return _strHealth; }
        }

        /// <summary>
        /// Defaults to 07:00 on the day the object is constructed, so a date with no stored row
        /// still shows a wake-up time.
        /// </summary>
        private DateTime _dtWakeup = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 7, 0, 0);
        public DateTime Wakeup
        {
            set { _dtWakeup = value; }
            get { return _dtWakeup; }
        }

        /// <summary>
        /// Defaults to 23:00 on the day the object is constructed, for the same reason as Wakeup.
        /// </summary>
        private DateTime _dtGotobed = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 0, 0);
        public DateTime Gotobed
        {
            set { _dtGotobed = value; }
            get { return _dtGotobed; }
        }

        /// <summary>
        /// Not a table column; GetDiaryStatusList fills it with the tagged fields that matched the
        /// search.
        /// </summary>
        private string _strSearchText = "";
        public string SearchText
        {
            set { _strSearchText = value; }
            get { return _strSearchText; }
        }

        /// <summary>
        /// Returns an object whose DiaryDate is the requested date and whose other fields keep
        /// their defaults when the query fails (after a message box) or no row matches; otherwise
        /// only the first matching row is copied.
        /// </summary>
        public static TB_DiaryStatus GetDiaryStatus(DateTime dtDiaryDate)
        {
            TB_DiaryStatus tbDiaryStatus = new TB_DiaryStatus();
            tbDiaryStatus.DiaryDate = dtDiaryDate;

            // The column is formatted to a date-only string so that any time part stored with
            // DiaryDate does not stop the match; the parameter is rendered in the same
            // year-month-day form.
            string strSQL = "select *  from " + TABLE_NAME
                + " where Format(" + __DiaryDate + ", \"yyyy-mm-dd\") ='" + dtDiaryDate.ToString("yyyy-MM-dd") + "'";

            DataSet dsDiaryStatus = BaseDBManager.getInstance().ExcecuteQuerySQL(strSQL, TABLE_NAME);
            if (dsDiaryStatus == null || dsDiaryStatus.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Select DiaryStatus]!");
                return tbDiaryStatus;
            }

            int count = dsDiaryStatus.Tables[0].Rows.Count;
            if (count <= 0)
            {
                return tbDiaryStatus;
            }

            DataRow dr = dsDiaryStatus.Tables[0].Rows[0];
            tbDiaryStatus.DiaryDate = CaltaTia.BasePublic.BasePubfun.ConvertToDateTime(dr[__DiaryDate]);
            tbDiaryStatus.Weather = Convert.ToString(dr[__Weather]);
            tbDiaryStatus.Emotion = Convert.ToString(dr[__Emotion]);
            tbDiaryStatus.Health = Convert.ToString(dr[__Health]);
            tbDiaryStatus.Wakeup = CaltaTia.BasePublic.BasePubfun.ConvertToDateTime(dr[__Wakeup]);
            tbDiaryStatus.Gotobed = CaltaTia.BasePublic.BasePubfun.ConvertToDateTime(dr[__Gotobed]);

            return tbDiaryStatus;
        }

        /// <summary>
        /// Matches on the date alone, like GetDiaryStatus, so it removes every row for that
        /// calendar day.
        /// </summary>
        public string GetDeleteSQL()
        {
            return "delete from " + TABLE_NAME
                + " where Format(" + __DiaryDate + ", \"yyyy-mm-dd\") ='" + DiaryDate.ToString("yyyy-MM-dd") + "'";
        }

        public string GetInsertSQL()
        {
            string strSQL = "insert into " + TB_DiaryStatus.TABLE_NAME + " (" + TB_DiaryStatus.__DiaryDate + ","
                            + TB_DiaryStatus.__Weather + "," + TB_DiaryStatus.__Emotion + ","
                            + TB_DiaryStatus.__Health + "," + TB_DiaryStatus.__Wakeup + ","
                            + TB_DiaryStatus.__Gotobed + ") ";
            // DiaryDate is written without a time, while Wakeup and Gotobed keep hours, minutes
            // and seconds.
            strSQL += " values('" + DiaryDate.ToString("yyyy-MM-dd") + "'";
            strSQL += " ,'" + ProcIllegalString(Weather) + "'";
            strSQL += " ,'" + ProcIllegalString(Emotion) + "'";
            strSQL += " ,'" + ProcIllegalString(Health) + "'";
            strSQL += " ,'" + Wakeup.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            strSQL += " ,'" + Gotobed.ToString("yyyy-MM-dd HH:mm:ss") + "')";

            return strSQL;
        }

        /// <summary>
        /// Replaces the row by deleting then inserting within the caller's transaction; on a
        /// negative result it rolls the transaction back, shows a message and returns false, and it
        /// never commits, leaving that to the caller.
        /// </summary>
        public Boolean UpdateDiaryStatus(BaseTransaction objTrans)
        {
            //删除记录
            string strDeleteSQL = GetDeleteSQL();
            string strInsertSQL = "";
            if (objTrans.ExceuteSQL(strDeleteSQL) < 0)
            {
                objTrans.Rollback();
                MessageBox.Show("数据库连接失败[Delete DiaryStatus]!");
                return false;
            }

            // When all three text fields are empty the row is left deleted, and the sync record is
            // written with an empty insert string so only the delete is recorded.
            if (_strEmotion.Equals("") && _strHealth.Equals("") && _strWeather.Equals(""))
            {
                MorningDiary._02_DBObject.TB_DataSynch.AddDataSynchRec(objTrans, strDeleteSQL, strInsertSQL);
                return true;
            }

            strInsertSQL = GetInsertSQL();
            if (objTrans.ExceuteSQL(strInsertSQL) < 0)
            {
                objTrans.Rollback();
                MessageBox.Show("数据库连接失败[Insert DiaryContent]!");
                return false;
            }

            // Recorded only after both statements succeed, so the sync entry always pairs the
            // delete with the insert that was applied.
            MorningDiary._02_DBObject.TB_DataSynch.AddDataSynchRec(objTrans, strDeleteSQL, strInsertSQL);
            return true;
        }

        /// <summary>
        /// Searches the three text columns for the given text, results ordered by date ascending;
        /// on a failed query it shows a message and returns an empty list.
        /// </summary>
        public static CaltaTia.BasePublic.SortableBindingList<TB_DiaryStatus> GetDiaryStatusList(string strSearchContent)
        {
            CaltaTia.BasePublic.SortableBindingList<TB_DiaryStatus> bltDiaryStatus = new CaltaTia.BasePublic.SortableBindingList<TB_DiaryStatus>();

            string strSQL = "select *  from " + TABLE_NAME 
                + " where " + __Emotion + " LIKE '%" + ProcIllegalString(strSearchContent) + "%'"
                + " OR " + __Health + " LIKE '%" + ProcIllegalString(strSearchContent) + "%'"
                + " OR " + __Weather + " LIKE '%" + ProcIllegalString(strSearchContent) + "%'"
                + " order by " + __DiaryDate + " ASC";
            DataSet ds = BaseDBManager.getInstance().ExcecuteQuerySQL(strSQL, TABLE_NAME);
            if (ds == null || ds.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Select DiaryStatus]!");
                return bltDiaryStatus;
            }

            int rowCount = ds.Tables[0].Rows.Count;
            for (int i = 0; i < rowCount; i++)
            {
                TB_DiaryStatus tbDiary = new TB_DiaryStatus();
                DataRow dr = ds.Tables[0].Rows[i];
                tbDiary.DiaryDate = CaltaTia.BasePublic.BasePubfun.ConvertToDateTime(dr[__DiaryDate]);
                tbDiary.Emotion = Convert.ToString(dr[__Emotion]);
                tbDiary.Health = Convert.ToString(dr[__Health]);
                tbDiary.Weather = Convert.ToString(dr[__Weather]);
                tbDiary.Wakeup = CaltaTia.BasePublic.BasePubfun.ConvertToDateTime(dr[__Wakeup]);
                tbDiary.Gotobed = CaltaTia.BasePublic.BasePubfun.ConvertToDateTime(dr[__Gotobed]);

                // IndexOf returns 0 for an empty search string, so with "" every row gets all
                // three tagged fields in SearchText. With a search for a weather word, a row
                // matching only in Weather gets just the weather tag followed by its value.
                if (tbDiary.Emotion.IndexOf(strSearchContent) >= 0)
                {
                    tbDiary.SearchText = "<<心情>>" + tbDiary.Emotion + " ";
                }

                if (tbDiary.Health.IndexOf(strSearchContent) >= 0)
                {
                    tbDiary.SearchText = tbDiary.SearchText + "<<健康>>" + tbDiary.Health + " ";
                }

                if (tbDiary.Weather.IndexOf(strSearchContent) >= 0)
                {
                    tbDiary.SearchText = tbDiary.SearchText + "<<天气>>" + tbDiary.Weather + " ";
                }

                bltDiaryStatus.Add(tbDiary);
            }

            return bltDiaryStatus;
        }

        /// <summary>
        /// Loads rows through an empty search and hands each row's delete and insert pair to
        /// TB_DataBak, stopping and returning false at the first record that fails; rows already
        /// handed over stay recorded.
        /// </summary>
        public static bool CreateDataBakServer()
        {
            CaltaTia.BasePublic.SortableBindingList<TB_DiaryStatus> bltDiaryStatus;
            bltDiaryStatus = GetDiaryStatusList("");

            int iAllCount = bltDiaryStatus.Count;
            for (int i = 0; i < iAllCount; i++) 
            {
                TB_DiaryStatus tbDiaryStatus = bltDiaryStatus[i];
                bool isOK = MorningDiary._02_DBObject.TB_DataBak.AddDataBakRec(tbDiaryStatus.GetDeleteSQL(), tbDiaryStatus.GetInsertSQL());
                if (!isOK) 
                {
                    return false;
                }
            }
            return true;
        }
    }
}

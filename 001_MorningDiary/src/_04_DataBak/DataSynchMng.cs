/*
 * Exchanges the changes of several installations through one shared sync folder (Item_Synch_Dir,
 * by default the DataSynch folder beside the program). The folder holds DataSynch.mdb, whose
 * DataBak table logs every change any installation has handed in: the time it was handed in and
 * the encrypted delete and insert SQL. The first sync that finds no such file makes it: the rows
 * of every table go into the local DataBak table as delete/insert pairs (the TB_* classes'
 * CreateDataBakServer) and the data file is copied into the folder. Each sync then opens that file
 * as the second database (BaseDBManager.getInstance(1)), hands in the local TB_DataSynch records in
 * one transaction and deletes them, replays in their order the log records handed in since
 * Item_Synch_LastTime, its own included, and moves Item_Synch_LastTime on to the time the replay
 * reached. Replaying a delete/insert pair twice leaves the same row, so a second sync changes
 * nothing more.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using CaltaTia.BasePublic;
using CaltaTia.DBManager;
using CaltaTia.Log;
using MorningDiary._02_DBObject;
using MorningDiary.DBObject;

namespace MorningDiary._04_DataBak
{
    class DataSynchMng
    {
        public const string SYNCH_FILE = "DataSynch.mdb";
        //同步目录中的数据库在 BaseParamsManager 和 BaseDBManager 中的位置
        public const int SYNCH_DB_POS = 1;

        public static bool SynchData()
        {
            bool bSynchDBOpen = false;
            try
            {
                //默认的同步目录在程序旁边，没有就建；设置的目录不在（网络或移动盘断开）则同步失败
                string strDefaultDir = Application.StartupPath + "\\DataSynch";
                string strSynchDir = strDefaultDir;
                if (GlobalDefine.g_hasSystemConfig.ContainsKey(TB_SystemConfig.Item_Synch_Dir))
                {
                    strSynchDir = Convert.ToString(GlobalDefine.g_hasSystemConfig[TB_SystemConfig.Item_Synch_Dir]).Trim();
                }
                if (strSynchDir.Equals(strDefaultDir) && !Directory.Exists(strSynchDir))
                    Directory.CreateDirectory(strSynchDir);
                if (!Directory.Exists(strSynchDir))
                    return false;
                string strSynchFile = Path.Combine(strSynchDir, SYNCH_FILE);

                //按需创建的数据表，同步的SQL会用到
                TB_AddressList.CreateTable();
                TB_Inspiration.CreateTable();
                TB_DataBak.CreateTable();
                TB_DataSynch.CreateTable();
                if (!File.Exists(strSynchFile) && !CreateSynchServer(strSynchFile))
                {
                    return false;
                }

                //同步数据库：本地数据库的连接串，数据源换成同步目录中的文件
                BaseDBParams objParams = BaseParamsManager.GetParamsInstance();
                DbConnectionStringBuilder objConnBuilder = new DbConnectionStringBuilder();
                objConnBuilder.ConnectionString = objParams.ConnectionString;
                objConnBuilder["Data Source"] = strSynchFile;
                BaseParamsManager.SetDBManagerParams(SYNCH_DB_POS, objParams.DbConnectType, objConnBuilder.ConnectionString, objParams.DBConnectSize, objParams.CharSet);
                bSynchDBOpen = true;

                //上传本机的修改记录
                SortableBindingList<TB_DataSynch> listSynch = TB_DataSynch.GetDataSynchList();
                BaseTransaction objTrans = new BaseTransaction(SYNCH_DB_POS);
                objTrans.BeginTransaction();
                foreach (TB_DataSynch objSynch in listSynch)
                {
                    string strInsertSQL = "insert into " + TB_DataBak.TABLE_NAME + " ( " + TB_DataBak.__BakTime + "," + TB_DataBak.__BakSQL_Delete + "," + TB_DataBak.__BakSQL_Insert + ") values( '"
                        + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "','" + BaseDBObject.ProcIllegalString(Pubfun.StringCrypt(objSynch.SynchSQLDelete, 1)) + "','"
                        + BaseDBObject.ProcIllegalString(Pubfun.StringCrypt(objSynch.SynchSQLInsert, 1)) + "')";
                    if (objTrans.ExceuteSQL(strInsertSQL) < 0)
                    {
                        objTrans.Rollback();
                        return false;
                    }
                }
                objTrans.Commit();
                foreach (TB_DataSynch objSynch in listSynch)
                {
                    objSynch.Delete();
                }

                //下载上次同步以来的修改记录，按上传的顺序执行
                DateTime dtFrom = DateTime.MinValue;
                if (GlobalDefine.g_hasSystemConfig.ContainsKey(TB_SystemConfig.Item_Synch_LastTime))
                {
                    dtFrom = BasePubfun.ConvertToDateTime(GlobalDefine.g_hasSystemConfig[TB_SystemConfig.Item_Synch_LastTime]);
                }
                DateTime dtTo = DateTime.Now;
                string strSQLSelect = "select *  from " + TB_DataBak.TABLE_NAME + " where " + TB_DataBak.__BakTime + ">='" + dtFrom.ToString("yyyy-MM-dd HH:mm:ss fff")
                    + "' and " + TB_DataBak.__BakTime + "<='" + dtTo.ToString("yyyy-MM-dd HH:mm:ss fff") + "' order by " + TB_DataBak.__BakID + " ASC";
                DataSet dataset = BaseDBManager.getInstance(SYNCH_DB_POS).ExcecuteQuerySQL(strSQLSelect, TB_DataBak.TABLE_NAME);
                if (dataset == null || dataset.Tables.Count <= 0)
                {
                    return false;
                }
                foreach (DataRow dataRow in dataset.Tables[0].Rows)
                {
                    TB_DataBak objData = new TB_DataBak();
                    objData.BakSQLDelete = Pubfun.StringDecrypt(Convert.ToString(dataRow[TB_DataBak.__BakSQL_Delete]), 1);
                    objData.BakSQLInsert = Pubfun.StringDecrypt(Convert.ToString(dataRow[TB_DataBak.__BakSQL_Insert]), 1);
                    //删除的记录没有插入语句，只执行删除；删除不到也不算失败
                    if (objData.BakSQLInsert.Equals(""))
                        BaseDBManager.getInstance().ExceuteSQL(objData.BakSQLDelete);
                    else
                        objData.ExceuteBakSQL();
                }

                TB_SystemConfig.SetSystemConfig(TB_SystemConfig.Item_Synch_LastTime, dtTo.ToString("yyyy-MM-dd HH:mm:ss"));
                GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
                return true;
            }
            catch (Exception ex)
            {
                LogInfo.GetInstance().WriteErrorLog("数据同步失败：" + ex.Message);
                return false;
            }
            finally
            {
                //放开同步目录中的文件，其他电脑才能同步
                if (bSynchDBOpen)
                    BaseDBManager.getInstance(SYNCH_DB_POS).CloseAllConnection();
            }
        }

        /// <summary>
        /// 同步目录中还没有数据库时：本地全部数据生成备份SQL，连同数据文件复制到同步目录
        /// </summary>
        private static bool CreateSynchServer(string strSynchFile)
        {
            TB_DataBak.Clear();
            if (!TB_SystemConfig.CreateDataBakServer() || !TB_DiaryContent.CreateDataBakServer() || !TB_DiaryStatus.CreateDataBakServer()
                || !TB_SpecialDay.CreateDataBakServer() || !TB_AddressList.CreateDataBakServer())
            {
                TB_DataBak.Clear();
                return false;
            }
            BaseDBManager.getInstance().CloseAllConnection();
            File.Copy(GlobalDefine.g_strDBFile, strSynchFile);
            TB_DataBak.Clear();
            return true;
        }
    }
}

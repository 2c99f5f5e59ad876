/*
 * Stores application settings as item/value rows in the SystemConfig table, where a CryptFlag
 * column says how each item and value are encoded. GetSystemConfig reads them into a Hashtable,
 * either directly or through a transaction, and GetSystemConfigList reads them into a list.
 * SetSystemConfig deletes every stored form of an item and inserts it again with flag 1. Items
 * that CheckDontSynch lists are left out of sync records and server backups. CheckUserPassword
 * checks a login against the global settings table that has already been loaded, rather than
 * against the database.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using CaltaTia.BasePublic;
using System.Data;
using CaltaTia.DBManager;

namespace MorningDiary
{
    class TB_SystemConfig : BaseDBObject
    {
        #region 字段全部取列表值
        public const string TABLE_NAME = "SystemConfig";
        public const string __ConfigItem = "ConfigItem";
        public const string __ConfigValue = "ConfigValue";
        public const string __CryptFlag = "CryptFlag";
        public const string Item_Birthday = "Birthday";
        public const string Item_UserName = "MyUserName2011";
        public const string Item_Password = "MyLoginPwd2011";
        public const string Item_Title1 = "Title1";
        public const string Item_Title2 = "Title2";
        public const string Item_Title3 = "Title3";
        public const string Item_Title4 = "Title4";
        public const string Item_Title5 = "Title5";
        public const string Item_Title6 = "Title6";
        public const string Item_Title7 = "Title7";
        public const string Item_Title8 = "Title8";
        public const string Item_DiaryTemplate01 = "DiaryTemplate01";
        public const string Item_DiaryTemplate02 = "DiaryTemplate02";
        public const string Item_DiaryTemplate03 = "DiaryTemplate03";
        public const string Item_DiaryTemplate04 = "DiaryTemplate04";
        public const string Item_DiaryTemplate05 = "DiaryTemplate05";
        public const string Item_DiaryTemplate06 = "DiaryTemplate06";
        public const string Item_DiaryTemplate07 = "DiaryTemplate07";
        public const string Item_DiaryTemplate08 = "DiaryTemplate08";
        public const string Item_ToDolist_Pos = "Item_ToDolist_Pos";
        public const string Item_ToDolist_Content = "Item_ToDolist_Content";
        public const string Item_Goal_Pos = "Item_Goal_Pos";
        public const string Item_Goal_Content = "Item_Goal_Content";
        public const string Item_HotKey_Hide_01 = "Item_HotKey_Hide_01";
        public const string Item_HotKey_Hide_02 = "Item_HotKey_Hide_02";
        public const string Item_HotKey_HideP_01 = "Item_HotKey_HideP_01";
        public const string Item_HotKey_HideP_02 = "Item_HotKey_HideP_02";
        public const string Item_HotKey_Show_01 = "Item_HotKey_Show_01";
        public const string Item_HotKey_Show_02 = "Item_HotKey_Show_02";
        public const string Item_Synch_LastTime = "Item_Synch_LastTime";
        public const string Item_Synch_Dir = "Item_Synch_Dir";
        public const string Item_Synch_StartAuto = "Item_Synch_StartAuto";
        public const string Item_Synch_CloseAuto = "Item_Synch_CloseAuto";  //退出自动
        public const string Item_Bak_Dir = "Item_Bak_Dir";
        public const string Item_Table_Exist_TB_DataBak = "DB_Table_DataBak";
        public const string Item_Table_Exist_TB_DataSynch = "DB_Table_DataSynch";
        public const string Item_Table_Exist_TB_AddressList = "DB_Table_AddressList";
        public const string Item_AutoLockComputer = "Item_AutoLockComputer";  //自动锁屏
        #endregion
        #region 插入，查询，删除等

        #region TB_SystemConfig 数据表的对象属性
        string _strConfigItem;
        string _strConfigValue;
        /// <summary>
        /// The flag starts at 0, so a new object decodes with flag 0 until CryptFlag is set.
        /// </summary>
        int _nCryptFlag = 0;
        /// <summary>
        /// 1. Item </br>
        /// </summary>
        public string Item
        {
            get { return _strConfigItem; }
            // The setter passes the value through StringDecrypt using the current _nCryptFlag, so
            // CryptFlag must be set before Item and Value. Every reader below keeps that order,
            // and Item therefore holds the decoded name.
            set { _strConfigItem = Pubfun.StringDecrypt(value, _nCryptFlag); }
        }

        /// <summary>
        /// 1. ConfigValue </br>
        /// </summary>
        public string Value
        {
            get { return _strConfigValue; }
            set { _strConfigValue = Pubfun.StringDecrypt(value, _nCryptFlag); }
        }

        /// <summary>
        /// 1. CryptFlag </br>
        /// </summary>
        public int CryptFlag
        {
            get { return _nCryptFlag; }
            set { _nCryptFlag = value; }
        }
        #endregion

        #region 解密得到配置信息
        /// <summary>
        /// Reads every row outside any transaction. On a failed query it shows a message box and
        /// returns an empty table, which looks the same as having no settings.
        /// </summary>
        public static Hashtable GetSystemConfig()
        {
            Hashtable hasSystemConfig = new Hashtable();
            string strSql = "select *  from " + TABLE_NAME;
            DataSet ds = BaseDBManager.getInstance().ExcecuteQuerySQL(strSql, TABLE_NAME);
            if (ds == null || ds.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[" + TABLE_NAME + "]!");
                return hasSystemConfig;
            }
            int nCount = ds.Tables[0].Rows.Count;
            for (int i = 0; i < nCount; i++)
            {
                TB_SystemConfig objSystemConfig = new TB_SystemConfig();
                DataRow drFindRow = ds.Tables[0].Rows[i];
                // CryptFlag is set first because the Item and Value setters decode using it.
                objSystemConfig.CryptFlag = BasePubfun.ConvertToInt32(drFindRow[__CryptFlag]);
                objSystemConfig.Item = Convert.ToString(drFindRow[__ConfigItem]);
                objSystemConfig.Value = Convert.ToString(drFindRow[__ConfigValue]);
                // Hashtable.Add throws on an existing key, so a duplicate item is removed first
                // and the row read last wins. For example, two Title1 rows, one stored with flag 0
                // and one with flag 1, collapse to whichever the query returned later.
                if (hasSystemConfig.ContainsKey(objSystemConfig.Item))
                {
                    hasSystemConfig.Remove(objSystemConfig.Item);
                }
                hasSystemConfig.Add(objSystemConfig.Item, objSystemConfig.Value);
            }
            return hasSystemConfig;
        }

        #endregion

        #region 判断一个配置项是否需要同步到其他数据库
        /// <summary>
        /// Only the keys matter; the values are empty strings.
        /// </summary>
        public static Hashtable _hasDontSynchItem = new Hashtable();
        public static bool CheckDontSynch(string strItem)
        {
            // The table is filled on the first call, while it is still empty, with 15 items: four
            // sync settings, the backup directory, six hot keys, three table-exist markers and the
            // auto-lock setting.
            if (_hasDontSynchItem.Count <= 0)
            {
                _hasDontSynchItem.Clear();
                _hasDontSynchItem.Add(Item_Synch_LastTime, "");
                _hasDontSynchItem.Add(Item_Synch_Dir, "");
                _hasDontSynchItem.Add(Item_Synch_StartAuto, "");
                _hasDontSynchItem.Add(Item_Synch_CloseAuto, "");
                _hasDontSynchItem.Add(Item_Bak_Dir, "");
                _hasDontSynchItem.Add(Item_HotKey_Hide_01, "");
                _hasDontSynchItem.Add(Item_HotKey_Hide_02, "");
                _hasDontSynchItem.Add(Item_HotKey_HideP_01, "");
                _hasDontSynchItem.Add(Item_HotKey_HideP_02, "");
                _hasDontSynchItem.Add(Item_HotKey_Show_01, "");
                _hasDontSynchItem.Add(Item_HotKey_Show_02, "");
                _hasDontSynchItem.Add(Item_Table_Exist_TB_AddressList, "");
                _hasDontSynchItem.Add(Item_Table_Exist_TB_DataBak, "");
                _hasDontSynchItem.Add(Item_Table_Exist_TB_DataSynch, "");
                _hasDontSynchItem.Add(Item_AutoLockComputer, "");
            }
            // The lookup compares the decoded item name as given, using the Hashtable's default
            // string equality, so case must match.
            return _hasDontSynchItem.ContainsKey(strItem);
        }
        #endregion 不需要格式化同步数据的项目

        #region 事务得到配置信息
        /// <summary>
        /// Same as the overload above, but the query runs through objTrans, so it reads inside that
        /// transaction. A failed query here shows a message box and does not roll the transaction
        /// back.
        /// </summary>
        public static Hashtable GetSystemConfig(BaseTransaction objTrans)
        {
            Hashtable hasSystemConfig = new Hashtable();
            string strSql = "select *  from " + TABLE_NAME;
            DataSet ds = objTrans.ExcecuteQuerySQL(strSql, TABLE_NAME);
            if (ds == null || ds.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[" + TABLE_NAME + "]!");
                return hasSystemConfig;
            }
            int nCount = ds.Tables[0].Rows.Count;
            for (int i = 0; i < nCount; i++)
            {
                TB_SystemConfig objSystemConfig = new TB_SystemConfig();
                DataRow drFindRow = ds.Tables[0].Rows[i];
                objSystemConfig.CryptFlag = BasePubfun.ConvertToInt32(drFindRow[__CryptFlag]);
                objSystemConfig.Item = Convert.ToString(drFindRow[__ConfigItem]);
                objSystemConfig.Value = Convert.ToString(drFindRow[__ConfigValue]);
                if (hasSystemConfig.ContainsKey(objSystemConfig.Item))
                {
                    hasSystemConfig.Remove(objSystemConfig.Item);
                }
                hasSystemConfig.Add(objSystemConfig.Item, objSystemConfig.Value);
            }
            return hasSystemConfig;
        }
        #endregion

        #region 更新一个配置信息项目
        /// <summary>
        /// Runs without a transaction and shows no message box, so the caller learns of a failure
        /// only from the return value.
        /// </summary>
        public static bool SetSystemConfig(string strItem, string strValue)
        {
            // A new object has flag 0, so strItem and strValue are first passed through
            // StringDecrypt with flag 0 before they are stored in the object.
            TB_SystemConfig objSystemConfig = new TB_SystemConfig();
            objSystemConfig.Item = strItem;
            objSystemConfig.Value = strValue;
            string strDeleteSql = objSystemConfig.GetDeleteSQL();
            string strInsertSql = "";
            if (BaseDBManager.getInstance().ExceuteSQL(strDeleteSql) < 0)
            {
                return false;
            }
            strInsertSql = objSystemConfig.GetInsertSQL();
            if (BaseDBManager.getInstance().ExceuteSQL(strInsertSql) < 0)
            {
                return false;
            }
            // Items on the list are written locally but are never sent to the sync log.
            if (!TB_SystemConfig.CheckDontSynch(strItem))
            {
                _02_DBObject.TB_DataSynch.AddDataSynchRec(strDeleteSql, strInsertSql);
            }
            return true;
        }

        /// <summary>
        /// Matches the item in all three stored forms: encoded with flag 1, encoded with flag 0,
        /// and rows with a null flag compared against the flag-0 encoding. One call therefore
        /// removes older copies before the flag-1 insert, while rows with any other flag value are
        /// left alone.
        /// </summary>
        public string GetDeleteSQL()
        {
            return "delete from " + TABLE_NAME
                + " where (" + __CryptFlag + "=" + 1 + " and " + __ConfigItem + "='" + ProcIllegalString(Pubfun.StringCrypt(Item, 1)) + "')"
                + " or (" + __CryptFlag + "=" + 0 + " and " + __ConfigItem + "='" + ProcIllegalString(Pubfun.StringCrypt(Item, 0)) + "')"
                + " or (" + __CryptFlag + " is null and " + __ConfigItem + "='" + ProcIllegalString(Pubfun.StringCrypt(Item, 0)) + "')";
        }
        /// <summary>
        /// The item and the value are always encoded with flag 1, and 1 is written into CryptFlag
        /// to match.
        /// </summary>
        public string GetInsertSQL()
        {
            return "insert into " + TABLE_NAME + " (" + __ConfigItem + "," + __ConfigValue + "," + __CryptFlag
                                + ") values('" + ProcIllegalString(Pubfun.StringCrypt(Item, 1)) + "',"
                                + "'" + ProcIllegalString(Pubfun.StringCrypt(Value, 1)) + "',"
                                + "" + 1 + ""
                                + ")";
        }
        #endregion

        #region 使用事务执行更新
        /// <summary>
        /// Transactional version: on failure it rolls back the whole objTrans, including work done
        /// before this call, and returns false without a message box.
        /// </summary>
        public static bool SetSystemConfig(BaseTransaction objTrans, string strItem, string strValue)
        {
            TB_SystemConfig objSystemConfig = new TB_SystemConfig();
            objSystemConfig.Item = strItem;
            objSystemConfig.Value = strValue;
            string strDeleteSql = objSystemConfig.GetDeleteSQL();
            string strInsertSql = "";
            if (objTrans.ExceuteSQL(strDeleteSql) < 0)
            {
                objTrans.Rollback();
                return false;
            }
            strInsertSql = objSystemConfig.GetInsertSQL();
            if (objTrans.ExceuteSQL(strInsertSql) < 0)
            {
                objTrans.Rollback();
                return false;
            }
            if (!TB_SystemConfig.CheckDontSynch(strItem))
            {
                _02_DBObject.TB_DataSynch.AddDataSynchRec(objTrans, strDeleteSql, strInsertSql);
            }
            return true;
        }
        #endregion
        #endregion
        #region 复用一些特别的配置项----------------------------------------
        // 用户名和密码
        public static bool CheckUserPassword(string strUser, string strPwd)
        {
            // Reads GlobalDefine.g_hasSystemConfig, not the database, so it reflects whatever that
            // table held when it was filled. A missing user name or password falls back to a
            // built-in default.
            string strHasUser = "";
            if (GlobalDefine.g_hasSystemConfig.ContainsKey(Item_UserName))
            {
                strHasUser = Convert.ToString(GlobalDefine.g_hasSystemConfig[Item_UserName]);
            }
            else
            {
                strHasUser = "MyManager";
            }
            string strHasPwd = "";
            if (GlobalDefine.g_hasSystemConfig.ContainsKey(Item_Password))
            {
                strHasPwd = Convert.ToString(GlobalDefine.g_hasSystemConfig[Item_Password]);
            }
            else
            {
                strHasPwd = "DEFAULT_PASSWORD_PLACEHOLDER";
            }
            // Both user names are upper-cased before comparing, so the user check ignores case,
            // while the password must match exactly. strUser must not be null, because ToUpper is
            // called on it.
            if (!strHasUser.ToUpper().Equals(strUser.ToUpper()) || !strHasPwd.Equals(strPwd))
            {
                return false;
            }
            return true;
        }
        #endregion
        #region 处理服务器的初始化------------------------------------------

        /// <summary>
        /// Unlike GetSystemConfig, this keeps every row in a list, duplicates included, each with
        /// its own CryptFlag.
        /// </summary>
        public static SortableBindingList<TB_SystemConfig> GetSystemConfigList()
        {
            SortableBindingList<TB_SystemConfig> _objDataList = new SortableBindingList<TB_SystemConfig>();
            string strSql = "select *  from " + TB_SystemConfig.TABLE_NAME;
            DataSet ds = BaseDBManager.getInstance().ExcecuteQuerySQL(strSql, TB_SystemConfig.TABLE_NAME);
            if (ds == null || ds.Tables.Count <= 0)
            {
                System.Windows.Forms.MessageBox.Show("数据库连接失败[" + TB_SystemConfig.TABLE_NAME + "]!");
                return _objDataList;
            }
            int nCount = ds.Tables[0].Rows.Count;
            for (int i = 0; i < nCount; i++)
            {
                TB_SystemConfig _objFindData = new TB_SystemConfig();
                DataRow drFindRow = ds.Tables[0].Rows[i];
                _objFindData.CryptFlag = BasePubfun.ConvertToInt32(drFindRow[TB_SystemConfig.__CryptFlag]);
                _objFindData.Item = Convert.ToString(drFindRow[TB_SystemConfig.__ConfigItem]);
                _objFindData.Value = Convert.ToString(drFindRow[TB_SystemConfig.__ConfigValue]);
                _objDataList.Add(_objFindData);
            }
            return _objDataList;
        }

        /// <summary>
        /// 服务器初始化时同步问题
        /// </summary>
        /// <returns></returns>
        public static bool CreateDataBakServer()
        {
            // Items that CheckDontSynch lists are skipped, so the backup carries the same items
            // that the sync log would. The first failed record stops the loop and returns false.
            SortableBindingList<TB_SystemConfig> _objDataList = GetSystemConfigList();
            int nCount = _objDataList.Count;
            for (int i = 0; i < nCount; i++)
            {
                TB_SystemConfig _objFindData = _objDataList[i];
                if (CheckDontSynch(_objFindData.Item))
                    continue;
                bool bOK = _02_DBObject.TB_DataBak.AddDataBakRec(_objFindData.GetDeleteSQL(), _objFindData.GetInsertSQL());
                if (!bOK)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

    }
}

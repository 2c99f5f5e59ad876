/*
 * Holds the database type, connection string and log path. They start from the built-in defaults
 * below and are replaced in the constructor by values read from AppSettings.xml in the application
 * startup folder. SaveAppSettings writes the current values back as the DBSettings and LogSettings
 * records and then saves the file. GetRecord and SetRecord give access to other records in the
 * same file.
 */
using System;
using CaltaTia.XmlProc;

namespace CaltaTia.XmlProc
{
    public class AppSettings
    {
        /// <summary>
        /// These defaults remain whenever the XML lacks the matching record or field.
        /// </summary>
        private int _nDBType = BasePublic.BaseGlobalDefine.DBCONNECTTYPE_DATASET_OLEDB;
        private string _strDBConnection =
            @"Provider=SQLOLEDB.1;Persist Security Info=True;Initial Catalog=SQL SERVER;Data Source=127.0.0.1;User Id=sa;Password=;";
        private string _strLogFilePath = @".\log\";

        /// <summary>
        /// Field initializers run before the constructor body, so this processor already exists
        /// when LoadAppSettings is called.
        /// </summary>
        private XmlProcessor _objXmlProcessor = new XmlProcessor(System.Windows.Forms.Application.StartupPath + @"\", "AppSettings.xml");

        /// <summary>
        /// 构造函数
        /// </summary>
        public AppSettings()
        {
            // Reading happens once, here; later changes to the file are not picked up by this
            // instance.
            LoadAppSettings();
        }

        /// <summary>
        /// 系统运行数据库类型
        /// </summary>
        public int DBType
        {
            get
            {
                return _nDBType;
            }

            set
            {
                _nDBType = value;
            }
        }

        /// <summary>
        /// 系统运行数据库连接字符串
        /// </summary>
        public string DBConnection
        {
            get
            {
                return _strDBConnection;
            }

            set
            {
                _strDBConnection = value;
            }
        }

        /// <summary>
        /// 日志输出路径
        /// </summary>
        public string LogFilePath
        {
            get
            {
                return _strLogFilePath;
            }

            set
            {
                _strLogFilePath = value;
            }
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="strRecordName">节点名</param>
        /// <returns>记录</returns>
        public XmlRecord GetRecord(string strRecordName)
        {
            return GetRecord(strRecordName, "", "");
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="strRecordName">节点名</param>
        /// <param name="strKeyName">关键字名称</param>
        /// <param name="strKeyValue">关键字值</param>
        /// <returns>记录</returns>
        public XmlRecord GetRecord(string strRecordName, string strKeyName, string strKeyValue)
        {
            return _objXmlProcessor.GetRecord(strRecordName, strKeyName, strKeyValue);
        }

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="objRecord">需要保存的记录</param>
        /// <returns></returns>
        public bool SetRecord(XmlRecord objRecord)
        {
            return _objXmlProcessor.SetRecord(objRecord);
        }

        /// <summary>
        /// 装载客户端配置
        /// </summary>
        private void LoadAppSettings()
        {
            XmlRecord objXmlRecord;
            string strText;

            // If no DBSettings record is returned, both database defaults stay unchanged.
            objXmlRecord = _objXmlProcessor.GetRecord("DBSettings");
            if (objXmlRecord != null)
            {
                strText = objXmlRecord.GetFieldValue("DBType");
                // The connection string is replaced only when DBType is non-empty. A record with
                // an empty DBType therefore keeps the default connection as well. Non-numeric text
                // makes Convert.ToInt32 throw, and nothing here catches it, so the constructor
                // fails.
                if (!strText.Equals(""))
                {
                    DBType = Convert.ToInt32(strText);
                    DBConnection = objXmlRecord.GetFieldValue("DBConnection");  
                }
            }
            objXmlRecord = _objXmlProcessor.GetRecord("LogSettings");
            if (objXmlRecord != null)
            {
                // Unlike DBType, this value is taken without an emptiness check, so an empty field
                // replaces the default path.
                LogFilePath = objXmlRecord.GetFieldValue("LogFilePath");
            }
        }

        /// <summary>
        /// 保存客户端配置
        /// </summary>
        public bool SaveAppSettings()
        {
            try
            {
                // Each record is staged with SetRecord and written to disk once by SaveXmlData at
                // the end.
                XmlRecord objRecord = new XmlRecord("DBSettings", "");
                objRecord.SetFieldValue("DBType", DBType.ToString());
                objRecord.SetFieldValue("DBConnection", DBConnection);
                _objXmlProcessor.SetRecord(objRecord);

                objRecord = new XmlRecord("LogSettings", "");
                objRecord.SetFieldValue("LogFilePath", LogFilePath);
                _objXmlProcessor.SetRecord(objRecord);

                // The results of the two SetRecord calls are ignored; only the save result is
                // returned.
                return _objXmlProcessor.SaveXmlData();
            }
            catch (Exception ex)
            {
                // Any exception while building or saving is logged and reported as false.
                Log.LogInfo.GetInstance().WriteErrorLog(ex.ToString());
                return false;
            }
        }
    }
}

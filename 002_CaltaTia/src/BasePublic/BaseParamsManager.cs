/*
 * Keeps a process-wide list of database connection settings, addressed by index, and fronts the
 * shared log folder. A slot is created on demand the first time that index, or any higher one, is
 * asked for; the Set methods fill a slot and flag it finished. The log path itself lives in the
 * LogInfo singleton. This class only rewrites relative paths against the startup folder before
 * passing them on.
 */
namespace CaltaTia.BasePublic
{
	using System;
	using System.Collections;
	using CaltaTia.DBManager;
	using CaltaTia.Log;
    using System.Windows;

    public class BaseParamsManager
    {
        /// <summary>
        /// 设置数据库参数操作集
        /// </summary>
        private static IList _lstParams = new ArrayList();

        /// <summary>
        /// 得到数据库连接参数操作序列
        /// 默认得到第0个位置的配置
        /// </summary>
        public static BaseDBParams GetParamsInstance()
        {
            return GetParamsInstance(0);
        }

        /// <summary>
        /// 得到数据库连接参数操作序列
        /// </summary>
        public static BaseDBParams GetParamsInstance(int nPos)
        {
            BaseDBParams iReturn;

            //LIST不够大，增加nPos位置的BaseDBParams
            for (int i = _lstParams.Count; i <= nPos; i++)
            {
                iReturn = new BaseDBParams();
                _lstParams.Add(iReturn);
            }

            return (BaseDBParams)_lstParams[nPos];
        }

        /// <summary>
        /// 系统参数值，请尽快取代
        /// 设置数据库连接参数，默认设置为第0号位置
        /// </summary>
        public static void SetDBManagerParams(int DBConnectType, string DBConnectionString, int DBConnectSize, string CharSet) //CON_ACCESS:0 CON_MYSQL:1 CON_MSSQL:2 CON_ORACLE:3
        {
            BaseDBParams paramsInfo = GetParamsInstance();
            paramsInfo.DbConnectType = DBConnectType;
            paramsInfo.ConnectionString = DBConnectionString;
            paramsInfo.CharSet = CharSet;
            paramsInfo.DBConnectSize = DBConnectSize;
            // SetFinished is raised only after all four values have been assigned.
            paramsInfo.SetFinished = true;
        }

        /// <summary>
        /// 设置数据库连接参数
        /// nPos: 序列号
        /// </summary>
        public static void SetDBManagerParams(int nPos, int DBConnectType, string DBConnectionString, int DBConnectSize, string CharSet) //CON_ACCESS:0 CON_MYSQL:1 CON_MSSQL:2 CON_ORACLE:3
        {
            BaseDBParams paramsInfo = GetParamsInstance(nPos);
            paramsInfo.DbConnectType = DBConnectType;
            paramsInfo.ConnectionString = DBConnectionString;
            paramsInfo.CharSet = CharSet;
            paramsInfo.DBConnectSize = DBConnectSize;
            // As in the overload above, the slot is flagged finished only after its values are
            // set.
            paramsInfo.SetFinished = true;
        }

        /// <summary>
        /// 系统参数值，请尽快取代
        /// 默认输出日志的路径
        /// </summary>
        public static string LogPath
        {
            get
            {
                return LogInfo.GetInstance().FileLogPath;
            } 
            set
            {
                string strTmpLogPath = value;
                System.IO.DirectoryInfo iCurDir = new System.IO.DirectoryInfo(System.Windows.Forms.Application.StartupPath);
                //IIS不需要去除相对路径
                if (iCurDir.Exists && strTmpLogPath != null && strTmpLogPath.Length > 3)
                {
                    // Example with startup folder C:\App\bin: "..\logs" becomes C:\App plus
                    // "\logs", giving C:\App\logs, and ".\logs" becomes C:\App\bin\logs. A null
                    // path, a path of 3 characters or fewer, or one starting with neither prefix
                    // is stored unchanged.
                    if (strTmpLogPath.Substring(0, 3).Equals("..\\"))
                    {
                        strTmpLogPath = iCurDir.Parent.FullName + strTmpLogPath.Substring(2);
                    }
                    else if (strTmpLogPath.Substring(0, 2).Equals(".\\"))
                    {
                        strTmpLogPath = System.Windows.Forms.Application.StartupPath + strTmpLogPath.Substring(1);
                    }
                }
                
                LogInfo.GetInstance().FileLogPath = strTmpLogPath;
            }
        }
    }
}

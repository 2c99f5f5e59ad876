/*
 * Starts the application. It resolves the data file path from the AppSettings connection string,
 * passes the connection and log path to the shared DB manager, loads the system configuration and
 * creates the sync table, and then runs the login form as the main form. Because the login form is
 * the one passed to Application.Run, closing it ends the message loop, so a successful login hides
 * it instead of closing it.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using CaltaTia.BasePublic;
using CaltaTia.DBManager;
using CaltaTia.XmlProc;
using MorningDiary._01_Forms;

namespace MorningDiary
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：读取 AppSettings.xml，打开登录界面
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Start(new AppSettings());
            Application.Run(GlobalDefine.objLoginForm);
        }

        /// <summary>
        /// 设置数据库和日志，加载系统配置，创建登录界面
        /// </summary>
        internal static void Start(AppSettings objAppSettings)
        {
            //数据文件 相对路径（.\）在程序目录下
            DbConnectionStringBuilder objConnBuilder = new DbConnectionStringBuilder();
            objConnBuilder.ConnectionString = objAppSettings.DBConnection;
            string strDBFile = Convert.ToString(objConnBuilder["Data Source"]);
            // A value such as ".\Data\diary.mdb" becomes StartupPath + "\Data\diary.mdb", because
            // only the leading dot is dropped; the rewritten path is then written back into the
            // connection string.
            if (strDBFile.StartsWith(".\\"))
            {
                strDBFile = Application.StartupPath + strDBFile.Substring(1);
                objConnBuilder["Data Source"] = strDBFile;
            }
            GlobalDefine.g_strDBFile = strDBFile;
            BaseParamsManager.SetDBManagerParams(objAppSettings.DBType, objConnBuilder.ConnectionString, 10, "");
            BaseParamsManager.LogPath = objAppSettings.LogFilePath;

            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
            //保存日记时在事务中写同步记录，事务进行中不能另开连接建表，所以启动时先建好同步记录的数据表
            _02_DBObject.TB_DataSynch.CreateTable();
            GlobalDefine.objLoginForm = new frmLogin();
        }

        /// <summary>
        /// 压缩修复数据文件
        /// </summary>
        public static void CompactAccessDB()
        {
            AccessMDBOperate.CompactAccessDB(BaseParamsManager.GetParamsInstance().ConnectionString, GlobalDefine.g_strDBFile);
        }
    }
}

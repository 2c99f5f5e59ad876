/*
 * Writes timestamped messages to text files, one per day, in a Log folder next to the executable,
 * through one shared instance from GetInstance. WriteErrorLog and WriteInfoLog each check their
 * own switch, build a dated file name and pass it to WriteLog. Errors can also be raised through
 * the ShowErrMessage event when ShowErrMessageFlag is set. WriteLog deletes a file that has grown
 * past FileSize and then appends a block of time, message and a blank line.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace CaltaTia.Log
{
    /// <summary>
    /// 写日志文件的基类
    /// </summary>
    public class LogInfo
    {
        #region 私有变量

        //定义文件大小为2M
        int fileSize = 2 * 1024 * 1024;
        //日志文件路径,缺省路径为Log目录
        string fileLogPath = Application.StartupPath + "\\Log\\";
        //日志文件名，缺省名称为"日志.log"
        string logFileName = "日志.log";
        #endregion

        #region 自定义事件


        #region 显示用户的错误信息
        /// <summary>
        /// 处理显示信息
        /// </summary>
        /// <param name="strErrMessage">错误信息</param>
        public delegate void ShowMessageEventHandler(string strErrMessage);
        /// <summary>
        /// 显示错误信息事件，需要显示错误信息的窗体可以来实现此事件
        /// </summary>
        public event ShowMessageEventHandler ShowErrMessage;
        #endregion

        #endregion

        #region 公共方法
        /// <summary>
        /// 从外部获得该类的实例
        /// </summary>
        /// <returns>返回该类的实例</returns>
        public static LogInfo GetInstance()
        {
            // Created on the first call and reused after that, so every caller shares the same
            // switches and paths.
            if (_objLog == null)
            {
                _objLog = new LogInfo();
            }
            return _objLog;
        }
        #endregion

        #region 公共属性

        /// <summary>
        /// 是否允许记录信息日志，如果是调试状态可以打开，正常状态需要关闭
        /// </summary>
        public bool SwitchWriteInfoLog
        {
            set { _blnSwitchWriteInfoLog = value; }
            get { return _blnSwitchWriteInfoLog; }
        }
        /// <summary>
        /// 是否允许记录出错的日志
        /// </summary>
        public bool SwitchWriteErrLog
        {
            set { _blnSwitchWriteErrLog = value; }
            get { return _blnSwitchWriteErrLog; }
        }
        /// <summary>
        /// 是否允许显示错误信息给用户
        /// </summary>
        public bool ShowErrMessageFlag
        {
            set 
            {
                _blnShowErrMessage = value;
            }
            get 
            {
                return this._blnShowErrMessage;
            }
        }
        #endregion

        #region 日志文件的附加属性
        /// <summary>
        /// 日志文件的大小
        /// </summary>
        public int FileSize
        {
            set {fileSize = value;}
            get {return fileSize;}
        }

        /// <summary>
        /// 日志文件的路径
        /// </summary>
        public string FileLogPath
        {
            set {fileLogPath = value;}
            get {return fileLogPath;}
        }

        /// <summary>
        /// 日志文件名称
        /// </summary>
        public string LogFileName
        {
            set {logFileName = value;}
            get {return logFileName;}
        }
        #endregion
        #region 所有的LogInfo属性都在这里定义
        private bool _blnShowErrMessage = false;
        private bool _blnSwitchWriteInfoLog = true;
        private bool _blnSwitchWriteErrLog = true;
        public LogInfo()
        {
            fileSize = 2 * 1024 * 1024;
            fileLogPath = Application.StartupPath + "\\Log\\";
            logFileName = "日志.log";
        }
        #endregion

        /// <summary>
        /// Raises ShowErrMessage only when a handler is subscribed.
        /// </summary>
        protected void OnShowErrMessage(string strErrMessage)
        {
            if (ShowErrMessage != null)
            {
                ShowErrMessage(strErrMessage);
            }
        }
        #region 写日志的方法区
        /// <summary>
        /// 把错误信息写入Log日志
        /// </summary>
        /// <param name="Message">日志信息</param>
        public void WriteErrorLog(string Message)
        {
            if (!_blnSwitchWriteErrLog)
            {
                return;
            }
            
            // The file name is built from the current date in yyyy-MM-dd form, giving one error
            // file per day inside fileLogPath.
            string LogFileName = "ErrorLog" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".log";
            // Subscribers see the message before it is written to the file.
            if (ShowErrMessageFlag)
            {
                OnShowErrMessage(Message);
            }
            WriteLog(LogFileName, Message);
        }

        private static LogInfo _objLog = null;
        /// <summary>
        /// 把一般信息写入Log日志
        /// </summary>
        /// <param name="Message">日志信息</param>
        public void WriteInfoLog(string Message)
        {
            if (!_blnSwitchWriteInfoLog)
            {
                return;
            }
            string LogFileName = "InfoLog" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".log";
            WriteLog(LogFileName, Message);
        }

        /// <summary>
        /// 把一般信息写入文件名为LogFileName的日志文件中
        /// </summary>
        /// <param name="LogFileName">日志文件名</param>
        /// <param name="Message">日志信息</param>
        public void WriteLog(string LogFileName, string Message)
        {
            //如果日志文件大于日志文件系统指定的文件大小进行覆盖处理
            if (!Directory.Exists(fileLogPath))
            {
                // fileLogPath is joined to the file name by plain concatenation, so it must end
                // with a path separator, as the default does.
                Directory.CreateDirectory(fileLogPath);
            }
            FileInfo fInfo = new FileInfo(fileLogPath + LogFileName);
            // A file over the limit (2097152 bytes by default) is deleted and the append below
            // starts a new one, so that day's earlier entries are lost.
            if (fInfo.Exists && fInfo.Length > fileSize)
            {
                fInfo.Delete();
            }

            // Only opening and writing are inside the try: a failure there goes to the console and
            // the message is dropped, while errors in creating the folder or deleting the file
            // reach the caller.
            try
            {
                FileStream writerFileStream;
                // Append creates the file when it is missing and otherwise writes at its end.
                writerFileStream = new FileStream(fileLogPath + LogFileName, FileMode.Append);
                StreamWriter writer = new StreamWriter(writerFileStream);

                try
                {
                    writer.WriteLine("时间:" + DateTime.Now.ToString());
                    writer.WriteLine(Message);
                    writer.WriteLine();
                    writer.Flush();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("日志文件写入失败信息:" + ex.ToString());
                    //写失败则不写到日志文件中
                }
                finally
                {
                    // The writer and stream are closed in finally, so the file is released even
                    // when a write fails.
                    writer.Close();
                    writer = null;
                    writerFileStream.Close();
                    writerFileStream = null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("日志文件没有打开,详细信息如下:" + ex.ToString());
                //文件没有打开或者出错则不写入日志
            }
        }
        #endregion
    }
}

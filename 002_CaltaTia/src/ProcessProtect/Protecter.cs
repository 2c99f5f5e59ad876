/*
 * Keeps a companion program running. A thread checks every RunIntervalTime seconds whether a
 * process named ProtectProcName exists and, if none does, starts that executable from the current
 * directory with MyProcessName as its argument. The loop ends when Stop clears the protect flag or
 * when the executable file is not found. Stop also kills the process that this instance started,
 * matched by its recorded ID, and aborts the thread.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace CaltaTia.ProcessProtect
{
    /// <summary>
    /// 此类和必须满足以下期望：
    /// 1、被保护进程与保护该被保护进程的进程的命令行参数必须互相指定；
    /// 2、被保护进程命令行参数为保护该进程进程名称；
    /// 3、保护该进程的进程的命令行参数为被保护进程进程名。
    /// </summary>
    public class Protecter
    {
        /// <summary>
        /// 当前进程的名称，不需要包括exe
        /// </summary>
        private string _strMyProcessName = "";
        /// <summary>
        /// 要保护的进程名称 ,不需要包括exe
        /// </summary>
        private string _strProtectProcName = "";
        /// <summary>
        /// 保护标志，true表示要保护进程，false表示不保护进程
        /// </summary>
        private bool _blnProtectFlag = true;
        /// <summary>
        /// 每隔一定的时间保护进程的运行，如果改进程没被运行，就打开该进程
        /// </summary>
        private int _nRunIntervalTime = 1;
        /// <summary>
        /// 保护线程是否在运行的标志，false 表示已经没有在运行，true表示正在运行
        /// </summary>
        private bool _blnIsRunning = false;
        /// <summary>
        /// 线程
        /// </summary>
        Thread _objThread = null;
        /// <summary>
        /// 被保护进程ID，如果没有保护任何进程则为 -1
        /// </summary>
        private int _nProtectProcID = -1;


        /// <summary>
        /// 获得线程是否在运行的标志 true运行   false没有运行
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return this._blnIsRunning;
            }
            set
            {
                this._blnIsRunning = value;
            }
        }

        /// <summary>
        /// 获得保护进程的名称
        /// </summary>
        public string MyProcessName
        {
            get
            {
                return _strMyProcessName;
            }
            set
            {
                _strMyProcessName = value;
            }
        }
        /// <summary>
        /// 获得被保护进程的名字
        /// </summary>
        public string ProtectProcName
        {
            get
            {
                return _strProtectProcName;
            }
            set
            {
                _strProtectProcName = value;
            }
        }
        /// <summary>
        /// 每隔多少时间查看一次被保护的进程是否活着
        /// </summary>
        public int RunIntervalTime
        {
            get
            {
                return _nRunIntervalTime;
            }
            set
            {
                // The value is in seconds; the monitor loop sleeps for this value times 1000
                // milliseconds.
                _nRunIntervalTime = value;
            }
        }

        /// <summary>
        /// The parameterless constructor is private, so instances are built with the two process
        /// names.
        /// </summary>
        private Protecter()
        { 
        }

        /// <summary>
        /// 构造对象
        /// </summary>
        public Protecter(string MyProcessName, string ProtectProcName)
        { 
            this._strMyProcessName = MyProcessName;
            this._strProtectProcName = ProtectProcName;
        }

        /// <summary>
        /// 启动进程保护
        /// </summary>
        public void Start()
        { 
            this.IsRunning = false;
            //如果自己的或者被保护的进程名称为空，则不启动；否则此处启动进程保护
            if (!MyProcessName.Equals("") && !ProtectProcName.Equals(""))
            {
                this._blnProtectFlag = true;
                // The thread is created with default settings, which makes it a foreground thread,
                // so it keeps the application alive until the loop ends or Stop aborts it.
                _objThread = new Thread(MonitProtecter);
                _objThread.Start();
                this.IsRunning = true;
            }
        }

        /// <summary>
        /// 停止进程保护
        /// </summary>
        public void Stop()
        {
            this._blnProtectFlag = false;
            this.CloseProtecter();
            this.IsRunning = false;
        }
        /// <summary>
        /// 监察被保护进程。如果被保护进程不存在，重新启动被保护的进程。如果
        /// 被保护进程的程序文件不存在，则终止保护
        /// </summary>
        private void MonitProtecter()
        {
            while (this._blnProtectFlag)
            {
                try
                {
                    // Names are matched without the .exe extension, as Process.GetProcessesByName
                    // expects.
                    Process[] procList = Process.GetProcessesByName(this.ProtectProcName);

                    if (procList.Length < 1)
                    {
                        ProcessStartInfo objStartInfo = new ProcessStartInfo();
                        objStartInfo.FileName = this.ProtectProcName + ".exe";
                        objStartInfo.Arguments = this.MyProcessName;
                        // Both the working directory and the existence check use this process's
                        // current directory, not the folder of its executable.
                        objStartInfo.WorkingDirectory = ".";
                        // If the executable is missing, the flag is cleared and the loop ends
                        // after the current sleep.
                        if (System.IO.File.Exists(".\\" + this.ProtectProcName + ".exe"))
                        {
                            Process procObj = Process.Start(objStartInfo);
                            // The ID is kept so that Stop kills only the instance this object
                            // started, not another process with the same name.
                            this._nProtectProcID = procObj.Id;
                            CaltaTia.Log.LogInfo.GetInstance().WriteInfoLog("被保护进程["+
                            this.ProtectProcName + "]不存在，重新启动！");
                        }
                        else
                        {
                            _blnProtectFlag = false;
                        }
                    }                    
                }
                catch (Exception ex)
                {
                    // Errors are logged and the loop goes on to the next check after the sleep.
                    CaltaTia.Log.LogInfo.GetInstance().WriteErrorLog("进程保护出错：" + ex.ToString());
                }
                Thread.Sleep(this.RunIntervalTime * 1000);
            }
        }

        /// <summary>
        /// 关闭保护进程
        /// </summary>
        private void CloseProtecter()
        {
            // While _nProtectProcID is still -1, no process matches and nothing is killed.
            Process[] procList = Process.GetProcessesByName(this.ProtectProcName);
            int Count = procList.Length;
            for (int i = 0; i < Count; i++)
            {
                try
                {
                    if (procList[i].Id == this._nProtectProcID)
                    {
                        procList[i].Kill();
                    }
                }
                catch (Exception ex)
                {
                    CaltaTia.Log.LogInfo.GetInstance().WriteErrorLog("关闭进程保护时出错：" + ex.ToString());
                }
            }
            // Aborting ends the thread while it sleeps, instead of after the current interval.
            if (this._objThread != null && this._objThread.IsAlive)
                this._objThread.Abort();
        }
    }
}

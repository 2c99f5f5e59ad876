using System;

//
using System.Runtime.InteropServices;

namespace CaltaTia.FTPCls
{
    /// <summary>
    /// FTP操作类
    /// </summary>
    public class FtpUserPasswordMng
    {
        /// <summary>
        /// FTP访问方式
        /// </summary>
        public enum InternetOpenType
        {
            Preconfig = 0,//Configs
            Direct = 1, //Direct
            Proxy = 3, //Proxy
            PreconfigWithNoAutoproxy = 4 //PreConfigWithoutAutoProxy
        }
        /// <summary>
        /// FTP端口信息
        /// </summary>
        public enum InternetPort
        {
            InvalidPortNumber = 0, //InvalidPortNumber
            DefaultFtpPort = 21, // DefaultFtpPort
            DefaultGopherPort = 70, //DefaultGopherPort
            DefaultHttpPort = 80, //DefaultHttpPort
            DefaultHttpsPort = 443, //DefaultHttpsPort
            DefaultSocksPort = 1080 //DefaultSocksPort	
        }
        /// <summary>
        /// FTP操作方式
        /// </summary>
        public enum InternetService
        {
            Ftp = 1,
            Gopher = 2,
            Http = 3
        }

        /// <summary>
        /// 打开FTP连接
        /// </summary>
        /// <param name="agent">The name of the application or entity calling the WinInet functions.</param>
        /// <param name="accessType">The type of access required: INTERNET_OPEN_TYPE_DIRECT, INTERNET_OPEN_TYPE_PRECONFIG...</param>
        /// <param name="lpszProxyName">The name of the proxy server(s) to use when proxy access is specified by accessType. </param>
        /// <param name="lpszProxyBypass">An optional list of host names or IP addresses, or both, that should not be routed through the proxy when accessType is </param>
        /// <param name="flags">Options: INTERNET_FAG_ASYNC or INTERNET_FLAG_OFFLINE</param>
        /// <returns>Returns a valid handle to the FTP connection or NULL</returns>
        [DllImport("WinInet.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "InternetOpen")]
        public static extern IntPtr InternetOpen(
            [MarshalAs(UnmanagedType.LPTStr)] string agent,
            InternetOpenType accessType,
            [MarshalAs(UnmanagedType.LPTStr)] string lpszProxyName,
            [MarshalAs(UnmanagedType.LPTStr)] string lpszProxyBypass,
            int flags);


        /// <summary>
        /// 在服务器上执行命令
        /// </summary>
        /// <param name="hConnect">FTP请求</param>
        /// <param name="expectResponse">是否期待响应</param>
        /// <param name="dwFlags">用来表示什么类型的信息被传输</param>
        /// <param name="lpszCommand">命令</param>
        /// <param name="context">上下文</param>
        /// <param name="phFtpCommand">返回值</param>
        /// <returns>true表示成功，false表示失败</returns>
        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool FtpCommand(
                IntPtr hConnect,
                bool expectResponse,
                IntPtr dwFlags,
                [MarshalAs(UnmanagedType.LPTStr)]
         string lpszCommand,
                IntPtr context,
                IntPtr phFtpCommand
        );

        /// <summary>
        ///  建立FTP连接，并返回一个句柄
        /// </summary>
        [DllImport("WinInet.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "InternetConnect")]
        public static extern IntPtr InternetConnect(
            IntPtr hInternet,
             [MarshalAs(UnmanagedType.LPTStr)] string serverName, //Name of the server to connection to
            InternetPort serverPort,
             [MarshalAs(UnmanagedType.LPTStr)] string username,
             [MarshalAs(UnmanagedType.LPTStr)] string password,
            InternetService service, //Type of service to access
            int flags, //Connection flags
            IntPtr context //Context
         );

        /// <summary>
        /// 关闭句柄
        /// </summary>
        [DllImport("WinInet.dll", SetLastError = true)]
        public static extern bool
         InternetCloseHandle(IntPtr hInternet);

        /// <summary>
        /// 修改用户密码，返回结果说明
        /// </summary>
        private static string ChangePassword(string strIP, string userName, string oldPassword,
            string newPassword)
        {
            IntPtr pOpen = (IntPtr)0;
            IntPtr pConnect = (IntPtr)0;
            string strResult;
            //密码中不允许换行，防止注入额外的FTP命令
            if ((oldPassword + newPassword).IndexOfAny(new char[] { '\r', '\n' }) >= 0)
            {
                return "密码修改失败!";
            }
            string strCommand = "SITE PSWD " + oldPassword + " " + newPassword;
            pOpen = InternetOpen("FtpConnection", InternetOpenType.Direct, null, null, 0);
            if (pOpen == (System.IntPtr)0)
            {
                strResult = "不能打开连接!";
            }
            else
            {
                pConnect = InternetConnect(pOpen, strIP, InternetPort.DefaultFtpPort, userName, oldPassword,
                    InternetService.Ftp,
                    0,      //非要是这样才行。
                    IntPtr.Zero
                );
                if (pConnect != (System.IntPtr)0)
                {
                    bool bSucceed = FtpCommand
                        (
                           pConnect,
                           false,
                           (System.IntPtr)1,
                            strCommand, IntPtr.Zero, IntPtr.Zero
                        );
                    if (bSucceed)
                    {
                        strResult = "密码修改成功!";
                    }
                    else
                    {
                        strResult = "密码修改失败!";

                    }
                }
                else
                {
                    strResult = "不能登陆FTP服务器，请检查用户名与密码是否正确!";
                }
            }

            if (pConnect != (System.IntPtr)0)
            {
                InternetCloseHandle(pConnect);
            }
            if (pOpen != (System.IntPtr)0)
            {
                InternetCloseHandle(pOpen);
            }
            return strResult;
        }
    }
}

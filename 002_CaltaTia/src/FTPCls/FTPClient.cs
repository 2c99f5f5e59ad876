/*
 * Gives FTP access through FtpWebRequest, with one new request per operation, KeepAlive off and
 * the settings held by the client. Each URL is built as Host + RemotePath + name. RemotePath is
 * the one piece of shared state, and the recursive directory download and delete methods change it
 * for a while and then put it back. GetDBDirDileList turns LIST output into entries with
 * ParseListLine, which can read two listing layouts. Progress and errors go to the OutputLogEvent
 * subscribers. Some methods catch their errors and return false, while others let them reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Net;
using System.Drawing;

namespace CaltaTia.FTPCls
{
    public class FTPClient
    {
        private OutputLogHandler _outputLogHandler;

        /// <summary>
        /// Subscribing and unsubscribing take a lock on the instance, so handlers can be added or
        /// removed from several threads without losing an update.
        /// </summary>
        public event OutputLogHandler OutputLogEvent
        {
            add
            {
                lock (this)
                {
                    _outputLogHandler += value;

                }
            }
            remove
            {
                lock (this)
                {
                    _outputLogHandler -= value;

                }
            }
        }
        /// <summary>
        /// Sends strMsg to every subscriber. With no subscribers the message is dropped.
        /// </summary>
        private void OutputLog(string strMsg)
        {
            if (_outputLogHandler != null)
            {
                _outputLogHandler(strMsg);
            }
        }

        private string host = string.Empty;
        private string userId = string.Empty;
        private string password = string.Empty;
        private IWebProxy proxy = null;
        /// <summary>
        /// Defaults: port 21, passive mode and binary transfers, with SSL off.
        /// </summary>
        private int port = 21;
        private bool enableSsl = false;
        private bool usePassive = true;
        private bool useBinary = true;

        Image _imgParent = null;
        Image _imgFolder = null;
        Image _imgFile = null;

        public FTPClient()
        {
        }

        /// <summary>
        /// Uses no proxy, no SSL, binary transfers and passive mode.
        /// </summary>
        public FTPClient(string host, string userId, string password, int port) :
            this(host, userId, password, port, null, false, true, true)
        { }

        public FTPClient(string host, string userId, string password, int port,
            IWebProxy proxy, bool enableSsl, bool useBinary, bool usePassive)
        {
            this.userId = userId;
            this.password = password;
            if (host.ToLower().StartsWith("ftp://"))
            {
                this.host = host;
            }
            else
            {
                this.host = "ftp://" + host;
            }

            this.port = port;
            this.proxy = proxy;
            this.enableSsl = enableSsl;

            this.useBinary = useBinary;
            this.usePassive = usePassive;
        }

        /// <summary>
        /// The parameterless constructor leaves host empty, so every URL is then built from "" plus
        /// the path.
        /// </summary>
        public string Host
        {
            get { return host ?? string.Empty; }
        }

        public string UserId
        {
            get { return userId; }
        }

        public string Password
        {
            get { return password; }
        }

        public IWebProxy Proxy
        {
            get { return proxy; }
            set { proxy = value; }
        }

        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        public bool EnableSsl
        {
            get { return enableSsl; }
        }

        public bool UsePassive
        {
            get { return usePassive; }
            set { usePassive = value; }
        }

        public bool UseBinary
        {
            get { return useBinary; }
            set { useBinary = value; }
        }

        string _strRemotePath = "/";   //服务端当前工作目录

        public string RemotePath
        {
            get { return _strRemotePath; }
            // The value is normalised to begin and end with one slash, so paths can be joined by
            // plain concatenation. For example, "a/b" and "//a/b//" both become "/a/b/", while
            // null, "" and "/" become "/". Because of this, RemotePath += name gives
            // "/parent/name/".
            set
            {
                string strDir = "/";
                if (!(string.IsNullOrEmpty(value) || (value == "/")))
                {
                    strDir = "/" + value.TrimStart('/').TrimEnd('/') + "/";
                }
                _strRemotePath = strDir;
            }
        }

        private FtpWebRequest CreateRequest(string url, string method)
        {
            // The UriBuilder puts the configured port on every URL, replacing any port already
            // written in the host string.
            FtpWebRequest request = WebRequest.Create(new UriBuilder(url) { Port = port }.Uri) as FtpWebRequest;
            request.Credentials = new NetworkCredential(userId, password);
            request.Proxy = proxy;
            // KeepAlive is off, so each request opens and closes its own control connection and
            // shares no server-side state with the next request.
            request.KeepAlive = false;

            request.UseBinary = useBinary;
            request.UsePassive = usePassive;
            request.EnableSsl = enableSsl;
            request.Method = method;
            return request;
        }

        /// <summary>
        /// Sends the whole local file to RemotePath + remoteFileName in 4 KB chunks. It returns
        /// true only after every byte is written. Any error, including a missing local file, is
        /// logged and gives false.
        /// </summary>
        public bool Upload(string localFileName, string remoteFileName)
        {
            bool bState = false;
            try
            {
                string strRequestUrl = Host.TrimEnd('/') + RemotePath + remoteFileName;

                FtpWebRequest request = CreateRequest(strRequestUrl, "STOR");
                using (Stream sm = request.GetRequestStream())
                {
                    using (FileStream fs = new FileStream(localFileName, FileMode.Open))
                    {
                        byte[] buffer = new byte[1024 * 4];

                        int count = fs.Read(buffer, 0, buffer.Length);
                        while (count > 0)
                        {
                            sm.Write(buffer, 0, count);
                            count = fs.Read(buffer, 0, buffer.Length);
                        }
                        fs.Close();
                        bState = true;
                    }
                }
                OutputLog("上传文件：" + localFileName + " 到 " + RemotePath);
            }
            catch (Exception ex)
            {
                OutputLog(ex.Message);
            }
            return bState;
        }


        /// <summary>
        /// Fetches serverName from RemotePath into localName and resumes any partial local file.
        /// Errors are not caught and reach the caller, and the result is true whenever no exception
        /// is thrown.
        /// </summary>
        public bool Download(string serverName, string localName)
        {
           
            bool bState = false;
            using (FileStream fs = new FileStream(localName, FileMode.OpenOrCreate))
            {
                string strRequestUrl = Host.TrimEnd('/') + RemotePath + serverName;
                OutputLog("下载文件:" + strRequestUrl);

                FtpWebRequest request = CreateRequest(strRequestUrl, "RETR");
                // The local file's length is the restart offset. For example, with 1000 bytes
                // already on disk, the server sends from byte 1000 on and the new bytes are
                // written after the existing ones. With no local file the offset is 0.
                request.ContentOffset = fs.Length;
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    fs.Position = fs.Length;
                    byte[] buffer = new byte[1024 * 4];
                    int count = response.GetResponseStream().Read(buffer, 0, buffer.Length);
                    while (count > 0)
                    {
                        fs.Write(buffer, 0, count);
                        count = response.GetResponseStream().Read(buffer, 0, buffer.Length);
                    }
                    response.GetResponseStream().Close();
                }
                bState = true;
            }
            return bState;
        }

        //下载整个目录(含当前目录及子目录下的文件)
        public bool DownloadDirectory(string dirName, string localDir)
        {
            // One trailing slash or backslash is removed so that localDir + "\\" + dirName does
            // not hold a doubled separator.
            if (localDir.Substring(localDir.Length - 1).Equals("/") || localDir.Substring(localDir.Length - 1).Equals("\\"))
            {
                localDir = localDir.Substring(0, localDir.Length - 1);
            }
            IList<DB_FTP_DIR_FILE> lstDirFileList = new List<DB_FTP_DIR_FILE>();
            string strLocalDir = String.Empty;
            string strRemoteDir = RemotePath;
            // RemotePath is set to the child directory only while it is listed, then put back,
            // because the listing is always of RemotePath.
            if (dirName != String.Empty)
            {
                RemotePath += dirName;
                lstDirFileList = GetDBDirDileList();
                RemotePath = strRemoteDir;
                strLocalDir = localDir + "\\" + dirName;
                // The local directory cannot be created when a file already has its name, so the
                // download stops and returns false.
                if (File.Exists(strLocalDir))
                {
                    OutputLog("存在同名的文件:" + strLocalDir + "，本地目录不能创建！");
                    return false;
                }
                if (!Directory.Exists(strLocalDir))
                {                    
                    Directory.CreateDirectory(strLocalDir);
                    OutputLog("创建本地目录:" + strLocalDir);
                }                
            }
            else
            {
                return false;
            }
            int len = lstDirFileList.Count;
            // the remote path is put back also when a download throws
            try
            {
                for (int i = 0; i < len; i++)
                {
                    DB_FTP_DIR_FILE dirFile = lstDirFileList[i];
                    // Each entry is downloaded into, or recursed into, under the local directory.
                    // The synthetic parent entry that GetDBDirDileList adds is neither a file nor
                    // a directory, so it is skipped.
                    if (dirFile.FilePathType == DB_FTP_DIR_FILE.FILE_PATH_TYPE_FILE)
                    {
                        string strLocalFile = strLocalDir + "\\" + dirFile.FilePathName;
                        // A listed name such as "..\\x" would resolve outside strLocalDir, so such
                        // names are skipped rather than written.
                        if (!IsPathInFolder(strLocalDir, strLocalFile))
                        {
                            OutputLog("跳过本地目录之外的路径:" + dirFile.FilePathName);
                            continue;
                        }
                        RemotePath += dirName;
                        Download(dirFile.FilePathName, strLocalFile);
                        RemotePath = strRemoteDir;
                    }
                    else if (dirFile.FilePathType == DB_FTP_DIR_FILE.FILE_PATH_TYPE_DIR)
                    {
                        if (!IsPathInFolder(strLocalDir, strLocalDir + "\\" + dirFile.FilePathName))
                        {
                            OutputLog("跳过本地目录之外的路径:" + dirFile.FilePathName);
                            continue;
                        }
                        RemotePath += dirName;
                        // strLocalDir becomes the local root of the recursive call. RemotePath was
                        // just set to the parent plus dirName, so the child is listed at its full
                        // remote path.
                        DownloadDirectory(dirFile.FilePathName, strLocalDir);
                        RemotePath = strRemoteDir;
                    }
                }
            }
            finally
            {
                RemotePath = strRemoteDir;
            }
            return true;
        }

        /// <summary>
        /// Returns true when path resolves to a place under baseDir, comparing without regard to
        /// case. A separator is added to the base first so that a sibling with the same prefix is
        /// not counted as inside; for example, "C:\\data2\\f" is not inside "C:\\data".
        /// </summary>
        private static bool IsPathInFolder(string baseDir, string path)
        {
            string strBase = Path.GetFullPath(baseDir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string strFull = Path.GetFullPath(path);
            return strFull.StartsWith(strBase, StringComparison.OrdinalIgnoreCase);
        }

        //重命名当前目录下的文件
        public bool Rename(string oldFileName, string newFileName)
        {
            bool bState = false;

            string strRequestUrl = Host.TrimEnd('/') + RemotePath + oldFileName;

            FtpWebRequest request = CreateRequest(strRequestUrl, "RENAME");
            request.RenameTo = newFileName;
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                bState = true;
            }
            return bState;
        }

        /// <summary>
        /// Returns the bare names that NLST gives for RemotePath, one per line, decoded with the
        /// system default code page. A failure is logged and returns the names read so far, which
        /// may be none.
        /// </summary>
        public List<string> GetFileList()
        {
            List<string> lstfileName = new List<string>();
            string strRequestUrl = Host.TrimEnd('/') + RemotePath;

            FtpWebRequest request = CreateRequest(strRequestUrl, "NLST");
            try
            {
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.Default);
                    string name = reader.ReadLine();
                    while (name != null)
                    {
                        lstfileName.Add(name);
                        name = reader.ReadLine();
                    }
                }
            }
            catch (Exception ex)
            {
                OutputLog(ex.Message);
            }
            return lstfileName;
        }

        /// <summary>
        /// Returns the raw LIST lines for RemotePath without parsing them. Errors are not caught.
        /// </summary>
        public List<string> GetFileDetails()
        {
            List<string> lstfileNameDetail = new List<string>();
            string strRequestUrl = Host.TrimEnd('/') + RemotePath;
            FtpWebRequest request = CreateRequest(strRequestUrl, "LIST");
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.Default);
                string line = reader.ReadLine();
                while (line != null)
                {
                    lstfileNameDetail.Add(line);
                    line = reader.ReadLine();
                }
            }

            return lstfileNameDetail;//得到当前目录下所用文件的明细
        }

        /// <summary>
        /// These images are attached to entries built after this call. Listings made before it, or
        /// without it, have null images.
        /// </summary>
        public void SetFileDirIcon(Image imgParent, Image imgFolder, Image imgFile)
        {
            _imgParent = imgParent;
            _imgFolder = imgFolder;
            _imgFile = imgFile;
        }

        /// <summary>
        /// The first item is always a synthetic "&lt;上层目录&gt;" entry of parent type, even for the
        /// root, and parsed entries follow it. Lines that ParseListLine rejects are left out. A
        /// failure, including a SIZE request that fails inside ParseListLine, is logged, and the
        /// entries gathered so far are still returned.
        /// </summary>
        public IList<DB_FTP_DIR_FILE> GetDBDirDileList()
        {
            IList<DB_FTP_DIR_FILE> lstFileDir = new List<DB_FTP_DIR_FILE>();
            try
            {
                DB_FTP_DIR_FILE parentdir = new DB_FTP_DIR_FILE();
                parentdir.FilePathName = "<上层目录>";
                parentdir.FilePathType = DB_FTP_DIR_FILE.FILE_PATH_TYPE_PARENT;
                parentdir.FilePathTypeImg = _imgParent;
                lstFileDir.Add(parentdir);
                string strRequestUrl = Host.TrimEnd('/') + RemotePath;

                FtpWebRequest request = CreateRequest(strRequestUrl, "LIST");
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.Default);
                    string strLine = reader.ReadLine();
                    while (strLine != null)
                    {
                        DB_FTP_DIR_FILE dirFile = ParseListLine(strLine);
                        if (dirFile != null)
                        {
                            lstFileDir.Add(dirFile);
                        }
                        strLine = reader.ReadLine();
                    }
                    response.Close();
                }
                
            }
            catch (Exception ex)
            {
                OutputLog(ex.Message);
            }
            OutputLog("读取文件列表");
            return lstFileDir;
        }

        /// <summary>
        /// Reads one LIST line in one of two layouts, chosen by its first two characters. It
        /// returns null for lines of neither layout and for the "." and ".." entries, and an empty
        /// entry for a blank line.
        /// </summary>
        private DB_FTP_DIR_FILE ParseListLine(string strListLine)
        {
            DB_FTP_DIR_FILE dirFile = new DB_FTP_DIR_FILE();
            string trimLine = strListLine.Trim();
            string strType;
            if (trimLine.Length < 1)
            {
                return dirFile;
            }             
            // In the first layout the columns are fixed. Characters 0–23 hold the date and time,
            // 24–28 hold "<DIR>" for a directory, 29–38 hold the size, and the name starts at 39.
            // Lines of 39 characters or fewer do not use this layout.
            if ((!trimLine.Substring(0, 2).ToLower().Equals("dr") && !trimLine.Substring(0, 2).ToLower().Equals("-r")) && trimLine.Length > 39)
            {
                if (trimLine.Length >= 24)
                {
                    dirFile.CreateTime = trimLine.Substring(0, 24).Trim();
                }
                if (trimLine.Length >= 29)
                {
                    strType = trimLine.Substring(24, 5).Trim().ToUpper();
                    if (strType.Equals("<DIR>"))
                    {
                        dirFile.FilePathType = DB_FTP_DIR_FILE.FILE_PATH_TYPE_DIR;
                        dirFile.FilePathTypeImg = _imgFolder;
                    }
                    else
                    {
                        dirFile.FilePathType = DB_FTP_DIR_FILE.FILE_PATH_TYPE_FILE;
                        dirFile.FilePathTypeImg = _imgFile;
                    }
                }
                if (dirFile.FilePathType == DB_FTP_DIR_FILE.FILE_PATH_TYPE_FILE && trimLine.Length >= 39)
                {
                    // A size that cannot be read as a number becomes 0.
                    dirFile.FileSize = CaltaTia.BasePublic.BasePubfun.ConvertToInt64(trimLine.Substring(29, 10).Trim(), 0);
                }
                if (trimLine.Length > 39)
                {
                    dirFile.FilePathName = trimLine.Substring(39).Trim();
                    dirFile.FullPath = RemotePath + dirFile.FilePathName;
                }
            }
            else if ((trimLine.Substring(0, 2).ToLower().Equals("dr") || trimLine.Substring(0, 2).ToLower().Equals("-r")) )
            {               
                if (trimLine.Length > 55)
                {
                    dirFile.FilePathName = trimLine.Substring(55).Trim();
                    if (dirFile.FilePathName.Equals(".") || dirFile.FilePathName.Equals(".."))
                    {
                        return null;
                    }
                    dirFile.FullPath = RemotePath + dirFile.FilePathName;
                }
                if (trimLine.Length >= 55)
                {
                    dirFile.CreateTime = trimLine.Substring(29, 26).Trim();
                }
                if (trimLine.Length >= 1)
                {
                    strType = trimLine.Substring(0, 1).Trim().ToUpper();
                    if (strType.Equals("D"))
                    {
                        dirFile.FilePathType = DB_FTP_DIR_FILE.FILE_PATH_TYPE_DIR;
                        dirFile.FilePathTypeImg = _imgFolder;
                    }
                    else
                    {
                        dirFile.FilePathType = DB_FTP_DIR_FILE.FILE_PATH_TYPE_FILE;
                        dirFile.FilePathTypeImg = _imgFile;
                    }
                }
                if (dirFile.FilePathType == DB_FTP_DIR_FILE.FILE_PATH_TYPE_FILE)
                {
                    // This listing layout gives no size in a known column, so each file costs one
                    // extra SIZE request. If that request fails, the exception ends the whole
                    // listing.
                    dirFile.FileSize = GetFileSize(dirFile.FilePathName) ;
                }
            }
            else
            {
                dirFile = null;
            }
            return dirFile;
        }

        /// <summary>
        /// Deletes fileName in RemotePath. An error is logged and gives false.
        /// </summary>
        public bool DeleteFile(string fileName)
        {
            bool bState = false;
            try
            {
                string strRequestUrl = Host.TrimEnd('/') + RemotePath + fileName;

                FtpWebRequest request = CreateRequest(strRequestUrl, "DELE");
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    bState = true;
                }
                OutputLog("删除文件:" + strRequestUrl);
            }
            catch (Exception ex)
            {
                OutputLog(ex.Message);
            }
            return bState;
        }



        /// <summary>
        /// Creates dirName under RemotePath. Errors are not caught.
        /// </summary>
        public bool MakeDirectory(string dirName)
        {
            bool bState = false;

            string strRequestUrl = Host.TrimEnd('/') + RemotePath + dirName;

            FtpWebRequest request = CreateRequest(strRequestUrl, "MKD");
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                bState = true;
            }
            return bState;
        }

        /// <summary>
        /// Removes the directory dirName under RemotePath with RMD. An error is logged and gives
        /// false. RemoveDirectory calls it only after emptying the directory.
        /// </summary>
        public bool DeleteDirectory(string dirName)
        {
            bool bState = false;
            try
            {
                string strRequestUrl = Host.TrimEnd('/') + RemotePath + dirName;

                FtpWebRequest request = CreateRequest(strRequestUrl, "RMD");
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    bState = true;
                }
                OutputLog("删除文件目录:" + strRequestUrl);
            }
            catch (Exception ex)
            {
                OutputLog(ex.Message);
            }
            return bState;
        }

        //删除任意目录
        public bool RemoveDirectory(string dirName)
        {
            IList<DB_FTP_DIR_FILE> lstDirFileList = new List<DB_FTP_DIR_FILE>();
            string strRemoteDir = RemotePath;
            if (dirName != String.Empty)
            {
                RemotePath += dirName;
                lstDirFileList = GetDBDirDileList();
                RemotePath = strRemoteDir;
            }
            else
            {
                return false;
            }
            int len = lstDirFileList.Count;
            for (int i = 0; i < len; i++)
            {
                DB_FTP_DIR_FILE dirFile = lstDirFileList[i];
                if (dirFile.FilePathType == DB_FTP_DIR_FILE.FILE_PATH_TYPE_FILE)
                {
                    RemotePath += dirName;
                    DeleteFile(dirFile.FilePathName);
                    RemotePath = strRemoteDir;
                }
                else if (dirFile.FilePathType == DB_FTP_DIR_FILE.FILE_PATH_TYPE_DIR)
                {
                    RemotePath += dirName;
                    RemoveDirectory(dirFile.FilePathName);
                    RemotePath = strRemoteDir;
                }
            }
            bool bState = DeleteDirectory(dirName);
            RemotePath = strRemoteDir;
            return bState;
        }

        /// <summary>
        /// Asks the server for the size of fileName in RemotePath with SIZE. A failure throws.
        /// </summary>
        public long GetFileSize(string fileName)
        {
            long fileSize = 0;
            string strRequestUrl = Host.TrimEnd('/') + RemotePath + fileName;

            FtpWebRequest request = CreateRequest(strRequestUrl, "SIZE");
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                fileSize = response.ContentLength;
            }
            return fileSize;
        }

        /// <summary>
        /// Opens the local file and appends it to the remote file. A missing local file throws an
        /// exception.
        /// </summary>
        public bool Append(FileInfo localFile, string remoteFileName)
        {
            if (localFile.Exists)
            {
                using (FileStream fs = new FileStream(localFile.FullName, FileMode.Open))
                {
                    return Append(fs, remoteFileName);
                }
            }
            else
            {
                throw new Exception(string.Format("本地文件不存在,文件路径:{0}", localFile.FullName));
            }

        }

        /// <summary>
        /// Copies the stream from its current position to the end onto the remote file. It returns
        /// false without contacting the server when the stream is null or cannot be read. The
        /// caller keeps ownership of the stream.
        /// </summary>
        public bool Append(Stream stream, string remoteFileName)
        {
            bool bState = false;

            if (stream != null && stream.CanRead)
            {
                string strRequestUrl = Host.TrimEnd('/') + RemotePath + remoteFileName;

                FtpWebRequest request = CreateRequest(strRequestUrl, "APPE");
                using (Stream sm = request.GetRequestStream())
                {
                    byte[] buffer = new byte[1024 * 4];
                    int count = stream.Read(buffer, 0, buffer.Length);
                    while (count > 0)
                    {
                        sm.Write(buffer, 0, count);
                        count = stream.Read(buffer, 0, buffer.Length);
                    }
                    bState = true;
                }
            }
            return bState;
        }

        /// <summary>
        /// Sends PWD and returns the text between the first and last double quote of the reply. For
        /// example, 257 "/pub/data" is current gives /pub/data. With no quotes, iFirst is 0 and
        /// iLast is -1, and with one quote iLast is below iFirst, so both cases return "".
        /// </summary>
        public string CurrentDirectory
        {
            get
            {
                string strDir = string.Empty;
                string strRequestUrl = Host.TrimEnd('/') + RemotePath;

                FtpWebRequest request = CreateRequest(strRequestUrl, "PWD");
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    string strDesc = response.StatusDescription;
                    int iFirst = strDesc.IndexOf('"') + 1;
                    int iLast = strDesc.LastIndexOf('"');
                    if (iLast >= iFirst)
                    {
                        strDir = strDesc.Substring(iFirst, iLast - iFirst);
                    }
                }
                return strDir;
            }
        }

        /// <summary>
        /// Compares the trimmed name with the NLST names of RemotePath without regard to case. A
        /// null or blank name returns false, and so does a listing that fails, because GetFileList
        /// swallows its errors.
        /// </summary>
        public bool CheckFileExist(string fileName)
        {
            bool bExsit = false;
            if (fileName != null && fileName.Trim().Length > 0)
            {
                fileName = fileName.Trim();
                List<string> lstFileName = this.GetFileList();
                if (lstFileName != null && lstFileName.Count > 0)
                {
                    foreach (string tempName in lstFileName)
                    {
                        if (tempName.ToLower() == fileName.ToLower())
                        {
                            bExsit = true;
                            break;
                        }
                    }
                }

            }
            return bExsit;
        }





        /// <summary>
        /// Signature for receiving one log message as text.
        /// </summary>
        public delegate void OutputLogHandler(string strLog);
    }
}

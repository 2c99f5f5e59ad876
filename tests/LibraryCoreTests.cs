/*
 * Each test instance points the LogInfo singleton at a log folder inside its own temp folder. The
 * constructor saves the singleton's path, switches, message flag and file size, and Dispose
 * restores them before deleting the folder. LogFile builds the dated name the logger writes, so
 * any test that checks logged text reads the file there. XmlProcessor tests build and print
 * records through the Item and Items helpers. Protecter tests copy a system program under a new
 * name and poll the process list. FTP tests work in uniquely named remote directories on the
 * server at _nFtpPort.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CaltaTia.BasePublic;
using CaltaTia.FTPCls;
using CaltaTia.Log;
using CaltaTia.ProcessProtect;
using CaltaTia.XmlProc;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Log, XmlProc, BasePublic, ProcessProtect and FTPCls of CaltaTia. Each test works in its own
    /// temp folder; the LogInfo settings are put back afterwards.
    /// </summary>
    public class LibraryCoreTests : IDisposable
    {
        // .ci/test starts the FTP server on this port
        private static readonly int _nFtpPort = int.Parse(Environment.GetEnvironmentVariable("CALTATIA_FTP_PORT") ?? "2121");
        private readonly string _strTempDir;
        private readonly string _strLogPath;
        private readonly bool _blnInfoSwitch;
        private readonly bool _blnErrSwitch;
        private readonly bool _blnShowErr;
        private readonly int _nFileSize;

        public LibraryCoreTests()
        {
            _strTempDir = Path.Combine(Path.GetTempPath(), "caltatia-core-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_strTempDir);
            LogInfo objLog = LogInfo.GetInstance();
            _strLogPath = objLog.FileLogPath;
            _blnInfoSwitch = objLog.SwitchWriteInfoLog;
            _blnErrSwitch = objLog.SwitchWriteErrLog;
            _blnShowErr = objLog.ShowErrMessageFlag;
            _nFileSize = objLog.FileSize;
            // The path ends with a separator, and LogFile uses the same prefix to find the files
            // written here.
            objLog.FileLogPath = _strTempDir + "/log/";
        }

        public void Dispose()
        {
            LogInfo objLog = LogInfo.GetInstance();
            objLog.FileLogPath = _strLogPath;
            objLog.SwitchWriteInfoLog = _blnInfoSwitch;
            objLog.SwitchWriteErrLog = _blnErrSwitch;
            objLog.ShowErrMessageFlag = _blnShowErr;
            objLog.FileSize = _nFileSize;
            Directory.Delete(_strTempDir, true);
        }

        private string LogFile(string strKind)
        {
            // Built from today's date at the time of the call, e.g. "ErrorLog" plus the date as
            // yyyy-MM-dd plus ".log".
            return _strTempDir + "/log/" + strKind + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
        }

        [Fact]
        public void LogWritesDailyFilesUnderItsSwitchesAndSize()
        {
            LogInfo objLog = LogInfo.GetInstance();
            List<string> lstShown = new List<string>();
            // The delegate is kept so that finally removes the same handler from the singleton.
            LogInfo.ShowMessageEventHandler objHandler = strMsg => lstShown.Add(strMsg);
            objLog.ShowErrMessage += objHandler;
            try
            {
                // ShowErrMessageFlag only controls the ShowErrMessage event: both errors reach the
                // file, but only the first is shown.
                objLog.ShowErrMessageFlag = true;
                objLog.WriteErrorLog("first error");
                objLog.ShowErrMessageFlag = false;
                objLog.WriteErrorLog("second error");
                Assert.Equal(new[] { "first error" }, lstShown);
                Assert.Contains("second error", File.ReadAllText(LogFile("ErrorLog")));

                objLog.SwitchWriteInfoLog = false;
                // With the info switch off, not even an empty InfoLog file is created.
                objLog.WriteInfoLog("hidden");
                Assert.False(File.Exists(LogFile("InfoLog")));
                objLog.SwitchWriteInfoLog = true;
                objLog.WriteInfoLog("shown");
                Assert.Contains("shown", File.ReadAllText(LogFile("InfoLog")));
                // The ErrorLog file already exists from the writes above, so only its content is
                // checked.
                objLog.SwitchWriteErrLog = false;
                objLog.WriteErrorLog("not written");
                Assert.DoesNotContain("not written", File.ReadAllText(LogFile("ErrorLog")));

                // a file past FileSize starts over
                objLog.SwitchWriteErrLog = true;
                // A limit of 10 is below the current file's length, so the next write starts the
                // file over and the first error disappears.
                objLog.FileSize = 10;
                objLog.WriteErrorLog("third error");
                string strText = File.ReadAllText(LogFile("ErrorLog"));
                Assert.Contains("third error", strText);
                Assert.DoesNotContain("first error", strText);
            }
            finally
            {
                objLog.ShowErrMessage -= objHandler;
            }
        }

        [Fact]
        public void LogPathTurnsDotPathsIntoFullOnes()
        {
            // Setting BaseParamsManager.LogPath also sets LogInfo's FileLogPath, which Dispose
            // puts back. A path starting with ".\\" is joined to the startup path, "..\\logs\\" to
            // the startup path's parent, and a bare "..\\" is kept as given.
            string strStartup = Application.StartupPath;
            BaseParamsManager.LogPath = ".\\logs\\";
            Assert.Equal(strStartup + "\\logs\\", LogInfo.GetInstance().FileLogPath);
            BaseParamsManager.LogPath = "..\\logs\\";
            Assert.Equal(Directory.GetParent(strStartup).FullName + "\\logs\\", BaseParamsManager.LogPath);
            BaseParamsManager.LogPath = "..\\";
            Assert.Equal("..\\", BaseParamsManager.LogPath);
        }

        private static XmlRecord Item(string strId, string strVal)
        {
            // A record for an "Item" element, keyed on its "Id" field.
            XmlRecord objRec = new XmlRecord("Item", "Id");
            objRec.SetFieldValue("Id", strId);
            objRec.SetFieldValue("Val", strVal);
            return objRec;
        }

        /// <summary>
        /// Prints the Item records in document order as "Id=Val", separated by spaces.
        /// </summary>
        private static string Items(XmlProcessor objXml)
        {
            List<string> lstText = new List<string>();
            foreach (XmlRecord objRec in objXml.GetRecordList("Item"))
            {
                lstText.Add(objRec.GetFieldValue("Id") + "=" + objRec.GetFieldValue("Val"));
            }
            return string.Join(" ", lstText);
        }

        [Fact]
        public void XmlProcessorEditsFindsAndSavesRecords()
        {
            XmlProcessor objXml = new XmlProcessor(_strTempDir + "/xml", "data.xml");
            objXml.AddARecord(Item("a", "1"));
            objXml.AddARecord(Item("b", "2"));
            objXml.AddARecord(Item("a", "3"));
            objXml.InsertARecord(Item("a", "0"), 0);
            objXml.AddRecords(new List<XmlRecord> { Item("c", "5"), Item("c", "6") });
            objXml.InsertRecords(new List<XmlRecord> { Item("c", "4") }, 0);
            // The expected order shows that records with the same key end up together: after a=1,
            // b=2, a=3, b comes first. An insert index counts within the key's own rows, so a=0 at
            // index 0 lands before a=1, and c=4 lands before c=5.
            Assert.Equal("b=2 a=0 a=1 a=3 c=4 c=5 c=6", Items(objXml));

            // Replaces the value of the b row, which later prints as b=22.
            objXml.SetRecord(Item("b", "22"));
            // a record of fewer fields keeps the other columns of the rows with its key
            XmlRecord objNoted = Item("c", "4");
            objNoted.SetFieldValue("Note", "n");
            objXml.SetRecord(objNoted);
            objXml.AddARecord(Item("c", "7"));
            // GetRecord gives the first row with the key; GetRecordAt counts within that key's
            // rows, so index 2 of a=0, a=1, a=3 is a=3.
            Assert.Equal("n", objXml.GetRecord("Item", "Id", "c").GetFieldValue("Note"));
            Assert.Equal("0", objXml.GetRecord("Item", "Id", "a").GetFieldValue("Val"));
            Assert.Equal("3", objXml.GetRecordAt("Item", "Id", "a", 2).GetFieldValue("Val"));
            Hashtable hasFilter = new Hashtable();
            hasFilter["Id"] = "c";
            hasFilter["Val"] = "5";
            // Every field in the filter must match, so only the c=5 row is found.
            Assert.Single(objXml.GetRecordList("Item", hasFilter));
            // Index 1 removes a=1. RemoveRecord drops every c row, so c=4 through c=7 are all gone
            // from the reloaded file.
            objXml.RemoveRecordAt("Item", "Id", "a", 1);
            objXml.RemoveRecord("Item", "Id", "c");
            Assert.True(objXml.Changed);
            Assert.True(objXml.SaveXmlData());

            // The folder is given here with a trailing slash and above without one; both reach the
            // same file.
            XmlProcessor objLoaded = new XmlProcessor(_strTempDir + "/xml/", "data.xml");
            Assert.True(objLoaded.LoadXmlOK);
            Assert.Equal("b=22 a=0 a=3", Items(objLoaded));
        }

        [Fact]
        public void XmlProcessorOnMissingFileStartsEmpty()
        {
            XmlProcessor objXml = new XmlProcessor(_strTempDir, "none.xml");
            // A missing file loads as an empty document: lookups give null or an empty list, and
            // removing an absent key still reports success.
            Assert.False(objXml.LoadXmlOK);
            Assert.Null(objXml.GetRecord("Item"));
            Assert.Empty(objXml.GetRecordList("Item", "Id", "a"));
            Assert.True(objXml.RemoveRecord("Item", "Id", "a"));
            objXml.AddARecord(Item("a", "1"));
            Assert.Null(objXml.GetRecord("Item", "Id", "zz"));
            // Only one a row exists, so index 1 gives null.
            Assert.Null(objXml.GetRecordAt("Item", "Id", "a", 1));

            // with no folder the file name is the whole path
            objXml = new XmlProcessor("", _strTempDir + "/none.xml");
            objXml.AddARecord(Item("a", "1"));
            Assert.True(objXml.SaveXmlData());
            Assert.Equal("a=1", Items(new XmlProcessor("", _strTempDir + "/none.xml")));
        }

        [Fact]
        public void AppSettingsSavesAndReloadsDbAndLogSettings()
        {
            // AppSettings.xml lives beside the program; any file there is put back afterwards
            string strFile = Path.Combine(Application.StartupPath, "AppSettings.xml");
            string strOld = File.Exists(strFile) ? File.ReadAllText(strFile) : null;
            try
            {
                AppSettings objSettings = new AppSettings();
                objSettings.DBType = 1;
                objSettings.DBConnection = "Server=127.0.0.1;Database=caltatia_test";
                objSettings.LogFilePath = ".\\mylog\\";
                Assert.True(objSettings.SaveAppSettings());
                Assert.True(File.Exists(strFile));
                // A new AppSettings reads the saved file, as the values checked on this fresh
                // object show.
                AppSettings objLoaded = new AppSettings();
                Assert.Equal(1, objLoaded.DBType);
                Assert.Equal("Server=127.0.0.1;Database=caltatia_test", objLoaded.DBConnection);
                Assert.Equal(".\\mylog\\", objLoaded.LogFilePath);
                // The type is stored as the text "1" in the DBSettings record.
                Assert.Equal("1", objLoaded.GetRecord("DBSettings").GetFieldValue("DBType"));
            }
            finally
            {
                // The test file is always deleted; a file that existed before is written back with
                // its old text.
                File.Delete(strFile);
                if (strOld != null)
                {
                    File.WriteAllText(strFile, strOld);
                }
            }
        }

        [Fact]
        public void BasePubfunConvertsDatesHexAsciiBcdAndTime()
        {
            Assert.Equal(new DateTime(2024, 2, 29, 13, 5, 6), BasePubfun.ConvertToDateTime("2024-02-29 13:05:06"));
            Assert.Equal(new DateTime(2024, 2, 29), BasePubfun.ConvertToDateTime("20240229", "yyyyMMdd"));
            Assert.Equal(new DateTime(2024, 2, 9), BasePubfun.ConvertToDateTime("2024/2/9", new[] { "yyyyMMdd", "yyyy/M/d" }));
            // Short numbers are padded with zeros to the width; 123456 cut to width 3 keeps its
            // leading digits, "123". The Int64 version with false keeps all six digits.
            Assert.Equal("00042", BasePubfun.ConvertIntToString(42, 5));
            Assert.Equal("123", BasePubfun.ConvertIntToString(123456, 3));
            Assert.Equal("123456", BasePubfun.ConvertInt64ToString(123456, 3, false));
            Assert.Equal("0A", BasePubfun.GetHexString(10));
            // Hex bytes come out in lower case, separated by spaces.
            Assert.Equal("01 ab 10", BasePubfun.ConvertByteArrayToHexString(new byte[] { 1, 0xAB, 0x10 }));
            Assert.Equal("Hi", BasePubfun.GetStringFromAsciiCode(BasePubfun.GetAsciiCode("Hi")));
            // Reading starts at index 1 and stops at the zero byte, so only "AB" is returned. The
            // next call reads two bytes from index 1, giving 23.
            Assert.Equal("AB", BasePubfun.ConvertAsciiByteArrayToString(new byte[] { 0x31, 0x41, 0x42, 0, 0x43 }, 1, 4));
            Assert.Equal(23, BasePubfun.ConvertAciiByteArrayToInt32(new byte[] { 0x31, 0x32, 0x33 }, 1, 2));
            // Little-endian: 2 + 1 × 256 = 258. The BCD call reads two bytes from index 1, 0x12
            // and 0x05, giving 1205.
            Assert.Equal(258, BasePubfun.ConvertByteArrayToInt32(new byte[] { 2, 1 }));
            Assert.Equal(1205, BasePubfun.ConvertBCDByteArrayToInt64(new byte[] { 0x99, 0x12, 0x05 }, 1, 2));
            Assert.Equal(102, BasePubfun.BCDByteArrayToInt64(new byte[] { 0x01, 0x02 }));
            DateTime dtTime = new DateTime(2024, 12, 31, 23, 59, 58);
            Assert.Equal(dtTime, BasePubfun.ConvertLongToTime(BasePubfun.ConvertTimeToLong(dtTime)));
            Assert.True(Math.Abs((BasePubfun.ConvertLongToTime(BasePubfun.GetLongSysTime()) - DateTime.Now).TotalSeconds) < 5);
        }

        [Fact]
        public void BasePubfunFallsBackOnBadInput()
        {
            DateTime dt1900 = new DateTime(1900, 1, 1);
            // A blank string, DBNull and dates before 1900 all give 1900-01-01, or the given
            // default in the overloads that take one.
            Assert.Equal(dt1900, BasePubfun.ConvertToDateTime(" "));
            Assert.Equal(dt1900, BasePubfun.ConvertToDateTime(DBNull.Value));
            Assert.Equal(dt1900, BasePubfun.ConvertToDateTime("1800-05-05"));
            Assert.Equal(dt1900, BasePubfun.ConvertToDateTime("", "yyyyMMdd"));
            // The overload with a format throws on an impossible day, although an empty string
            // with a format still falls back to 1900-01-01.
            Assert.Throws<FormatException>(() => BasePubfun.ConvertToDateTime("2024-02-30", "yyyy-MM-dd"));
            DateTime dtDefault = new DateTime(2000, 1, 1);
            Assert.Equal(dtDefault, BasePubfun.ConvertToDateTime(DBNull.Value, dtDefault));
            Assert.Equal(dtDefault, BasePubfun.ConvertToDateTime("1800-05-05", dtDefault));
            // a month of 13 is logged and gives 1900-01-01
            Assert.Equal(dt1900, BasePubfun.ConvertLongToTime(BasePubfun.ConvertTimeToLong(new DateTime(2024, 12, 1)) + 5000000));
            Assert.Equal(dt1900, BasePubfun.ConvertLongToTime(0));
            // Start 1 with length 2 reaches past the end of the two-byte array and gives an empty
            // string. A non-digit byte makes the ASCII-to-int conversion give 0.
            Assert.Equal("", BasePubfun.ConvertByteArrayToHexString(new byte[] { 1, 2 }, 1, 2));
            Assert.Equal(0, BasePubfun.ConvertAciiByteArrayToInt32(new byte[] { 0x31, 0x58 }, 0, 2));
            // The bad time above was written to the error log with this text.
            Assert.Contains("时间转换错误", File.ReadAllText(LogFile("ErrorLog")));
        }

        [Fact]
        public void GetDBPriKeyFromTimeGivesDistinctKeys()
        {
            string strKey1 = BasePubfun.GetDBPriKeyFromTime();
            string strKey2 = BasePubfun.GetDBPriKeyFromTime();
            // Keys are 24 characters long and begin with today's date as yyyyMMdd; two immediate
            // calls still differ.
            Assert.Equal(24, strKey1.Length);
            Assert.NotEqual(strKey1, strKey2);
            Assert.StartsWith(DateTime.Now.ToString("yyyyMMdd"), strKey1);
        }

        [Fact]
        public void DeleteDirectoryAndRecycleBinRemoveFiles()
        {
            string strDir = _strTempDir + "/del";
            Directory.CreateDirectory(strDir + "/sub/sub2");
            File.WriteAllText(strDir + "/a.txt", "a");
            File.WriteAllText(strDir + "/sub/sub2/b.txt", "b");
            // The nested tree is removed, and deleting the now missing folder again still reports
            // success.
            Assert.True(BasePubfun.DeleteDirectory(strDir));
            Assert.False(Directory.Exists(strDir));
            Assert.True(BasePubfun.DeleteDirectory(strDir));

            string strOldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            // XDG_DATA_HOME is redirected so the trash lands under the temp folder. The file moves
            // to Trash/files, and a .trashinfo entry records its original path.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _strTempDir + "/share");
            try
            {
                string strFile = _strTempDir + "/diary.txt";
                File.WriteAllText(strFile, "d");
                BasePubfun.DeleteFileToRecycleBin(strFile);
                Assert.False(File.Exists(strFile));
                Assert.Equal("d", File.ReadAllText(_strTempDir + "/share/Trash/files/diary.txt"));
                Assert.Contains("Path=" + strFile, File.ReadAllText(_strTempDir + "/share/Trash/info/diary.txt.trashinfo"));
                // A second call on the same file throws FileNotFoundException because the file is
                // already gone.
                Assert.Throws<FileNotFoundException>(() => BasePubfun.DeleteFileToRecycleBin(strFile));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", strOldDataHome);
            }
        }

        [Fact]
        public void BaseMathProcConvertsBytesIpAndBcd()
        {
            // 256³ = 16777216. Int64ToByteArray writes the least significant byte first, and
            // ByteArrayToInt32 reads the same way, so a top byte of 0x80 gives int.MinValue.
            Assert.Equal(16777216, BaseMathProc.MathPower(256, 3));
            Assert.Equal(new byte[] { 4, 3, 2, 1 }, BaseMathProc.Int64ToByteArray(0x01020304, 4));
            Assert.Equal(0x01020304, BaseMathProc.ByteArrayToInt32(new byte[] { 4, 3, 2, 1 }));
            Assert.Equal(int.MinValue, BaseMathProc.ByteArrayToInt32(new byte[] { 0, 0, 0, 0x80 }));
            Assert.Equal(0x0100000001020304L, BaseMathProc.ByteArrayToInt64(new byte[] { 4, 3, 2, 1, 0, 0, 0, 1 }));
            // ParseIP puts the most significant byte first, unlike Int64ToByteArray. GenIPNum
            // reverses it: 10 × 2²⁴ + 1 = 167772161.
            Assert.Equal(new byte[] { 192, 168, 1, 2 }, BaseMathProc.ParseIP(3232235778));
            Assert.Equal(167772161, BaseMathProc.GenIPNum(new byte[] { 10, 0, 0, 1 }));
            Assert.Equal(1005, BaseMathProc.BCDByteArrayToInt64(new byte[] { 0x10, 0x05 }));
            // 70000 needs more than two bytes (the most two bytes hold is 65535), so the
            // conversion throws.
            Assert.Throws<OverflowException>(() => BaseMathProc.Int64ToByteArray(70000, 2));
        }

        [Fact]
        public void ComboboxItemBindsKeyAndText()
        {
            using (Form frmTest = new Form())
            {
                ComboBox cboTest = new ComboBox();
                frmTest.Controls.Add(cboTest);
                frmTest.CreateControl();
                cboTest.DataSource = new List<ComboboxItem> { new ComboboxItem(1, "晴"), new ComboboxItem(2, "雨") };
                cboTest.ValueMember = ComboboxItem.VALUE_MEMBER;
                cboTest.DisplayMember = ComboboxItem.DISPLAY_MEMBER;
                // The value 2 is matched through ValueMember to the second item, and its text is
                // shown through DisplayMember.
                cboTest.SelectedValue = 2;
                Assert.Equal(1, cboTest.SelectedIndex);
                Assert.Equal("雨", cboTest.Text);
            }
        }

        /// <summary>
        /// Ids of every running process named ctsleeper, the name the copied program is given.
        /// </summary>
        private static int[] CompanionIds()
        {
            List<int> lstId = new List<int>();
            foreach (Process objProc in Process.GetProcessesByName("ctsleeper"))
            {
                lstId.Add(objProc.Id);
            }
            return lstId.ToArray();
        }

        /// <summary>
        /// Polls 50 times at 100 ms, about 5 s, for exactly one companion whose id differs from
        /// nNotId (-1 accepts any). On timeout the current list is returned, so the caller's
        /// assertion reports what it found.
        /// </summary>
        private static int[] WaitForCompanion(int nNotId)
        {
            for (int i = 0; i < 50; i++)
            {
                int[] nIds = CompanionIds();
                if (nIds.Length == 1 && nIds[0] != nNotId)
                {
                    return nIds;
                }
                Thread.Sleep(100);
            }
            return CompanionIds();
        }

        [Fact]
        public void ProtecterRestartsCompanionAndStopEndsIt()
        {
            // the companion is sleep(1) under the name the Protecter looks for; its argument is
            // MyProcessName, here the seconds to sleep
            string strOldDir = Environment.CurrentDirectory;
            // The copy lies in the temp folder, which becomes the current directory before the
            // Protecter is created.
            File.Copy("/bin/sleep", _strTempDir + "/ctsleeper.exe");
            Environment.CurrentDirectory = _strTempDir;
            Protecter objProtecter = new Protecter("30", "ctsleeper");
            try
            {
                objProtecter.Start();
                int[] nIds = WaitForCompanion(-1);
                Assert.Single(nIds);
                // After the kill, the Protecter must start a new companion with a different id.
                Process.GetProcessById(nIds[0]).Kill();
                int[] nNewIds = WaitForCompanion(nIds[0]);
                Assert.Single(nNewIds);
                Assert.NotEqual(nIds[0], nNewIds[0]);
                // After Stop, the companion is gone within 300 ms and IsRunning is false.
                objProtecter.Stop();
                Thread.Sleep(300);
                Assert.Empty(CompanionIds());
                Assert.False(objProtecter.IsRunning);
                // a second Start protects again
                objProtecter.Start();
                Assert.Single(WaitForCompanion(-1));
                objProtecter.Stop();
                // a file that cannot be started: one error a check, not a busy loop
                File.WriteAllText("ctbroken.exe", "");
                objProtecter.ProtectProcName = "ctbroken";
                objProtecter.Start();
                Thread.Sleep(500);
                objProtecter.Stop();
                // Within 500 ms, exactly one start error is logged.
                Assert.Single(Regex.Matches(File.ReadAllText(LogFile("ErrorLog")), "进程保护出错：System.ComponentModel.Win32Exception"));
            }
            finally
            {
                // Stop runs again here, even after the stops above, so no companion is left if an
                // assertion fails.
                objProtecter.Stop();
                Environment.CurrentDirectory = strOldDir;
            }
        }

        private FTPClient Ftp(string strPassword, List<string> lstLog)
        {
            // The user name is fixed; tests pass the right or a wrong password and collect the
            // client's log messages.
            FTPClient objFtp = new FTPClient("127.0.0.1", "ftpuser", strPassword, _nFtpPort);
            objFtp.OutputLogEvent += strMsg => lstLog.Add(strMsg);
            return objFtp;
        }

        [Fact]
        public void FtpUploadsAppendsRenamesDownloadsAndDeletes()
        {
            List<string> lstLog = new List<string>();
            FTPClient objFtp = Ftp("ftppass", lstLog);
            // A unique remote directory per run, so tests sharing the server do not touch each
            // other's files.
            string strDir = "core" + Guid.NewGuid().ToString("N");
            string strLocal = _strTempDir + "/up.txt";
            File.WriteAllText(strLocal, "hello ");
            Assert.True(objFtp.MakeDirectory(strDir));
            objFtp.RemotePath = strDir;
            Assert.True(objFtp.Upload(strLocal, "a.txt"));
            Assert.Contains(lstLog, strMsg => strMsg.StartsWith("上传文件：" + strLocal));
            // Appends the three bytes of "ftp" to the six bytes of "hello ", giving a size of 9
            // and the text "hello ftp" once downloaded.
            Assert.True(objFtp.Append(new MemoryStream(new byte[] { 0x66, 0x74, 0x70 }), "a.txt"));
            Assert.Equal(9, objFtp.GetFileSize("a.txt"));
            // The upper-case name is found, so the existence check ignores case.
            Assert.True(objFtp.CheckFileExist("A.TXT"));
            Assert.True(objFtp.Rename("a.txt", "b.txt"));
            Assert.Equal(new List<string> { "b.txt" }, objFtp.GetFileList());
            Assert.Contains(" b.txt", objFtp.GetFileDetails()[0]);
            Assert.True(objFtp.Download("b.txt", _strTempDir + "/down.txt"));
            Assert.Equal("hello ftp", File.ReadAllText(_strTempDir + "/down.txt"));
            Assert.True(objFtp.DeleteFile("b.txt"));
            Assert.False(objFtp.CheckFileExist("b.txt"));
            Assert.Equal("/", objFtp.CurrentDirectory);
            objFtp.RemotePath = "/";
            Assert.True(objFtp.DeleteDirectory(strDir));
        }

        [Fact]
        public void FtpListsDownloadsAndRemovesDirectoryTrees()
        {
            List<string> lstLog = new List<string>();
            FTPClient objFtp = Ftp("ftppass", lstLog);
            string strDir = "core" + Guid.NewGuid().ToString("N");
            File.WriteAllText(_strTempDir + "/up.txt", "12345");
            objFtp.MakeDirectory(strDir);
            objFtp.MakeDirectory(strDir + "/sub");
            objFtp.RemotePath = strDir;
            objFtp.Upload(_strTempDir + "/up.txt", "a.txt");
            objFtp.Upload(_strTempDir + "/up.txt", "sub/b.txt");

            // Three entries: the parent entry first, then a.txt and sub in either order, which is
            // why both are picked by name.
            IList<DB_FTP_DIR_FILE> lstEntry = objFtp.GetDBDirDileList();
            Assert.Equal(3, lstEntry.Count);
            Assert.Equal(DB_FTP_DIR_FILE.FILE_PATH_TYPE_PARENT, lstEntry[0].FilePathType);
            DB_FTP_DIR_FILE objFile = lstEntry[1].FilePathName == "a.txt" ? lstEntry[1] : lstEntry[2];
            DB_FTP_DIR_FILE objSub = lstEntry[1].FilePathName == "sub" ? lstEntry[1] : lstEntry[2];
            Assert.Equal(DB_FTP_DIR_FILE.FILE_PATH_TYPE_FILE, objFile.FilePathType);
            // The size is 5, from the five characters "12345".
            Assert.Equal(5, objFile.FileSize);
            Assert.Equal("/" + strDir + "/a.txt", objFile.FullPath);
            Assert.Equal(DB_FTP_DIR_FILE.FILE_PATH_TYPE_DIR, objSub.FilePathType);

            objFtp.RemotePath = "/";
            // a file that cannot be saved ends the download; the remote path is put back
            Directory.CreateDirectory(_strTempDir + "/" + strDir + "/a.txt");
            Assert.ThrowsAny<Exception>(() => objFtp.DownloadDirectory(strDir, _strTempDir + "/"));
            Assert.Equal("/", objFtp.RemotePath);
            Directory.Delete(_strTempDir + "/" + strDir + "/a.txt");
            Assert.True(objFtp.DownloadDirectory(strDir, _strTempDir + "/"));
            Assert.Equal("12345", File.ReadAllText(_strTempDir + "/" + strDir + "/sub/b.txt"));
            Assert.True(File.Exists(_strTempDir + "/" + strDir + "/a.txt"));
            // RMD refuses a directory that still holds files; RemoveDirectory empties it first
            Assert.False(objFtp.DeleteDirectory(strDir));
            Assert.Contains(lstLog, strMsg => strMsg.Contains("550"));
            Assert.True(objFtp.RemoveDirectory(strDir));
            // The directory is already gone, so a second removal reports failure.
            Assert.False(objFtp.RemoveDirectory(strDir));
            Assert.DoesNotContain(strDir, objFtp.GetFileList());
        }

        [Fact]
        public void FtpRefusedLoginIsLoggedOrThrown()
        {
            // the server waits 3 s after each refused login, so only two calls
            List<string> lstLog = new List<string>();
            // With a wrong password, GetFileList returns an empty list and logs the 530 reply,
            // while MakeDirectory throws WebException.
            FTPClient objFtp = Ftp("wrong", lstLog);
            Assert.Empty(objFtp.GetFileList());
            Assert.Contains(lstLog, strMsg => strMsg.Contains("530"));
            Assert.Throws<WebException>(() => objFtp.MakeDirectory("x"));
        }
    }
}

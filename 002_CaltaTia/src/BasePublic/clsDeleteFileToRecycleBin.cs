/*
 * Moves a file or folder to the desktop's recycle bin instead of deleting it: on Windows through
 * the shell's file operation, elsewhere into the freedesktop.org trash folder with its .trashinfo
 * record, so that the desktop can show and restore it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace CaltaTia.BasePublic
{
    public class clsDeleteFileToRecycleBin
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public int wFunc;
            public string pFrom;
            public string pTo;
            public short fFlags;
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            public string lpszProgressTitle;
        }

        private const int FO_DELETE = 3;
        private const short FOF_SILENT = 0x4;
        private const short FOF_NOCONFIRMATION = 0x10;
        private const short FOF_ALLOWUNDO = 0x40;

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

        /// <summary>
        /// 删除文件到回收站
        /// </summary>
        public static void DeleteToRecycleBin(string strPath)
        {
            // An absolute path is needed both by the shell call and for the Path entry in the
            // .trashinfo file.
            string strFullPath = Path.GetFullPath(strPath);
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SHFILEOPSTRUCT objFileOp = new SHFILEOPSTRUCT();
                objFileOp.wFunc = FO_DELETE;
                // pFrom holds a list of names; each ends with a null and the list ends with an
                // extra one, hence the appended nulls.
                objFileOp.pFrom = strFullPath + "\0\0";
                // ALLOWUNDO sends the item to the recycle bin instead of deleting it, and the
                // other two flags suppress every dialog. The return value is ignored, so a failure
                // on Windows goes unreported.
                objFileOp.fFlags = FOF_ALLOWUNDO | FOF_NOCONFIRMATION | FOF_SILENT;
                SHFileOperation(ref objFileOp);
                return;
            }
            // Only this non-Windows branch throws for a missing path.
            if (!File.Exists(strFullPath) && !Directory.Exists(strFullPath))
            {
                throw new FileNotFoundException("文件不存在！", strFullPath);
            }
            // When XDG_DATA_HOME is unset or empty, the fallback is ~/.local/share.
            string strDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            if (string.IsNullOrEmpty(strDataHome))
            {
                strDataHome = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".local/share");
            }
            string strTrashFiles = Path.Combine(strDataHome, "Trash/files");
            string strTrashInfo = Path.Combine(strDataHome, "Trash/info");
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(strTrashFiles);
            Directory.CreateDirectory(strTrashInfo);
            string strName = Path.GetFileName(strFullPath);
            string strTrashName = strName;
            // Searches for a free name in both folders: if notes.txt is taken it tries
            // notes.2.txt, then notes.3.txt, and so on.
            for (int i = 2; File.Exists(Path.Combine(strTrashFiles, strTrashName)) || Directory.Exists(Path.Combine(strTrashFiles, strTrashName))
                || File.Exists(Path.Combine(strTrashInfo, strTrashName + ".trashinfo")); i++)
            {
                strTrashName = Path.GetFileNameWithoutExtension(strName) + "." + i + Path.GetExtension(strName);
            }
            // The info record is written before the move. Path is URI-escaped, and DeletionDate is
            // local time with no zone.
            File.WriteAllText(Path.Combine(strTrashInfo, strTrashName + ".trashinfo"),
                "[Trash Info]\nPath=" + Uri.EscapeUriString(strFullPath) + "\nDeletionDate=" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "\n");
            // Folders and files need different move calls.
            if (Directory.Exists(strFullPath))
            {
                Directory.Move(strFullPath, Path.Combine(strTrashFiles, strTrashName));
            }
            else
            {
                File.Move(strFullPath, Path.Combine(strTrashFiles, strTrashName));
            }
        }
    }
}

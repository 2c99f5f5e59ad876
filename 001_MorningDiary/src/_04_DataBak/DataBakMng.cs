/*
 * Backs up and restores the diary database by copying its file. CreateBakServer closes
 * connections, compacts the database and copies it to a timestamped .mdbak file. RestoreBakData
 * first runs such a backup, then copies a file the user picks over the database. Both return a
 * message string instead of throwing, and callers recognise failure by its leading text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MorningDiary._02_DBObject;

namespace MorningDiary._04_DataBak
{
    class DataBakMng
    {
        
        public static string CreateBakServer()
        {
            string sBakDir = "";
            string sDateFile = "";

            try
            {
                // Without the Item_Bak_Dir config key, backups go to a DataBak folder beside the
                // executable.
                if (!GlobalDefine.g_hasSystemConfig.ContainsKey("Item_Bak_Dir"))
                {
                    sBakDir = Application.StartupPath + "\\DataBak";
                }
                else
                {
                    sBakDir = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_Bak_Dir"]);
                }
                
                if (!Directory.Exists(sBakDir)) Directory.CreateDirectory(sBakDir); 
                // The name is the local time down to milliseconds, year first, so names sort by
                // time. File.Copy without overwrite throws if the name already exists.
                sDateFile = sBakDir + "\\" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_fff") + ".mdbak";
                // Connections are closed before compacting and copying so that none of them holds
                // the database file.
                CaltaTia.DBManager.BaseDBManager.getInstance().CloseAllConnection();
                Program.CompactAccessDB();
                File.Copy(GlobalDefine.g_strDBFile, sDateFile);
            }
            catch (Exception ex)
            {
                return "数据备份失败：" + ex.Message;

            }
            return "数据备份成功，备份文件：" + sDateFile;
            
        }

        public static string RestoreBakData()
        {
            string sFileFullPath = "";
            
            try
            {
                string sBakResult = CreateBakServer();
                // Restoring is refused unless the current database was saved first, so the data
                // about to be overwritten can be recovered.
                if (sBakResult.StartsWith("数据备份失败"))
                {
                    return "数据还原失败，" + sBakResult;
                }

                OpenFileDialog openFileDialogExp = new OpenFileDialog();
                openFileDialogExp.Filter = "备份文件(*.mdbak)|*.mdbak";
                openFileDialogExp.Title = "晨间日记备份文件";
                
                if (openFileDialogExp.ShowDialog() == DialogResult.OK)
                {
                    sFileFullPath = openFileDialogExp.FileName;
                    CaltaTia.DBManager.BaseDBManager.getInstance().CloseAllConnection();
                    // Overwrites the database file in place; connections are closed first so that
                    // none of them holds it.
                    File.Copy(sFileFullPath, GlobalDefine.g_strDBFile, true);
                }
                else
                {
                    // The backup made above stays on disk even though nothing is restored.
                    return "数据还原已取消！";
                }
            }
            catch (Exception ex)
            {
                return "数据还原失败：" + ex.Message;
            }

            return "数据还原成功，数据文件：" + sFileFullPath;
        }

    }
}

/*
 * Holds static state that all the forms share: the system configuration loaded at startup, today's
 * diary-template texts, the side page addresses, the resolved data file path and the re-login
 * flag. It also keeps one reference to each main window so forms can find and reuse one another.
 * The template array is a clone, so edits to it leave the MacroDefine defaults unchanged.
 */
using System.Collections;
using MorningDiary._01_Forms;
using MorningDiary._03_Public;

namespace MorningDiary
{
    /// <summary>
    /// 系统名称： GlobalDefine.cs
    /// 功能描述：全局变量
    /// </summary>
    class GlobalDefine
    {
        /// <summary>
        /// 系统配置（TB_SystemConfig.GetSystemConfig）
        /// </summary>
        public static Hashtable g_hasSystemConfig = new Hashtable();
        /// <summary>
        /// 当天新日记的八个日记项内容（日记模板）
        /// </summary>
        public static string[] g_strBlankContentArray = (string[])MacroDefine.g_strDefaultContentArray.Clone();
        /// <summary>
        /// 右侧广告页面的地址（广告服务不在这里，用空白页代替）
        /// </summary>
        public static string[] g_strAdUrlArray = { "about:blank", "about:blank", "about:blank", "about:blank", "about:blank",
                                                   "about:blank", "about:blank", "about:blank", "about:blank" };
        /// <summary>
        /// 数据文件
        /// </summary>
        public static string g_strDBFile = "";
        /// <summary>
        /// 隐藏后是否需要重新登录
        /// </summary>
        public static bool g_bReLogin = false;

        /// <summary>
        /// Each form reference is null until some code assigns it; Program.Start sets the login
        /// form, and a successful login creates the diary form when it is missing or disposed.
        /// </summary>
        public static frmMorningDiary objDiaryForm;
        public static frmLogin objLoginForm;
        public static frmAddressList objAddressListForm;
        public static frmHelp objHelpForm;
        public static frmMyHabits objHabitForm;
        public static frmMyDocuments objMyDocumentsForm;
    }
}

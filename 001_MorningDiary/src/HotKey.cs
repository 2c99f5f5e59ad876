/*
 * Wraps the user32 calls that register and release a system-wide hot key for a window, and turns
 * the modifier and key names saved as text back into the enum values those calls take.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MorningDiary
{
    /// <summary>
    /// 系统名称： HotKey.cs
    /// 功能描述：全局热键（user32），热键消息 0x0312 由主界面的 WndProc 处理
    /// </summary>
    class HotKey
    {
        [Flags]
        public enum KeyModifiers
        {
            None = 0,
            Alt = 1,
            Control = 2,
            Shift = 4,
            Windows = 8
        }

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, KeyModifiers fsModifiers, Keys vk);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// 保存的控制键文字转为控制键："Alt" 得到 KeyModifiers.Alt
        /// </summary>
        public static KeyModifiers ConvertStrToKeyModifiers(string strKey)
        {
            // Parsing trims the text and ignores case; a comma-separated text such as "Control,
            // Alt" combines the flags, and an unknown name throws ArgumentException.
            return (KeyModifiers)Enum.Parse(typeof(KeyModifiers), strKey.Trim(), true);
        }

        /// <summary>
        /// 保存的热键文字转为键值："Q" 得到 81
        /// </summary>
        public static int ConvertStrToAscii(string strKey)
        {
            return (int)(Keys)Enum.Parse(typeof(Keys), strKey.Trim(), true);
        }
    }
}

namespace MorningDiary._03_Public
{
    /// <summary>
    /// 系统名称： MacroDefine.cs
    /// 功能描述：常量定义
    /// </summary>
    class MacroDefine
    {
        /// <summary>
        /// 八个日记项的默认内容（空白日记）
        /// </summary>
        public static readonly string[] g_strDefaultContentArray = { "", "", "", "", "", "", "", "" };
    }
}

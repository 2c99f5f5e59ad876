/*
 * Strips markup from an HTML string and leaves entities encoded for the caller to decode. Comments
 * and script or style blocks are removed together with their content first; then every other tag
 * is removed.
 */
using System.Text.RegularExpressions;

namespace CaltaTia.BasePublic
{
    /// <summary>
    /// 系统名称： HtmlExtract.cs
    /// 功能描述：提取HTML字符串中的文本（去掉标签、注释、脚本和样式，实体照原样保留）
    /// </summary>
    public class HtmlExtract
    {
        private string _strHtml;

        public HtmlExtract(string strHtml)
        {
            _strHtml = strHtml == null ? "" : strHtml;
        }

        /// <summary>
        /// 提取文本："&lt;P&gt;早&lt;B&gt;起&lt;/B&gt;&lt;/P&gt;" 得到 "早起"
        /// </summary>
        public string ExtractText()
        {
            // Singleline lets .*? span lines, and \1 makes <script> end only at </script>. The
            // lazy match keeps two comments from swallowing the text between them.
            string strText = Regex.Replace(_strHtml, @"<!--.*?-->|<(script|style)\b.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return Regex.Replace(strText, @"<[^>]*>", "");
        }
    }
}

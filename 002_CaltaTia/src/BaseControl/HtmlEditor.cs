/*
 * Edits HTML content as plain text in a docked multiline TextBox. Setting Text turns line-break
 * and paragraph-end tags into newlines, strips the remaining markup with HtmlExtract, and decodes
 * the entities. Reading Text escapes each line and joins the lines with <BR>. Modified compares
 * the current Text with the snapshot taken by SetLastText, and key presses in the box are passed
 * on through PreviewKeyDownEvent.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CaltaTia.BasePublic;

namespace CaltaTia.BaseControl
{
    /// <summary>
    /// 系统名称： HtmlEditor.cs
    /// 功能描述：HTML编辑器。Mono 下 WebBrowser 没有引擎，这里用多行文本框显示 HTML 的文本，
    /// 取回 Text 时把输入的文本转成 HTML（&amp;、&lt;、&gt; 转成实体，换行转成 &lt;BR&gt;）
    /// </summary>
    public class HtmlEditor : UserControl
    {
        #region 事件
        public delegate void PreviewKeyDownHandler(object sender, PreviewKeyDownEventArgs e);
        /// <summary>
        /// 编辑框内按键（如 Ctrl+S）
        /// </summary>
        public event PreviewKeyDownHandler PreviewKeyDownEvent;
        #endregion

        #region 字段
        private TextBox _txtContent = new TextBox();
        /// <summary>
        /// 最后一次保存的内容 用于判断内容是否修改
        /// </summary>
        private string _strLastText = "";
        private bool _bEditModel = false;
        #endregion

        public HtmlEditor()
        {
            _txtContent.Multiline = true;
            _txtContent.AcceptsReturn = true;
            _txtContent.ScrollBars = ScrollBars.Vertical;
            _txtContent.BorderStyle = BorderStyle.None;
            _txtContent.Dock = DockStyle.Fill;
            _txtContent.PreviewKeyDown += new PreviewKeyDownEventHandler(_txtContent_PreviewKeyDown);
            Controls.Add(_txtContent);
        }

        void _txtContent_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (PreviewKeyDownEvent != null)
            {
                // The editor itself, not the inner TextBox, is passed as the sender.
                PreviewKeyDownEvent(this, e);
            }
        }

        #region 属性
        /// <summary>
        /// HTML内容：设置时显示其文本（&lt;BR&gt;、&lt;/P&gt; 为换行），取回时为输入文本的HTML
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            get
            {
                string[] arrLines = _txtContent.Lines;
                for (int i = 0; i < arrLines.Length; i++)
                {
                    // & must be replaced first. Otherwise the & in a freshly made &lt; would be
                    // escaped again: "<" would become "&lt;" and then "&amp;lt;".
                    arrLines[i] = arrLines[i].Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
                }
                // Lines "a<b" and "c" give "a&lt;b<BR>c".
                return String.Join("<BR>", arrLines);
            }
            set
            {
                // Breaks become newlines before the tags are stripped; otherwise ExtractText would
                // drop <br> and leave no newline. The pattern matches <br>, <br/>, <BR /> and
                // </p>, and null is treated as empty.
                string strHtml = Regex.Replace(value == null ? "" : value, @"<br\s*/?>|</p\s*>", "\r\n", RegexOptions.IgnoreCase);
                // Entities are decoded only after the tags are removed, so a decoded &lt; is never
                // taken for a tag. For example, "a&lt;b<BR>c" shows as the lines "a<b" and "c".
                _txtContent.Text = WebUtility.HtmlDecode(new HtmlExtract(strHtml).ExtractText());
            }
        }

        /// <summary>
        /// 内容在最后一次 SetLastText 之后是否修改
        /// </summary>
        [Browsable(false)]
        public bool Modified
        {
            // Both sides are getter output. After Text is set, Modified is true until SetLastText
            // runs, even if the user edits nothing.
            get { return !Text.Equals(_strLastText); }
        }

        /// <summary>
        /// 编辑模式：文本框始终可以输入，这里只记录该值
        /// </summary>
        public bool EditModel
        {
            get { return _bEditModel; }
            set { _bEditModel = value; }
        }
        #endregion

        /// <summary>
        /// 记录当前内容为最后保存的内容
        /// </summary>
        public void SetLastText()
        {
            _strLastText = Text;
        }
    }
}

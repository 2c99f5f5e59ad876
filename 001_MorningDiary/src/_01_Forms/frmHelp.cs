/*
 * Shows the help page in an embedded browser. It turns a close by the user into a hide, so one
 * instance can be reused and reloaded through LoadHelpWeb.
 */
using System;
using CaltaTia.BaseForm;

namespace MorningDiary._01_Forms
{
    public partial class frmHelp : frmBase
    {
        /// <summary>
        /// 帮助主页的地址
        /// </summary>
        public const string HELP_URL = "http://www.diaryhost.example/MorningDiary/Help.html";

        public frmHelp()
        {
            InitializeComponent();
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmHelp_FormClosing);
        }

        #region 主界面只创建一次帮助窗体 关闭时只隐藏
        void frmHelp_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only a close by the user is cancelled; closes for other reasons, such as application
            // exit, go through.
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
        #endregion

        public void LoadHelpWeb()
        {
            webHelp.Navigate(HELP_URL);
        }
    }
}

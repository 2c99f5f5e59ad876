/*
 * Checks the user name and password. On success it hides itself and shows the diary window,
 * creating a new one when none exists or the old one was disposed.
 */
using System;
using System.Windows.Forms;
using CaltaTia.BaseForm;

namespace MorningDiary._01_Forms
{
    public partial class frmLogin : frmBase
    {
        public frmLogin()
        {
            InitializeComponent();
        }

        #region 登录 打开日记主界面
        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (!TB_SystemConfig.CheckUserPassword(txtUserName.Text.Trim(), txtPassword.Text))
            {
                MessageBox.Show("用户名或密码错误！", "晨间日记");
                txtPassword.Focus();
                return;
            }
            txtPassword.Text = "";
            GlobalDefine.g_bReLogin = false;
            if (GlobalDefine.objDiaryForm == null || GlobalDefine.objDiaryForm.IsDisposed)
            {
                GlobalDefine.objDiaryForm = new frmMorningDiary();
            }
            // Hiding rather than closing keeps the application alive, since this is the form
            // Application.Run waits on; the Quit button closes it and so ends the program.
            this.Hide();
            GlobalDefine.objDiaryForm.Show();
            GlobalDefine.objDiaryForm.BringToFront();
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}

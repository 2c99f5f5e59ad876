/*
 * Lets the user change the login name and password: the save handler checks the old credentials,
 * validates the new ones, writes both into the system configuration and reloads the shared config
 * cache in GlobalDefine.
 */
using System;
using System.Windows.Forms;
using CaltaTia.BaseForm;

namespace MorningDiary._01_Forms
{
    public partial class frmLoginMng : frmBase
    {
        public frmLoginMng()
        {
            InitializeComponent();
        }

        #region 修改登录用户名和密码
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The old name is trimmed but the password is compared as typed, the same way the new
            // values are stored below.
            if (!TB_SystemConfig.CheckUserPassword(txtOldUserName.Text.Trim(), txtOldPassword.Text))
            {
                MessageBox.Show("原用户名或密码错误！", "晨间日记");
                txtOldPassword.Focus();
                return;
            }
            if (txtNewUserName.Text.Trim().Equals(""))
            {
                MessageBox.Show("新用户名不能为空！", "晨间日记");
                txtNewUserName.Focus();
                return;
            }
            // Only equality is checked, so an empty new password passes when both boxes are empty.
            if (!txtNewPassword.Text.Equals(txtNewPassword2.Text))
            {
                MessageBox.Show("两次输入的新密码不一致！", "晨间日记");
                txtNewPassword2.Focus();
                return;
            }
            // The || short-circuits, so the password is written only after the user name write
            // succeeds.
            if (!TB_SystemConfig.SetSystemConfig(TB_SystemConfig.Item_UserName, txtNewUserName.Text.Trim())
                || !TB_SystemConfig.SetSystemConfig(TB_SystemConfig.Item_Password, txtNewPassword.Text))
            {
                MessageBox.Show("修改登录用户名和密码失败！", "晨间日记");
                return;
            }
            // Reload the cache so later config reads see the new values.
            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
            MessageBox.Show("登录用户名和密码修改成功！", "晨间日记");
            this.Close();
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}

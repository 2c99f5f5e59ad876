/*
 * Shows and saves a free-text habits note stored as one system config entry. The form is kept
 * alive by hiding rather than closing; LoadHabits refreshes it from the GlobalDefine cache, and
 * SetSaveVisible controls whether it can be saved.
 */
using System;
using System.Windows.Forms;
using CaltaTia.BaseForm;

namespace MorningDiary._01_Forms
{
    public partial class frmMyHabits : frmBase
    {
        /// <summary>
        /// 我的习惯保存为一个系统配置项
        /// </summary>
        public const string Item_MyHabits = "Item_MyHabits";

        public frmMyHabits()
        {
            InitializeComponent();
            this.FormClosing += new FormClosingEventHandler(frmMyHabits_FormClosing);
        }

        #region 主界面只创建一次习惯窗体 关闭时只隐藏
        void frmMyHabits_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close becomes Hide; other close reasons, such as application shutdown,
            // still close the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
        #endregion

        #region 加载、保存我的习惯
        public void LoadHabits()
        {
            txtHabits.Text = "";
            // A missing key leaves the box empty.
            if (GlobalDefine.g_hasSystemConfig.ContainsKey(Item_MyHabits))
            {
                txtHabits.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig[Item_MyHabits]);
            }
        }

        public void SetSaveVisible(bool isVisible)
        {
            btnSave.Visible = isVisible;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!TB_SystemConfig.SetSystemConfig(Item_MyHabits, txtHabits.Text))
            {
                MessageBox.Show("保存我的习惯失败！", "我的习惯");
                return;
            }
            // Refresh the cache so the next LoadHabits shows the saved text.
            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
            MessageBox.Show("我的习惯保存成功！", "我的习惯");
        }
        #endregion
    }
}

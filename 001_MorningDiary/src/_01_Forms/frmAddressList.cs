/*
 * Lets the user search, add, edit and delete contacts in a grid. Every load goes through
 * LoadAddressList, which rebinds the grid and clears the selected contact, so edit and delete act
 * only on a row clicked after the latest load. A row click copies that contact into the text boxes
 * and keeps it as the current object. SetAddress validates the boxes and copies them back before
 * Insert or Update, and each successful change reloads with a fresh, unset condition.
 */
using System;
using System.Windows.Forms;
using CaltaTia.BaseForm;
using CaltaTia.BasePublic;
using MorningDiary._02_DBObject;

namespace MorningDiary._01_Forms
{
    public partial class frmAddressList : frmBase
    {
        /// <summary>
        /// 列表中单击选中的联系人 修改和删除对它操作
        /// </summary>
        private TB_AddressList _objCurAddress = null;

        public frmAddressList()
        {
            InitializeComponent();
            // Columns are bound through the DataPropertyName values set in the designer, so
            // auto-generation is turned off to stop extra columns appearing for other properties.
            dgvAddressList.AutoGenerateColumns = false;
            //通讯录表在打开时创建
            TB_AddressList.CreateTable();
            // The table has to exist before the first query, so CreateTable runs before this first
            // load.
            LoadAddressList(new TB_AddressList.SearchCondition());
        }

        #region 查询通讯录
        private void LoadAddressList(TB_AddressList.SearchCondition objSearch)
        {
            _objCurAddress = null;
            dgvAddressList.DataSource = TB_AddressList.GetAddressList(objSearch);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            TB_AddressList.SearchCondition objSearch = new TB_AddressList.SearchCondition();
            // Remark has a box but is not part of the search condition.
            objSearch.Name = txtName.Text.Trim();
            objSearch.Identity = txtIdentity.Text.Trim();
            objSearch.Phone = txtPhone.Text.Trim();
            objSearch.Address = txtAddress.Text.Trim();
            LoadAddressList(objSearch);
        }

        private void dgvAddressList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the column header row gives -1, which must not be used to index the list.
            if (e.RowIndex < 0)
            {
                return;
            }
            // The cast works only if GetAddressList returns a SortableBindingList of
            // TB_AddressList; the row index goes straight into that list.
            _objCurAddress = ((SortableBindingList<TB_AddressList>)dgvAddressList.DataSource)[e.RowIndex];
            txtName.Text = _objCurAddress.Name;
            txtIdentity.Text = _objCurAddress.Identity;
            txtPhone.Text = _objCurAddress.Phone;
            txtAddress.Text = _objCurAddress.Address;
            txtRemark.Text = _objCurAddress.Remark;
        }
        #endregion

        #region 新增、修改、删除联系人
        private bool SetAddress(TB_AddressList objAddress)
        {
            // Only the name is required; the other fields may be empty after trimming.
            if (txtName.Text.Trim().Equals(""))
            {
                MessageBox.Show("姓名不能为空！", "通讯录");
                txtName.Focus();
                return false;
            }
            objAddress.Name = txtName.Text.Trim();
            objAddress.Identity = txtIdentity.Text.Trim();
            objAddress.Phone = txtPhone.Text.Trim();
            objAddress.Address = txtAddress.Text.Trim();
            objAddress.Remark = txtRemark.Text.Trim();
            return true;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            TB_AddressList objAddress = new TB_AddressList();
            if (!SetAddress(objAddress))
            {
                return;
            }
            if (!objAddress.Insert())
            {
                MessageBox.Show("新增联系人失败！", "通讯录");
                return;
            }
            LoadAddressList(new TB_AddressList.SearchCondition());
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (_objCurAddress == null)
            {
                MessageBox.Show("请先在列表中选择联系人！", "通讯录");
                return;
            }
            // SetAddress writes onto the selected object itself, which is the same instance that
            // is bound to the grid row.
            if (!SetAddress(_objCurAddress))
            {
                return;
            }
            if (!_objCurAddress.Update())
            {
                MessageBox.Show("修改联系人失败！", "通讯录");
                return;
            }
            LoadAddressList(new TB_AddressList.SearchCondition());
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (_objCurAddress == null)
            {
                MessageBox.Show("请先在列表中选择联系人！", "通讯录");
                return;
            }
            // Any answer but Yes leaves the contact in place.
            if (MessageBox.Show("确定删除联系人[" + _objCurAddress.Name + "]吗？", "通讯录", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            if (!_objCurAddress.Delete())
            {
                MessageBox.Show("删除联系人失败！", "通讯录");
                return;
            }
            LoadAddressList(new TB_AddressList.SearchCondition());
        }
        #endregion
    }
}

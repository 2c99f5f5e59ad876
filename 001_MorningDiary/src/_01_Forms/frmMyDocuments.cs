/*
 * Edits a list of TB_Inspiration documents: the grid shows search results, clicking a row loads it
 * into the title, tags and HTML editor, and new, save and delete act on the open document.
 * _objCurDocument marks which record is open, null meaning an unsaved new one, while the last-text
 * fields and the editor's snapshot hold the baseline IsEdit compares against. CheckUpdated runs
 * before switching rows, starting a new document and closing, so edits are saved, discarded or the
 * action is cancelled.
 */
using System;
using System.Windows.Forms;
using CaltaTia.BaseForm;
using CaltaTia.BasePublic;
using MorningDiary._02_DBObject;

namespace MorningDiary._01_Forms
{
    public partial class frmMyDocuments : frmBase
    {
        /// <summary>
        /// 正在编辑的文档 为null时是尚未保存的新文档
        /// </summary>
        private TB_Inspiration _objCurDocument = null;
        /// <summary>
        /// Baseline title and tags from the last load or save; SetLastText refreshes them.
        /// </summary>
        private string _strLastTitle = "";
        private string _strLastTags = "";

        public frmMyDocuments()
        {
            InitializeComponent();
            // Only the designer's Title and UpdateTime columns bind, through their
            // DataPropertyName.
            dgvDocuments.AutoGenerateColumns = false;
            // Index 0 is the first combo item, so the first search is by title.
            cboSearchType.SelectedIndex = 0;
            this.FormClosing += new FormClosingEventHandler(frmMyDocuments_FormClosing);
            htxtContent.PreviewKeyDownEvent += new CaltaTia.BaseControl.HtmlEditor.PreviewKeyDownHandler(htxtContent_PreviewKeyDownEvent);
            // Fill the list, then open a blank new document, which also sets the baseline so
            // IsEdit starts false.
            LoadDocuments();
            ShowDocument(null);
        }

        #region 文档是否已修改
        /// <summary>
        /// 标题、标签或内容已修改而未保存
        /// </summary>
        public bool IsEdit
        {
            get
            {
                return htxtContent.Modified || !txtTitle.Text.Equals(_strLastTitle) || !txtTags.Text.Equals(_strLastTags);
            }
        }

        /// <summary>
        /// 文档已修改时询问是否保存：Yes 保存，No 放弃修改，Cancel 调用者停止操作
        /// </summary>
        public DialogResult CheckUpdated()
        {
            if (!IsEdit)
            {
                return DialogResult.None;
            }
            DialogResult dr = MessageBox.Show("我的文档内容已有修改，是否保存？", "我的文档", MessageBoxButtons.YesNoCancel);
            // A failed save becomes Cancel so the caller does not throw the edits away.
            if (dr == DialogResult.Yes && !SaveDocumentToDB())
            {
                return DialogResult.Cancel;
            }
            if (dr == DialogResult.No)
            {
                // No reloads the open document, or a blank one, from its object, discarding the
                // edits in the controls and resetting the baseline.
                ShowDocument(_objCurDocument);
            }
            return dr;
        }
        #endregion

        #region 显示、查询文档
        private void ShowDocument(TB_Inspiration objDocument)
        {
            // The field is set before null is swapped for a blank object, so a new document keeps
            // _objCurDocument null and is inserted on save.
            _objCurDocument = objDocument;
            if (objDocument == null)
            {
                objDocument = new TB_Inspiration();
            }
            txtTitle.Text = objDocument.Title;
            txtTags.Text = objDocument.Tags;
            htxtContent.Text = objDocument.HtmlContent;
            SetLastText();
        }

        private void SetLastText()
        {
            _strLastTitle = txtTitle.Text;
            _strLastTags = txtTags.Text;
            htxtContent.SetLastText();
        }

        private void LoadDocuments()
        {
            TB_Inspiration.SearchCondition objSearch = new TB_Inspiration.SearchCondition();
            // The combo items are in the order title, tags, content; the trimmed text fills only
            // the matching condition field.
            switch (cboSearchType.SelectedIndex)
            {
                case 0:
                    objSearch.Title = txtSearch.Text.Trim();
                    break;
                case 1:
                    objSearch.Tags = txtSearch.Text.Trim();
                    break;
                default:
                    objSearch.HtmlContent = txtSearch.Text.Trim();
                    break;
            }
            dgvDocuments.DataSource = TB_Inspiration.SearchDataList(objSearch);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            LoadDocuments();
        }

        private void dgvDocuments_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks have RowIndex -1.
            if (e.RowIndex < 0)
            {
                return;
            }
            // Rows map by index into the list SearchDataList returned and the grid is bound to.
            TB_Inspiration objSelect = ((SortableBindingList<TB_Inspiration>)dgvDocuments.DataSource)[e.RowIndex];
            // Clicking the open document again does nothing, so no save prompt appears.
            if (_objCurDocument != null && _objCurDocument.InspirationID == objSelect.InspirationID)
            {
                return;
            }
            if (CheckUpdated() == DialogResult.Cancel)
            {
                return;
            }
            ShowDocument(objSelect);
        }
        #endregion

        #region 新建、保存、删除文档
        private void btnNew_Click(object sender, EventArgs e)
        {
            if (CheckUpdated() == DialogResult.Cancel)
            {
                return;
            }
            ShowDocument(null);
            txtTitle.Focus();
        }

        /// <summary>
        /// 保存正在编辑的文档 新文档新增，已有文档更新
        /// </summary>
        public bool SaveDocumentToDB()
        {
            // An existing document is edited in place; otherwise a fresh object is filled and
            // inserted.
            TB_Inspiration objDocument = _objCurDocument ?? new TB_Inspiration();
            objDocument.Title = txtTitle.Text.Trim();
            objDocument.Tags = txtTags.Text.Trim();
            objDocument.HtmlContent = htxtContent.Text;
            objDocument.UpdateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            objDocument.UpdateCount++;
            bool isOK;
            if (_objCurDocument == null)
            {
                // A new document's creation time equals its first update time.
                objDocument.CreateTime = objDocument.UpdateTime;
                isOK = objDocument.Insert();
            }
            else
            {
                isOK = objDocument.Update();
            }
            if (!isOK)
            {
                MessageBox.Show("保存文档失败！", "我的文档");
                return false;
            }
            // From now on the document counts as existing, so the next save updates it; the
            // baseline and list are refreshed to match.
            _objCurDocument = objDocument;
            SetLastText();
            LoadDocuments();
            return true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveDocumentToDB();
        }

        void htxtContent_PreviewKeyDownEvent(object sender, PreviewKeyDownEventArgs e)
        {
            // Ctrl+S in the editor saves like the save button.
            if (e.Control && e.KeyCode == Keys.S)
            {
                SaveDocumentToDB();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (_objCurDocument == null)
            {
                MessageBox.Show("请先在列表中选择文档！", "我的文档");
                return;
            }
            if (MessageBox.Show("确定删除文档[" + _objCurDocument.Title + "]吗？", "我的文档", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            if (!_objCurDocument.Delete())
            {
                MessageBox.Show("删除文档失败！", "我的文档");
                return;
            }
            // Clear the editor to a blank new document, then refresh the list.
            ShowDocument(null);
            LoadDocuments();
        }
        #endregion

        void frmMyDocuments_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel from the prompt, or from a failed save, keeps the form open.
            if (CheckUpdated() == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }
    }
}

/*
 * Extends the grid control in two ways: it draws column headers as merged cells several rows deep,
 * laid out by a tree of nodes, and it lets the user move one row by dragging it onto another. For
 * headers, the leaves of the HeaderTreeView tree are collected left to right so that leaf i stands
 * for column i. Each header cell paints its leaf and, if that leaf is a first child, climbs up to
 * paint its ancestors across the summed widths of their columns. ColumnDeep sets how many header
 * rows there are. A left-button move starts a drag that carries the row, the drop removes the row
 * and reinserts it at the row under the pointer, and the RowDragged flag tells the selection
 * handler to leave the current cell alone for the selection change this causes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CaltaTia.Log;

namespace CaltaTia.BaseControl
{
    /// <summary>
    /// 提供一个DataGridView控件,自定义列表头样式并可单行拖动
    /// </summary>
    public class HeaderUnitView : DataGridView
    {        
        #region 公开委托
        /// <summary>
        /// 行拖动委托
        /// </summary>
        public delegate void RowDragHandler();
        /// <summary>
        /// 行拖动前事件
        /// </summary>
        public event RowDragHandler BeforeRowDragEvent;
        /// <summary>
        /// 行拖动后事件
        /// </summary>
        public event RowDragHandler AfterRowDragEvent;
        #endregion

        #region 公开属性
        /// <summary>
        /// 获取或设置是否可以拖动行
        /// </summary>
        public bool AllowDragRow
        {
            get { return _blnAllowDragRow; }
            set { _blnAllowDragRow = value; }
        }
        /// <summary>
        /// 获取或设置是否停掉行拖动功能
        /// </summary>
        public bool StopDragRow
        {
            get { return _blnStopDragRow; }
            set { _blnStopDragRow = value; }
        }
        /// <summary>
        /// 获取或设置是否已更改了行次序
        /// </summary>
        public bool RowDragged
        {
            get { return _blnRowDragged; }
            set { _blnRowDragged = value; }
        }
        #endregion

        #region 非公开属性与字段
        /// <summary>
        /// Leaf header nodes in display order. The list is rebuilt on every read of
        /// NadirColumnList, then read by GetColumnListNodeIndex to map a leaf to its column index.
        /// </summary>
        private ArrayList _columnList = new ArrayList();
        private TreeView _objColumnTreeView = null;
        /// <summary>
        /// Height in pixels of one header row; the whole header height is this times _columnDeep.
        /// </summary>
        private int _cellHeight = 17;
        private int _columnDeep = 1;
        private int selectionIdx = 0;
        private bool _blnStopDragRow = false;
        /// <summary>
        /// Dragging works only when _blnAllowDragRow is true and _blnStopDragRow is false, and
        /// every drag handler checks both.
        /// </summary>
        private bool _blnAllowDragRow = false;
        private bool _blnRowDragged = false;
        #endregion

        #region 公开属性

        /// <summary>
        /// 设置或获得HeaderUnitView控件合并表头树的深度
        /// </summary>
        [Description("设置或获得合并表头树的深度")]
        public int ColumnDeep
        {
            get
            {
                // With no columns the depth reads as 1, and the set depth is kept. Reading the
                // property also resets ColumnHeadersHeight, e.g. depth 3 gives 17 * 3 = 51 pixels.
                int nColumnDeep = _columnDeep;
                if (this.Columns.Count == 0)
                    nColumnDeep = 1;                
                this.ColumnHeadersHeight = _cellHeight * nColumnDeep;
                return nColumnDeep;
            }
            set
            {
                // Values below 1 are clamped to 1, so the header always has at least one row.
                if (value < 1)
                    _columnDeep = 1;
                else
                    _columnDeep = value;
                this.ColumnHeadersHeight = _cellHeight * _columnDeep;
            }
        }
        /// <summary>
        /// 设置或获得HeaderUnitView控件的节点树
        /// </summary>
        [Description("设置合并式单元格绘制的所需要的节点对象")]
        public TreeView HeaderTreeView
        {
            get { return _objColumnTreeView; }
            set { _objColumnTreeView = value; }
        }

        /// <summary>
        /// 返回深度为_columnDeep的树桩对象列表,这些树桩对象代表了绘制表头所需的树型节点
        /// </summary>
        public ArrayList NadirColumnList
        {
            get
            {
                // Returns null when no tree is set or the tree has no nodes. OnCellPainting then
                // leaves header drawing to the base class.
                if (_objColumnTreeView == null)
                    return null;
                if (_objColumnTreeView.Nodes == null)
                    return null;
                if (_objColumnTreeView.Nodes.Count == 0)
                    return null;
                _columnList.Clear();
                // The walk starts at the first root and also moves across sibling roots, so the
                // leaves of every root are collected.
                GetNadirColumnNodes(_columnList, _objColumnTreeView.Nodes[0], false);
                return _columnList;
            }
        }

        #endregion

        #region 公开方法

        /// <summary>
        /// 绘制节点node相应的合并表头单元格
        /// </summary>
        /// <param name="node">树形节点对象</param>
        /// <param name="e">DataGridView的单元格绘制的事件参数.</param>
        /// <param name="level">从下往上绘制的层数.</param>
        public void PaintUnitHeader(TreeNode node, DataGridViewCellPaintingEventArgs e, int level)
        {
            // The level counter only limits the climb toward the root; drawing positions come from
            // node.Level, the node's zero-based depth.
            if (level == 0) return;

            SolidBrush objFRBrush = new SolidBrush(this.GridColor);
            SolidBrush objFillBrush = new SolidBrush(e.CellStyle.BackColor);
            Pen objBorderPen = new Pen(objFRBrush);
            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Center;
            int unitWidth = GetUnitHeaderWidth(node);
            RectangleF cellRect;
            // A leaf stretches from its own row down to the bottom of the header, while an inner
            // node takes one row. With depth 2 and 17-pixel rows, a leaf at Level 1 starts 17
            // pixels down and is 16 high, and a leaf at Level 0 starts at the top and is 33 high.
            // The minus one leaves room for the border lines.
            if (node.Nodes.Count == 0)
            {
                cellRect = new Rectangle(e.CellBounds.Left, e.CellBounds.Top + node.Level * _cellHeight,
                    unitWidth - 1, _cellHeight * (_columnDeep - node.Level) - 1);                              
            }
            else
            {
                cellRect = new Rectangle(e.CellBounds.Left, e.CellBounds.Top + node.Level * _cellHeight,
                    unitWidth - 1, _cellHeight - 1);                
            }
            e.Graphics.FillRectangle(objFillBrush, cellRect);
            // Only the bottom and right edges are drawn, so neighbouring cells share a single
            // line.
            e.Graphics.DrawLine(objBorderPen, cellRect.Left, cellRect.Bottom, cellRect.Right, cellRect.Bottom);
            e.Graphics.DrawLine(objBorderPen, cellRect.Right, cellRect.Top, cellRect.Right, cellRect.Bottom);
            // The text is centred by subtracting half of its measured size from the centre of the
            // rectangle.
            e.Graphics.DrawString(node.Text, this.Font, Brushes.Black, cellRect.Left + cellRect.Width / 2 -
                e.Graphics.MeasureString(node.Text, this.Font).Width / 2 - 1 ,
                cellRect.Top + cellRect.Height / 2 -
                e.Graphics.MeasureString(node.Text, this.Font).Height /  2);
            objBorderPen.Dispose();
            objFillBrush.Dispose();
            objFRBrush.Dispose();
            strFormat.Dispose();

            // Only a first child draws its parent, so a merged parent is painted once, from its
            // leftmost child's column, across the summed width of all its children. For A with
            // children B and C, B's cell paints B and then A, while C's cell paints only C.
            if (node.PrevNode == null)
                if (node.Parent != null) 
                    PaintUnitHeader(node.Parent, e, level - 1);
        }

        /// <summary>
        /// 计算节点node相应列的宽度
        /// </summary>
        /// <param name="node">树形节点对象</param>
        /// <returns>返回node相应列的宽度</returns>
        private int GetUnitHeaderWidth(TreeNode node)
        {
            int nWidth = 0;
            // A leaf's width is its column's width (0 for a hidden column), found through the
            // leaf's position in _columnList, and an inner node sums its children recursively. So
            // _columnList must already be filled, which NadirColumnList does just before painting.
            if (node.Nodes == null || node.Nodes.Count == 0)
            {
                DataGridViewColumn objColumn = Columns[GetColumnListNodeIndex(node)];
                return objColumn.Visible ? objColumn.Width : 0;
            }

            for ( int i = 0; i <= node.Nodes.Count - 1; i++)
            {
                nWidth += GetUnitHeaderWidth(node.Nodes[i]);
            }

            return nWidth;
        }
        /// <summary>
        /// 得到列的索引
        /// </summary>
        /// <param name="node">树形节点</param>
        /// <returns>返回节点的索引</returns>
        private int GetColumnListNodeIndex(TreeNode node)
        {
            int nIdx = 0;
            // Linear search by equality; returns -1 when the node is not in the current leaf list.
            for (int i = 0; i <= _columnList.Count - 1; i++)
            {
                if ((_columnList[i] as TreeNode).Equals(node))
                    return nIdx;
                nIdx++;
            }
            return -1;
        }
        /// <summary>
        /// 获得合并表头树的最底层节点列表
        /// </summary>
        /// <param name="alList">用于获得最底层节点列表的引用列表.</param>
        /// <param name="node">当前节点</param>
        /// <param name="isChecked">是否已经进行过检查</param>
        private void GetNadirColumnNodes(ArrayList alList, TreeNode node, bool isChecked)
        {
            // isChecked false means the node is being entered: go down to its first child, or, for
            // a leaf, record it and move to its next sibling or back up to its parent. For roots
            // A(B, C) and D the list becomes B, C, D, matching columns 0, 1 and 2.
            if (!isChecked)
            {
                if (node.FirstNode == null)//当前节点的第一个节点为空
                {
                    alList.Add(node);
                    if (node.NextNode != null)
                    {
                        GetNadirColumnNodes(alList, node.NextNode, false);
                    }
                    else//node.NextNode == null
                    {
                        if (node.Parent != null)
                        {
                            GetNadirColumnNodes(alList, node.Parent, true);
                        }
                        else//node.Parent == null
                        {
                            return;
                        }
                    }
                }
                else//node.FirstNode != null
                {
                    if (node.FirstNode != null)//为第一次进入此过程,需先检查第一个节点
                    {
                        GetNadirColumnNodes(alList, node.FirstNode, false);
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else//检查孩子节点及其兄弟节点均为真时
            {
                // isChecked true means all children of this node are done, so go on to its next
                // sibling or climb further. A root with no next sibling ends the walk.
                if (node.FirstNode == null)
                { 
                    return; 
                }
                if (node.NextNode != null) //检查兄弟节点
                {
                    GetNadirColumnNodes(alList, node.NextNode, false);
                }
                else
                {
                    if (node.Parent != null) //检查父节点
                    {
                        GetNadirColumnNodes(alList, node.Parent, true);
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
        #endregion

        #region 公开方法重载
        /// <summary>
        /// 处理DataGridView控件的CellPainting事件
        /// </summary>
        /// <param name="e">DataGridView的单元格绘制的事件参数</param>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // Row header cells (column index -1) and hidden columns are painted by the base
                // class.
                if (e.ColumnIndex < 0)
                {
                    base.OnCellPainting(e);
                    return;
                }
                if (!Columns[e.ColumnIndex].Visible)
                {
                    base.OnCellPainting(e);
                    return;
                }
                // RowIndex -1 marks a column header cell. Data cells, and header cells when no
                // tree is set, go to the base class like the cells above.
                if (e.RowIndex == -1)
                {
                    if (NadirColumnList != null)
                    {
                        // The leaf at the column's index is that column's header, so the tree's
                        // leaf order must match the column order. Setting Handled stops the
                        // default header drawing.
                        PaintUnitHeader(NadirColumnList[e.ColumnIndex] as TreeNode, e, _columnDeep);
                        e.Handled = true;
                        return;
                    }
                }
                base.OnCellPainting(e);
            }
            catch (Exception ex)
            {
                // Any painting error falls back to base painting and is written to the error log
                // instead of being thrown.
                base.OnCellPainting(e);
                LogInfo.GetInstance().WriteErrorLog(ex.ToString());
                
            }
            
        }
        /// <summary>
        /// 释放分配给此实例使用的任何资源
        /// </summary>
        /// <param name="disposing">为true则释放托管资源和非托管资源;为false则仅释放非托管资源</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The grid disposes the assigned tree view, so it owns that tree once the tree is
                // set; from the finalizer (disposing false) the tree is left to its own.
                if (disposing && this._objColumnTreeView != null)
                {
                    this._objColumnTreeView.Dispose();
                }
            }
            catch { }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 公开构造函数

        /// <summary>
        /// 构造函数,初始化HeaderUnitView的实例
        /// </summary>
        public HeaderUnitView()
        {
            InitializeComponent();
            this.Scroll += new ScrollEventHandler (HeaderUnitView_Scroll);
            this.CellMouseMove += new DataGridViewCellMouseEventHandler(HeaderUnitView_CellMouseMove);
            this.DragDrop += new DragEventHandler(HeaderUnitView_DragDrop);
            this.CellMouseDown += new DataGridViewCellMouseEventHandler(HeaderUnitView_CellMouseDown);
            this.DragEnter += new DragEventHandler(HeaderUnitView_DragEnter);
            this.SelectionChanged += new EventHandler(HeaderUnitView_SelectionChanged);
        }
        #endregion

        #region 非公开事件
        /// <summary>
        /// 拖动进入
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件</param>
        private void HeaderUnitView_DragEnter(object sender, DragEventArgs e)
        {
            // Setting Move is what allows the drop; when dragging is off, Effect stays unchanged
            // and the drop is refused.
            if (!_blnAllowDragRow || _blnStopDragRow)
            {
                return;
            }
            e.Effect = DragDropEffects.Move;
        }
        /// <summary>
        /// 表格点下
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件</param>
        private void HeaderUnitView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!_blnAllowDragRow || _blnStopDragRow)
            {
                return;
            }
            if (e.RowIndex < 0) return;
            selectionIdx = e.RowIndex;
        }
        /// <summary>
        /// 根据屏幕坐标获得所在行的索引
        /// </summary>
        /// <param name="x">屏幕横坐标</param>
        /// <param name="y">屏幕纵坐标</param>
        /// <returns>行索引,找不到则返回-1</returns>
        public int  GetRowFromPoint(int x, int y)
        {
            // Each row's display rectangle is converted to screen coordinates to match the drag
            // point. A row that is not on screen has an empty rectangle and never matches.
            for (int i = 0; i < RowCount; i++)
            {
                Rectangle rec = GetRowDisplayRectangle(i,false);
                Rectangle rec2 = this.RectangleToScreen(rec);
                if (rec2.Contains(x,y))
                {
                    return i;
                }
            }   
            return  -1;
        }
        /// <summary>
        /// 放下行
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件</param>
        private void HeaderUnitView_DragDrop(object sender, DragEventArgs e)
        {
            if (!_blnAllowDragRow || _blnStopDragRow)
            {
                return;
            }
            DataGridViewRow TheRow;
            int  intTarget /*目标的索引值*/;
            int iRowIndex;
            // DragEventArgs X and Y are screen coordinates, which is why GetRowFromPoint compares
            // in screen space.
            intTarget = GetRowFromPoint(e.X, e.Y);
            if (intTarget < 0)
                return;
            if (e.Data.GetDataPresent(typeof(DataGridViewRow)))
            {
                TheRow = (DataGridViewRow)e.Data.GetData(typeof(DataGridViewRow));
                if (TheRow.Index != intTarget)
                {
                    // Set before the row is moved, so the SelectionChanged events raised by the
                    // remove and insert skip their current-cell update; that handler clears the flag.
                    _blnRowDragged = true;
                    // The before and after events fire only when the row really moves to a
                    // different index.
                    if (BeforeRowDragEvent != null)
                    {
                        this.BeforeRowDragEvent();
                    }                    
                    // The old index is kept before removal, and after the move the row now at that
                    // index is deselected. Dragging row 2 to row 5 removes it, shifts rows 3 to 5
                    // up, inserts it at 5 and clears the selection of the row that moved into
                    // position 2.
                    iRowIndex = TheRow.Index;                  
                    this.Rows.Remove(TheRow);
                    this.Rows.Insert(intTarget, TheRow);
                    selectionIdx = intTarget;
                    TheRow.Selected = true;
                    this.Rows[iRowIndex].Selected = false;
                    if (AfterRowDragEvent != null)
                    {
                        this.AfterRowDragEvent();
                    }
                }
            }
        }
        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件</param>
        private void HeaderUnitView_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!_blnAllowDragRow || _blnStopDragRow)
            {
                return;
            }
            // A left-button move over a data row, when the event's click count is below 2, starts
            // the drag with the row itself as the data that DragDrop reads back.
            if (e.Clicks < 2 && e.Button == MouseButtons.Left)
            {
                if (e.RowIndex > -1)
                    this.DoDragDrop(Rows[e.RowIndex], DragDropEffects.Move);
            }
        }
        private void HeaderUnitView_Scroll (object sender,ScrollEventArgs e )
        {
            // Horizontal scrolling repaints the whole control, so the merged headers are drawn
            // again for the columns now in view.
            if (e.ScrollOrientation  == ScrollOrientation.HorizontalScroll)
            {
            this.Refresh () ;
            }

        }
               
        /// <summary>
        /// 选中行改变
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件</param>
        private void HeaderUnitView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Outside a drag, a new row selection moves the current cell to the first visible
                // cell of the first selected row.
                if (!_blnRowDragged && SelectedRows.Count > 0 && !_blnStopDragRow)
                {
                   DataGridViewRow row = SelectedRows[0];
                   int cols = row.Cells.Count;
                   for (int index = 0; index < cols; index++)
                   {
                       if (SelectedRows[0].Cells[index].Visible)
                       {
                           // Mono selects the row again on every CurrentCell set, which raises this event again
                           if (this.CurrentCell != SelectedRows[0].Cells[index])
                               this.CurrentCell = SelectedRows[0].Cells[index];
                           break;
                       }
                   }
                }
            }
            catch { }
            // The flag is cleared on every selection change, so it covers only the first change
            // after a drop.
            _blnRowDragged = false;
        }
        #endregion

        #region 自动生成代码
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}

/*
 * Base window that stretches or shifts each registered control by a fixed percentage of every
 * change in the form's width or height. It also saves the window state when closing and loads it
 * on Load through BasePubfun. Controls are registered through addResizeControl, normally called by
 * a handler of AddResizeControlEvent. The form raises that event on Load or Resize only until the
 * first control is registered. After that, SizeChanged applies each size change to every control's
 * remembered size and position. A separate string table lets screens keep buffered values under
 * prefixed keys.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Printing;
using CaltaTia.BasePublic;

namespace CaltaTia.BaseForm
{
    public partial class frmBase : Form
    {
        #region 事件
        public delegate void ResizeControlHandler();
        /// <summary>
        /// Raised from Load and Resize only while no control has been registered; once a handler
        /// calls addResizeControl, the event is not raised again.
        /// </summary>
        public event ResizeControlHandler AddResizeControlEvent;
        #endregion
        #region 字段
        /// <summary>
        /// Controls visited by the resize pass; the tables below are keyed by Control.Name, so two
        /// registered controls with the same name share one set of entries.
        /// </summary>
        private IList<Control> _lstResizeControls = new List<Control>();
        /// <summary>
        /// Last computed width per control name, stored before rounding and clamping so that the
        /// next change builds on it.
        /// </summary>
        private Hashtable _hasLastWidth = new Hashtable();
        private Hashtable _hasLastHeight = new Hashtable();
        private Hashtable _hasLastX = new Hashtable();
        private Hashtable _hasLastY = new Hashtable();
        private Hashtable _hasResizePercentX = new Hashtable();  // 调整控件的宽度百分比
        private Hashtable _hasResizePercentY = new Hashtable();  // 调整控件的高度百分比
        private Hashtable _hasMovePercentX = new Hashtable();    // 移动控件的宽度百分比
        private Hashtable _hasMovePercentY = new Hashtable();    // 移动控件的高度百分比
        /// <summary>
        /// Set by the first addResizeControl call; once it is true, AddResizeControlEvent is never
        /// raised again.
        /// </summary>
        private bool _bIsAddResizeControl = false;
        /// <summary>
        /// Form size at the last registration or size change; the next change is measured from it.
        /// </summary>
        private int _nPreFormWidth;
        private int _nPreFormHeith;

        /// <summary>
        /// 是否自动加载窗体的大小位置状态
        /// </summary>
        public bool AutoLoadFormStatus = true;
        /// <summary>
        /// 是否自动加载窗体的位置
        /// </summary>
        public bool AutoLoadFormPosition = true;
        /// <summary>
        /// 是否已加载
        /// </summary>
        private bool _bIsLoaded = true;
        /// <summary>
        /// 保存缓冲的数据
        /// </summary>
       private  Hashtable _hasSaveBufferData = new Hashtable();
        #endregion
        #region 属性
        /// <summary>
        /// 保存缓冲的数据
        /// </summary>

        public Hashtable SaveBufferData
        {
            get
            {
                return _hasSaveBufferData;
            }
            // Replaces the whole table, and all buffer methods then work on the new one.
            set
            {
                _hasSaveBufferData = value;
            }
        }
        #endregion

        #region 构造函数
        public frmBase()
        {
            InitializeComponent();

            //窗体调整大小事件及窗体关闭前事件
            this.Resize += new EventHandler(frmBase_Resize);
            FormClosing += new FormClosingEventHandler(frmBase_FormClosing);
            //窗体大小改变事件
            this.SizeChanged += new EventHandler(frmBase_SizeChanged);
        }
        #endregion

        #region 方法

        #region 调整扩展方法
        #region 窗体可以整体自动缩放方法
        /// <summary>
        /// 添加调整大小的控件
        /// </summary>
        /// <param name="objControl">需要调整的控件</param>
        /// <param name="rsType">调整方式</param>
        /// <param name="nPercent">调整百分比：动态调整控件占窗体的百分比</param>
        public void addResizeControl(Control objControl, ResizeType rsType, double nPercent)
        {
            // 为了防止 初始化的时候被调用过多次导致数据错误，这里初步判断，一样的值就略过
            if (!_lstResizeControls.Contains(objControl))
            {
                // A control that is already listed is not added again, so repeat calls only update
                // its percentages.
                _lstResizeControls.Add(objControl);
            }

            // Taking the current form size as the baseline means that only size changes after this
            // call move the controls.
            _nPreFormHeith = this.Height;
            _nPreFormWidth = this.Width;
            _bIsAddResizeControl = true;  // 这句一定要放到计算前一宽高的后面
            String strName = objControl.Name;
            // 暂存控件当前的高、宽和位置：窗体大小改变时重新计算控件大小使用
            if (!_hasLastHeight.ContainsKey(strName))
            {
                // Starting values are stored only at first registration; later calls keep the
                // values the resize pass has been updating.
                _hasLastHeight.Add(strName, objControl.Height);
            }
            if (!_hasLastWidth.ContainsKey(strName))
            {
                _hasLastWidth.Add(strName, objControl.Width);
            }
            if (!_hasLastX.ContainsKey(strName))
            {
                _hasLastX.Add(strName, objControl.Left);
            }
            if (!_hasLastY.ContainsKey(strName))
            {
                _hasLastY.Add(strName, objControl.Top);
            }

            // 保存宽度百分比的记录
            if ((rsType == ResizeType.ResizeX) || (rsType == ResizeType.ResizeXY))
            {
                // A later call replaces the percentage for the same kind only, so a second call
                // with another ResizeType adds that kind instead of removing the first.
                if (_hasResizePercentX.ContainsKey(strName))
                {
                    _hasResizePercentX.Remove(strName);
                }
                _hasResizePercentX.Add(strName, nPercent);
            }
            // 保存高度百分比的记录
            if ((rsType == ResizeType.ResizeY) || (rsType == ResizeType.ResizeXY))
            {
                if (_hasResizePercentY.ContainsKey(strName))
                {
                    _hasResizePercentY.Remove(strName);
                }
                _hasResizePercentY.Add(strName, nPercent);
            }
            // 保存水平移动的百分比
            if ((rsType == ResizeType.MoveX) || (rsType == ResizeType.MoveXY))
            {
                if (_hasMovePercentX.ContainsKey(strName))
                {
                    _hasMovePercentX.Remove(strName);
                }
                _hasMovePercentX.Add(strName, nPercent);
            }
            // 保存垂直移动的百分比 
            if ((rsType == ResizeType.MoveY) || (rsType == ResizeType.MoveXY))
            {
                if (_hasMovePercentY.ContainsKey(strName))
                {
                    _hasMovePercentY.Remove(strName);
                }
                _hasMovePercentY.Add(strName, nPercent);
            }
        }

        /// <summary>
        /// 窗体大小改变时触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmBase_SizeChanged(object sender, EventArgs e)
        {
            // _bIsLoaded starts true, and Load sets it true again.
            if (_bIsLoaded)
            {
                int nResizeControlCount = _lstResizeControls.Count;
                // Change since the last pass; the baseline is updated at once, so each change is
                // applied only once.
                Int32 nX = this.Width - _nPreFormWidth;
                Int32 nY = this.Height - _nPreFormHeith;
                _nPreFormWidth = this.Width;
                _nPreFormHeith = this.Height;
                for (int i = 0; i < nResizeControlCount; i++)
                {
                    Control objCrlResize = _lstResizeControls[i];
                    String strCName = objCrlResize.Name;

                    #region 按宽度百分比调整控件的宽度
                    if (_hasResizePercentX.ContainsKey(strCName))
                    {
                        double nPercent = BasePubfun.ConvertToDouble(_hasResizePercentX[strCName]);
                        // With a stored width of 200, a form 100 wider and 50 percent, the result
                        // is 200 + 100*50/100 = 250; the value is stored before rounding and
                        // clamping, so steps of a pixel add up their fractions, and a width pushed
                        // below zero returns to the same value when the form grows back.
                        double dWidth = BasePubfun.ConvertToDouble(_hasLastWidth[strCName]) + (nX * nPercent / 100);
                        _hasLastWidth[strCName] = dWidth;
                        int nWidth = BasePubfun.ConvertToInt32(dWidth);

                        // A control cannot take a negative size or position, so only the value
                        // applied to the control is clamped to zero.
                        if (nWidth < 0)
                        {
                            nWidth = 0;
                        }
                        objCrlResize.Width = nWidth;
                    }
                    #endregion

                    #region 按高度百分比调整控件的高度
                    if (_hasResizePercentY.ContainsKey(strCName))
                    {
                        double nPercent = BasePubfun.ConvertToDouble(_hasResizePercentY[strCName]);
                        double dHeight = BasePubfun.ConvertToDouble(_hasLastHeight[strCName]) + (nY * nPercent / 100);
                        _hasLastHeight[strCName] = dHeight;
                        int nHeight = BasePubfun.ConvertToInt32(dHeight);
                        if (nHeight < 0)
                        {
                            nHeight = 0;
                        }
                        objCrlResize.Height = nHeight;
                    }
                    #endregion

                    #region 水平移动的控件
                    if (_hasMovePercentX.ContainsKey(strCName))
                    {
                        double nPercent = BasePubfun.ConvertToDouble(_hasMovePercentX[strCName]);
                        // Moves follow the same rule on the stored left: a left of 300, a form 40
                        // narrower and 100 percent give 260.
                        double dLeft = BasePubfun.ConvertToDouble(_hasLastX[strCName]) + (nX * nPercent / 100);
                        _hasLastX[strCName] = dLeft;
                        int nLeft = BasePubfun.ConvertToInt32(dLeft);
                        if (nLeft < 0)
                        {
                            nLeft = 0;
                        }
                        objCrlResize.Left = nLeft;
                    }
                    #endregion

                    #region 垂直移动的控件
                    if (_hasMovePercentY.ContainsKey(strCName))
                    {
                        double nPercent = BasePubfun.ConvertToDouble(_hasMovePercentY[strCName]);
                        double dTop = BasePubfun.ConvertToDouble(_hasLastY[strCName]) + (nY * nPercent / 100);
                        _hasLastY[strCName] = dTop;
                        int nTop = BasePubfun.ConvertToInt32(dTop);
                        if (nTop < 0)
                        {
                            nTop = 0;
                        }
                        objCrlResize.Top = nTop;
                    }
                    #endregion
                }
            }
        }
        #endregion
        #region 窗体大小改变后改变窗体内指定控件大小方法
        private void frmBase_Resize(object sender, EventArgs e)
        {
            // The event is raised only before any control is registered, so a handler that
            // registers controls runs once.
            if ((AddResizeControlEvent != null) && (!_bIsAddResizeControl))
            {
                AddResizeControlEvent();
            }
        }
        #endregion
        #endregion

        #region 自动保存和加载窗体大小
        //窗体关闭前事件
        private void frmBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (AutoLoadFormStatus)
            {
                BasePubfun.SaveFormStatus(this);
            }
        }

        //窗体加载
        private void frmBase_Load(object sender, EventArgs e)
        {
            _bIsLoaded = true;
            // 需要动态调整窗体内控件大小的情况
            if ((AddResizeControlEvent != null) && (!_bIsAddResizeControl))
            {
                // Registration runs before LoadFormStatus, so if restoring the state changes the
                // size, that change reaches SizeChanged as a delta and moves the controls.
                AddResizeControlEvent();
            }
           
            //是否加载窗口状态
            if (AutoLoadFormStatus)
            {
                BasePubfun.LoadFormStatus(this);
            }
        }


        
        #endregion

        #region 界面缓冲数据清空
        //界面缓冲数据清空
        public void ClearBufferData()
        {
            _hasSaveBufferData.Clear();
        }
        //增加或修改界面缓冲数据
        public void AddBufferData(string strName,string strValue)
        {
            // Adds the BufferData_ prefix, so key A is stored as BufferData_A; AddBufferData2
            // stores its key unchanged.
            string strBufferName = string.Format("BufferData_{0}", strName);
            AddBufferData2(strBufferName, strValue);
        }
        //增加或修改界面缓冲数据
        public void AddBufferData2(string strName, string strValue)
        {
            if (_hasSaveBufferData.ContainsKey(strName))
            {
                // Removing before adding makes this an add-or-replace, because Hashtable.Add
                // throws on a key that already exists.
                _hasSaveBufferData.Remove(strName);
            }
            _hasSaveBufferData.Add(strName, strValue);
        }
        //获取界面缓存数据
        public string GetBufferDate(string strName)
        {
            string strBufferName = string.Format("BufferData_{0}", strName);
            // Looks up the prefixed key, so values stored through AddBufferData2 are found only
            // when strName leaves out the prefix that was added there.
            if (_hasSaveBufferData.ContainsKey(strBufferName))
            {
                return Convert.ToString(_hasSaveBufferData[strBufferName]);
            }
            else
            {
                // A missing key gives an empty string, so callers cannot tell a missing entry from
                // one stored as empty.
                return "";
            }

        }
        #endregion

        #endregion
    }
}

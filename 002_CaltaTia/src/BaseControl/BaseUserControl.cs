/*
 * Resizes and moves registered child controls in proportion to changes in this user control's own
 * size. A derived control subscribes to AddResizeControlEvent and, in that handler, calls
 * addResizeControl for each child with a ResizeType and a percentage. On Load the base raises the
 * event, then records the current size and each registered child's width, height, left and top. On
 * every SizeChanged the size change is scaled by each stored percentage and added to the child's
 * running value. All per-child tables are keyed by the child's Name, so two registered controls
 * with the same name share one set of values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using CaltaTia.BaseControl;
using CaltaTia.BasePublic;

namespace CaltaTia.BaseControl
{
    public class BaseUserControl : System.Windows.Forms.UserControl
    {
        #region memver

        /// <summary>
        /// 记录窗体前一状态，为窗体大小变化提供成员控件缩放依据
        /// </summary>
        private int _nPreFormWidth = 0;
        /// <summary>
        /// Together with _nPreFormWidth, this holds the size as of the last Load or SizeChanged.
        /// Both start at zero and are only set in Load when the event has subscribers.
        /// </summary>
        private int _nPreFormHeith = 0;

        /// <summary>
        /// 需要设置 重定义大小，移动的 容器中控件列表
        /// </summary>
        private IList<Control> _lstResizeControls = new List<Control>();
        /// <summary>
        /// 【key】控件名称- 【value】最后控件的初始宽度
        /// </summary>
        private Hashtable _hasLastWidth = new Hashtable();
        /// <summary>
        /// 【key】控件名称- 【value】最后控件的初始高度
        /// </summary>
        private Hashtable _hasLastHeight = new Hashtable();
        /// <summary>
        /// 【key】控件名称- 【value】最后控件的初始X坐标
        /// </summary>
        private Hashtable _hasLastX = new Hashtable();
        /// <summary>
        /// 【key】控件名称- 【value】最后控件的初始Y坐标
        /// </summary>
        private Hashtable _hasLastY = new Hashtable();
        /// <summary>
        /// 【key】控件名称- 【value】当form变化时 此控件X轴的变化比例
        /// </summary> 
        private Hashtable _hasResizePercentX = new Hashtable();
        /// <summary>
        /// 【key】控件名称- 【value】当form变化时 此控件Y轴的变化比例
        /// </summary>
        private Hashtable _hasResizePercentY = new Hashtable();
        /// <summary>
        /// 【key】控件名称- 【value】当form变化时 此控件X轴移动的比例
        /// </summary>
        private Hashtable _hasMovePercentX = new Hashtable();
        /// <summary>
        /// 【key】控件名称- 【value】当form变化时 此控件Y轴移动的比例
        /// </summary>
        private Hashtable _hasMovePercentY = new Hashtable();

        /// <summary>
        /// 用于判断用户控件根据大小重定义自身大小
        /// </summary>
        public bool AutoLoadFormStatus = true;

        /// <summary>
        /// 判断form是否已经加载
        /// </summary>
        private bool _bIsLoaded = true;

        /// <summary>
        /// 自定义事件
        /// </summary>
        public delegate void ResizeControlHandler();
        /// <summary>
        ///继承的类可以注册此事件，加载完成后在其中添加需要重定义大小、移动的控件
        /// </summary>
        public event ResizeControlHandler AddResizeControlEvent;
        #endregion

        #region construtor

        public BaseUserControl()
        {
            this.InitializeComponent();
            // This handler is attached after InitializeComponent, so setting Size there does not
            // run the resize logic.
            this.SizeChanged += new EventHandler(BaseUserControl_SizeChanged);
        }

        #endregion

        #region 自带的

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BaseUserControl";
            this.Size = new System.Drawing.Size(449, 402);
            this.Load += new System.EventHandler(this.BaseUserControl_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Nothing in this class adds to this container, so it stays null and Dispose only calls
        /// the base.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 时间处理

        /// <summary>
        /// 窗体大小状态改变时，执行此事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseUserControl_SizeChanged(object sender, EventArgs e)
        {
            int nCount = _lstResizeControls.Count;

            // _bIsLoaded already starts as true, so in practice this guard only skips the work
            // while no control is registered.
            if (_bIsLoaded && nCount > 0)
            {
                // For example, if the previous width was 400 and the new width is 500, nDX is 100;
                // a shrink gives a negative delta.
                int nDX = this.Width - _nPreFormWidth;
                int nDY = this.Height - _nPreFormHeith;

                // The previous size is updated before the loop, so the next event measures only
                // its own change. Because the deltas add up, returning to an earlier size restores
                // the earlier values.
                _nPreFormWidth = this.Width;
                _nPreFormHeith = this.Height;

                for (int i = 0; i < nCount; i++)
                {
                    Control tempControl = _lstResizeControls[i];
                    string tempControlName = tempControl.Name;

                    if (_hasResizePercentX.ContainsKey(tempControlName))
                    {
                        double tempvalue = BasePubfun.ConvertToDouble(_hasResizePercentX[tempControlName]);
                        // Percent is on a 0–100 scale. Worked example: a stored width of 200, nDX
                        // of 100 and a ResizeX percent of 50 give 200 + 100 * 50 / 100 = 250.
                        double tempDoublevalue = BasePubfun.ConvertToDouble(_hasLastWidth[tempControlName]) + nDX * tempvalue / 100;
                        // The unrounded double is stored, not the rounded int, so fractional steps
                        // add up. With a 33 percent ratio, each 1-pixel change adds 0.33 rather
                        // than being lost to rounding.
                        _hasLastWidth[tempControlName] = tempDoublevalue;
                        int tempIntvalue = BasePubfun.ConvertToInt32(tempDoublevalue);
                        // Only the applied value is clamped at zero; the stored double may go
                        // negative, so growing back returns the control to its exact former size.
                        if (tempIntvalue < 0)
                        {
                            tempIntvalue = 0;
                        }

                        tempControl.Width = tempIntvalue;
                    }
                    if (_hasResizePercentY.ContainsKey(tempControlName))
                    {
                        double tempvalue = BasePubfun.ConvertToDouble(_hasResizePercentY[tempControlName]);
                        double tempDoublevalue = BasePubfun.ConvertToDouble(_hasLastHeight[tempControlName]) + nDY * tempvalue / 100;
                        _hasLastHeight[tempControlName] = tempDoublevalue;
                        int tempIntvalue = BasePubfun.ConvertToInt32(tempDoublevalue);
                        if (tempIntvalue < 0)
                        {
                            tempIntvalue = 0;
                        }

                        tempControl.Height = tempIntvalue;
                    }
                    // Moves use the same formula on Left. A percent of 100 shifts the control by
                    // the full width change, which keeps its distance to the right edge constant.
                    if (_hasMovePercentX.ContainsKey(tempControlName))
                    {
                        double tempvalue = BasePubfun.ConvertToDouble(_hasMovePercentX[tempControlName]);

                        double tempDoublevalue = BasePubfun.ConvertToDouble(_hasLastX[tempControlName]) + nDX * tempvalue / 100;
                        _hasLastX[tempControlName] = tempDoublevalue;
                        int tempIntvalue = BasePubfun.ConvertToInt32(tempDoublevalue);
                        if (tempIntvalue < 0)
                        {
                            tempIntvalue = 0;
                        }

                        tempControl.Left = tempIntvalue;
                    }
                    // This mirrors the X move, using the height change and Top.
                    if (_hasMovePercentY.ContainsKey(tempControlName))
                    {
                        double tempvalue = BasePubfun.ConvertToDouble(_hasMovePercentY[tempControlName]);

                        double tempDoublevalue = BasePubfun.ConvertToDouble(_hasLastY[tempControlName]) + nDY * tempvalue / 100;
                        _hasLastY[tempControlName] = tempDoublevalue;
                        int tempIntvalue = BasePubfun.ConvertToInt32(tempDoublevalue);
                        if (tempIntvalue < 0)
                        {
                            tempIntvalue = 0;
                        }

                        tempControl.Top = tempIntvalue;
                    }
                }
            }
        }

        /// <summary>
        /// form 加载完成后，记录form的大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseUserControl_Load(object sender, EventArgs e)
        {
            _bIsLoaded = true;
            // Without subscribers, no baselines are recorded and the previous size stays zero.
            if (AddResizeControlEvent != null)
            {
                // Subscribers must register their controls here, before the snapshot below, so
                // those controls get baseline geometry.
                AddResizeControlEvent();//加载注册resize控件

                // The size is captured after registration, so the first SizeChanged delta is
                // measured from the size at load time.
                _nPreFormHeith = this.Height;
                _nPreFormWidth = this.Width;

                int nCount = _lstResizeControls.Count;
                // Only the baseline tables are cleared. The control list and percentage tables
                // persist, so a repeated Load re-baselines from the current geometry without
                // dropping any registration.
                _hasLastHeight.Clear();
                _hasLastWidth.Clear();
                _hasLastX.Clear();
                _hasLastY.Clear();
                for (int i = 0; i < nCount; i++)
                {
                    Control tempControl = _lstResizeControls[i];
                    string tempControlName = tempControl.Name;
                    _hasLastHeight[tempControlName] = tempControl.Height;
                    _hasLastWidth[tempControlName] = tempControl.Width;
                    _hasLastX[tempControlName] = tempControl.Left;
                    _hasLastY[tempControlName] = tempControl.Top;
                }
            }
        }

        /// <summary>
        /// 添加需要重定义大小，移动的控件 to sys
        /// </summary>
        /// <param name="objControl"></param>
        /// <param name="nPercent"></param>
        public void addResizeControl(Control objControl, ResizeType rsType, double nPercent)
        {
            // Duplicates in the list are detected by reference, while all percentage tables are
            // keyed by Name.
            if (!_lstResizeControls.Contains(objControl))
            {
                _lstResizeControls.Add(objControl);
            }

            string tempControlName = objControl.Name;
            // One call can set at most two tables: ResizeXY sets both resize axes and MoveXY both
            // move axes. Calling again with another type adds to the control's settings, e.g.
            // ResizeX at 100 and then MoveY at 50.
            if (rsType == ResizeType.ResizeX || rsType == ResizeType.ResizeXY)
            {
                if (_hasResizePercentX.ContainsKey(tempControlName))
                {
                    _hasResizePercentX.Remove(tempControlName);
                }
                // The Remove before the Add makes a repeated registration on the same axis replace
                // the old percent, because Hashtable.Add throws on a duplicate key.
                _hasResizePercentX.Add(tempControlName, nPercent);
            }
            if (rsType == ResizeType.ResizeY || rsType == ResizeType.ResizeXY)
            {
                if (_hasResizePercentY.ContainsKey(tempControlName))
                {
                    _hasResizePercentY.Remove(tempControlName);
                }
                _hasResizePercentY.Add(tempControlName, nPercent);
            }

            if (rsType == ResizeType.MoveX || rsType == ResizeType.MoveXY)
            {
                if (_hasMovePercentX.ContainsKey(tempControlName))
                {
                    _hasMovePercentX.Remove(tempControlName);
                }
                _hasMovePercentX.Add(tempControlName, nPercent);
            }
            if (rsType == ResizeType.MoveY || rsType == ResizeType.MoveXY)
            {
                if (_hasMovePercentY.ContainsKey(tempControlName))
                {
                    _hasMovePercentY.Remove(tempControlName);
                }
                _hasMovePercentY.Add(tempControlName, nPercent);
            }
        }

        #endregion

    }
}

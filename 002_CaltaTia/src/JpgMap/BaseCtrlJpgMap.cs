/*
 * Shows a JPG map inside a movable PictureBox and lets the user pan it, zoom it, zoom into a
 * dragged rectangle, and place clickable point icons on it. Image positions are kept as fractions
 * of the picture's width and height. _nPercentImageMidX/Y record which fraction of the image sits
 * at the control's centre. Pan and load update those fractions, and ImageZoomCenterAdjust reads
 * them to move the picture back so that spot stays centred after a size change. Moving the picture
 * raises its Move event, whose handler repositions every point icon and the yellow highlight
 * panel. MapImageUrl must be set before LoadImageJpg or ZoomRestore.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace CaltaTia.JpgMap
{
    /// <summary>
    /// 地图控件(文件格式：*.jpg)
    /// </summary>
    public class BaseCtrlJpgMap : UserControl
    {
        #region 变量
        /// <summary>
        /// Owns designer-created components, here toolTip1, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// PictureBox控件
        private PictureBox pictureBox1;
        /// 控件状态（移动、单点放大、区域放大）
        private OperateType _nOperateType = OperateType.Move;
        /// 地图上的鼠标按下
        private bool _bMapMouseIsDown = false;
        /// 虚拟图层
        private Rectangle _rMapMouseRect = Rectangle.Empty;
        /// 图片路径
        private string _strMapImageUrl;
        ///地图所有地点Tag的列表
        private IList<string> _lstMapPointID = new List<string>();
        ///存储MapPoint数据的哈希表
        private Hashtable _hasMapPoint = new Hashtable();
        /// <summary>
        /// Shows the hover text built in ShowIcon_MouseHover for each point icon.
        /// </summary>
        private ToolTip toolTip1;
        /// <summary>
        /// x坐标
        /// </summary>
        private int _nMousePosX;
        /// <summary>
        /// y坐标
        /// </summary>
        private int _nMousePosY;
        /// <summary>
        /// 移动后X坐标
        /// </summary>
        private int _nDriftX;
        /// <summary>
        /// 移动后y坐标
        /// </summary>
        private int _nDriftY;
        /// <summary>
        /// 图片中心点X坐标
        /// </summary>
        private double _nPercentImageMidX;
        /// <summary>
        /// 图片中心点y坐标
        /// </summary>
        private double _nPercentImageMidY;
        /// <summary>
        /// Yellow square that marks the selected point; it stays hidden until ShowSpecMapPoint
        /// places and shows it.
        /// </summary>
        private Panel panel1;

        /// <summary>
        /// 鼠标事件类型
        /// </summary>
        public enum OperateType
        {
            /// <summary>
            /// 移动
            /// </summary>
            Move = 0,
            /// <summary>
            /// 缩放
            /// </summary>
            Zoom = 1,
            /// <summary>
            /// 局部放大
            /// </summary>
            PartZoom = 2
        }
        /// <summary>
        /// 地图点击代理
        /// </summary>
        /// <param name="strID"></param>
        public delegate void MapPointClickHandler(string strID);
        /// <summary>
        /// 地图点击事件的回调
        /// </summary>
        private MapPointClickHandler _mapPointClickHandler;
        /// <summary>
        /// 当前地图点ID
        /// </summary>
        private string _strCurrentMapPointID;
        #endregion

        #region 构造、析构函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseCtrlJpgMap()
        {
            // The designer places the picture at (3,3); the next lines move it to the control's
            // top-left corner.
            InitializeComponent();
            //
            pictureBox1.Left = 0;
            pictureBox1.Top = 0;
            //事件绑定
            pictureBox1.MouseDown += new MouseEventHandler(pictureBox1_MouseDown);
            // MouseDown and MouseUp together carry out both panning and rectangle zoom; which one
            // depends on OperateModel.
            pictureBox1.MouseUp += new MouseEventHandler(pictureBox1_MouseUp);
            pictureBox1.MouseMove += new MouseEventHandler(pictureBox1_MouseMove);
            pictureBox1.DoubleClick += new EventHandler(pictureBox1_DoubleClick);
            // Any change of the picture's Left or Top (pan, zoom centring, MoveToPosition) comes
            // through here to reposition the point icons.
            pictureBox1.Move += new EventHandler(pictureBox1_Move);
            //拖拽
            pictureBox1.DragDrop += new DragEventHandler(pictureBox1_DragDrop);
            // Drag-and-drop and double-click on the picture are forwarded so a host subscribed to
            // this control's events also sees them over the map.
            pictureBox1.DragEnter += new DragEventHandler(pictureBox1_DragEnter);
            //
            SizeChanged += new EventHandler(BaseCtrlJpgMap_SizeChanged);
            //
            this.DoubleBuffered = true; //去闪烁
        }


        /// <summary>
        /// 析构函数
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //释放资源
            if (disposing && (components != null))
            {
                // Disposing the container also disposes toolTip1, which was created with it.
                components.Dispose();
            }
            // Releases the child controls and the control itself.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the picture box, tooltip and hidden highlight panel. The panel is added first, so
        /// it starts in front of the picture.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(335, 339);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Yellow;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(157, 173);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(24, 23);
            this.panel1.TabIndex = 1;
            this.panel1.Visible = false;
            // 
            // BaseCtrlJpgMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "BaseCtrlJpgMap";
            this.Size = new System.Drawing.Size(338, 345);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// 地图点击事件绑定，加锁，防止不同线程间冲突
        /// </summary>
        public event MapPointClickHandler MapPointClickEvent
        {
            // Adds and removes the private delegate under a lock on this instance; ShowIcon_Click
            // reads the same field.
            add
            {
                lock (this)
                {
                    _mapPointClickHandler += value;  //绑定事件
                }
            }

            remove
            {
                lock (this)
                {
                    _mapPointClickHandler -= value;   //解除绑定
                }
            }
        }
        #endregion

        #region  PictureBox
        /// <summary>
        /// ping.用户控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_DragEnter(object sender, DragEventArgs e)
        {
            // Forwards to this control's DragEnter so subscribers receive drags over the map.
            OnDragEnter(e);
        }
        /// <summary>
        /// ping.用户控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_DragDrop(object sender, DragEventArgs e)
        {
            // Forwards to this control's DragDrop.
            OnDragDrop(e);
        }


        /// <summary>
        /// 地图移动、捆绑本地标签
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_Move(object sender, EventArgs e)
        {
            // Keeps icons pinned to their fractional map positions after the picture moves.
            RefreshPiontPosition();
        }

        /// <summary>
        /// ping,用户控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            // Raises this control's DoubleClick for double-clicks on the map.
            OnDoubleClick(e);
        }

        /// <summary>
        /// 窗体大小改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseCtrlJpgMap_SizeChanged(object sender, EventArgs e)
        {
            // When the control resizes, the same image fraction is moved back to the new centre.
            ImageZoomCenterAdjust();
        }

        #endregion

        #region 属性
        /// <summary>
        /// 控件操作模式
        /// </summary>
        public OperateType OperateModel
        {
            // The mode is only read in the mouse handlers, so changing it mid-drag affects the
            // following MouseUp.
            get { return _nOperateType; }
            set { _nOperateType = value; }
        }
        /// <summary>
        /// 地图路径
        /// </summary>
        public string MapImageUrl
        {
            // Read from disk by LoadImageJpg and ZoomRestore; an invalid path makes Image.FromFile
            // throw there.
            get { return _strMapImageUrl; }
            set { _strMapImageUrl = value; }
        }
        #endregion

        /// <summary>
        /// 加载图像
        /// </summary>
        public void LoadImageJpg()
        {
            // AutoSize makes the picture box take the image's own size, so the centring below uses
            // the image dimensions.
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.Image = new Bitmap(Image.FromFile(_strMapImageUrl)); //Mono的libgdiplus整幅绘制24位JPG时显示空白，复制成32位位图
            //地图居中
            int nW = this.Width / 2;
            // Example: a 400x300 control and a 1000x800 image give Left = 200 - 500 = -300 and Top
            // = 150 - 400 = -250.
            int nH = this.Height / 2;
            int nImageW = pictureBox1.Width / 2;
            int nImageH = pictureBox1.Height / 2;
            pictureBox1.Left = nW - nImageW;
            pictureBox1.Top = nH - nImageH;
            //设置图片中心点
            UpdateImageCenter();
        }

        #region 地图移动
        /// <summary>
        /// 鼠标按下
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // In Move mode only the press point is stored; the picture does not follow the mouse
            // until the button is released.
            if (_nOperateType == OperateType.Move)//移动
            {
                //图片
                this.Cursor = Cursors.Hand;
                // These are picture-box coordinates. The picture does not move during the drag, so
                // MouseUp can subtract them directly.
                _nMousePosX = e.X;
                _nMousePosY = e.Y;
            }
            else if (_nOperateType == OperateType.PartZoom)//局部放大
            {
                // Starts the rubber band: ResizeToVirtualBox runs on moves only while this flag is
                // set.
                _bMapMouseIsDown = true;
                DrawVirtualBoxStart(e.Location);
            }
        }
        /// <summary>
        /// 地图鼠标事件
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // Passes the move to this control's handlers, with coordinates still relative to the
            // picture box.
            this.OnMouseMove(e);
            if (_nOperateType == OperateType.PartZoom && _bMapMouseIsDown)
            {
                ResizeToVirtualBox(e.Location);
            }
        }
        /// <summary>
        /// 鼠标松开
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // Pan: the offset between press and release, e.g. press at (50,60) and release at
            // (80,40), moves the picture 30 right and 20 up.
            if (_nOperateType == OperateType.Move)//移动
            {
                //偏移量
                _nDriftX = e.X - _nMousePosX;
                _nDriftY = e.Y - _nMousePosY;
                //移动体
                PictureMove(sender, e);
                //鼠标指针
                this.Cursor = Cursors.Arrow;
            }
            else if (_nOperateType == OperateType.PartZoom)
            {
                //解除鼠标的捕获
                pictureBox1.Capture = false;
                //设置鼠标在其内自由移动的矩形屏幕坐标区域 
                Cursor.Clip = Rectangle.Empty;
                // Clears the flag so later moves stop resizing. The extra DrawVirtualBox call
                // redraws the last XOR frame, which erases it.
                _bMapMouseIsDown = false;
                DrawVirtualBox();

                //计算出相对布局
                Rectangle r = pictureBox1.RectangleToScreen(_rMapMouseRect);

                // The rectangle is in picture-box coordinates, the same space PartZoom's fraction
                // maths expects.
                PartZoom(_rMapMouseRect);

                // Resets the rectangle so the next press starts from nothing.
                _rMapMouseRect = Rectangle.Empty;

            }
        }

        /// <summary>
        /// 移动地图
        /// </summary>
        private void PictureMove(object sender, MouseEventArgs e)
        {
            //x轴
            int newLeft = pictureBox1.Left + _nDriftX;
            // Setting Left and then Top can raise Move twice, so the icons may be refreshed once
            // per axis.
            pictureBox1.Left = newLeft;
            //y轴
            int newTop = pictureBox1.Top + _nDriftY;
            pictureBox1.Top = newTop;
            //记录中心点
            UpdateImageCenter();
        }

        /// <summary>
        /// 更新图片中心点
        /// </summary>
        private void UpdateImageCenter()
        {
            //图片中心点记录
            double nTempX = this.Width * 0.5 - pictureBox1.Left;
            // The fraction of the image at the control centre. Example: width 400, Left -100,
            // image 1000 wide gives (200 + 100) / 1000 = 0.3.
            _nPercentImageMidX = nTempX / pictureBox1.Width;
            //
            double nTempY = this.Height * 0.5 - pictureBox1.Top;
            _nPercentImageMidY = nTempY / pictureBox1.Height;
        }


        #endregion
        /// <summary>
        /// 地图放大、中心调整
        /// </summary>
        private void ImageZoomCenterAdjust()
        {
            //相对图片左上角的坐标
            double nImageX = pictureBox1.Width * _nPercentImageMidX + pictureBox1.Left;
            // Where the stored centre fraction now falls in control coordinates, after any size
            // change.
            double nImageY = pictureBox1.Height * _nPercentImageMidY + pictureBox1.Top;
            //相对图片中心距控件的偏移值
            double nTempX = nImageX - this.Width * 0.5;
            // How far that spot is from the control centre; the picture is shifted back by this
            // amount.
            double nTempY = nImageY - this.Height * 0.5;
            //修改图片左上角位置
            pictureBox1.Left = System.Convert.ToInt32(pictureBox1.Left - nTempX);
            // Example: the image grows to 1100 with Left -100 and fraction 0.3. The spot lands at
            // 230, 30 past the centre 200, so Left becomes -130 and (200 + 130) / 1100 is again
            // 0.3.
            pictureBox1.Top = System.Convert.ToInt32(pictureBox1.Top - nTempY);
        }

        #region 缩放

        /// <summary>
        /// 大
        /// </summary>
        public void ZoomLarge()
        {
            // Each call multiplies the current size by 1.1, so repeated zooms compound.
            ImageZoom(1.1);
        }
        /// <summary>
        /// 小
        /// </summary>
        public void ZoomNarrow()
        {
            // Each call shrinks by 10%; no lower size limit is checked.
            ImageZoom(0.9);
        }
        /// <summary>
        /// 图片缩放
        /// </summary>
        private void ImageZoom(double nProportion)
        {
            // Checks the size before applying it; a rejected zoom shows a message and leaves size
            // and position unchanged.
            if (!IsInImageScale(pictureBox1.Width * nProportion, pictureBox1.Height * nProportion))
            {
                MessageBox.Show("地图放大倍数超出上限！");
                return;
            }

            //调整大小
            pictureBox1.Width = System.Convert.ToInt32(pictureBox1.Width * nProportion);
            // Width and height are rounded separately, so repeated steps can drift the aspect
            // ratio by a pixel at a time.
            pictureBox1.Height = System.Convert.ToInt32(pictureBox1.Height * nProportion);
            // Records the new size in the info log.
            CaltaTia.Log.LogInfo.GetInstance().WriteInfoLog("Width=" + pictureBox1.Width + ";Heitht=" + pictureBox1.Height);
            // StretchImage makes the image fill the new box size; AutoSize would snap it back to
            // the image's own size.
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            //定位到中心
            ImageZoomCenterAdjust();
        }
        /// <summary>
        /// 复原
        /// </summary>
        public void ZoomRestore()
        {
            // Back to the natural image size. The stored centre fractions are kept, so the same
            // map spot stays centred.
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.Image = new Bitmap(Image.FromFile(_strMapImageUrl)); //Mono的libgdiplus整幅绘制24位JPG时显示空白，复制成32位位图
            //
            ImageZoomCenterAdjust();
        }
        #endregion

        #region 局部放大

        /// <summary>
        /// 图层大小调整
        /// </summary>
        private void ResizeToVirtualBox(Point p)
        {
            // DrawReversibleFrame XORs the screen, so drawing the old frame again erases it before
            // the size changes.
            this.DrawVirtualBox();
            this._rMapMouseRect.Width = p.X - this._rMapMouseRect.Left;
            this._rMapMouseRect.Height = p.Y - this._rMapMouseRect.Top;
            // Width or height go negative when the mouse moves up or left of the start point;
            // PartZoom normalises this.
            this.DrawVirtualBox();
        }

        /// <summary>
        /// 绘制虚拟图层
        /// </summary>
        private void DrawVirtualBox()
        {
            // Converts the picture-relative rectangle to screen coordinates, which
            // DrawReversibleFrame requires.
            Rectangle r = pictureBox1.RectangleToScreen(this._rMapMouseRect);
            // Drawn directly on screen, not in Paint, so it disappears on the next repaint or on a
            // second identical call.
            ControlPaint.DrawReversibleFrame(r, Color.White, FrameStyle.Dashed);
        }

        /// <summary>
        /// 鼠标按下启动虚拟图层
        /// </summary>
        private void DrawVirtualBoxStart(Point StartPoint)
        {
            //鼠标捕获
            pictureBox1.Capture = true;
            // 设置鼠标在其内自由移动的矩形屏幕坐标区域 
            Cursor.Clip = pictureBox1.RectangleToScreen(new Rectangle(0, 0, pictureBox1.ClientSize.Width, pictureBox1.ClientSize.Height));
            //设置图层
            this._rMapMouseRect = new Rectangle(StartPoint.X, StartPoint.Y, 0, 0);
        }

        /// <summary>
        /// 局部放大实现
        /// </summary>
        private void PartZoom(Rectangle recPartZoom)
        {
            // Any exception inside is reported in a message box and not rethrown.
            try
            {
                //向左上拖出的区域宽高为负，换成同一区域的正宽高；只点了一下没拖出区域则不放大
                recPartZoom = Rectangle.FromLTRB(Math.Min(recPartZoom.Left, recPartZoom.Right), Math.Min(recPartZoom.Top, recPartZoom.Bottom),
                    Math.Max(recPartZoom.Left, recPartZoom.Right), Math.Max(recPartZoom.Top, recPartZoom.Bottom));
                // A click with no drag gives zero width or height; returning here also avoids
                // dividing by zero below.
                if (recPartZoom.Width == 0 || recPartZoom.Height == 0)
                {
                    return;
                }
                //局部放大倍数
                double nProportion = (double)this.Width / recPartZoom.Width;
                // Uses the smaller of the two ratios so the whole selection fits. Example: a
                // 400x300 control and a 100x50 box give 4 and 6, so 4.
                if ((double)this.Height / recPartZoom.Height < nProportion)
                {
                    nProportion = (double)this.Height / recPartZoom.Height;
                }

                // The same limit as ImageZoom, checked before the centre is moved, so a rejected
                // zoom leaves the view untouched.
                if (!IsInImageScale(pictureBox1.Width * nProportion, pictureBox1.Height * nProportion))
                {
                    MessageBox.Show("地图放大倍数超出上限！");
                    return;
                }

                //放大中心
                double xw = recPartZoom.Width / 2.0;
                // Centre of the selection in picture-box pixels.
                double yh =recPartZoom.Height / 2.0;
                //图片中心点
                double imgMidX = xw + recPartZoom.Left;
                // The selection centre as a fraction of the current image size becomes the new
                // centre fraction.
                _nPercentImageMidX = imgMidX / pictureBox1.Width;
                double imgMidY = yh + recPartZoom.Top;
                // ImageZoomCenterAdjust first brings the selection centre to the control centre,
                // then ImageZoom scales around that same fraction.
                _nPercentImageMidY = imgMidY / pictureBox1.Height;
                //调整中心点
                ImageZoomCenterAdjust();
                //调整倍数
                ImageZoom(nProportion);
            }
            catch (Exception ee)
            {
                // Shows the message only; the view stays as it was when the exception occurred.
                MessageBox.Show(ee.Message);
            }
        }
        #endregion

        #region 放大倍数管理
        /// <summary>
        /// 允许范围
        /// </summary>
        /// <param name="nWidth"></param>
        /// <param name="nHeight"></param>
        /// <returns></returns>
        private bool IsInImageScale(double nWidth, double nHeight)
        {
            // Rejects either side above 20000 pixels or an area above 25,000,000. For example,
            // 6000x5000 (30,000,000) fails though both sides pass.
            if (nWidth > 20000 || nHeight > 20000 || nWidth * nHeight > 25000000)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region 获取坐标

        /// <summary>
        /// 地图坐标
        /// </summary>
        public MapPosition GetCurrentPoint()
        {
            // Turns the current mouse position into image fractions, the same 0..1 space MapPoint
            // X/Y and MoveToPosition use.
            MapPosition p = new MapPosition();
            // Cursor.Position is in screen coordinates; PointToClient makes it relative to this
            // control, as pictureBox1.Left/Top are.
            Point pCur = PointToClient(Cursor.Position);

            //点击坐标
            double nAbsoluteX = pCur.X - pictureBox1.Left;
            // Values outside 0..1 mean the cursor is off the image.
            p.PositionX = nAbsoluteX / pictureBox1.Width;
            //
            double nAbsoluteY = pCur.Y - pictureBox1.Top;
            p.PositionY = nAbsoluteY / pictureBox1.Height;
            // Read from where the cursor is, not from a click, so it must be called while the
            // mouse is over the map.
            return p;
        }
        #endregion

        #region 定位
        /// <summary>
        /// 定位到某个坐标(图片中点对应的坐标)
        /// </summary>
        public void MoveToPosition(MapPosition p)
        {
            // Inverse of UpdateImageCenter: the given fraction is placed at the control centre.
            _nPercentImageMidX = p.PositionX;
            _nPercentImageMidY = p.PositionY;
            pictureBox1.Left = System.Convert.ToInt32(this.Width * 0.5 - pictureBox1.Width * _nPercentImageMidX);
            // Changing Left/Top raises the picture's Move event, so the icons follow.
            pictureBox1.Top = System.Convert.ToInt32(this.Height * 0.5 - pictureBox1.Height * _nPercentImageMidY);
        }
        #endregion

        #region 测试
        private void btnPoint_Click(object sender, EventArgs e)
        {
            // Raises DoubleClick for this control.
            OnDoubleClick(e);
        }

        #endregion

        #region 对Control的操作
        private delegate void dlgAddToControls(Control ctl);
        /// <summary>
        /// Controls may only change on the UI thread. From another thread, the call re-enters
        /// itself through Invoke and waits for it.
        /// </summary>
        private void AddToControls(Control ctl)
        {
            if (this.InvokeRequired)
            {
                dlgAddToControls dlg = new dlgAddToControls(AddToControls);
                this.Invoke(dlg, ctl);
            }
            else
            {
                Controls.Add(ctl);
            }
        }
        #endregion

        #region 管理MapPoint

        /// <summary>
        /// 增加LJ，如已重复即覆盖
        /// </summary>
        public void AddPoint(MapPoint mp)
        {
            // Hashtable.Add throws on a duplicate key; removing first also drops the old icon's
            // handlers so they are not attached twice.
            if (_hasMapPoint.ContainsKey(mp.ID))
            {
                RemovePoint(mp.ID);
            }
            //
            _hasMapPoint.Add(mp.ID, mp);
            //
            mp.ShowIcon.MouseHover += new EventHandler(ShowIcon_MouseHover);
            // ShowIcon_Click and ShowIcon_MouseHover cast the sender to Button and read its Tag as
            // the point ID.
            mp.ShowIcon.Click += new EventHandler(ShowIcon_Click);
            mp.ShowIcon.MouseMove += new MouseEventHandler(ShowIcon_MouseMove);
            //
            if (!Controls.Contains(mp.ShowIcon))
            {
                // Adding the icon does not position it; ShowPoint or the next picture move places
                // it.
                AddToControls(mp.ShowIcon);
            }
        }
        /// <summary>
        /// 获取网点对象
        /// </summary>
        /// <param name="strID"></param>
        /// <returns></returns>
        public MapPoint GetMapPoint(string strID)
        {
            // Returns null for an unknown ID, never throws.
            if (_hasMapPoint.ContainsKey(strID))
            {
                MapPoint mp = (MapPoint)_hasMapPoint[strID];
                return mp;
            }
            else
                return null;
        }


        private void ShowIcon_MouseMove(object sender, MouseEventArgs e)
        {
            // Forwards icon mouse moves with coordinates relative to the icon, not the map.
            OnMouseMove(e);
        }
        private void ShowIcon_Click(object sender, EventArgs e)
        {
            // Throws if the icon is not a Button or its Tag is null.
            Button btn = (Button)sender;
            string strID = btn.Tag.ToString();
            // With no subscriber the click does nothing, not even the highlight.
            if (_mapPointClickHandler != null)
            {
                //延续地图闪烁
                ShowSpecMapPoint(strID);
                //触发事件
                _mapPointClickHandler(strID);
            }
        }
        /// <summary>
        /// Builds the tooltip from the point's ID, Message and fractional X,Y.
        /// </summary>
        private void ShowIcon_MouseHover(object sender, EventArgs e)
        {
            //设置提示控件
            Button btn = (Button)sender;
            string strID = btn.Tag.ToString();
            if (_hasMapPoint.ContainsKey(strID))
            {
                MapPoint mp = (MapPoint)_hasMapPoint[strID];
                //
                string strMsg = "网点编号：" + strID + "\r\n网点名称：" + mp.Message
                      + "\r\n网点坐标：" + mp.X + "," + mp.Y;
                // Replaces any earlier tooltip text for this icon.
                toolTip1.SetToolTip(btn, strMsg);
            }
        }

        /// <summary>
        /// 使某地址飞动
        /// </summary>
        /// <param name="strID"></param>
        public void ShowSpecMapPoint(string strID)
        {
            // Unknown IDs are ignored; the current highlight and ID stay as they were.
            if (_hasMapPoint.ContainsKey(strID))
            {
                MapPoint mp = (MapPoint)_hasMapPoint[strID];
                panel1.Visible = false;
                // Centres the panel on the point. Example: X 0.5, width 1000, Left -100 gives 400,
                // minus half the panel width 12, so 388.
                panel1.Left = System.Convert.ToInt32(mp.X * pictureBox1.Width
                    + pictureBox1.Left - (panel1.Width / 2));
                panel1.Top = System.Convert.ToInt32(mp.Y * pictureBox1.Height
                    + pictureBox1.Top - (panel1.Height / 2));
                // Hidden while moving and shown again afterwards.
                panel1.Visible = true;
                //当前地址保存
                _strCurrentMapPointID = strID;
                // Keeps the icon above the highlight panel so it can still be clicked.
                mp.ShowIcon.BringToFront();

                
            }
        }
        /// <summary>
        /// 消除某个网点
        /// </summary>
        public void RemovePoint(string strID)
        {
            // Unknown IDs are ignored.
            if (_hasMapPoint.ContainsKey(strID))
            {
                MapPoint mp = (MapPoint)_hasMapPoint[strID];
                Controls.Remove(mp.ShowIcon);
                // A new delegate to the same instance method equals the attached one, so this
                // detaches the handler added in AddPoint.
                mp.ShowIcon.MouseHover -= new EventHandler(ShowIcon_MouseHover);
                mp.ShowIcon.Click -= new EventHandler(ShowIcon_Click);
                mp.ShowIcon.MouseMove -= new MouseEventHandler(ShowIcon_MouseMove);
                // The icon is only removed from Controls, not disposed, so the caller's MapPoint
                // can be added again.
                _hasMapPoint.Remove(strID);
            }
        }
        /// <summary>
        /// 清除网点
        /// </summary>
        public void ClearPoint()
        {
            // Copies the keys first, because RemovePoint changes the Hashtable and enumerating it
            // directly would throw.
            foreach (string strID in new ArrayList(_hasMapPoint.Keys))
            {
                RemovePoint(strID);
            }
        }
        /// <summary>
        /// 更新网点
        /// </summary>
        public void UpdatePointInfo(MapPoint mp)
        {
            // AddPoint also removes an existing ID, so both calls end with the new object stored
            // once.
            RemovePoint(mp.ID);
            AddPoint(mp);
        }

        /// <summary>
        /// 显示某地址位置
        /// </summary>
        /// <param name="ID"></param>
        /// <returns>0:正常，1：原来没地点</returns>
        public int ShowPoint(string ID, bool bToLocal)
        {
            //
            if (!_hasMapPoint.ContainsKey(ID))
            {
                // Returns 1 for an unknown ID and changes nothing.
                return 1;
            }
            //
            MapPoint mp = (MapPoint)_hasMapPoint[ID];
            MapPosition p = new MapPosition(mp.X, mp.Y);
            //移动地图
            double nShowIconX = pictureBox1.Width * mp.X + pictureBox1.Left;
            // Point position in control coordinates: image fraction times current size plus the
            // picture offset.
            double nShowIconY = pictureBox1.Height * mp.Y + pictureBox1.Top;

            //大小
            mp.ShowIcon.Width = Math.Max(pictureBox1.Width / 300, 1);
            // Icon side is picture width / 300, clamped to 1..10. Example: width 1500 gives 5,
            // width 6000 gives 20, clamped to 10.
            if (mp.ShowIcon.Width > 10)
            {
                mp.ShowIcon.Width = 10;
            }
            // The icon stays square.
            mp.ShowIcon.Height = mp.ShowIcon.Width;
            //设置网点位置
            mp.ShowIcon.Left = System.Convert.ToInt32(nShowIconX - mp.ShowIcon.Width / 2);
            // Integer division halves the size, so odd sizes sit half a pixel off centre.
            mp.ShowIcon.Top = System.Convert.ToInt32(nShowIconY - mp.ShowIcon.Height / 2);
            //可视
            mp.ShowIcon.Visible = true;
            // Raised above the picture and the highlight panel.
            mp.ShowIcon.BringToFront();
            mp.ShowIcon.Visible = true;
            mp.ShowIcon.Show();
            //区域不可取点，移动到可取之处
            if (bToLocal)
            { 
                // If the point is within 10 pixels of an edge or outside the view, the map is
                // recentred on it.
                if ((nShowIconX < 10) || (nShowIconY < 10)
                || (nShowIconX > this.Width - 10)
                || (nShowIconY > this.Height - 10))
                {
                    // Centres the map on the point; the picture Move event then repositions all
                    // icons, including this one.
                    MoveToPosition(p);
                }
            }
            
            //
            return 0;
        }
        /// <summary>
        /// 更新地址位置
        /// </summary>
        private void RefreshPiontPosition()
        {
            // Hidden first; it is shown again only through ShowSpecMapPoint below when a current
            // point exists.
            panel1.Visible = false;

            // Uses the same sizing and placement rules as ShowPoint, applied to every stored
            // point.
            foreach (Object o in _hasMapPoint.Values)
            {
                MapPoint p = (MapPoint)o;
                //地址位置
                double nShowIconX = pictureBox1.Width * p.X + pictureBox1.Left;
                // Recomputed from the stored fractions, so icons follow both pans and zooms.
                double nShowIconY = pictureBox1.Height * p.Y + pictureBox1.Top;

                //先取消显示，移动后显示
                bool v = p.ShowIcon.Visible;
                // The icon is hidden while it is resized and moved, then the earlier visibility is
                // restored, so hidden points stay hidden.
                p.ShowIcon.Visible = false;

                //尺寸大小调整
                p.ShowIcon.Width = Math.Max(pictureBox1.Width / 300, 1);
                {
                    if (p.ShowIcon.Width > 10)
                    {
                        p.ShowIcon.Width = 10;
                    }
                }
                p.ShowIcon.Height = p.ShowIcon.Width;

                //设置网点位置
                p.ShowIcon.Left = System.Convert.ToInt32(nShowIconX - p.ShowIcon.Width/2);
                // Same half-size offset as ShowPoint, so the icon is centred on the point.
                p.ShowIcon.Top = System.Convert.ToInt32(nShowIconY - p.ShowIcon.Height/2);

                //可视性不变
                p.ShowIcon.Visible = v;

            }

            //当前点位持续飞行
            if (_strCurrentMapPointID != null && !_strCurrentMapPointID.Equals(""))
            {
                // Places the highlight again at the current point's new screen position.
                ShowSpecMapPoint(_strCurrentMapPointID);
            }
        }
        /// <summary>
        /// 返回网点个数
        /// </summary>
        /// <returns></returns>
        public int GetMapPointCount()
        {
            // Number of stored points, whether their icons are visible or not.
            return _hasMapPoint.Count;
        }
        /// <summary>
        /// 判定指定网点是否在内
        /// </summary>
        public bool ContainsMapPoint(string strID)
        {
            // Lookup by ID; equivalent to GetMapPoint returning non-null.
            return _hasMapPoint.ContainsKey(strID);
        }

        #endregion

    }
}

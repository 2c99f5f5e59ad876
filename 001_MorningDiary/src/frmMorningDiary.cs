/*
 * Drives the main diary window for one date: eight HTML editor panes, a status tab (weather,
 * emotion, health, wake-up and bedtime) and a list of special-day notes, all for the date in
 * dtpDate. Changing the date runs LoadDiary, which fills the panes, reads the stored content,
 * status and special days, then calls SetCurrentContent to take a snapshot of the current values.
 * Every second, timer2 compares the live controls with that snapshot to set btnSave.Enabled, which
 * serves as the "unsaved changes" flag everywhere. When the user has been idle for 30 to 60
 * seconds, timer2 also saves. btnSave_Click writes everything in one transaction, and the
 * navigation buttons save before they move the date. Global hotkeys 100 and 150, handled in
 * WndProc, hide or show this form or the login form and start timer1, which may run an automatic
 * synch. ExitApp asks about unsaved changes, closes the other windows, can synch, then ends the
 * process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CaltaTia.BaseForm;
using CaltaTia.BaseControl;
using CaltaTia.BasePublic;
using CaltaTia.DBManager;
using MorningDiary._01_Forms;
using MorningDiary._02_DBObject;
using MorningDiary._03_Public;
using System.Threading;
using MorningDiary._04_DataBak;
using MorningDiary.DBObject;

namespace MorningDiary
{
    public partial class frmMorningDiary : frmBase
    {
        /// <summary>
        /// One search window is created with the form and reused on every search click. The
        /// constructor subscribes to its diary double-click event, so choosing a result here
        /// switches the shown date.
        /// </summary>
        frmSearch _frmSearch = new frmSearch();
        //用于保存主界面弹出的窗体
        IList<frmBase> _lstShowForm = new List<frmBase>();
        //用户保存设置之前的 天气、心情、身体状况数据 用于判断内容是否同发生改变
        String _strWeather = "";
        String _strEmotion = "";
        String _strHealth = "";
        /// <summary>
        /// Snapshots of the wake-up and bedtime pickers. timer2 compares them with CompareTo, so
        /// any change down to the second counts as an edit.
        /// </summary>
        DateTime _dtWakeup;
        DateTime _dtGotobed;
        /// <summary>
        /// Snapshot of the special-day list, refilled by SetCurrentContent. timer2 passes it to
        /// Pubfun.CompareArray along with a fresh copy of the current items.
        /// </summary>
        object[] _SpecialDayArray;
        public frmMorningDiary()
        {
            // Must run first, because every subscription below refers to controls that
            // InitializeComponent creates.
            InitializeComponent();
            
            // The handler registers the proportional layout rules for the panes, labels and centre
            // panel through addResizeControl.
            AddResizeControlEvent += new ResizeControlHandler(frmMorningDiary_AddResizeControlEvent);
            // Any change of the picker value reloads the diary for the new date through LoadDiary.
            dtpDate.ValueChanged += new EventHandler(dtpDate_ValueChanged);
            // Entering the date picker saves first, so editing the date by hand does not lose
            // changes before ValueChanged reloads. btnSave_Click returns at once when btnSave is
            // disabled, so with nothing changed this does nothing.
            dtpDate.Enter += new EventHandler(btnSave_Click);

            // A double-click in the search results saves the current diary and jumps to the chosen
            // date.
            _frmSearch.SelectDiaryDblClickEvent += new frmSearch.SelectDiaryDblClick(_frmSearch_SelectDiaryDblClickEvent);
            // FormClosing saves the layout and the diary; FormClosed then runs ExitApp, which ends
            // the process.
            this.FormClosed+=new FormClosedEventHandler(frmMorningDiary_FormClosed);
            this.FormClosing += new FormClosingEventHandler(frmMorningDiary_FormClosing);
            this.VisibleChanged += new EventHandler(frmMorningDiary_VisibleChanged);
            
            // These hidden top-level menu items reuse the handlers of the Function menu. Each
            // handler makes its matching item visible once its window has been opened.
            mnuAddressList2.Click += new EventHandler(mnuAddressList_Click);
            mnuMyDocuments2.Click += new EventHandler(mnuMyDocuments_Click);
            mnuHabit2.Click += new EventHandler(mnuHabit_Click);

            // The Activated handler is empty, so this subscription has no effect at present.
            this.Activated += new EventHandler(frmMorningDiary_Activated);
            // All eight editors share one key handler, so Ctrl+S saves from whichever pane has
            // focus.
            htxtContent01.PreviewKeyDownEvent += new CaltaTia.BaseControl.HtmlEditor.PreviewKeyDownHandler(htxtContent_PreviewKeyDownEvent);
            htxtContent02.PreviewKeyDownEvent += new CaltaTia.BaseControl.HtmlEditor.PreviewKeyDownHandler(htxtContent_PreviewKeyDownEvent);
            htxtContent03.PreviewKeyDownEvent += new CaltaTia.BaseControl.HtmlEditor.PreviewKeyDownHandler(htxtContent_PreviewKeyDownEvent);
            htxtContent04.PreviewKeyDownEvent += new CaltaTia.BaseControl.HtmlEditor.PreviewKeyDownHandler(htxtContent_PreviewKeyDownEvent);
            htxtContent05.PreviewKeyDownEvent += new CaltaTia.BaseControl.HtmlEditor.PreviewKeyDownHandler(htxtContent_PreviewKeyDownEvent);
            htxtContent06.PreviewKeyDownEvent += new CaltaTia.BaseControl.HtmlEditor.PreviewKeyDownHandler(htxtContent_PreviewKeyDownEvent);
            htxtContent07.PreviewKeyDownEvent += new CaltaTia.BaseControl.HtmlEditor.PreviewKeyDownHandler(htxtContent_PreviewKeyDownEvent);
            htxtContent08.PreviewKeyDownEvent += new CaltaTia.BaseControl.HtmlEditor.PreviewKeyDownHandler(htxtContent_PreviewKeyDownEvent);
        }
        #region HTML编辑器快键键
        /// <summary>
        /// 当HTML编辑器按下CTRL+S时 触发保存日记事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void htxtContent_PreviewKeyDownEvent(object sender, PreviewKeyDownEventArgs e)
        {
            // e.Control is the Ctrl modifier; Ctrl plus S is the only combination handled.
            if (e.Control && e.KeyCode == Keys.S)
            {
                // Saves only when timer2 has found changes. The null sender and arguments are fine
                // because btnSave_Click does not read them.
                if (btnSave.Enabled)
                {
                    btnSave_Click(null, null);
                }
            }
        } 
        #endregion

        #region 主界面激活事件
        void frmMorningDiary_Activated(object sender, EventArgs e)
        {
        } 
        #endregion

        #region 主界面隐藏或显示时 所有弹出的窗体都隐藏或显示
        /// <summary>
        /// When the main form is hidden, every open child window is hidden too and remembered. When
        /// the main form is shown again, exactly those windows are restored.
        /// </summary>
        void frmMorningDiary_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                // The list is cleared on each hide, so a later show restores only the windows that
                // were visible at the most recent hide.
                _lstShowForm.Clear();
                // The null and IsDisposed checks skip windows that were never opened or have
                // already closed. Windows that were already hidden are not recorded, so they stay
                // hidden.
                if (GlobalDefine.objAddressListForm != null && !GlobalDefine.objAddressListForm.IsDisposed &&GlobalDefine.objAddressListForm.Visible)
                {
                    _lstShowForm.Add(GlobalDefine.objAddressListForm);
                    GlobalDefine.objAddressListForm.Visible = false;
                }

                if (GlobalDefine.objHelpForm != null && !GlobalDefine.objHelpForm.IsDisposed && GlobalDefine.objHelpForm.Visible)
                {
                    _lstShowForm.Add(GlobalDefine.objHelpForm);
                    GlobalDefine.objHelpForm.Visible = false;
                }

                if (GlobalDefine.objHabitForm != null && !GlobalDefine.objHabitForm.IsDisposed && GlobalDefine.objHabitForm.Visible)
                {
                    _lstShowForm.Add(GlobalDefine.objHabitForm);
                    GlobalDefine.objHabitForm.Visible = false;
                }

                if (GlobalDefine.objLoginForm != null && !GlobalDefine.objLoginForm.IsDisposed && GlobalDefine.objLoginForm.Visible)
                {
                    _lstShowForm.Add(GlobalDefine.objLoginForm);
                    GlobalDefine.objLoginForm.Visible = false;
                }

                if (GlobalDefine.objMyDocumentsForm != null && !GlobalDefine.objMyDocumentsForm.IsDisposed && GlobalDefine.objMyDocumentsForm.Visible)
                {
                    _lstShowForm.Add(GlobalDefine.objMyDocumentsForm);
                    GlobalDefine.objMyDocumentsForm.Visible = false;
                }
            }
            else
            {
                // i holds the count taken once at loop start; each remembered window is made
                // visible in the order it was hidden.
                for (int i = _lstShowForm.Count, j = 0; j < i; j++)
                {
                    _lstShowForm[j].Visible = true;
                }
            }
        } 
        #endregion

        #region 关闭窗口之前先保存窗口的状态
        void frmMorningDiary_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the window state before the diary. The diary save that follows does nothing
            // when btnSave is disabled, that is, when nothing changed.
            BasePubfun.SaveFormStatus(this);

            btnSave_Click(sender, e);
        } 
        #endregion

        #region 退出程序
        void frmMorningDiary_FormClosed(object sender, FormClosedEventArgs e)
        {
            // ExitApp finishes by calling Environment.Exit, so the process ends here.
            ExitApp( );
        } 
        #endregion

        #region 打开搜索结果中的日记
        void _frmSearch_SelectDiaryDblClickEvent(DateTime dtDiary)
        {
            // Saves before changing the date. Setting dtpDate.Value then raises ValueChanged,
            // which loads the chosen diary.
            btnSave_Click(null, null);
            dtpDate.Value = dtDiary;
        } 
        #endregion

        #region 单击查询 读取指定时间的日记内容
        void dtpDate_ValueChanged(object sender, EventArgs e)
        {
            // The picker raises ValueChanged only when the value actually changes, so setting the
            // same date again does not reload.
            LoadDiary();
        } 
        #endregion

        #region 定义 大小自适应的控件 以实现自动调整控件大小
        void frmMorningDiary_AddResizeControlEvent()
        {
            // The eight editors each get WIDTH 33.3333, one third of the width. This matches the
            // three-by-three grid in the designer, with columns at about x = 5, 329 and 652 and
            // rows at about y = 87, 275 and 462.
            addResizeControl(htxtContent01, ResizeType.WIDTH, 33.3333);
            addResizeControl(htxtContent02, ResizeType.WIDTH, 33.3333);
            addResizeControl(htxtContent03, ResizeType.WIDTH, 33.3333);
            addResizeControl(htxtContent04, ResizeType.WIDTH, 33.3333);
            addResizeControl(htxtContent05, ResizeType.WIDTH, 33.3333);
            addResizeControl(htxtContent06, ResizeType.WIDTH, 33.3333);
            addResizeControl(htxtContent07, ResizeType.WIDTH, 33.3333);
            addResizeControl(htxtContent08, ResizeType.WIDTH, 33.3333);

            // LEFT offsets place the second column at 33.3333 and the third at 66.6667. Editors
            // 01, 04 and 06 are in the first column and have no LEFT rule.
            addResizeControl(htxtContent02, ResizeType.LEFT, 33.3333);
            addResizeControl(htxtContent03, ResizeType.LEFT, 66.6667);
            addResizeControl(htxtContent05, ResizeType.LEFT, 66.6667);
            addResizeControl(htxtContent07, ResizeType.LEFT, 33.3333);
            addResizeControl(htxtContent08, ResizeType.LEFT, 66.6667);

            // The title labels get the same LEFT offsets as the panes below them, so each title
            // stays above its pane.
            addResizeControl(lblContentTile02, ResizeType.LEFT, 33.3333);
            addResizeControl(lblContentTile03, ResizeType.LEFT, 66.6667);
            addResizeControl(lblContentTile05, ResizeType.LEFT, 66.6667);
            addResizeControl(lblContentTile07, ResizeType.LEFT, 33.3333);
            addResizeControl(lblContentTile08, ResizeType.LEFT, 66.6667);


            // TOP offsets put panes 04 and 05 in the second row and 06 to 08 in the third. The
            // middle cell of the second row is pnlCenter, not an editor.
            addResizeControl(htxtContent04, ResizeType.TOP, 33.3333);
            addResizeControl(htxtContent05, ResizeType.TOP, 33.3333);
            addResizeControl(htxtContent06, ResizeType.TOP, 66.6667);
            addResizeControl(htxtContent07, ResizeType.TOP, 66.6667);
            addResizeControl(htxtContent08, ResizeType.TOP, 66.6667);

            addResizeControl(lblContentTile04, ResizeType.TOP, 33.3333);
            addResizeControl(lblContentTile05, ResizeType.TOP, 33.3333);
            addResizeControl(lblContentTile06, ResizeType.TOP, 66.6667);
            addResizeControl(lblContentTile07, ResizeType.TOP, 66.6667);
            addResizeControl(lblContentTile08, ResizeType.TOP, 66.6667);

            // pnlCenter gets both WIDTH and LOCATION, so it keeps to the middle cell the way the
            // editors keep to theirs.
            addResizeControl(pnlCenter, ResizeType.WIDTH, 33.3333);
            addResizeControl(pnlCenter, ResizeType.LOCATION, 33.3333);

            addResizeControl(tabControl1, ResizeType.WIDTH, 33.3333);

            addResizeControl(cboWeather, ResizeType.NONE, 33.3333);
            addResizeControl(cboEmotion, ResizeType.NONE, 33.3333);
            addResizeControl(cboHealth, ResizeType.NONE, 33.3333);
            addResizeControl(dtpWakeup, ResizeType.NONE, 33.3333);
            addResizeControl(dtpGotobed, ResizeType.NONE, 33.3333);

            addResizeControl(cboSpecialDay, ResizeType.NONE, 33.3333);
            // 16.66665 is half of 33.3333, a smaller share for the two buttons that sit side by
            // side in the special-day tab.
            addResizeControl(btnAddSpecialDay, ResizeType.LEFT, 16.66665);
            addResizeControl(btnDeleteSpecialDay, ResizeType.LEFT, 16.66665);
            addResizeControl(lstSpecialDay, ResizeType.NONE, 33.3333);

            addResizeControl(panel1, ResizeType.NONE, 100);
            addResizeControl(webBrowser1, ResizeType.NONE, 100);
        }  
        #endregion

        #region 启用或禁用界面的控件
        /// <summary>
        /// Called from the backup and restore worker threads and from DataSynch on the UI thread.
        /// Off the UI thread, it re-enters itself through Invoke with dlgSetFormEnabled, so the
        /// control changes below run on the UI thread.
        /// </summary>
        private void SetFormEnabled()
        {
            if (this.InvokeRequired)
            {
                dlgSetFormEnabled del = new dlgSetFormEnabled(SetFormEnabled);
                this.Invoke(del);
            }
            else
            {
                // Reloads only when a diary row exists for the shown date, so restored or synched
                // content appears. Otherwise the editors keep what they show.
                if (TB_DiaryContent.CheckDiaryExist(dtpDate.Value))
                {
                    LoadDiary();
                }
                // Undoes the busy state set by mnuDataBak_Click, mnuBakRestore_Click and
                // mnuDataSynch_Click: it hides the progress bar and re-enables the top panel and
                // the menu.
                tspSynch.Visible = false;
                panel1.Enabled = true;
                menuStrip1.Enabled = true;
            }
        } 
        #endregion

        #region 应用程序加载完成后事件
        /// <summary>
        /// The order matters. LoadDiaryTempalte must fill the template array before LoadDiary reads
        /// it for today's date, and SetHotKey needs the window Handle, which exists by Load.
        /// </summary>
        private void frmMorningDiary_Load(object sender, EventArgs e)
        {
            //每秒检查一次用户是否空闲 如果空闲则保存日记内容
            timer2.Enabled = true;

            //加载自定义的应用程序标题
            string strUser = "";
            // A user name in the config becomes part of the title, for example a stored name
            // followed by "的晨间日记". A blank or whitespace-only value keeps the designer title.
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("MyUserName2011"))
            {
                strUser = Convert.ToString(GlobalDefine.g_hasSystemConfig["MyUserName2011"]);
            }

            if (!strUser.Trim().Equals(""))
            {
                this.Text = strUser + "的晨间日记";
            }
            
            //是否允许无人操作锁定电脑选项
            mnuAutoLock.Checked = false;
            // The menu check is first cleared, overriding the designer's Checked = true. Only the
            // stored value "1" turns it back on; a missing key or any other value leaves auto-lock
            // off.
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_AutoLockComputer"))
            {
                string strAutoLockComputer = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_AutoLockComputer"]);
                if (strAutoLockComputer.Equals("1"))
                {
                    mnuAutoLock.Checked = true;
                }
            }

            LoadDiaryTempalte();
            SetHotKey();
            LoadTitle();
            // LoadDiary ends with SetCurrentContent, so timer2 starts with no pending changes.
            LoadDiary();

            //加载右侧的广告
            int index = new Random().Next(9);
            // new Random().Next(9) returns 0 to 8, so g_strAdUrlArray must hold at least nine
            // entries.
            webBrowser1.Navigate(GlobalDefine.g_strAdUrlArray[index]);

            //显示最后的同步时间
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_Synch_LastTime"))
            {
                // The stored last-synch time is shown exactly as it is stored in the config.
                string strSynchTime = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_Synch_LastTime"]);
                tlbSynchTime.Text = "最后同步时间：" + strSynchTime;
            }
        }  
        #endregion

        #region 应用程序退出
        /// <summary>
        /// 应用程序退出
        /// </summary>
        /// <returns></returns>
        private Boolean ExitApp()
        {
            // Saves the window state first, then closes the documents window before the diary is
            // handled.
            BasePubfun.SaveFormStatus(this);
            if (GlobalDefine.objMyDocumentsForm != null && !GlobalDefine.objMyDocumentsForm.IsDisposed)
            {
                GlobalDefine.objMyDocumentsForm.Close();
            }

            // btnSave.Enabled is timer2's change flag. If it is set, the user chooses here whether
            // to save; No discards the changes.
            if (btnSave.Enabled)
            {
                if (MessageBox.Show("日记内容已有修改，是否保存？", "晨间日记", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    btnSave_Click(null, null);
                }
            }
            // The login form is closed only if it was created and is not already disposed.
            if (GlobalDefine.objLoginForm != null && !GlobalDefine.objLoginForm.IsDisposed)
            {
                GlobalDefine.objLoginForm.Close();
            }
            // Blocks the calling thread for 200 ms before the optional synch.
            Thread.Sleep(200);

            // Auto-synch on exit happens only when Item_Synch_CloseAuto is "1". DataSynch runs on
            // this thread before the process ends.
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_Synch_CloseAuto"))
            {
                string strSynchCloseAuto = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_Synch_CloseAuto"]);
                if (strSynchCloseAuto.Equals("1"))
                {
                    DataSynch();
                }
            }

            // Unregisters ids 100 and 150 while the window handle still exists, then
            // Environment.Exit ends the process with the current ExitCode.
            DeleteHotKey();
            Environment.Exit(Environment.ExitCode);
            this.Dispose();
            this.Close();
            return true;
        }  
        #endregion

        #region 注册全局热键
        /// <summary>
        /// 注册全局热键
        /// </summary>
        private void SetHotKey()
        {
            // Two config pairs each define a modifier string and a key string. The Hide pair
            // registers id 100 and the HideP pair registers id 150; both ids must match the cases
            // in WndProc and the calls in DeleteHotKey.
            String strHotKey1 ;
            String strHotKey2 ;
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_HotKey_Hide_01") && GlobalDefine.g_hasSystemConfig.ContainsKey("Item_HotKey_Hide_02"))
            {
                strHotKey1 = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_HotKey_Hide_01"]).Trim();
                strHotKey2 = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_HotKey_Hide_02"]).Trim();
                // A pair is skipped when the modifier is empty or "NONE" (in any case) or the key
                // is empty, so that hotkey stays unregistered.
                if (!strHotKey1.Equals("") && !strHotKey1.ToUpper().Equals("NONE") && !strHotKey2.Equals(""))
                {
                    HotKey.RegisterHotKey(Handle, 100, HotKey.ConvertStrToKeyModifiers(strHotKey1), (Keys)HotKey.ConvertStrToAscii(strHotKey2));
                }
            }

            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_HotKey_HideP_01") && GlobalDefine.g_hasSystemConfig.ContainsKey("Item_HotKey_HideP_02"))
            {
                strHotKey1 = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_HotKey_HideP_01"]).Trim();
                strHotKey2 = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_HotKey_HideP_02"]).Trim();
                if (!strHotKey1.Equals("") && !strHotKey1.ToUpper().Equals("NONE") && !strHotKey2.Equals(""))
                {
                    HotKey.RegisterHotKey(Handle, 150, HotKey.ConvertStrToKeyModifiers(strHotKey1), (Keys)HotKey.ConvertStrToAscii(strHotKey2));

                }
            }
        } 
        #endregion

        #region 屏蔽全局热键
        /// <summary>
        /// 屏蔽全局热键
        /// </summary>
        private void DeleteHotKey()
        {
            // Unregisters both ids. mnuDiaryConfigMng_Click calls this before SetHotKey so that
            // changed key settings replace the old ones.
            HotKey.UnregisterHotKey(Handle, 100);
            HotKey.UnregisterHotKey(Handle, 150);
        }  
        #endregion

        #region 热键消息处理
        protected override void WndProc(ref Message m)
        {
            // 0x0312 is the Win32 WM_HOTKEY message. Every other message goes straight to the base
            // handler.
            int vkey = m.Msg;
            if (vkey != 0x0312)   //判断是不是热键消息  
            {
                base.WndProc(ref m);
                return;
            }

            // For WM_HOTKEY, WParam carries the id passed to RegisterHotKey (100 or 150 from
            // SetHotKey).
            vkey = m.WParam.ToInt32();
            switch (vkey)
            {
                // Id 100 toggles the main window. If it is visible, it hides it with the login
                // form, clears g_bReLogin and starts timer1, which checks for auto-synch after
                // 5000 ms. If hidden and not in relogin mode, it shows the diary form and stops
                // timer1.
                case 100:
                    if (this.Visible)
                    {
                        GlobalDefine.g_bReLogin = false;
                        GlobalDefine.objLoginForm.Hide();
                        this.Hide();
                        timer1.Enabled = true;
                    }
                    else if (!Visible && !GlobalDefine.g_bReLogin)
                    {
                        // Creates a new diary form only if GlobalDefine has none recorded;
                        // otherwise the recorded instance is shown.
                        if (GlobalDefine.objDiaryForm == null)
                        {
                            GlobalDefine.objDiaryForm = new frmMorningDiary();
                        }
                        timer1.Enabled = false;
                        GlobalDefine.objDiaryForm.Show();
                    }
                    break;
                // Id 150 hides both windows and sets g_bReLogin. The next press then shows the
                // login form instead of the diary, and id 100 ignores presses while the flag stays
                // set and the window is hidden.
                case 150:
                        if (Visible || GlobalDefine.objLoginForm.Visible)
                        {
                            GlobalDefine.g_bReLogin = true;
                            this.Hide();
                            GlobalDefine.objLoginForm.Hide();
                            timer1.Enabled = true;
                        }
                        else if (!Visible && GlobalDefine.g_bReLogin)
                        {
                            if (GlobalDefine.objLoginForm == null)
                            {
                                GlobalDefine.objLoginForm = new frmLogin();
                            }

                            timer1.Enabled = false;
                            GlobalDefine.objLoginForm.Show();
                        }
                    break;
                // SetHotKey registers neither 200 nor 250. Id 250 saves the diary if a message
                // with that id arrives; 200 does nothing.
                case 200:
                    break;
                case 250:
                    btnSave_Click(null, null);
                    break;
            }
            // Handled hotkey messages are still passed to the base WndProc afterwards.
            base.WndProc(ref m);

        } 
        #endregion

        #region 加载日记模板
        /// <summary>
        /// 加载日记模板
        /// </summary>
        private void LoadDiaryTempalte()
        {
            // Key i+1 in this list fills slot i of g_strBlankContentArray. For example, if only
            // DiaryTemplate03 is stored, slot 2 takes the stored text and the other seven slots
            // take the MacroDefine defaults.
            string[] arrProp = 
            {
                "DiaryTemplate01",
                "DiaryTemplate02",
                "DiaryTemplate03",
                "DiaryTemplate04",
                "DiaryTemplate05",
                "DiaryTemplate06",
                "DiaryTemplate07",
                "DiaryTemplate08"
            };

            // The loop bound is fixed at 8, so arrProp, g_strBlankContentArray and
            // g_strDefaultContentArray all need at least eight entries.
            for (int i = 0; i < 8; i++)
            {
                if (GlobalDefine.g_hasSystemConfig.ContainsKey(arrProp[i]))
                {
                    GlobalDefine.g_strBlankContentArray[i] = Convert.ToString(GlobalDefine.g_hasSystemConfig[arrProp[i]]);
                }
                else
                {
                    GlobalDefine.g_strBlankContentArray[i] = MacroDefine.g_strDefaultContentArray[i];
                }
            }
        } 
        #endregion

        #region  加载八个标题
        /// <summary>
        /// 八个标题内容
        /// </summary>
        private void LoadTitle()
        {
            // A missing key leaves the label text as it was: either the designer's "01" to "08" or
            // the title loaded earlier. Removing a title from the config does not clear an already
            // shown title.
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Title1"))
            {
                lblContentTile01.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Title1"]);
            }
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Title2"))
            {
                lblContentTile02.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Title2"]);
            }
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Title3"))
            {
                lblContentTile03.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Title3"]);
            }
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Title4"))
            {
                lblContentTile04.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Title4"]);
            }
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Title5"))
            {
                lblContentTile05.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Title5"]);
            }
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Title6"))
            {
                lblContentTile06.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Title6"]);
            }
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Title7"))
            {
                lblContentTile07.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Title7"]);
            }
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Title8"))
            {
                lblContentTile08.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Title8"]);
            }
        }  
        #endregion

        #region 加载指定日期的晨间日记
        /// <summary>
        /// 加载指定日期的晨间日记
        /// </summary>
        private void LoadDiary() 
        {
            // Today's date starts from the user templates and any other date from the built-in
            // defaults. The stored content assigned below then replaces these values; what it
            // holds when no diary exists is decided by TB_DiaryContent.GetDiaryContent.
            if (dtpDate.Value.Date == DateTime.Now.Date)//当前日期
            {
                htxtContent01.Text = GlobalDefine.g_strBlankContentArray[0];
                htxtContent02.Text = GlobalDefine.g_strBlankContentArray[1];
                htxtContent03.Text = GlobalDefine.g_strBlankContentArray[2];
                htxtContent04.Text = GlobalDefine.g_strBlankContentArray[3];
                htxtContent05.Text = GlobalDefine.g_strBlankContentArray[4];
                htxtContent06.Text = GlobalDefine.g_strBlankContentArray[5];
                htxtContent07.Text = GlobalDefine.g_strBlankContentArray[6];
                htxtContent08.Text = GlobalDefine.g_strBlankContentArray[7];
            }
            else
            {
                htxtContent01.Text = MacroDefine.g_strDefaultContentArray[0];
                htxtContent02.Text = MacroDefine.g_strDefaultContentArray[1];
                htxtContent03.Text = MacroDefine.g_strDefaultContentArray[2];
                htxtContent04.Text = MacroDefine.g_strDefaultContentArray[3];
                htxtContent05.Text = MacroDefine.g_strDefaultContentArray[4];
                htxtContent06.Text = MacroDefine.g_strDefaultContentArray[5];
                htxtContent07.Text = MacroDefine.g_strDefaultContentArray[6];
                htxtContent08.Text = MacroDefine.g_strDefaultContentArray[7];
            }
            // Clears the list so notes from the previous date do not carry over before the query
            // below refills it.
            lstSpecialDay.Items.Clear();
            // Sets default times of 07:00 and 23:00 on the current calendar day; the stored status
            // read below then overwrites them.
            dtpWakeup.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 7, 0, 0);
            dtpGotobed.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 0, 0);
            // Each load resets EditModel to false on all eight editors, matching the designer
            // setting.
            htxtContent01.EditModel = false;
            htxtContent02.EditModel = false;
            htxtContent03.EditModel = false;
            htxtContent04.EditModel = false;
            htxtContent05.EditModel = false;
            htxtContent06.EditModel = false;
            htxtContent07.EditModel = false;
            htxtContent08.EditModel = false;
            TB_DiaryContent objDiaryContent = MorningDiary.DBObject.TB_DiaryContent.GetDiaryContent(dtpDate.Value);
            htxtContent01.Text = objDiaryContent.HtmlContent1;
            htxtContent02.Text = objDiaryContent.HtmlContent2;
            htxtContent03.Text = objDiaryContent.HtmlContent3;
            htxtContent04.Text = objDiaryContent.HtmlContent4;
            htxtContent05.Text = objDiaryContent.HtmlContent5;
            htxtContent06.Text = objDiaryContent.HtmlContent6;
            htxtContent07.Text = objDiaryContent.HtmlContent7;
            htxtContent08.Text = objDiaryContent.HtmlContent8;
           
            TB_DiaryStatus objDiaryStatus = TB_DiaryStatus.GetDiaryStatus(dtpDate.Value);
            cboWeather.Text = objDiaryStatus.Weather;
            cboEmotion.Text = objDiaryStatus.Emotion;
            cboHealth.Text = objDiaryStatus.Health;
            dtpWakeup.Value = objDiaryStatus.Wakeup;
            dtpGotobed.Value = objDiaryStatus.Gotobed;

            // For today only, the to-do and goal texts from the config are placed into their
            // configured panes.
            if (dtpDate.Value.Date == DateTime.Now.Date)
            {
                //代办分组 和 目标分组
                HtmlEditor[] arrHtmlContent = new HtmlEditor[]{
                                htxtContent01,
                                htxtContent02,
                                htxtContent03,
                                htxtContent04,
                                htxtContent05,
                                htxtContent06,
                                htxtContent07,
                                htxtContent08
                            };

                // Item_ToDolist_Pos is a 1-based pane number: 3 selects arrHtmlContent[2], that is
                // htxtContent03. A missing or unconvertible value gives 0, which turns the feature
                // off; a valid position must be 1 to 8.
                int nToDoListContentPos = 0;
                if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_ToDolist_Pos"))
                {
                    nToDoListContentPos = BasePubfun.ConvertToInt32(GlobalDefine.g_hasSystemConfig["Item_ToDolist_Pos"], 0);
                }
                if (nToDoListContentPos > 0)
                {
                    if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_ToDolist_Content"))
                    {
                        // Fills the pane only if its HTML reduces to empty text through
                        // ConvertHTMLToString, so text the user has already written is kept.
                        if (TB_DiaryContent.ConvertHTMLToString(arrHtmlContent[nToDoListContentPos - 1].Text).Equals(""))
                        {
                            arrHtmlContent[nToDoListContentPos - 1].Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_ToDolist_Content"]);
                        }
                    }
                }

                // The goal position follows the same rules as the to-do position, using the
                // Item_Goal_* keys.
                int nGoalContentPos = 0;
                if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_Goal_Pos"))
                {
                    nGoalContentPos = BasePubfun.ConvertToInt32(GlobalDefine.g_hasSystemConfig["Item_Goal_Pos"], 0);
                }
                if (nGoalContentPos > 0)
                {
                    if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_Goal_Content"))
                    {
                        if (TB_DiaryContent.ConvertHTMLToString(arrHtmlContent[nGoalContentPos - 1].Text).Equals(""))
                        {
                            arrHtmlContent[nGoalContentPos - 1].Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_Goal_Content"]);
                        }
                    }
                }
            }
            //获取重要纪念日信息
            string strSql = "select * from SpecialDay where Format(DiaryDate, \"yyyy-mm-dd\") ='" + dtpDate.Value.ToString("yyyy-MM-dd") + "'";
            // The query matches rows whose DiaryDate falls on the shown day. Format with
            // "yyyy-mm-dd" drops the time part on the database side, and it is compared with the
            // picker date formatted as yyyy-MM-dd.
            DataSet ds = BaseDBManager.getInstance().ExcecuteQuerySQL(strSql, "SpecialDay");
            // When the query fails, the method returns before SetCurrentContent, so timer2 keeps
            // comparing against the previous snapshot.
            if (ds == null || ds.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[Query SpecialDay]!");
                return;
            }
            int nSpecialDay = ds.Tables[0].Rows.Count;
            // The tab caption shows the count, for example "纪念日[2]" when two notes exist, and
            // "纪念日[0]" when none do.
            tabSpecialDay.Text = "纪念日[" + nSpecialDay.ToString() + "]";
            if (nSpecialDay > 0)
            {
                for (int i = 0; i < nSpecialDay; i++)
                {
                    DataRow dataRow = ds.Tables[0].Rows[i];
                    lstSpecialDay.Items.Add(Convert.ToString(dataRow["Comment"]));
                }
            }

            // Takes the snapshot last, after all controls have their loaded values, so loading
            // itself is not counted as an edit.
            SetCurrentContent();
        }  
        #endregion

        #region 保存晨间日记
        /// <summary>
        /// 保存晨间日记
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // btnSave.Enabled acts as the change flag, so with no pending changes every caller
            // (buttons, Ctrl+S, idle timer, closing) does nothing here.
            if (!btnSave.Enabled)
            {
                return;
            }
            // Reloads the config first, so the to-do and goal positions read further down are
            // current.
            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
            // One transaction covers the content, status, special days and to-do/goal config.
            // Commit is reached only if every step succeeds.
            BaseTransaction objBaseTransaction = new BaseTransaction();
            objBaseTransaction.BeginTransaction();

            //保存日记内容
            MorningDiary.DBObject.TB_DiaryContent objDiaryContent = new MorningDiary.DBObject.TB_DiaryContent();
            objDiaryContent.DiaryDate = dtpDate.Value;
            // Each pane's text is stored with CRLF pairs removed.
            objDiaryContent.HtmlContent1 = htxtContent01.Text.Replace("\r\n", "");
            objDiaryContent.HtmlContent2 = htxtContent02.Text.Replace("\r\n", "");
            objDiaryContent.HtmlContent3 = htxtContent03.Text.Replace("\r\n", "");
            objDiaryContent.HtmlContent4 = htxtContent04.Text.Replace("\r\n", "");
            objDiaryContent.HtmlContent5 = htxtContent05.Text.Replace("\r\n", "");
            objDiaryContent.HtmlContent6 = htxtContent06.Text.Replace("\r\n", "");
            objDiaryContent.HtmlContent7 = htxtContent07.Text.Replace("\r\n", "");
            objDiaryContent.HtmlContent8 = htxtContent08.Text.Replace("\r\n", "");
            // On failure the method returns early. Commit, the status label and the snapshot are
            // then not reached, so btnSave stays enabled.
            if (!objDiaryContent.UpdateDiary(objBaseTransaction))
            {
                return;
            }

            //保存日记状态（天气、心情、身体状况）
            MorningDiary.DBObject.TB_DiaryStatus objDiaryStatus = new MorningDiary.DBObject.TB_DiaryStatus();
            objDiaryStatus.DiaryDate = dtpDate.Value;
            objDiaryStatus.Weather = cboWeather.Text;
            objDiaryStatus.Emotion = cboEmotion.Text;
            objDiaryStatus.Health = cboHealth.Text;
            objDiaryStatus.Wakeup = dtpWakeup.Value;
            objDiaryStatus.Gotobed = dtpGotobed.Value;
            if (!objDiaryStatus.UpdateDiaryStatus(objBaseTransaction))
            {
                return;
            }

            //保存重要纪念日：先删除当天原有的纪念日，再逐条保存
            string strDeleteSpecialDay = "delete from SpecialDay where Format(DiaryDate, \"yyyy-mm-dd\") ='" + dtpDate.Value.ToString("yyyy-MM-dd") + "'";
            // The list replaces the stored set: every note for the day is deleted, then each list
            // item is inserted. Duplicate items become separate rows. A negative result from
            // ExceuteSQL counts as failure and rolls back.
            if (objBaseTransaction.ExceuteSQL(strDeleteSpecialDay) < 0)
            {
                objBaseTransaction.Rollback();
                MessageBox.Show("数据库连接失败[Delete SpecialDay]!");
                return;
            }
            // The delete statement is passed to TB_DataSynch.AddDataSynchRec inside the same
            // transaction; timer1 checks TB_DataSynch.GetDataSynchCount before it auto-synchs.
            TB_DataSynch.AddDataSynchRec(objBaseTransaction, strDeleteSpecialDay, "");
            int nSpecialDayCount = lstSpecialDay.Items.Count;
            for (int i = 0; i < nSpecialDayCount; i++)
            {
                MorningDiary.DBObject.TB_SpecialDay objSpecialDay = new MorningDiary.DBObject.TB_SpecialDay();
                objSpecialDay.DiaryDate = dtpDate.Value;
                objSpecialDay.Comment = lstSpecialDay.Items[i].ToString();
                if (!objSpecialDay.UpdateSpecialDay(objBaseTransaction))
                {
                    return;
                }
            }

            //更新当前日期的 代办分组 和 目标分组
            if (dtpDate.Value.Date == DateTime.Now.Date)
            {
                //代办分组 和 目标分组
                HtmlEditor[] arrHtmlContent = new HtmlEditor[]{
                                htxtContent01,
                                htxtContent02,
                                htxtContent03,
                                htxtContent04,
                                htxtContent05,
                                htxtContent06,
                                htxtContent07,
                                htxtContent08
                            };

                //保存自动添加的 代办的内容
                int nToDoListContentPos = 0;
                // For today, the text of the configured to-do pane is written back to
                // Item_ToDolist_Content. LoadDiary later puts that text into the same pane on a
                // new day when the pane is empty.
                if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_ToDolist_Pos"))
                {
                    nToDoListContentPos = BasePubfun.ConvertToInt32(GlobalDefine.g_hasSystemConfig["Item_ToDolist_Pos"], 0);
                }
                if (nToDoListContentPos > 0)
                {
                    if (!TB_SystemConfig.SetSystemConfig(objBaseTransaction, "Item_ToDolist_Content", arrHtmlContent[nToDoListContentPos - 1].Text.Replace("\r\n", "")))
                    {
                        System.Windows.Forms.MessageBox.Show("保存待办事项失败!");
                        return;
                    }
                }

                int nGoalContentPos = 0;
                if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_Goal_Pos"))
                {
                    nGoalContentPos = BasePubfun.ConvertToInt32(GlobalDefine.g_hasSystemConfig["Item_Goal_Pos"], 0);
                }
                if (nGoalContentPos > 0)
                {
                    // The goal pane is written back to Item_Goal_Content in the same way; a
                    // failure shows a message and returns before Commit.
                    if (!TB_SystemConfig.SetSystemConfig(objBaseTransaction, "Item_Goal_Content", arrHtmlContent[nGoalContentPos - 1].Text.Replace("\r\n", "")))
                    {
                        System.Windows.Forms.MessageBox.Show("保存目标理想失败!");
                        return;
                    }
                }
            }

            // The config is reloaded after Commit because SetSystemConfig changed it inside the
            // transaction.
            objBaseTransaction.Commit();
            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
            // Shows the save time to the second, for example "保存成功:" followed by the date and
            // time.
            tlbSave.Text = "保存成功:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ";
            tlbSave.Visible = true;
            // Refreshes the snapshot, so the next timer2 tick compares against what was just
            // saved.
            SetCurrentContent();
        }
        
        #endregion

        #region 顶部菜单事件
        #region 时间调整
        /// <summary>
        /// Every navigation button saves first, then moves the date; ValueChanged then loads the
        /// new diary.
        /// </summary>
        private void btnToday_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
            // DateTime.Now includes the time of day, which is harmless because LoadDiary compares
            // only .Date.
            dtpDate.Value = DateTime.Now;
        }

        private void btnPreDay_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
            dtpDate.Value = dtpDate.Value.AddDays(-1);
        }

        private void btnNextDay_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
            dtpDate.Value = dtpDate.Value.AddDays(1);
        }

        /// <summary>
        /// A week is a plain seven-day step: from a Monday, AddDays(-7) gives the Monday before.
        /// </summary>
        private void btnPreWeek_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
            dtpDate.Value = dtpDate.Value.AddDays(-7);
        }

        private void btnNextWeek_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
            dtpDate.Value = dtpDate.Value.AddDays(7);
        }

        private void btnPreMonth_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
            dtpDate.Value = dtpDate.Value.AddMonths(-1);
        }

        /// <summary>
        /// AddMonths clamps to the end of the month: 31 January plus one month gives 28 February,
        /// or 29 in a leap year.
        /// </summary>
        private void btnNextMonth_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
            dtpDate.Value = dtpDate.Value.AddMonths(1);
        }

        /// <summary>
        /// A quarter is three months with the same clamping: 31 May minus three months gives 28 or
        /// 29 February.
        /// </summary>
        private void btnPre3Month_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
            dtpDate.Value = dtpDate.Value.AddMonths(-3);
        }

        private void btnNext3Month_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
            dtpDate.Value = dtpDate.Value.AddMonths(3);
        }

        private void btnPreYear_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
            dtpDate.Value = dtpDate.Value.AddYears(-1);
        }

        /// <summary>
        /// AddYears clamps as well: 29 February plus one year gives 28 February.
        /// </summary>
        private void btnNextYear_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
            dtpDate.Value = dtpDate.Value.AddYears(1);
        } 
        #endregion

        #region 纪念日内容变化
        private void btnAddSpecialDay_Click(object sender, EventArgs e)
        {
            // Adds the combo text untrimmed, unless it is blank or only whitespace. The same text
            // may be added more than once.
            if (!cboSpecialDay.Text.Trim().Equals(""))
            {
                lstSpecialDay.Items.Add(cboSpecialDay.Text);
            }
        }

        private void btnDeleteSpecialDay_Click(object sender, EventArgs e)
        {
            // With no item selected, SelectedIndex is -1 and nothing is removed.
            if (lstSpecialDay.SelectedIndex < 0)
            {
                return;
            }

            lstSpecialDay.Items.RemoveAt(lstSpecialDay.SelectedIndex);
        }
        #endregion

        #region 检索操作
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The search window is created only if none exists; the same instance is then shown
            // and brought to the front.
            if (_frmSearch == null)
            {
                _frmSearch = new frmSearch();
            }
            _frmSearch.Show();
            _frmSearch.BringToFront();
        } 
        #endregion

        #region 无人操作锁定计算机
        private void mnuAutoLock_Click(object sender, EventArgs e)
        {
            // Because CheckOnClick is set, Checked already holds the new state when Click fires.
            // It is stored as "1" or "0", the values frmMorningDiary_Load reads back.
            if (mnuAutoLock.Checked)
            {
                TB_SystemConfig.SetSystemConfig("Item_AutoLockComputer", "1");
            }
            else
            {
                TB_SystemConfig.SetSystemConfig("Item_AutoLockComputer", "0");
            }
            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
        }
        #endregion

        #region 退出程序
        private void btnQuit_Click(object sender, EventArgs e)
        {
            // The Quit button and the Quit menu item both run ExitApp directly, without going
            // through FormClosing.
            ExitApp();
        }

        private void mnuQuit_Click(object sender, EventArgs e)
        {
            ExitApp();
        } 
        #endregion

        private void mnuHabit_Click(object sender, EventArgs e)
        {
            // The habits window is created on first use and reused. LoadHabits runs after Show, so
            // the list reloads every time it is opened.
            if (GlobalDefine.objHabitForm == null)
            {
                GlobalDefine.objHabitForm = new frmMyHabits();
            }
            mnuHabit2.Visible = true;
            GlobalDefine.objHabitForm.SetSaveVisible(true);
            GlobalDefine.objHabitForm.Show();
            GlobalDefine.objHabitForm.BringToFront();
            GlobalDefine.objHabitForm.LoadHabits();
        }

        private void mnuMyDocuments_Click(object sender, EventArgs e)
        {
            // The documents window is created again if it was never opened or has been disposed,
            // then shown.
            if (GlobalDefine.objMyDocumentsForm == null || GlobalDefine.objMyDocumentsForm.IsDisposed)
            {
                GlobalDefine.objMyDocumentsForm = new frmMyDocuments();
            }
            mnuMyDocuments2.Visible = true;
            GlobalDefine.objMyDocumentsForm.Show();
            GlobalDefine.objMyDocumentsForm.BringToFront();
        }

        private void mnuLoginMng_Click(object sender, EventArgs e)
        {
            // The login management dialog is modal, so the main window waits until it closes.
            frmLoginMng objLoginMngFrm = new frmLoginMng();
            objLoginMngFrm.ShowDialog();
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
        }

        private void mnuSearch_Click(object sender, EventArgs e)
        {
            btnSearch_Click(sender, e);
        }

        private void mnuDiaryConfigMng_Click(object sender, EventArgs e)
        {
            // After the modal settings dialog closes, the hotkeys are unregistered and registered
            // again, and the titles reloaded, so changed settings apply at once.
            frmSystemConfigMng objMngfrm = new frmSystemConfigMng();
            objMngfrm.BringToFront();
            objMngfrm.ShowDialog();
            DeleteHotKey();
            SetHotKey();
            LoadTitle();
        }

        private void mnuHelpWeb_Click(object sender, EventArgs e)
        {
            // The help page is loaded before showing, so it refreshes each time the menu is used.
            if (GlobalDefine.objHelpForm == null)
            {
                GlobalDefine.objHelpForm = new frmHelp();
            }
            GlobalDefine.objHelpForm.LoadHelpWeb();
            GlobalDefine.objHelpForm.BringToFront();
            GlobalDefine.objHelpForm.Show();
        }

        private void mnuAddressList_Click(object sender, EventArgs e)
        {
            // Recreated if disposed. Making mnuAddressList2 visible gives a top-level shortcut to
            // the window.
            if (GlobalDefine.objAddressListForm == null || GlobalDefine.objAddressListForm.IsDisposed)
            {
                GlobalDefine.objAddressListForm = new frmAddressList();
            }

            mnuAddressList2.Visible = true;
            GlobalDefine.objAddressListForm.Show();
            GlobalDefine.objAddressListForm.BringToFront();
        } 
        #endregion

        #region 将文本编辑器的内容存为模板
        private void mnuSaveAsTemplate_Click(object sender, EventArgs e)
        {
            // Pane i is saved as template key i+1 with CRLF removed. After the config and template
            // array are reloaded, the next load of today's date starts from these texts.
            HtmlEditor[] arrEditor = new HtmlEditor[]{
                                htxtContent01,
                                htxtContent02,
                                htxtContent03,
                                htxtContent04,
                                htxtContent05,
                                htxtContent06,
                                htxtContent07,
                                htxtContent08
                            };

            string[] arrProp = 
            {
                "DiaryTemplate01",
                "DiaryTemplate02",
                "DiaryTemplate03",
                "DiaryTemplate04",
                "DiaryTemplate05",
                "DiaryTemplate06",
                "DiaryTemplate07",
                "DiaryTemplate08"
            };

            // nCount is 8 from arrEditor; arrProp must have the same length.
            int nCount = arrEditor.Length;
            for (int i = 0; i < nCount; i++)
            {
                TB_SystemConfig.SetSystemConfig(arrProp[i], arrEditor[i].Text.Replace("\r\n", ""));
            }
            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
            LoadDiaryTempalte();
            MessageBox.Show("当前日记已经成功设置为模板！","晨间日记");
        }  
        #endregion

        #region 删除模板
        private void mnuDeleteTemplate_Click(object sender, EventArgs e)
        {
            string[] arrProp = 
            {
                "DiaryTemplate01",
                "DiaryTemplate02",
                "DiaryTemplate03",
                "DiaryTemplate04",
                "DiaryTemplate05",
                "DiaryTemplate06",
                "DiaryTemplate07",
                "DiaryTemplate08"
            };
            int nCount = arrProp.Length;
            for (int i = 0; i < nCount; i++)
            {
                // Writes the defaults into the template keys rather than deleting them, so
                // LoadDiaryTempalte reads the defaults back from the config.
                TB_SystemConfig.SetSystemConfig(arrProp[i], MacroDefine.g_strDefaultContentArray[i]);
            }
            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
            LoadDiaryTempalte();
            MessageBox.Show("模板清除成功，恢复为默认模板！", "晨间日记");
        } 
        #endregion

        #region 手工备份 和 恢复数据库
        private void mnuDataBak_Click(object sender, EventArgs e)
        {
            // Shows the busy state and runs the backup on a worker thread. DataBak calls
            // SetFormEnabled, which returns to the UI thread to undo the busy state.
            tspSynch.Visible = true;
            panel1.Enabled = false;
            menuStrip1.Enabled = false;
            System.Threading.Thread thDataBak = new System.Threading.Thread(DataBak);
            thDataBak.Start();
        }

        private void DataBak()
        {
            // The result text from CreateBakServer is shown to the user after the window has been
            // re-enabled.
            string strResult = DataBakMng.CreateBakServer();
            SetFormEnabled();
            MessageBox.Show(strResult, "备份");
        }

        private void mnuBakRestore_Click(object sender, EventArgs e)
        {
            tspSynch.Visible = true;
            panel1.Enabled = false;
            menuStrip1.Enabled = false;
            System.Threading.Thread thDataRestore = new System.Threading.Thread(DataRestore);
            // The restore thread uses a single-threaded apartment, which WinForms dialogs require;
            // the backup thread keeps the default apartment.
            thDataRestore.SetApartmentState(ApartmentState.STA);
            thDataRestore.Start();
        }

        private void DataRestore()
        {
            // After the restore, SetFormEnabled reloads the shown date if a diary row exists for
            // it, so restored content appears.
            string strResult = DataBakMng.RestoreBakData();
            SetFormEnabled();
            MessageBox.Show(strResult, "还原");
        }
        #endregion

        #region 【同步】数据
        private void btnSynch_Click(object sender, EventArgs e)
        {
            // Starts with Yes, so synch goes ahead when there is no documents window. Cancel from
            // the window's own check stops the synch.
            DialogResult dr = DialogResult.Yes;
            if (GlobalDefine.objMyDocumentsForm != null && !GlobalDefine.objMyDocumentsForm.IsDisposed)
            {
                dr = GlobalDefine.objMyDocumentsForm.CheckUpdated();
            }
            if (dr == DialogResult.Cancel)
            {
                return;
            }

            if (btnSave.Enabled)
            {
                // Yes saves and then synchs; No synchs without saving the diary; Cancel stops.
                dr = MessageBox.Show("日记内容已有修改，是否保存？", "晨间日记", MessageBoxButtons.YesNoCancel);
                if (dr == DialogResult.Yes)
                {
                    btnSave_Click(null, null);
                }
                else if (dr == DialogResult.Cancel)
                {
                    return;
                }
            }
            mnuDataSynch_Click(sender, e);
        }
        private void mnuDataSynch_Click(object sender, EventArgs e)
        {
            // Unlike backup and restore, the synch runs on the calling thread, so this method
            // returns only after DataSynch finishes.
            tspSynch.Visible = true;
            panel1.Enabled = false;
            menuStrip1.Enabled = false;
            DataSynch();
        }

        private void DataSynch()
        {
            // SetFormEnabled runs on this thread with no Invoke when called from the UI, then the
            // result is reported in the status bar.
            bool bRe = DataSynchMng.SynchData();

            SetFormEnabled();
            string strSynchTime = "";
            // The time shown comes from the cached g_hasSystemConfig; it is not read again here
            // after the synch.
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_Synch_LastTime"))
            {
                strSynchTime = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_Synch_LastTime"]);
            }
            if (bRe)
            {
                tlbSynchTime.Text = "同步完成，最后同步时间：" + strSynchTime;
            }
            else
            {
                tlbSynchTime.Text = "同步失败，上次同步时间：" + strSynchTime;
            }
        }

        private void mnuClearSynchTime_Click(object sender, EventArgs e)
        {
            //强制更新同步时间为最初时间
            TB_SystemConfig.SetSystemConfig("Item_Synch_LastTime", MorningDiary.DBObject.TB_DiaryContent.GetFirstDay(null).ToString("yyyy-MM-dd HH:mm:ss"));
            GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
        }
        #endregion

        #region 程序空闲时 检测自动启动数据同步功能
        private void timer1_Tick(object sender, EventArgs e)
        {
            // timer1 runs once per start: it disables itself at once. It is started by the hotkey
            // handlers and by idle detection in timer2.
            timer1.Enabled = false;

            // timer2 is paused during the check and synch, then put back to its previous state,
            // which is kept in bFlag.
            bool bFlag = timer2.Enabled;
            timer2.Enabled = false;
            // Auto-synch runs only when records are pending and Item_Synch_StartAuto is "1".
            int nSynchCount = TB_DataSynch.GetDataSynchCount();
            if (nSynchCount > 0)
            {
                if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_Synch_StartAuto"))
                {
                    string strIsSynchAuto = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_Synch_StartAuto"]);
                    if (strIsSynchAuto.Equals("1"))
                    {
                        mnuDataSynch_Click(sender, e);
                    }
                }
            }
            timer2.Enabled = bFlag;
        }

        #region 每秒检测程序空闲时间 如果空闲则保存日记内容
        private void timer2_Tick(object sender, EventArgs e)
        {
            object[] _nowSpecialDayArray;
            // A fresh copy of the current list items, compared with the snapshot in
            // _SpecialDayArray.
            _nowSpecialDayArray = new object[lstSpecialDay.Items.Count];
            lstSpecialDay.Items.CopyTo(_nowSpecialDayArray, 0);

            // Recomputed every 1000 ms. Any modified pane, changed combo text, changed wake-up or
            // bedtime, or a true result from Pubfun.CompareArray enables saving.
            btnSave.Enabled = htxtContent01.Modified
                        || htxtContent02.Modified
                        || htxtContent03.Modified
                        || htxtContent04.Modified
                        || htxtContent05.Modified
                        || htxtContent06.Modified
                        || htxtContent07.Modified
                        || htxtContent08.Modified
                        || _strEmotion != cboEmotion.Text
                        || _strHealth != cboHealth.Text
                        || _strWeather != cboWeather.Text
                        || Pubfun.CompareArray(_SpecialDayArray, _nowSpecialDayArray)
                        || _dtWakeup.CompareTo(dtpWakeup.Value) != 0
                        || _dtGotobed.CompareTo(dtpGotobed.Value) != 0;

            // The existing comment reads 30000 as thirty seconds. For example, idle values of
            // 45000 fall in the range and 61000 do not, so this branch runs on each tick while
            // idle time is between 30 and 60 seconds.
            long idleTime = BasePubfun.GetIdleTime();
            if (idleTime > 30000 && idleTime <= 60000)//30秒钟鼠标无操作 则保存我的文档和日记内容
            {
                // An open documents window with pending edits is saved before the diary.
                if (GlobalDefine.objMyDocumentsForm != null && !GlobalDefine.objMyDocumentsForm.IsDisposed && GlobalDefine.objMyDocumentsForm.IsEdit)
                {
                    GlobalDefine.objMyDocumentsForm.SaveDocumentToDB();
                }
                if (btnSave.Enabled)
                {
                    btnSave_Click(null, null);
                }
                // Starts timer1, which checks for pending synch records after its 5000 ms
                // interval.
                timer1.Enabled = true;
                // The workstation is locked only when the auto-lock menu option is checked.
                if (mnuAutoLock.Checked)
                {
                    BasePubfun.LockWorkStation();
                }
            }
        }  
        #endregion
        #endregion

        #region 设置当前主窗体记录的内容
        /// <summary>
        /// 设置当前主窗体记录的内容 用于保存内容的改变
        /// </summary>
        private void SetCurrentContent()
        {
            // Stores the current control values as the baseline that timer2 compares against. It
            // is called after every load and every successful save.
            _strWeather = cboWeather.Text;
            _strEmotion = cboEmotion.Text;
            _strHealth = cboHealth.Text;
            _dtWakeup = dtpWakeup.Value;
            _dtGotobed = dtpGotobed.Value;
            // A new array is copied, so later additions or removals in the list do not change the
            // snapshot.
            _SpecialDayArray = new object[lstSpecialDay.Items.Count];
            lstSpecialDay.Items.CopyTo(_SpecialDayArray, 0);
            // SetLastText is called on each editor together with this snapshot; timer2 reads each
            // editor's Modified.
            htxtContent01.SetLastText();
            htxtContent02.SetLastText();
            htxtContent03.SetLastText();
            htxtContent04.SetLastText();
            htxtContent05.SetLastText();
            htxtContent06.SetLastText();
            htxtContent07.SetLastText();
            htxtContent08.SetLastText();
        } 
        #endregion

        #region 定义查询委托函数
        /// <summary>
        /// Delegate used only by SetFormEnabled to re-enter itself through Invoke on the UI thread.
        /// </summary>
        private delegate void dlgSetFormEnabled();
        #endregion
    }
}

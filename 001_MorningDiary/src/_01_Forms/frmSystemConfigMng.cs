/*
 * Edits the diary's system settings: eight diary item titles, which title maps to the to-do list
 * and which to goals, three global hotkeys, and the backup and sync folders with their auto-sync
 * flags. On load, values are read from the shared GlobalDefine.g_hasSystemConfig table, and
 * missing folder and sync keys get defaults. The hotkey boxes capture a Ctrl or Alt plus key
 * combination through KeyDown into private modifier and key fields. Editing any title rebuilds
 * both combo boxes. Saving validates first, then writes every setting through
 * TB_SystemConfig.SetSystemConfig inside one BaseTransaction, and after the commit it reloads the
 * shared table and closes.
 */
using System;
using System.Windows.Forms;
using MorningDiary._01_Forms;
using CaltaTia.DBManager;
using CaltaTia.BasePublic;

namespace MorningDiary._01_Forms
{
    public partial class frmSystemConfigMng : Form
    {
        /// <summary>
        /// 窗体输入框备选项 
        /// </summary>
        private TextBox[] _txtTitleArray;

        /// <summary>
        /// 主体日记项标识
        /// </summary>
        private string[] _strItemTitle;

        /// <summary>
        /// 热键：隐藏日记窗口  01 控制键值 
        /// </summary>
        private HotKey.KeyModifiers _hotKeyHide01 = HotKey.KeyModifiers.Alt;

        /// <summary>
        /// 热键：隐藏日记窗口  02 热键值
        /// </summary>
        private Keys _hotKeyHide02 = Keys.Q;

        /// <summary>
        /// 热键：隐藏日记窗口(密码恢复)  01 控制键值 
        /// </summary>
        private HotKey.KeyModifiers _hotKeyHideP01 = HotKey.KeyModifiers.Alt;

        /// <summary>
        /// 热键：隐藏日记窗口(密码恢复)  02 热键值
        /// </summary>
        private Keys _hotKeyHideP02 = Keys.W;

        /// <summary>
        /// 热键：显示日记窗口  01 控制键值 
        /// </summary>
        private HotKey.KeyModifiers _hotKeyShow01 = HotKey.KeyModifiers.Alt;

        /// <summary>
        /// 热键：显示日记窗口 02 热键值
        /// </summary>
        private Keys _hotKeyShow02 = Keys.Z;

        #region 初始化

        public frmSystemConfigMng()
        {
            InitializeComponent();
            // The three hotkey boxes get their KeyDown handlers here rather than in the designer
            // code, so each key press in them is read as a hotkey combination.
            this.txtHotKeyHide.KeyDown += new KeyEventHandler(this.txtHotKeyHide_KeyDown);
            this.txtHotKeyHideP.KeyDown += new KeyEventHandler(this.txtHotKeyHideP_KeyDown);
            this.txtHotKeyShow.KeyDown += new KeyEventHandler(this.txtHotKeyShow_KeyDown); 
        }

        /// <summary>
        /// Captures the show-window hotkey from one key press. Example: holding Alt and pressing Z
        /// gives the text "Alt+Z", modifier Alt and key Keys.Z. Pressing Alt alone reports KeyCode
        /// Menu, so the box ends up empty. Shift, or no modifier at all, also empties it.
        /// </summary>
        private void txtHotKeyShow_KeyDown(object sender, KeyEventArgs e)
        {
            // Resets first, so a rejected press leaves an empty box. The key field falls back to
            // Z, but the empty text is what makes the save write no hotkey.
            this._hotKeyShow01 = 0;
            this._hotKeyShow02 = Keys.Z;
            this.txtHotKeyShow.Text = "";
            bool hasKeyDown = false;
            // Only one modifier is recorded. With Ctrl and Alt both held, the Control branch runs
            // and Alt is ignored.
            if (e.Control)
            {
                this.txtHotKeyShow.Text = "Ctrl+";
                this._hotKeyShow01 = HotKey.KeyModifiers.Control;
                hasKeyDown = true;
            }
            else if (e.Alt)
            {
                this.txtHotKeyShow.Text = "Alt+";
                this._hotKeyShow01 = HotKey.KeyModifiers.Alt;
                hasKeyDown = true;
            }
            else
            {
                this.txtHotKeyShow.Text = "";
            }
            // Alt alone arrives as Keys.Menu and Ctrl alone as Keys.ControlKey. Both are excluded
            // so a modifier by itself is never stored as the key.
            if (hasKeyDown && !e.KeyCode.ToString().ToUpper().Equals("MENU") && e.KeyCode != Keys.ControlKey)
            {
                // KeyCode.ToString() gives the key's enum name, e.g. "Z" or "F5". The same name is
                // shown here and written later through _hotKeyShow02.ToString().
                this.txtHotKeyShow.Text += e.KeyCode.ToString();
                this._hotKeyShow02 = e.KeyCode;
            }
            else
            {
                this.txtHotKeyShow.Text = "";
            }
        }

        /// <summary>
        /// Same capture logic as the show-window box, for the hide hotkey with password recovery,
        /// with W as the fallback key.
        /// </summary>
        private void txtHotKeyHideP_KeyDown(object sender, KeyEventArgs e)
        {
            this._hotKeyHideP01 = 0;
            this._hotKeyHideP02 = Keys.W;
            this.txtHotKeyHideP.Text = "";
            bool hasKeyDown = false;
            if (e.Control)
            {
                this.txtHotKeyHideP.Text = "Ctrl+";
                this._hotKeyHideP01 = HotKey.KeyModifiers.Control;
                hasKeyDown = true;
            }
            else if (e.Alt)
            {
                this.txtHotKeyHideP.Text = "Alt+";
                this._hotKeyHideP01 = HotKey.KeyModifiers.Alt;
                hasKeyDown = true;
            }
            else
            {
                this.txtHotKeyHideP.Text = "";
            }
            if (hasKeyDown && !e.KeyCode.ToString().ToUpper().Equals("MENU") && e.KeyCode != Keys.ControlKey)
            {
                this.txtHotKeyHideP.Text += e.KeyCode.ToString();
                this._hotKeyHideP02 = e.KeyCode;
            }
            else
            {
                this.txtHotKeyHideP.Text = "";
            }
        }

        /// <summary>
        /// Same capture logic again, for the plain hide hotkey, with Q as the fallback key.
        /// </summary>
        private void txtHotKeyHide_KeyDown(object sender, KeyEventArgs e)
        {
            this._hotKeyHide01 = 0;
            this._hotKeyHide02 = Keys.Q;
            this.txtHotKeyHide.Text = "";
            bool hasKeyDown = false;
            if (e.Control)
            {
                this.txtHotKeyHide.Text = "Ctrl+";
                this._hotKeyHide01 = HotKey.KeyModifiers.Control;
                hasKeyDown = true;
            }
            else if (e.Alt)
            {
                this.txtHotKeyHide.Text = "Alt+";
                this._hotKeyHide01 = HotKey.KeyModifiers.Alt;
                hasKeyDown = true;
            }
            else
            {
                this.txtHotKeyHide.Text = "";
            }
            if (hasKeyDown && !e.KeyCode.ToString().ToUpper().Equals("MENU") && e.KeyCode != Keys.ControlKey)
            {
                this.txtHotKeyHide.Text += e.KeyCode.ToString();
                this._hotKeyHide02 = e.KeyCode; 
            }else
            {
                this.txtHotKeyHide.Text = "";
            }
        }

        /// <summary>
        /// Closing here writes nothing, so unsaved edits are dropped.
        /// </summary>
        private void btnQuit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fills the form from the shared config table. Each title that is found adds one entry to
        /// both combo boxes after the blank entry.
        /// </summary>
        private void frmSystemConfigMng_Load(object sender, EventArgs e)
        {
            this.cboGoal.Items.Clear();
            this.cboToDoList.Items.Clear();
            // The blank first entry takes index 0 and means no title is mapped.
            this.cboToDoList.Items.Add("");
            this.cboGoal.Items.Add(""); 
            
            // The eight boxes follow the 3x3 title grid with the centre cell 22 left out. Position
            // i pairs with config key Title(i+1), so Title4 is txtTitle21 and Title8 is
            // txtTitle33.
            this._txtTitleArray = new TextBox[8] { this.txtTitle11, this.txtTitle12, this.txtTitle13, this.txtTitle21, this.txtTitle23, this.txtTitle31, this.txtTitle32, this.txtTitle33 };
            // These are also the config keys that btnSave_Click writes back, in the same order.
            this._strItemTitle = new string[8] { "Title1", "Title2", "Title3", "Title4", "Title5", "Title6", "Title7", "Title8" };
            this.txtHotKeyHide.Text = "";
            this.txtHotKeyHideP.Text = "";
            this.txtHotKeyShow.Text += "";
            for (int i = 0; i < 8; i++)
            {
                // A title missing from the config leaves its box empty and adds no combo entry, so
                // at this point the combos can hold fewer than nine items.
                if (GlobalDefine.g_hasSystemConfig.ContainsKey(this._strItemTitle[i]))
                {
                    this._txtTitleArray[i].Text = Convert.ToString(GlobalDefine.g_hasSystemConfig[this._strItemTitle[i]]);
                    this.cboGoal.Items.Add(this._txtTitleArray[i].Text);
                    this.cboToDoList.Items.Add(this._txtTitleArray[i].Text);
                }
                // Subscribed only after the text is loaded, so filling the boxes above does not
                // run LoadComboBox. From now on, each title edit rebuilds the combos.
                this._txtTitleArray[i].TextChanged += new EventHandler(this.frmSystemConfigMng_TextChanged);
            }
            // The stored value is the combo index saved by btnSave_Click: 0 selects the blank
            // entry, and 1 to 8 select the titles in grid order.
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_ToDolist_Pos"))
            {
                this.cboToDoList.SelectedIndex = BasePubfun.ConvertToInt32(GlobalDefine.g_hasSystemConfig["Item_ToDolist_Pos"]);
            }
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_Goal_Pos"))
            {
                this.cboGoal.SelectedIndex = BasePubfun.ConvertToInt32(GlobalDefine.g_hasSystemConfig["Item_Goal_Pos"]);
            }

            // Each hotkey is stored under two keys: _01 holds the modifier name and _02 the key
            // name. The box shows the modifier text as stored, so after a save it reads e.g.
            // "Control+Q", while a fresh Ctrl press shows "Ctrl+Q".
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_HotKey_Hide_01"))
            {
                this.txtHotKeyHide.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_HotKey_Hide_01"]).Trim();
                // An empty modifier, or "NONE" in any case, means no hotkey. The box is cleared
                // and the modifier field keeps its default.
                if (!this.txtHotKeyHide.Text.Equals("") && !this.txtHotKeyHide.Text.ToUpper().Equals("NONE"))
                {
                    this._hotKeyHide01 = HotKey.ConvertStrToKeyModifiers(this.txtHotKeyHide.Text);
                 }
                else
                {
                    this.txtHotKeyHide.Text = "";
                }
            }
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_HotKey_Hide_02"))
            {
                string keyhide02 = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_HotKey_Hide_02"]).Trim();
                // The key part is applied only when the modifier part left text in the box. A key
                // without a modifier, or an empty key, clears the box, so the hotkey counts as
                // unset.
                if (!keyhide02.Equals("") && !this.txtHotKeyHide.Text.Equals(""))
                {
                    // The stored key name is turned into a Keys value through
                    // HotKey.ConvertStrToAscii and a cast, then shown after a "+".
                    this._hotKeyHide02 = (Keys) HotKey.ConvertStrToAscii(keyhide02);
                    this.txtHotKeyHide.Text += "+" + keyhide02;
                }
                else
                {
                    this.txtHotKeyHide.Text = "";
                }
            }

            // Same two-part loading, for the hide hotkey with password recovery.
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_HotKey_HideP_01"))
            {
                this.txtHotKeyHideP.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_HotKey_HideP_01"]).Trim();
                if (!this.txtHotKeyHideP.Text.Equals("") && !this.txtHotKeyHideP.Text.ToUpper().Equals("NONE"))
                {
                    this._hotKeyHideP01 = HotKey.ConvertStrToKeyModifiers(this.txtHotKeyHideP.Text);
                }
                else
                {
                    this.txtHotKeyHideP.Text = "";
                }
            }
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_HotKey_HideP_02"))
            {
                string keyhidep02 = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_HotKey_HideP_02"]).Trim();
                if (!keyhidep02.Equals("") && !this.txtHotKeyHideP.Text.Equals(""))
                {
                    this._hotKeyHideP02 = (Keys) HotKey.ConvertStrToAscii(keyhidep02);
                    this.txtHotKeyHideP.Text += "+" + keyhidep02;
                }
                else
                {
                    this.txtHotKeyHideP.Text = "";
                }
            }

            // Same two-part loading, for the show-window hotkey.
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_HotKey_Show_01"))
            {
                this.txtHotKeyShow.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_HotKey_Show_01"]).Trim();
                if (!this.txtHotKeyShow.Text.Equals("") && !this.txtHotKeyShow.Text.ToUpper().Equals("NONE"))
                {
                    this._hotKeyShow01 = HotKey.ConvertStrToKeyModifiers(this.txtHotKeyShow.Text);
                }
                else
                {
                    this.txtHotKeyShow.Text = "";
                }
            }
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_HotKey_Show_02"))
            {
                string keyshow02 = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_HotKey_Show_02"]).Trim();
                if (!keyshow02.Equals("") && !this.txtHotKeyShow.Text.Equals(""))
                {
                    this._hotKeyShow02 = (Keys) HotKey.ConvertStrToAscii(keyshow02);
                    this.txtHotKeyShow.Text += "+" + keyshow02;
                }
                else
                {
                    this.txtHotKeyShow.Text = "";
                }
            }

            // A missing folder key falls back to DataSynch, or DataBak for the backup folder,
            // under the application start-up folder.
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_Synch_Dir"))
            {
                this.txtSynchDir.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_Synch_Dir"]).Trim();;
            }
            else 
            {
                this.txtSynchDir.Text = Application.StartupPath + "\\DataSynch";
            }
            
            // The auto-sync flags are stored as "1" or "0". Any value other than 1 unchecks the
            // box, and a missing key leaves it checked.
            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_Synch_StartAuto"))
            {
                int startauto = BasePubfun.ConvertToInt32(GlobalDefine.g_hasSystemConfig["Item_Synch_StartAuto"]);
                if (startauto == 1)
                {
                    this.chkStartAutoSynch.Checked = true;
                }else 
                {
                    this.chkStartAutoSynch.Checked = false;
                }
            }
            else
            {
                this.chkStartAutoSynch.Checked = true; 
            }

            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_Synch_CloseAuto"))
            {
                int closeauto = BasePubfun.ConvertToInt32(GlobalDefine.g_hasSystemConfig["Item_Synch_CloseAuto"]);
                if (closeauto == 1)
                {
                    this.chkCloseAutoSynch.Checked = true;
                }
                else
                {
                    this.chkCloseAutoSynch.Checked = false;
                }
            }
            else
            {
                this.chkCloseAutoSynch.Checked = true; 
            }

            if (GlobalDefine.g_hasSystemConfig.ContainsKey("Item_Bak_Dir"))
            {
                this.txtBakDir.Text = Convert.ToString(GlobalDefine.g_hasSystemConfig["Item_Bak_Dir"]).Trim();
            }
            else 
            {
                this.txtBakDir.Text = Application.StartupPath + "\\DataBak"; 
            }
            
        }

        /// <summary>
        /// Shared TextChanged handler for all eight title boxes.
        /// </summary>
        private void frmSystemConfigMng_TextChanged(object sender, EventArgs e)
        {
            this.LoadComboBox();
        }

        /// <summary>
        /// Rebuilds both combo boxes as the blank entry plus all eight current titles, empty ones
        /// included. After the first rebuild each list holds nine items, and index i+1 is title box
        /// i.
        /// </summary>
        private void LoadComboBox()
        {
            // Clearing Items resets the selection, so both indices are saved first and restored by
            // position. Example: renaming the title at index 3 keeps index 3 selected, now showing
            // its new text.
            int seleGoal = this.cboGoal.SelectedIndex;
            int seleToDo = this.cboToDoList.SelectedIndex;   
            // Adding the blank entry first keeps index 0 as "no mapping" after every rebuild.
            this.cboGoal.Items.Clear();
            this.cboToDoList.Items.Clear();
            this.cboGoal.Items.Add("");
            this.cboToDoList.Items.Add(""); 
            for (int i = 0; i < 8; i++)
            {
                this.cboGoal.Items.Add(this._txtTitleArray[i].Text);
                this.cboToDoList.Items.Add(this._txtTitleArray[i].Text);               
            }
            // ComboBox accepts -1 here, which leaves nothing selected.
            this.cboGoal.SelectedIndex = seleGoal; 
            this.cboToDoList.SelectedIndex = seleToDo; 
        }
        #endregion

        /// <summary>
        /// Validates the input, then writes all settings in one transaction. Each failed write or
        /// failed folder check rolls back and shows a message, and the form closes only after a
        /// commit.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            int pos1 = this.cboGoal.SelectedIndex;
            int pos2 = this.cboToDoList.SelectedIndex;
            // Index 0 (blank) or -1 (nothing selected) may match on both sides; only two real
            // titles collide. Example: both at 2 is refused, both at 0 is allowed.
            if (pos1 == pos2 && pos1 > 0)
            {
                MessageBox.Show("待办事项和目标理想对应的日记项不能是同一个！", "晨间日记");
                return;
            }
            // A hide hotkey is refused unless a show hotkey is also set. Both checks run before
            // the transaction begins, so nothing needs rolling back.
            if (( !this.txtHotKeyHide.Text.Trim().Equals("") || !this.txtHotKeyHideP.Text.Trim().Equals("")) 
                &&  this.txtHotKeyShow.Text.Trim().Equals(""))
            {
                MessageBox.Show("设置了隐藏日记窗口热键，则恢复日记窗口热键也必须设置！","晨间日记");
                return; 
            }
            // Every write below uses this transaction, and Commit is reached only at the innermost
            // end of the else chain.
            BaseTransaction trans = new BaseTransaction();
            trans.BeginTransaction();
            int index = 0;
            // Titles are written first, and a failure message names the title text.
            for (index = 0; index < 8; index++)
            {
                if (!TB_SystemConfig.SetSystemConfig(trans, this._strItemTitle[index], this._txtTitleArray[index].Text))
                {
                    trans.Rollback();
                    MessageBox.Show("更新标题[" + this._txtTitleArray[index].Text + "]失败！", "晨间日记");
                    return;
                }
            }
            string bakdir; 
            string synchdir;
            string startautosynch;
            string closeautosynch;

            // This else-if chain does not return on failure. After the rollback and the message it
            // simply runs to the end of the method, and the form stays open.
            if (!TB_SystemConfig.SetSystemConfig(trans, 
                "Item_ToDolist_Pos",this.cboToDoList.SelectedIndex.ToString()))
            {
                trans.Rollback();
                MessageBox.Show("更新待办事项对应日记项失败！", "晨间日记");
            }
            else if(!TB_SystemConfig.SetSystemConfig(trans,
                "Item_Goal_Pos", this.cboGoal.SelectedIndex.ToString()))
            {
                trans.Rollback();
                MessageBox.Show("更新目标理想对应日记项失败！", "晨间日记");
            }
            else 
            {
                // If the box is empty, both parts are written as empty strings, which Load reads
                // as no hotkey. Otherwise the enum names of the captured modifier and key are
                // written, e.g. "Alt" and "Q".
                if (!this.txtHotKeyHide.Text.Trim().Equals(""))
                {
                    if (!TB_SystemConfig.SetSystemConfig(trans, "Item_HotKey_Hide_01", this._hotKeyHide01.ToString()))
                    {
                        trans.Rollback();
                        MessageBox.Show("更新热键失败！", "晨间日记");
                        return;
                    }
                    if (!TB_SystemConfig.SetSystemConfig(trans, "Item_HotKey_Hide_02", this._hotKeyHide02.ToString()))
                    {
                        trans.Rollback();
                        MessageBox.Show("更新热键失败！", "晨间日记");
                        return;
                    }
                }
                else
                {
                    if (!TB_SystemConfig.SetSystemConfig(trans, "Item_HotKey_Hide_01", ""))
                    {
                        trans.Rollback();
                        MessageBox.Show("更新热键失败！", "晨间日记");
                        return;
                    }
                    if (!TB_SystemConfig.SetSystemConfig(trans, "Item_HotKey_Hide_02", ""))
                    {
                        trans.Rollback();
                        MessageBox.Show("更新热键失败！", "晨间日记");
                        return;
                    }
                }
                if (!this.txtHotKeyHideP.Text.Trim().Equals(""))
                {
                    if (!TB_SystemConfig.SetSystemConfig(trans, "Item_HotKey_HideP_01", this._hotKeyHideP01.ToString()))
                    {
                        trans.Rollback();
                        MessageBox.Show("更新热键失败！", "晨间日记");
                        return;
                    }
                    if (!TB_SystemConfig.SetSystemConfig(trans, "Item_HotKey_HideP_02", this._hotKeyHideP02.ToString()))
                    {
                        trans.Rollback();
                        MessageBox.Show("更新热键失败！", "晨间日记");
                        return;
                    }
                }
                else
                {
                    if (!TB_SystemConfig.SetSystemConfig(trans, "Item_HotKey_HideP_01", ""))
                    {
                        trans.Rollback();
                        MessageBox.Show("更新热键失败！", "晨间日记");
                        return;
                    }
                    if (!TB_SystemConfig.SetSystemConfig(trans, "Item_HotKey_HideP_02", ""))
                    {
                        trans.Rollback();
                        MessageBox.Show("更新热键失败！", "晨间日记");
                        return;
                    }
                }
                if (!this.txtHotKeyShow.Text.Trim().Equals(""))
                {
                    if (!TB_SystemConfig.SetSystemConfig(trans, "Item_HotKey_Show_01", this._hotKeyShow01.ToString()))
                    {
                        trans.Rollback();
                        MessageBox.Show("更新热键失败！", "晨间日记");
                        return;
                    }
                    if (!TB_SystemConfig.SetSystemConfig(trans, "Item_HotKey_Show_02", this._hotKeyShow02.ToString()))
                    {
                        trans.Rollback();
                        MessageBox.Show("更新热键失败！", "晨间日记");
                        return;
                    }
                }
                else
                {
                    if (!TB_SystemConfig.SetSystemConfig(trans, "Item_HotKey_Show_01", ""))
                    {
                        trans.Rollback();
                        MessageBox.Show("更新热键失败！", "晨间日记");
                        return;
                    }
                    if (!TB_SystemConfig.SetSystemConfig(trans, "Item_HotKey_Show_02", ""))
                    {
                        trans.Rollback();
                        MessageBox.Show("更新热键失败！", "晨间日记");
                        return;
                    }
                } 
                // An empty backup folder is replaced with the default DataBak path without
                // checking that it exists. A non-empty path must already exist, or the whole save
                // is rolled back.
                bakdir = this.txtBakDir.Text.Trim();
                if (bakdir.Equals(""))
                {
                    bakdir = Application.StartupPath + "\\DataBak"; 
                }
                else if(!System.IO.Directory.Exists(bakdir))
                {
                    trans.Rollback(); 
                    MessageBox.Show("备份目录不存在，请重新设置！", "晨间日记");
                    return; 
                }
                // The value written here is either the existing folder typed in or the default
                // path.
                if (!TB_SystemConfig.SetSystemConfig(trans, "Item_Bak_Dir", bakdir))
                {
                    trans.Rollback();
                    MessageBox.Show("更新备份目录失败！", "晨间日记");
                }
                else 
                {
                    // The sync folder follows the same rule as the backup folder, with DataSynch
                    // as its default.
                    synchdir = this.txtSynchDir.Text.Trim();
                    if (synchdir.Equals(""))
                    {
                        synchdir = Application.StartupPath + "\\DataSynch"; 
                    }
                    else if(!System.IO.Directory.Exists(synchdir))
                    {
                        trans.Rollback();
                        MessageBox.Show("同步目录不存在，请重新设置！", "晨间日记");
                        return; 
                    }
                    if (!TB_SystemConfig.SetSystemConfig(trans, "Item_Synch_Dir", synchdir))
                    {
                        trans.Rollback();
                        MessageBox.Show("更新同步目录失败！", "晨间日记");
                    }
                    else
                    {
                        // The checkbox state is stored as "1" or "0", matching the == 1 test in
                        // Load.
                        startautosynch = "0";
                        if (this.chkStartAutoSynch.Checked)
                        {
                            startautosynch = "1"; 
                        }
                        if (!TB_SystemConfig.SetSystemConfig(trans, "Item_Synch_StartAuto", startautosynch))
                        {
                            trans.Rollback();
                            MessageBox.Show("更新自动同步失败！", "晨间日记");
                        }
                        else
                        {
                            closeautosynch = "0";
                            if (this.chkCloseAutoSynch.Checked)
                            {
                                closeautosynch = "1";
                            }
                            if (!TB_SystemConfig.SetSystemConfig(trans, "Item_Synch_CloseAuto", closeautosynch))
                            {
                                trans.Rollback();
                                MessageBox.Show("更新自动同步失败！", "晨间日记");
                            }
                            else
                            {
                                // This is the only place where the transaction is committed.
                                trans.Commit();
                                // Replaces the shared table with a fresh read from the store, so
                                // the rest of the program sees the new values.
                                GlobalDefine.g_hasSystemConfig = TB_SystemConfig.GetSystemConfig();
                                MessageBox.Show("日记参数更新成功！", "晨间日记");
                                this.Close();
                            }
                        }                        
                    }
                }
            }
        }

        /// <summary>
        /// 选择备份路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpenBakDir_Click(object sender, EventArgs e)
        {
            // Only a confirmed choice replaces the text, and the path is checked for existence
            // again at save time.
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                this.txtBakDir.Text = this.folderBrowserDialog1.SelectedPath; 
            }
        }

        /// <summary>
        /// 选择同步路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpenSynchDir_Click(object sender, EventArgs e)
        {
            // Uses the same dialog as the backup folder button. Only OK updates the sync folder
            // box.
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                this.txtSynchDir.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }
    }
}

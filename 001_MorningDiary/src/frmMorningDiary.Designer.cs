namespace MorningDiary
{
    partial class frmMorningDiary
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMorningDiary));
            this.lblContentTile01 = new System.Windows.Forms.Label();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.lblContentTile02 = new System.Windows.Forms.Label();
            this.lblContentTile03 = new System.Windows.Forms.Label();
            this.lblContentTile08 = new System.Windows.Forms.Label();
            this.lblContentTile07 = new System.Windows.Forms.Label();
            this.lblContentTile06 = new System.Windows.Forms.Label();
            this.lblContentTile04 = new System.Windows.Forms.Label();
            this.lblContentTile05 = new System.Windows.Forms.Label();
            this.pnlCenter = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabDiaryStatus = new System.Windows.Forms.TabPage();
            this.dtpGotobed = new System.Windows.Forms.DateTimePicker();
            this.dtpWakeup = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cboHealth = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboEmotion = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboWeather = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabSpecialDay = new System.Windows.Forms.TabPage();
            this.lstSpecialDay = new System.Windows.Forms.ListBox();
            this.btnDeleteSpecialDay = new System.Windows.Forms.Button();
            this.btnAddSpecialDay = new System.Windows.Forms.Button();
            this.cboSpecialDay = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.htxtContent01 = new CaltaTia.BaseControl.HtmlEditor();
            this.htxtContent02 = new CaltaTia.BaseControl.HtmlEditor();
            this.htxtContent03 = new CaltaTia.BaseControl.HtmlEditor();
            this.htxtContent04 = new CaltaTia.BaseControl.HtmlEditor();
            this.htxtContent05 = new CaltaTia.BaseControl.HtmlEditor();
            this.htxtContent06 = new CaltaTia.BaseControl.HtmlEditor();
            this.htxtContent07 = new CaltaTia.BaseControl.HtmlEditor();
            this.htxtContent08 = new CaltaTia.BaseControl.HtmlEditor();
            this.pnlDateButtons = new System.Windows.Forms.Panel();
            this.btnNext3Month = new System.Windows.Forms.Button();
            this.btnPre3Month = new System.Windows.Forms.Button();
            this.btnPreYear = new System.Windows.Forms.Button();
            this.btnNextYear = new System.Windows.Forms.Button();
            this.btnPreMonth = new System.Windows.Forms.Button();
            this.btnNextMonth = new System.Windows.Forms.Button();
            this.btnNextWeek = new System.Windows.Forms.Button();
            this.btnPreWeek = new System.Windows.Forms.Button();
            this.btnPreDay = new System.Windows.Forms.Button();
            this.btnNextDay = new System.Windows.Forms.Button();
            this.btnToday = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSynch = new System.Windows.Forms.Button();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.btnQuit = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLoginMng = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOperate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSaveAsTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDataBak = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBakRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDataSynch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClearSynchTime = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSystemConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDiaryConfigMng = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAutoLock = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFunction = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddressList = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHabit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMyDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpWeb = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddressList2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMyDocuments2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHabit2 = new System.Windows.Forms.ToolStripMenuItem();
            this.web51la = new System.Windows.Forms.WebBrowser();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tlbSave = new System.Windows.Forms.ToolStripStatusLabel();
            this.tlbSynchTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.tspSynch = new System.Windows.Forms.ToolStripProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.pnlCenter.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabDiaryStatus.SuspendLayout();
            this.tabSpecialDay.SuspendLayout();
            this.pnlDateButtons.SuspendLayout();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblContentTile01
            // 
            this.lblContentTile01.AutoSize = true;
            this.lblContentTile01.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblContentTile01.ForeColor = System.Drawing.Color.Blue;
            this.lblContentTile01.Location = new System.Drawing.Point(3, 70);
            this.lblContentTile01.Name = "lblContentTile01";
            this.lblContentTile01.Size = new System.Drawing.Size(21, 14);
            this.lblContentTile01.TabIndex = 6;
            this.lblContentTile01.Text = "01";
            // 
            // dtpDate
            // 
            this.dtpDate.CustomFormat = "yyyy年MM月dd日 dddd";
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDate.Location = new System.Drawing.Point(297, 11);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(153, 21);
            this.dtpDate.TabIndex = 7;
            // 
            // lblContentTile02
            // 
            this.lblContentTile02.AutoSize = true;
            this.lblContentTile02.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblContentTile02.ForeColor = System.Drawing.Color.Blue;
            this.lblContentTile02.Location = new System.Drawing.Point(325, 70);
            this.lblContentTile02.Name = "lblContentTile02";
            this.lblContentTile02.Size = new System.Drawing.Size(21, 14);
            this.lblContentTile02.TabIndex = 9;
            this.lblContentTile02.Text = "02";
            // 
            // lblContentTile03
            // 
            this.lblContentTile03.AutoSize = true;
            this.lblContentTile03.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblContentTile03.ForeColor = System.Drawing.Color.Blue;
            this.lblContentTile03.Location = new System.Drawing.Point(650, 70);
            this.lblContentTile03.Name = "lblContentTile03";
            this.lblContentTile03.Size = new System.Drawing.Size(21, 14);
            this.lblContentTile03.TabIndex = 11;
            this.lblContentTile03.Text = "03";
            // 
            // lblContentTile08
            // 
            this.lblContentTile08.AutoSize = true;
            this.lblContentTile08.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblContentTile08.ForeColor = System.Drawing.Color.Blue;
            this.lblContentTile08.Location = new System.Drawing.Point(650, 444);
            this.lblContentTile08.Name = "lblContentTile08";
            this.lblContentTile08.Size = new System.Drawing.Size(21, 14);
            this.lblContentTile08.TabIndex = 17;
            this.lblContentTile08.Text = "08";
            // 
            // lblContentTile07
            // 
            this.lblContentTile07.AutoSize = true;
            this.lblContentTile07.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblContentTile07.ForeColor = System.Drawing.Color.Blue;
            this.lblContentTile07.Location = new System.Drawing.Point(325, 444);
            this.lblContentTile07.Name = "lblContentTile07";
            this.lblContentTile07.Size = new System.Drawing.Size(21, 14);
            this.lblContentTile07.TabIndex = 15;
            this.lblContentTile07.Text = "07";
            // 
            // lblContentTile06
            // 
            this.lblContentTile06.AutoSize = true;
            this.lblContentTile06.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblContentTile06.ForeColor = System.Drawing.Color.Blue;
            this.lblContentTile06.Location = new System.Drawing.Point(3, 444);
            this.lblContentTile06.Name = "lblContentTile06";
            this.lblContentTile06.Size = new System.Drawing.Size(21, 14);
            this.lblContentTile06.TabIndex = 13;
            this.lblContentTile06.Text = "06";
            // 
            // lblContentTile04
            // 
            this.lblContentTile04.AutoSize = true;
            this.lblContentTile04.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblContentTile04.ForeColor = System.Drawing.Color.Blue;
            this.lblContentTile04.Location = new System.Drawing.Point(3, 259);
            this.lblContentTile04.Name = "lblContentTile04";
            this.lblContentTile04.Size = new System.Drawing.Size(21, 14);
            this.lblContentTile04.TabIndex = 19;
            this.lblContentTile04.Text = "04";
            // 
            // lblContentTile05
            // 
            this.lblContentTile05.AutoSize = true;
            this.lblContentTile05.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblContentTile05.ForeColor = System.Drawing.Color.Blue;
            this.lblContentTile05.Location = new System.Drawing.Point(654, 258);
            this.lblContentTile05.Name = "lblContentTile05";
            this.lblContentTile05.Size = new System.Drawing.Size(21, 14);
            this.lblContentTile05.TabIndex = 21;
            this.lblContentTile05.Text = "05";
            // 
            // pnlCenter
            // 
            this.pnlCenter.Controls.Add(this.tabControl1);
            this.pnlCenter.Location = new System.Drawing.Point(333, 266);
            this.pnlCenter.Name = "pnlCenter";
            this.pnlCenter.Size = new System.Drawing.Size(313, 174);
            this.pnlCenter.TabIndex = 22;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabDiaryStatus);
            this.tabControl1.Controls.Add(this.tabSpecialDay);
            this.tabControl1.Location = new System.Drawing.Point(5, 2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(305, 173);
            this.tabControl1.TabIndex = 0;
            // 
            // tabDiaryStatus
            // 
            this.tabDiaryStatus.Controls.Add(this.dtpGotobed);
            this.tabDiaryStatus.Controls.Add(this.dtpWakeup);
            this.tabDiaryStatus.Controls.Add(this.label5);
            this.tabDiaryStatus.Controls.Add(this.label4);
            this.tabDiaryStatus.Controls.Add(this.cboHealth);
            this.tabDiaryStatus.Controls.Add(this.label3);
            this.tabDiaryStatus.Controls.Add(this.cboEmotion);
            this.tabDiaryStatus.Controls.Add(this.label2);
            this.tabDiaryStatus.Controls.Add(this.cboWeather);
            this.tabDiaryStatus.Controls.Add(this.label1);
            this.tabDiaryStatus.Location = new System.Drawing.Point(4, 21);
            this.tabDiaryStatus.Name = "tabDiaryStatus";
            this.tabDiaryStatus.Padding = new System.Windows.Forms.Padding(3);
            this.tabDiaryStatus.Size = new System.Drawing.Size(297, 148);
            this.tabDiaryStatus.TabIndex = 0;
            this.tabDiaryStatus.Text = "感觉";
            this.tabDiaryStatus.UseVisualStyleBackColor = true;
            // 
            // dtpGotobed
            // 
            this.dtpGotobed.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dtpGotobed.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpGotobed.Location = new System.Drawing.Point(35, 106);
            this.dtpGotobed.Name = "dtpGotobed";
            this.dtpGotobed.ShowUpDown = true;
            this.dtpGotobed.Size = new System.Drawing.Size(256, 21);
            this.dtpGotobed.TabIndex = 9;
            // 
            // dtpWakeup
            // 
            this.dtpWakeup.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dtpWakeup.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpWakeup.Location = new System.Drawing.Point(35, 81);
            this.dtpWakeup.Name = "dtpWakeup";
            this.dtpWakeup.ShowUpDown = true;
            this.dtpWakeup.Size = new System.Drawing.Size(256, 21);
            this.dtpWakeup.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 110);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "就寝";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 85);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "起床";
            // 
            // cboHealth
            // 
            this.cboHealth.FormattingEnabled = true;
            this.cboHealth.Items.AddRange(new object[] {
            "良好",
            "一般",
            "较差",
            "生病"});
            this.cboHealth.Location = new System.Drawing.Point(35, 56);
            this.cboHealth.Name = "cboHealth";
            this.cboHealth.Size = new System.Drawing.Size(256, 20);
            this.cboHealth.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "身体";
            // 
            // cboEmotion
            // 
            this.cboEmotion.FormattingEnabled = true;
            this.cboEmotion.Items.AddRange(new object[] {
            "开心",
            "平静",
            "低落"});
            this.cboEmotion.Location = new System.Drawing.Point(35, 31);
            this.cboEmotion.Name = "cboEmotion";
            this.cboEmotion.Size = new System.Drawing.Size(256, 20);
            this.cboEmotion.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "心情";
            // 
            // cboWeather
            // 
            this.cboWeather.FormattingEnabled = true;
            this.cboWeather.Items.AddRange(new object[] {
            "晴朗",
            "多云",
            "阴天",
            "小雨",
            "大雨"});
            this.cboWeather.Location = new System.Drawing.Point(35, 6);
            this.cboWeather.Name = "cboWeather";
            this.cboWeather.Size = new System.Drawing.Size(256, 20);
            this.cboWeather.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "天气";
            // 
            // tabSpecialDay
            // 
            this.tabSpecialDay.Controls.Add(this.lstSpecialDay);
            this.tabSpecialDay.Controls.Add(this.btnDeleteSpecialDay);
            this.tabSpecialDay.Controls.Add(this.btnAddSpecialDay);
            this.tabSpecialDay.Controls.Add(this.cboSpecialDay);
            this.tabSpecialDay.Controls.Add(this.label6);
            this.tabSpecialDay.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabSpecialDay.Location = new System.Drawing.Point(4, 21);
            this.tabSpecialDay.Name = "tabSpecialDay";
            this.tabSpecialDay.Padding = new System.Windows.Forms.Padding(3);
            this.tabSpecialDay.Size = new System.Drawing.Size(297, 148);
            this.tabSpecialDay.TabIndex = 1;
            this.tabSpecialDay.Text = "纪念日";
            this.tabSpecialDay.UseVisualStyleBackColor = true;
            // 
            // lstSpecialDay
            // 
            this.lstSpecialDay.FormattingEnabled = true;
            this.lstSpecialDay.ItemHeight = 12;
            this.lstSpecialDay.Location = new System.Drawing.Point(4, 51);
            this.lstSpecialDay.Name = "lstSpecialDay";
            this.lstSpecialDay.Size = new System.Drawing.Size(287, 88);
            this.lstSpecialDay.TabIndex = 5;
            // 
            // btnDeleteSpecialDay
            // 
            this.btnDeleteSpecialDay.Location = new System.Drawing.Point(145, 27);
            this.btnDeleteSpecialDay.Name = "btnDeleteSpecialDay";
            this.btnDeleteSpecialDay.Size = new System.Drawing.Size(51, 23);
            this.btnDeleteSpecialDay.TabIndex = 4;
            this.btnDeleteSpecialDay.Text = "删 除";
            this.btnDeleteSpecialDay.UseVisualStyleBackColor = true;
            this.btnDeleteSpecialDay.Click += new System.EventHandler(this.btnDeleteSpecialDay_Click);
            // 
            // btnAddSpecialDay
            // 
            this.btnAddSpecialDay.Location = new System.Drawing.Point(88, 27);
            this.btnAddSpecialDay.Name = "btnAddSpecialDay";
            this.btnAddSpecialDay.Size = new System.Drawing.Size(51, 23);
            this.btnAddSpecialDay.TabIndex = 3;
            this.btnAddSpecialDay.Text = "新 增";
            this.btnAddSpecialDay.UseVisualStyleBackColor = true;
            this.btnAddSpecialDay.Click += new System.EventHandler(this.btnAddSpecialDay_Click);
            // 
            // cboSpecialDay
            // 
            this.cboSpecialDay.FormattingEnabled = true;
            this.cboSpecialDay.Items.AddRange(new object[] {
            "我的生日",
            "结婚纪念日",
            "老婆的生日",
            "爸爸的生日",
            "妈妈的生日"});
            this.cboSpecialDay.Location = new System.Drawing.Point(35, 4);
            this.cboSpecialDay.Name = "cboSpecialDay";
            this.cboSpecialDay.Size = new System.Drawing.Size(252, 20);
            this.cboSpecialDay.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "今天";
            // 
            // htxtContent01
            // 
            this.htxtContent01.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.htxtContent01.EditModel = false;
            this.htxtContent01.Location = new System.Drawing.Point(7, 87);
            this.htxtContent01.Name = "htxtContent01";
            this.htxtContent01.Size = new System.Drawing.Size(319, 165);
            this.htxtContent01.TabIndex = 23;
            // 
            // htxtContent02
            // 
            this.htxtContent02.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.htxtContent02.EditModel = false;
            this.htxtContent02.Location = new System.Drawing.Point(329, 88);
            this.htxtContent02.Name = "htxtContent02";
            this.htxtContent02.Size = new System.Drawing.Size(319, 165);
            this.htxtContent02.TabIndex = 24;
            // 
            // htxtContent03
            // 
            this.htxtContent03.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.htxtContent03.EditModel = false;
            this.htxtContent03.Location = new System.Drawing.Point(652, 88);
            this.htxtContent03.Name = "htxtContent03";
            this.htxtContent03.Size = new System.Drawing.Size(319, 165);
            this.htxtContent03.TabIndex = 25;
            // 
            // htxtContent04
            // 
            this.htxtContent04.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.htxtContent04.EditModel = false;
            this.htxtContent04.Location = new System.Drawing.Point(5, 275);
            this.htxtContent04.Name = "htxtContent04";
            this.htxtContent04.Size = new System.Drawing.Size(319, 165);
            this.htxtContent04.TabIndex = 26;
            // 
            // htxtContent05
            // 
            this.htxtContent05.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.htxtContent05.EditModel = false;
            this.htxtContent05.Location = new System.Drawing.Point(652, 275);
            this.htxtContent05.Name = "htxtContent05";
            this.htxtContent05.Size = new System.Drawing.Size(319, 165);
            this.htxtContent05.TabIndex = 27;
            // 
            // htxtContent06
            // 
            this.htxtContent06.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.htxtContent06.EditModel = false;
            this.htxtContent06.Location = new System.Drawing.Point(5, 462);
            this.htxtContent06.Name = "htxtContent06";
            this.htxtContent06.Size = new System.Drawing.Size(319, 165);
            this.htxtContent06.TabIndex = 28;
            // 
            // htxtContent07
            // 
            this.htxtContent07.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.htxtContent07.EditModel = false;
            this.htxtContent07.Location = new System.Drawing.Point(329, 462);
            this.htxtContent07.Name = "htxtContent07";
            this.htxtContent07.Size = new System.Drawing.Size(319, 165);
            this.htxtContent07.TabIndex = 29;
            // 
            // htxtContent08
            // 
            this.htxtContent08.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.htxtContent08.EditModel = false;
            this.htxtContent08.Location = new System.Drawing.Point(653, 462);
            this.htxtContent08.Name = "htxtContent08";
            this.htxtContent08.Size = new System.Drawing.Size(319, 165);
            this.htxtContent08.TabIndex = 30;
            // 
            // pnlDateButtons
            // 
            this.pnlDateButtons.Controls.Add(this.btnNext3Month);
            this.pnlDateButtons.Controls.Add(this.btnPre3Month);
            this.pnlDateButtons.Controls.Add(this.btnPreYear);
            this.pnlDateButtons.Controls.Add(this.btnNextYear);
            this.pnlDateButtons.Controls.Add(this.btnPreMonth);
            this.pnlDateButtons.Controls.Add(this.btnNextMonth);
            this.pnlDateButtons.Controls.Add(this.btnNextWeek);
            this.pnlDateButtons.Controls.Add(this.btnPreWeek);
            this.pnlDateButtons.Controls.Add(this.btnPreDay);
            this.pnlDateButtons.Controls.Add(this.btnNextDay);
            this.pnlDateButtons.Controls.Add(this.btnToday);
            this.pnlDateButtons.Location = new System.Drawing.Point(4, 5);
            this.pnlDateButtons.Name = "pnlDateButtons";
            this.pnlDateButtons.Size = new System.Drawing.Size(290, 33);
            this.pnlDateButtons.TabIndex = 31;
            // 
            // btnNext3Month
            // 
            this.btnNext3Month.Location = new System.Drawing.Point(236, 2);
            this.btnNext3Month.Name = "btnNext3Month";
            this.btnNext3Month.Size = new System.Drawing.Size(26, 28);
            this.btnNext3Month.TabIndex = 10;
            this.btnNext3Month.Text = "季";
            this.btnNext3Month.UseVisualStyleBackColor = true;
            this.btnNext3Month.Click += new System.EventHandler(this.btnNext3Month_Click);
            // 
            // btnPre3Month
            // 
            this.btnPre3Month.Location = new System.Drawing.Point(28, 2);
            this.btnPre3Month.Name = "btnPre3Month";
            this.btnPre3Month.Size = new System.Drawing.Size(26, 28);
            this.btnPre3Month.TabIndex = 9;
            this.btnPre3Month.Text = "季";
            this.btnPre3Month.UseVisualStyleBackColor = true;
            this.btnPre3Month.Click += new System.EventHandler(this.btnPre3Month_Click);
            // 
            // btnPreYear
            // 
            this.btnPreYear.Location = new System.Drawing.Point(2, 2);
            this.btnPreYear.Name = "btnPreYear";
            this.btnPreYear.Size = new System.Drawing.Size(26, 28);
            this.btnPreYear.TabIndex = 8;
            this.btnPreYear.Text = "年";
            this.btnPreYear.UseVisualStyleBackColor = true;
            this.btnPreYear.Click += new System.EventHandler(this.btnPreYear_Click);
            // 
            // btnNextYear
            // 
            this.btnNextYear.Location = new System.Drawing.Point(262, 2);
            this.btnNextYear.Name = "btnNextYear";
            this.btnNextYear.Size = new System.Drawing.Size(26, 28);
            this.btnNextYear.TabIndex = 7;
            this.btnNextYear.Text = "年";
            this.btnNextYear.UseVisualStyleBackColor = true;
            this.btnNextYear.Click += new System.EventHandler(this.btnNextYear_Click);
            // 
            // btnPreMonth
            // 
            this.btnPreMonth.Location = new System.Drawing.Point(54, 2);
            this.btnPreMonth.Name = "btnPreMonth";
            this.btnPreMonth.Size = new System.Drawing.Size(26, 28);
            this.btnPreMonth.TabIndex = 6;
            this.btnPreMonth.Text = "月";
            this.btnPreMonth.UseVisualStyleBackColor = true;
            this.btnPreMonth.Click += new System.EventHandler(this.btnPreMonth_Click);
            // 
            // btnNextMonth
            // 
            this.btnNextMonth.Location = new System.Drawing.Point(210, 2);
            this.btnNextMonth.Name = "btnNextMonth";
            this.btnNextMonth.Size = new System.Drawing.Size(26, 28);
            this.btnNextMonth.TabIndex = 5;
            this.btnNextMonth.Text = "月";
            this.btnNextMonth.UseVisualStyleBackColor = true;
            this.btnNextMonth.Click += new System.EventHandler(this.btnNextMonth_Click);
            // 
            // btnNextWeek
            // 
            this.btnNextWeek.Location = new System.Drawing.Point(184, 2);
            this.btnNextWeek.Name = "btnNextWeek";
            this.btnNextWeek.Size = new System.Drawing.Size(26, 28);
            this.btnNextWeek.TabIndex = 4;
            this.btnNextWeek.Text = "周";
            this.btnNextWeek.UseVisualStyleBackColor = true;
            this.btnNextWeek.Click += new System.EventHandler(this.btnNextWeek_Click);
            // 
            // btnPreWeek
            // 
            this.btnPreWeek.Location = new System.Drawing.Point(80, 2);
            this.btnPreWeek.Name = "btnPreWeek";
            this.btnPreWeek.Size = new System.Drawing.Size(26, 28);
            this.btnPreWeek.TabIndex = 3;
            this.btnPreWeek.Text = "周";
            this.btnPreWeek.UseVisualStyleBackColor = true;
            this.btnPreWeek.Click += new System.EventHandler(this.btnPreWeek_Click);
            // 
            // btnPreDay
            // 
            this.btnPreDay.Location = new System.Drawing.Point(106, 2);
            this.btnPreDay.Name = "btnPreDay";
            this.btnPreDay.Size = new System.Drawing.Size(26, 28);
            this.btnPreDay.TabIndex = 2;
            this.btnPreDay.Text = "<";
            this.btnPreDay.UseVisualStyleBackColor = true;
            this.btnPreDay.Click += new System.EventHandler(this.btnPreDay_Click);
            // 
            // btnNextDay
            // 
            this.btnNextDay.Location = new System.Drawing.Point(158, 2);
            this.btnNextDay.Name = "btnNextDay";
            this.btnNextDay.Size = new System.Drawing.Size(26, 28);
            this.btnNextDay.TabIndex = 1;
            this.btnNextDay.Text = ">";
            this.btnNextDay.UseVisualStyleBackColor = true;
            this.btnNextDay.Click += new System.EventHandler(this.btnNextDay_Click);
            // 
            // btnToday
            // 
            this.btnToday.Location = new System.Drawing.Point(132, 2);
            this.btnToday.Name = "btnToday";
            this.btnToday.Size = new System.Drawing.Size(26, 28);
            this.btnToday.TabIndex = 0;
            this.btnToday.Text = "@";
            this.btnToday.UseVisualStyleBackColor = true;
            this.btnToday.Click += new System.EventHandler(this.btnToday_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSynch);
            this.panel1.Controls.Add(this.webBrowser1);
            this.panel1.Controls.Add(this.btnQuit);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.dtpDate);
            this.panel1.Controls.Add(this.pnlDateButtons);
            this.panel1.Location = new System.Drawing.Point(5, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(967, 44);
            this.panel1.TabIndex = 32;
            // 
            // btnSynch
            // 
            this.btnSynch.Location = new System.Drawing.Point(570, 8);
            this.btnSynch.Name = "btnSynch";
            this.btnSynch.Size = new System.Drawing.Size(60, 27);
            this.btnSynch.TabIndex = 36;
            this.btnSynch.Text = "同 步";
            this.btnSynch.UseVisualStyleBackColor = true;
            this.btnSynch.Click += new System.EventHandler(this.btnSynch_Click);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(692, 3);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Size = new System.Drawing.Size(272, 38);
            this.webBrowser1.TabIndex = 35;
            this.webBrowser1.Url = new System.Uri("", System.UriKind.Relative);
            // 
            // btnQuit
            // 
            this.btnQuit.Location = new System.Drawing.Point(630, 8);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new System.Drawing.Size(60, 27);
            this.btnQuit.TabIndex = 34;
            this.btnQuit.Text = "退 出";
            this.btnQuit.UseVisualStyleBackColor = true;
            this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(510, 8);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(60, 27);
            this.btnSearch.TabIndex = 33;
            this.btnSearch.Text = "检 索";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(450, 8);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(60, 27);
            this.btnSave.TabIndex = 32;
            this.btnSave.Text = "保 存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSystem,
            this.mnuOperate,
            this.mnuSystemConfig,
            this.mnuFunction,
            this.mnuHelp,
            this.mnuAddressList2,
            this.mnuMyDocuments2,
            this.mnuHabit2});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(976, 24);
            this.menuStrip1.TabIndex = 33;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnuSystem
            // 
            this.mnuSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLoginMng,
            this.toolStripSeparator1,
            this.mnuQuit});
            this.mnuSystem.Name = "mnuSystem";
            this.mnuSystem.Size = new System.Drawing.Size(41, 20);
            this.mnuSystem.Text = "系统";
            // 
            // mnuLoginMng
            // 
            this.mnuLoginMng.Name = "mnuLoginMng";
            this.mnuLoginMng.Size = new System.Drawing.Size(118, 22);
            this.mnuLoginMng.Text = "登录管理";
            this.mnuLoginMng.Click += new System.EventHandler(this.mnuLoginMng_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(115, 6);
            // 
            // mnuQuit
            // 
            this.mnuQuit.Name = "mnuQuit";
            this.mnuQuit.Size = new System.Drawing.Size(118, 22);
            this.mnuQuit.Text = "退出系统";
            this.mnuQuit.Click += new System.EventHandler(this.mnuQuit_Click);
            // 
            // mnuOperate
            // 
            this.mnuOperate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSave,
            this.mnuSearch,
            this.toolStripSeparator2,
            this.mnuSaveAsTemplate,
            this.mnuDeleteTemplate,
            this.toolStripSeparator3,
            this.mnuDataBak,
            this.mnuBakRestore,
            this.toolStripSeparator4,
            this.mnuDataSynch,
            this.mnuClearSynchTime});
            this.mnuOperate.Name = "mnuOperate";
            this.mnuOperate.Size = new System.Drawing.Size(41, 20);
            this.mnuOperate.Text = "操作";
            // 
            // mnuSave
            // 
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.Size = new System.Drawing.Size(142, 22);
            this.mnuSave.Text = "保存";
            this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
            // 
            // mnuSearch
            // 
            this.mnuSearch.Name = "mnuSearch";
            this.mnuSearch.Size = new System.Drawing.Size(142, 22);
            this.mnuSearch.Text = "检索";
            this.mnuSearch.Click += new System.EventHandler(this.mnuSearch_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(139, 6);
            // 
            // mnuSaveAsTemplate
            // 
            this.mnuSaveAsTemplate.Name = "mnuSaveAsTemplate";
            this.mnuSaveAsTemplate.Size = new System.Drawing.Size(142, 22);
            this.mnuSaveAsTemplate.Text = "存为模板";
            this.mnuSaveAsTemplate.Click += new System.EventHandler(this.mnuSaveAsTemplate_Click);
            // 
            // mnuDeleteTemplate
            // 
            this.mnuDeleteTemplate.Name = "mnuDeleteTemplate";
            this.mnuDeleteTemplate.Size = new System.Drawing.Size(142, 22);
            this.mnuDeleteTemplate.Text = "清除模板";
            this.mnuDeleteTemplate.Click += new System.EventHandler(this.mnuDeleteTemplate_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(139, 6);
            // 
            // mnuDataBak
            // 
            this.mnuDataBak.Name = "mnuDataBak";
            this.mnuDataBak.Size = new System.Drawing.Size(142, 22);
            this.mnuDataBak.Text = "数据备份";
            this.mnuDataBak.Click += new System.EventHandler(this.mnuDataBak_Click);
            // 
            // mnuBakRestore
            // 
            this.mnuBakRestore.Name = "mnuBakRestore";
            this.mnuBakRestore.Size = new System.Drawing.Size(142, 22);
            this.mnuBakRestore.Text = "备份还原";
            this.mnuBakRestore.Click += new System.EventHandler(this.mnuBakRestore_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(139, 6);
            // 
            // mnuDataSynch
            // 
            this.mnuDataSynch.Name = "mnuDataSynch";
            this.mnuDataSynch.Size = new System.Drawing.Size(142, 22);
            this.mnuDataSynch.Text = "数据同步";
            this.mnuDataSynch.Click += new System.EventHandler(this.mnuDataSynch_Click);
            // 
            // mnuClearSynchTime
            // 
            this.mnuClearSynchTime.Name = "mnuClearSynchTime";
            this.mnuClearSynchTime.Size = new System.Drawing.Size(142, 22);
            this.mnuClearSynchTime.Text = "清除同步时间";
            this.mnuClearSynchTime.Click += new System.EventHandler(this.mnuClearSynchTime_Click);
            // 
            // mnuSystemConfig
            // 
            this.mnuSystemConfig.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDiaryConfigMng,
            this.mnuAutoLock});
            this.mnuSystemConfig.Name = "mnuSystemConfig";
            this.mnuSystemConfig.Size = new System.Drawing.Size(41, 20);
            this.mnuSystemConfig.Text = "设置";
            // 
            // mnuDiaryConfigMng
            // 
            this.mnuDiaryConfigMng.Name = "mnuDiaryConfigMng";
            this.mnuDiaryConfigMng.Size = new System.Drawing.Size(166, 22);
            this.mnuDiaryConfigMng.Text = "日记参数设置";
            this.mnuDiaryConfigMng.Click += new System.EventHandler(this.mnuDiaryConfigMng_Click);
            // 
            // mnuAutoLock
            // 
            this.mnuAutoLock.Checked = true;
            this.mnuAutoLock.CheckOnClick = true;
            this.mnuAutoLock.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuAutoLock.Name = "mnuAutoLock";
            this.mnuAutoLock.Size = new System.Drawing.Size(166, 22);
            this.mnuAutoLock.Text = "无人自动锁定电脑";
            this.mnuAutoLock.Click += new System.EventHandler(this.mnuAutoLock_Click);
            // 
            // mnuFunction
            // 
            this.mnuFunction.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddressList,
            this.mnuHabit,
            this.mnuMyDocuments});
            this.mnuFunction.Name = "mnuFunction";
            this.mnuFunction.Size = new System.Drawing.Size(41, 20);
            this.mnuFunction.Text = "功能";
            // 
            // mnuAddressList
            // 
            this.mnuAddressList.Name = "mnuAddressList";
            this.mnuAddressList.Size = new System.Drawing.Size(118, 22);
            this.mnuAddressList.Text = "通讯录";
            this.mnuAddressList.Click += new System.EventHandler(this.mnuAddressList_Click);
            // 
            // mnuHabit
            // 
            this.mnuHabit.Name = "mnuHabit";
            this.mnuHabit.Size = new System.Drawing.Size(118, 22);
            this.mnuHabit.Text = "我的习惯";
            this.mnuHabit.Click += new System.EventHandler(this.mnuHabit_Click);
            // 
            // mnuMyDocuments
            // 
            this.mnuMyDocuments.Name = "mnuMyDocuments";
            this.mnuMyDocuments.Size = new System.Drawing.Size(118, 22);
            this.mnuMyDocuments.Text = "我的文档";
            this.mnuMyDocuments.Click += new System.EventHandler(this.mnuMyDocuments_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelpWeb});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(41, 20);
            this.mnuHelp.Text = "帮助";
            // 
            // mnuHelpWeb
            // 
            this.mnuHelpWeb.Name = "mnuHelpWeb";
            this.mnuHelpWeb.Size = new System.Drawing.Size(118, 22);
            this.mnuHelpWeb.Text = "帮助主页";
            this.mnuHelpWeb.Click += new System.EventHandler(this.mnuHelpWeb_Click);
            // 
            // mnuAddressList2
            // 
            this.mnuAddressList2.Name = "mnuAddressList2";
            this.mnuAddressList2.Size = new System.Drawing.Size(65, 20);
            this.mnuAddressList2.Text = "[通讯录]";
            this.mnuAddressList2.Visible = false;
            // 
            // mnuMyDocuments2
            // 
            this.mnuMyDocuments2.Name = "mnuMyDocuments2";
            this.mnuMyDocuments2.Size = new System.Drawing.Size(77, 20);
            this.mnuMyDocuments2.Text = "[我的文档]";
            this.mnuMyDocuments2.Visible = false;
            // 
            // mnuHabit2
            // 
            this.mnuHabit2.Name = "mnuHabit2";
            this.mnuHabit2.Size = new System.Drawing.Size(77, 20);
            this.mnuHabit2.Text = "[我的习惯]";
            this.mnuHabit2.Visible = false;
            // 
            // web51la
            // 
            this.web51la.Location = new System.Drawing.Point(168, 634);
            this.web51la.MinimumSize = new System.Drawing.Size(20, 20);
            this.web51la.Name = "web51la";
            this.web51la.ScrollBarsEnabled = false;
            this.web51la.Size = new System.Drawing.Size(277, 21);
            this.web51la.TabIndex = 36;
            this.web51la.Url = new System.Uri("http://www.diaryhost.example/MorningDiary/MorningDiary51La.html", System.UriKind.Absolute);
            this.web51la.Visible = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlbSave,
            this.tlbSynchTime,
            this.tspSynch});
            this.statusStrip1.Location = new System.Drawing.Point(0, 630);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(976, 22);
            this.statusStrip1.TabIndex = 37;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tlbSave
            // 
            this.tlbSave.ActiveLinkColor = System.Drawing.Color.Blue;
            this.tlbSave.AutoSize = false;
            this.tlbSave.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tlbSave.ForeColor = System.Drawing.Color.Blue;
            this.tlbSave.Name = "tlbSave";
            this.tlbSave.Size = new System.Drawing.Size(250, 17);
            this.tlbSave.Text = "保存成功";
            this.tlbSave.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlbSynchTime
            // 
            this.tlbSynchTime.AutoSize = false;
            this.tlbSynchTime.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tlbSynchTime.ForeColor = System.Drawing.Color.Red;
            this.tlbSynchTime.Name = "tlbSynchTime";
            this.tlbSynchTime.Size = new System.Drawing.Size(300, 17);
            this.tlbSynchTime.Text = "上次同步时间";
            this.tlbSynchTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tspSynch
            // 
            this.tspSynch.Name = "tspSynch";
            this.tspSynch.Size = new System.Drawing.Size(200, 16);
            this.tspSynch.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.tspSynch.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Enabled = true;
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // frmMorningDiary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(976, 652);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.web51la);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.htxtContent08);
            this.Controls.Add(this.htxtContent07);
            this.Controls.Add(this.htxtContent06);
            this.Controls.Add(this.htxtContent05);
            this.Controls.Add(this.htxtContent04);
            this.Controls.Add(this.htxtContent03);
            this.Controls.Add(this.htxtContent02);
            this.Controls.Add(this.htxtContent01);
            this.Controls.Add(this.pnlCenter);
            this.Controls.Add(this.lblContentTile05);
            this.Controls.Add(this.lblContentTile04);
            this.Controls.Add(this.lblContentTile08);
            this.Controls.Add(this.lblContentTile07);
            this.Controls.Add(this.lblContentTile06);
            this.Controls.Add(this.lblContentTile03);
            this.Controls.Add(this.lblContentTile02);
            this.Controls.Add(this.lblContentTile01);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMorningDiary";
            this.Text = "晨间日记";
            this.Load += new System.EventHandler(this.frmMorningDiary_Load);
            this.pnlCenter.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabDiaryStatus.ResumeLayout(false);
            this.tabDiaryStatus.PerformLayout();
            this.tabSpecialDay.ResumeLayout(false);
            this.tabSpecialDay.PerformLayout();
            this.pnlDateButtons.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblContentTile01;
        private System.Windows.Forms.DateTimePicker dtpDate;
        private System.Windows.Forms.Label lblContentTile02;
        private System.Windows.Forms.Label lblContentTile03;
        private System.Windows.Forms.Label lblContentTile08;
        private System.Windows.Forms.Label lblContentTile07;
        private System.Windows.Forms.Label lblContentTile06;
        private System.Windows.Forms.Label lblContentTile04;
        private System.Windows.Forms.Label lblContentTile05;
        private System.Windows.Forms.Panel pnlCenter;
        private CaltaTia.BaseControl.HtmlEditor htxtContent01;
        private CaltaTia.BaseControl.HtmlEditor htxtContent02;
        private CaltaTia.BaseControl.HtmlEditor htxtContent03;
        private CaltaTia.BaseControl.HtmlEditor htxtContent04;
        private CaltaTia.BaseControl.HtmlEditor htxtContent05;
        private CaltaTia.BaseControl.HtmlEditor htxtContent06;
        private CaltaTia.BaseControl.HtmlEditor htxtContent07;
        private CaltaTia.BaseControl.HtmlEditor htxtContent08;
        private System.Windows.Forms.Panel pnlDateButtons;
        private System.Windows.Forms.Button btnNextDay;
        private System.Windows.Forms.Button btnToday;
        private System.Windows.Forms.Button btnPreDay;
        private System.Windows.Forms.Button btnPreWeek;
        private System.Windows.Forms.Button btnNextWeek;
        private System.Windows.Forms.Button btnNextMonth;
        private System.Windows.Forms.Button btnPreMonth;
        private System.Windows.Forms.Button btnNextYear;
        private System.Windows.Forms.Button btnPreYear;
        private System.Windows.Forms.Button btnNext3Month;
        private System.Windows.Forms.Button btnPre3Month;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabDiaryStatus;
        private System.Windows.Forms.TabPage tabSpecialDay;
        private System.Windows.Forms.ComboBox cboWeather;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboEmotion;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboHealth;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dtpWakeup;
        private System.Windows.Forms.DateTimePicker dtpGotobed;
        private System.Windows.Forms.ComboBox cboSpecialDay;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnAddSpecialDay;
        private System.Windows.Forms.Button btnDeleteSpecialDay;
        private System.Windows.Forms.ListBox lstSpecialDay;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnQuit;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuSystem;
        private System.Windows.Forms.ToolStripMenuItem mnuLoginMng;
        private System.Windows.Forms.ToolStripMenuItem mnuQuit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuOperate;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.ToolStripMenuItem mnuSearch;
        private System.Windows.Forms.ToolStripMenuItem mnuSystemConfig;
        private System.Windows.Forms.ToolStripMenuItem mnuDiaryConfigMng;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.WebBrowser web51la;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuHelpWeb;
        private System.Windows.Forms.ToolStripMenuItem mnuFunction;
        private System.Windows.Forms.ToolStripMenuItem mnuAddressList;
        private System.Windows.Forms.ToolStripMenuItem mnuHabit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveAsTemplate;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteTemplate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuDataBak;
        private System.Windows.Forms.ToolStripMenuItem mnuBakRestore;
        private System.Windows.Forms.ToolStripMenuItem mnuDataSynch;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuClearSynchTime;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar tspSynch;
        private System.Windows.Forms.ToolStripStatusLabel tlbSynchTime;
        private System.Windows.Forms.Button btnSynch;
        private System.Windows.Forms.ToolStripStatusLabel tlbSave;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.ToolStripMenuItem mnuAutoLock;
        private System.Windows.Forms.ToolStripMenuItem mnuMyDocuments;
        private System.Windows.Forms.ToolStripMenuItem mnuAddressList2;
        private System.Windows.Forms.ToolStripMenuItem mnuMyDocuments2;
        private System.Windows.Forms.ToolStripMenuItem mnuHabit2;

    }
}

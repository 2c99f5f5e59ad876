namespace MorningDiary._01_Forms
{
    partial class frmSystemConfigMng
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSystemConfigMng));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cboGoal = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cboToDoList = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.grpTile = new System.Windows.Forms.GroupBox();
            this.txtTitle12 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtTitle33 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtTitle32 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtTitle31 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtTitle23 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtTitle21 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtTitle13 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTitle11 = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnQuit = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtHotKeyShow = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtHotKeyHideP = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtHotKeyHide = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkCloseAutoSynch = new System.Windows.Forms.CheckBox();
            this.chkStartAutoSynch = new System.Windows.Forms.CheckBox();
            this.btnOpenSynchDir = new System.Windows.Forms.Button();
            this.txtSynchDir = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.btnOpenBakDir = new System.Windows.Forms.Button();
            this.txtBakDir = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBox1.SuspendLayout();
            this.grpTile.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cboGoal);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.cboToDoList);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Location = new System.Drawing.Point(5, 120);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(591, 52);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "特殊项";
            // 
            // cboGoal
            // 
            this.cboGoal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGoal.FormattingEnabled = true;
            this.cboGoal.Location = new System.Drawing.Point(394, 19);
            this.cboGoal.Name = "cboGoal";
            this.cboGoal.Size = new System.Drawing.Size(190, 20);
            this.cboGoal.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(295, 23);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(101, 12);
            this.label10.TabIndex = 5;
            this.label10.Text = "目标理想列表对应";
            // 
            // cboToDoList
            // 
            this.cboToDoList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboToDoList.FormattingEnabled = true;
            this.cboToDoList.Location = new System.Drawing.Point(111, 19);
            this.cboToDoList.Name = "cboToDoList";
            this.cboToDoList.Size = new System.Drawing.Size(178, 20);
            this.cboToDoList.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(101, 12);
            this.label5.TabIndex = 5;
            this.label5.Text = "待办事项列表对应";
            // 
            // grpTile
            // 
            this.grpTile.Controls.Add(this.txtTitle12);
            this.grpTile.Controls.Add(this.label7);
            this.grpTile.Controls.Add(this.txtTitle33);
            this.grpTile.Controls.Add(this.label8);
            this.grpTile.Controls.Add(this.txtTitle32);
            this.grpTile.Controls.Add(this.label9);
            this.grpTile.Controls.Add(this.txtTitle31);
            this.grpTile.Controls.Add(this.label4);
            this.grpTile.Controls.Add(this.txtTitle23);
            this.grpTile.Controls.Add(this.label6);
            this.grpTile.Controls.Add(this.txtTitle21);
            this.grpTile.Controls.Add(this.label3);
            this.grpTile.Controls.Add(this.txtTitle13);
            this.grpTile.Controls.Add(this.label2);
            this.grpTile.Controls.Add(this.label1);
            this.grpTile.Controls.Add(this.txtTitle11);
            this.grpTile.Location = new System.Drawing.Point(5, 4);
            this.grpTile.Name = "grpTile";
            this.grpTile.Size = new System.Drawing.Size(591, 110);
            this.grpTile.TabIndex = 1;
            this.grpTile.TabStop = false;
            this.grpTile.Text = "日记标题";
            // 
            // txtTitle12
            // 
            this.txtTitle12.Location = new System.Drawing.Point(224, 19);
            this.txtTitle12.Name = "txtTitle12";
            this.txtTitle12.Size = new System.Drawing.Size(163, 21);
            this.txtTitle12.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(400, 76);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 12);
            this.label7.TabIndex = 17;
            this.label7.Text = "33";
            // 
            // txtTitle33
            // 
            this.txtTitle33.Location = new System.Drawing.Point(417, 72);
            this.txtTitle33.Name = "txtTitle33";
            this.txtTitle33.Size = new System.Drawing.Size(163, 21);
            this.txtTitle33.TabIndex = 16;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(207, 76);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(17, 12);
            this.label8.TabIndex = 15;
            this.label8.Text = "32";
            // 
            // txtTitle32
            // 
            this.txtTitle32.Location = new System.Drawing.Point(224, 72);
            this.txtTitle32.Name = "txtTitle32";
            this.txtTitle32.Size = new System.Drawing.Size(163, 21);
            this.txtTitle32.TabIndex = 14;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(13, 76);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(17, 12);
            this.label9.TabIndex = 13;
            this.label9.Text = "31";
            // 
            // txtTitle31
            // 
            this.txtTitle31.Location = new System.Drawing.Point(31, 72);
            this.txtTitle31.Name = "txtTitle31";
            this.txtTitle31.Size = new System.Drawing.Size(163, 21);
            this.txtTitle31.TabIndex = 12;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(400, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 11;
            this.label4.Text = "23";
            // 
            // txtTitle23
            // 
            this.txtTitle23.Location = new System.Drawing.Point(417, 45);
            this.txtTitle23.Name = "txtTitle23";
            this.txtTitle23.Size = new System.Drawing.Size(163, 21);
            this.txtTitle23.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(13, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 7;
            this.label6.Text = "21";
            // 
            // txtTitle21
            // 
            this.txtTitle21.Location = new System.Drawing.Point(31, 45);
            this.txtTitle21.Name = "txtTitle21";
            this.txtTitle21.Size = new System.Drawing.Size(163, 21);
            this.txtTitle21.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(400, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "13";
            // 
            // txtTitle13
            // 
            this.txtTitle13.Location = new System.Drawing.Point(417, 19);
            this.txtTitle13.Name = "txtTitle13";
            this.txtTitle13.Size = new System.Drawing.Size(163, 21);
            this.txtTitle13.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(207, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "12";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "11";
            // 
            // txtTitle11
            // 
            this.txtTitle11.Location = new System.Drawing.Point(31, 19);
            this.txtTitle11.Name = "txtTitle11";
            this.txtTitle11.Size = new System.Drawing.Size(163, 21);
            this.txtTitle11.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(446, 337);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(72, 25);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "保 存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnQuit
            // 
            this.btnQuit.Location = new System.Drawing.Point(524, 337);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new System.Drawing.Size(72, 25);
            this.btnQuit.TabIndex = 4;
            this.btnQuit.Text = "退 出";
            this.btnQuit.UseVisualStyleBackColor = true;
            this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtHotKeyShow);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.txtHotKeyHideP);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.txtHotKeyHide);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Location = new System.Drawing.Point(5, 178);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(591, 52);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "系统热键";
            // 
            // txtHotKeyShow
            // 
            this.txtHotKeyShow.Location = new System.Drawing.Point(492, 20);
            this.txtHotKeyShow.Name = "txtHotKeyShow";
            this.txtHotKeyShow.Size = new System.Drawing.Size(88, 21);
            this.txtHotKeyShow.TabIndex = 17;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(414, 23);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(77, 12);
            this.label13.TabIndex = 16;
            this.label13.Text = "显示日记窗口";
            // 
            // txtHotKeyHideP
            // 
            this.txtHotKeyHideP.Location = new System.Drawing.Point(318, 19);
            this.txtHotKeyHideP.Name = "txtHotKeyHideP";
            this.txtHotKeyHideP.Size = new System.Drawing.Size(88, 21);
            this.txtHotKeyHideP.TabIndex = 15;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(184, 23);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(137, 12);
            this.label11.TabIndex = 14;
            this.label11.Text = "隐藏日记窗口(密码恢复)";
            // 
            // txtHotKeyHide
            // 
            this.txtHotKeyHide.Location = new System.Drawing.Point(89, 19);
            this.txtHotKeyHide.Name = "txtHotKeyHide";
            this.txtHotKeyHide.Size = new System.Drawing.Size(88, 21);
            this.txtHotKeyHide.TabIndex = 13;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(11, 23);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(77, 12);
            this.label12.TabIndex = 5;
            this.label12.Text = "隐藏日记窗口";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkCloseAutoSynch);
            this.groupBox3.Controls.Add(this.chkStartAutoSynch);
            this.groupBox3.Controls.Add(this.btnOpenSynchDir);
            this.groupBox3.Controls.Add(this.txtSynchDir);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.btnOpenBakDir);
            this.groupBox3.Controls.Add(this.txtBakDir);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Location = new System.Drawing.Point(8, 236);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(587, 95);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "备份与同步";
            // 
            // chkCloseAutoSynch
            // 
            this.chkCloseAutoSynch.AutoSize = true;
            this.chkCloseAutoSynch.Checked = true;
            this.chkCloseAutoSynch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCloseAutoSynch.Location = new System.Drawing.Point(460, 75);
            this.chkCloseAutoSynch.Name = "chkCloseAutoSynch";
            this.chkCloseAutoSynch.Size = new System.Drawing.Size(108, 16);
            this.chkCloseAutoSynch.TabIndex = 19;
            this.chkCloseAutoSynch.Text = "关闭时自动同步";
            this.chkCloseAutoSynch.UseVisualStyleBackColor = true;
            // 
            // chkStartAutoSynch
            // 
            this.chkStartAutoSynch.AutoSize = true;
            this.chkStartAutoSynch.Checked = true;
            this.chkStartAutoSynch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkStartAutoSynch.Location = new System.Drawing.Point(346, 75);
            this.chkStartAutoSynch.Name = "chkStartAutoSynch";
            this.chkStartAutoSynch.Size = new System.Drawing.Size(108, 16);
            this.chkStartAutoSynch.TabIndex = 18;
            this.chkStartAutoSynch.Text = "启动时自动同步";
            this.chkStartAutoSynch.UseVisualStyleBackColor = true;
            // 
            // btnOpenSynchDir
            // 
            this.btnOpenSynchDir.Location = new System.Drawing.Point(557, 44);
            this.btnOpenSynchDir.Name = "btnOpenSynchDir";
            this.btnOpenSynchDir.Size = new System.Drawing.Size(27, 25);
            this.btnOpenSynchDir.TabIndex = 17;
            this.btnOpenSynchDir.Text = "..";
            this.btnOpenSynchDir.UseVisualStyleBackColor = true;
            this.btnOpenSynchDir.Click += new System.EventHandler(this.btnOpenSynchDir_Click);
            // 
            // txtSynchDir
            // 
            this.txtSynchDir.Location = new System.Drawing.Point(61, 46);
            this.txtSynchDir.Name = "txtSynchDir";
            this.txtSynchDir.Size = new System.Drawing.Size(495, 21);
            this.txtSynchDir.TabIndex = 16;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(9, 50);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 12);
            this.label15.TabIndex = 15;
            this.label15.Text = "同步目录";
            // 
            // btnOpenBakDir
            // 
            this.btnOpenBakDir.Location = new System.Drawing.Point(557, 17);
            this.btnOpenBakDir.Name = "btnOpenBakDir";
            this.btnOpenBakDir.Size = new System.Drawing.Size(27, 25);
            this.btnOpenBakDir.TabIndex = 14;
            this.btnOpenBakDir.Text = "..";
            this.btnOpenBakDir.UseVisualStyleBackColor = true;
            this.btnOpenBakDir.Click += new System.EventHandler(this.btnOpenBakDir_Click);
            // 
            // txtBakDir
            // 
            this.txtBakDir.Location = new System.Drawing.Point(61, 19);
            this.txtBakDir.Name = "txtBakDir";
            this.txtBakDir.Size = new System.Drawing.Size(495, 21);
            this.txtBakDir.TabIndex = 13;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(9, 23);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(53, 12);
            this.label14.TabIndex = 0;
            this.label14.Text = "备份目录";
            // 
            // frmSystemConfigMng
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(601, 371);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnQuit);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.grpTile);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSystemConfigMng";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "日记参数设置";
            this.Load += new System.EventHandler(this.frmSystemConfigMng_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpTile.ResumeLayout(false);
            this.grpTile.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cboToDoList;
        private System.Windows.Forms.ComboBox cboGoal;
        private System.Windows.Forms.GroupBox grpTile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtTitle11;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtTitle13;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtTitle12;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtTitle33;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtTitle32;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtTitle31;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtTitle23;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtTitle21;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnQuit;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtHotKeyHide;
        private System.Windows.Forms.TextBox txtHotKeyHideP;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtHotKeyShow;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button btnOpenBakDir;
        private System.Windows.Forms.TextBox txtBakDir;
        private System.Windows.Forms.Button btnOpenSynchDir;
        private System.Windows.Forms.TextBox txtSynchDir;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.CheckBox chkStartAutoSynch;
        private System.Windows.Forms.CheckBox chkCloseAutoSynch;
    }
}

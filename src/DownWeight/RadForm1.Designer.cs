namespace DownWeight
{
    partial class RadForm1
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radtxt = new Telerik.WinControls.UI.RadTextBox();
            this.radbtnAcl = new Telerik.WinControls.UI.RadButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblstate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radtab = new Telerik.WinControls.UI.RadTabStrip();
            this.tabItem1 = new Telerik.WinControls.UI.TabItem();
            this.dgvAllBB = new Telerik.WinControls.UI.RadGridView();
            this.tabItem3 = new Telerik.WinControls.UI.TabItem();
            this.dgvYXJQBB = new Telerik.WinControls.UI.RadGridView();
            this.label5 = new System.Windows.Forms.Label();
            this.radComboBox1 = new Telerik.WinControls.UI.RadComboBox();
            this.radComboBoxItem1 = new Telerik.WinControls.UI.RadComboBoxItem();
            this.radComboBoxItem2 = new Telerik.WinControls.UI.RadComboBoxItem();
            this.radComboBoxItem3 = new Telerik.WinControls.UI.RadComboBoxItem();
            this.tabItem2 = new Telerik.WinControls.UI.TabItem();
            this.web_firstLogin = new System.Windows.Forms.WebBrowser();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.radtab.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radLabel1);
            this.panel1.Controls.Add(this.radtxt);
            this.panel1.Controls.Add(this.radbtnAcl);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(960, 50);
            // 
            // radLabel1
            // 
            this.radLabel1.AutoSize = true;
            this.radLabel1.Location = new System.Drawing.Point(12, 17);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Text = "掌柜名称：";
            // 
            // radtxt
            // 
            this.radtxt.Location = new System.Drawing.Point(100, 13);
            this.radtxt.Name = "radtxt";
            this.radtxt.Size = new System.Drawing.Size(220, 24);
            // 
            // radbtnAcl
            // 
            this.radbtnAcl.Location = new System.Drawing.Point(335, 11);
            this.radbtnAcl.Name = "radbtnAcl";
            this.radbtnAcl.Size = new System.Drawing.Size(100, 28);
            this.radbtnAcl.Text = "探测分析";
            this.radbtnAcl.Click += new System.EventHandler(this.radbtnAcl_Click);
            // 
            // panel4
            // 
            this.panel4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.panel4.Location = new System.Drawing.Point(620, 5);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(330, 40);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblstate);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.linkLabel1);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(960, 28);
            // 
            // lblstate
            // 
            this.lblstate.AutoSize = true;
            this.lblstate.Location = new System.Drawing.Point(8, 7);
            this.lblstate.Name = "lblstate";
            this.lblstate.Text = "就绪";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(420, 7);
            this.label1.Name = "label1";
            this.label1.Text = "默认浏览器：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(510, 7);
            this.label2.Name = "label2";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(760, 7);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Tag = "http://www.shoptools.example/";
            this.linkLabel1.Text = "官方网站";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(860, 7);
            this.label4.Name = "label4";
            this.label4.Text = "使用帮助";
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radtab);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Name = "panel3";
            // 
            // radtab
            // 
            this.radtab.Controls.Add(this.tabItem1);
            this.radtab.Controls.Add(this.tabItem3);
            this.radtab.Controls.Add(this.tabItem2);
            this.radtab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radtab.Name = "radtab";
            // 
            // tabItem1
            // 
            this.tabItem1.Controls.Add(this.dgvAllBB);
            this.tabItem1.Name = "tabItem1";
            this.tabItem1.Text = "所有宝贝";
            // 
            // dgvAllBB
            // 
            this.dgvAllBB.Columns.AddRange(
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column1", FieldName = "bbNum", HeaderText = "排名" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column2", FieldName = "bbName", HeaderText = "宝贝名称" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column3", FieldName = "bbID", HeaderText = "宝贝ID" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column4", FieldName = "bbSale", HeaderText = "销量" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column5", FieldName = "url", HeaderText = "宝贝地址" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column6", FieldName = "bbPrice", HeaderText = "价格" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column7", FieldName = "tag", HeaderText = "默认排名" });
            this.dgvAllBB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAllBB.Name = "dgvAllBB";
            this.dgvAllBB.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.dgvAllBB_CellDoubleClick);
            this.dgvAllBB.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.dgvBB_CellFormatting);
            // 
            // tabItem3
            // 
            this.tabItem3.Controls.Add(this.dgvYXJQBB);
            this.tabItem3.Controls.Add(this.label5);
            this.tabItem3.Controls.Add(this.radComboBox1);
            this.tabItem3.Name = "tabItem3";
            this.tabItem3.Text = "重要宝贝隐形降权分析";
            // 
            // dgvYXJQBB
            // 
            this.dgvYXJQBB.Columns.AddRange(
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column1", FieldName = "bbNum", HeaderText = "销量排名" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column2", FieldName = "bbName", HeaderText = "宝贝名称" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column3", FieldName = "bbID", HeaderText = "默认排名" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column4", FieldName = "bbSale", HeaderText = "销量" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column5", FieldName = "bbPrice", HeaderText = "价格" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column6", FieldName = "tag", HeaderText = "应有排名" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column7", FieldName = "CZ", HeaderText = "浮动" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column8", FieldName = "result", HeaderText = "分析结果" },
                new Telerik.WinControls.UI.GridViewTextBoxColumn { Name = "column9", FieldName = "url", HeaderText = "宝贝地址" });
            this.dgvYXJQBB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvYXJQBB.Name = "dgvYXJQBB";
            this.dgvYXJQBB.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.dgvYXJQBB_CellDoubleClick);
            this.dgvYXJQBB.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.dgvBB_CellFormatting);
            // 
            // label5
            // 
            this.label5.Dock = System.Windows.Forms.DockStyle.Top;
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(940, 40);
            // 
            // radComboBox1
            // 
            this.radComboBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.radComboBox1.Items.AddRange(new object[] {
            this.radComboBoxItem1,
            this.radComboBoxItem2,
            this.radComboBoxItem3});
            this.radComboBox1.Name = "radComboBox1";
            this.radComboBox1.SelectedIndexChanged += new System.EventHandler(this.radComboBox1_SelectedIndexChanged);
            // 
            // radComboBoxItem1
            // 
            this.radComboBoxItem1.Text = "默认排序";
            // 
            // radComboBoxItem2
            // 
            this.radComboBoxItem2.Text = "浮动从高到低";
            // 
            // radComboBoxItem3
            // 
            this.radComboBoxItem3.Text = "浮动从低到高";
            // 
            // tabItem2
            // 
            this.tabItem2.Controls.Add(this.web_firstLogin);
            this.tabItem2.Name = "tabItem2";
            this.tabItem2.Text = "淘宝登录";
            // 
            // web_firstLogin
            // 
            this.web_firstLogin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.web_firstLogin.Name = "web_firstLogin";
            // 
            // RadForm1
            // 
            this.ClientSize = new System.Drawing.Size(960, 640);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "RadForm1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "淘宝宝贝隐形降权探测分析";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.radtab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

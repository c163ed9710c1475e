namespace ZL_LIS_Main
{
    partial class LisMain_Frm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LisMain_Frm));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslPersonInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslDept = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslResInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabFormMain = new System.Windows.Forms.TabControl();
            this.tabPageCheckReport = new System.Windows.Forms.TabPage();
            this.tabPageCheckApply = new System.Windows.Forms.TabPage();
            this.tabPageReceive = new System.Windows.Forms.TabPage();
            this.tabPageReportSearch = new System.Windows.Forms.TabPage();
            this.tabPageSampleReceive = new System.Windows.Forms.TabPage();
            this.tabPageStat = new System.Windows.Forms.TabPage();
            this.panel6 = new System.Windows.Forms.Panel();
            this.tabControl3 = new System.Windows.Forms.TabControl();
            this.tabPageStatFunc = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.treeViewStatFunc = new System.Windows.Forms.TreeView();
            this.tabPageQC = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPageQCFunc = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.treeViewQCFunc = new System.Windows.Forms.TreeView();
            this.tabPageSysSetting = new System.Windows.Forms.TabPage();
            this.panelFunc = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageFunc = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.treeViewFunc = new System.Windows.Forms.TreeView();
            this.tabPageBBInfo = new System.Windows.Forms.TabPage();
            this.panel8 = new System.Windows.Forms.Panel();
            this.tabControl4 = new System.Windows.Forms.TabControl();
            this.tabPageBBISfunc = new System.Windows.Forms.TabPage();
            this.panel7 = new System.Windows.Forms.Panel();
            this.treeViewBBISFunc = new System.Windows.Forms.TreeView();
            this.tabPageInBB = new System.Windows.Forms.TabPage();
            this.tabPageBlood = new System.Windows.Forms.TabPage();
            this.panel10 = new System.Windows.Forms.Panel();
            this.tabControl5 = new System.Windows.Forms.TabControl();
            this.tabPageBloodOP = new System.Windows.Forms.TabPage();
            this.panel9 = new System.Windows.Forms.Panel();
            this.treeViewBloodOP = new System.Windows.Forms.TreeView();
            this.tabPageBloodApply = new System.Windows.Forms.TabPage();
            this.tabPageCrossBlood = new System.Windows.Forms.TabPage();
            this.tabPageBloodExp = new System.Windows.Forms.TabPage();
            this.skinEngine1 = new Sunisoft.IrisSkin.SkinEngine(((System.ComponentModel.Component)(this)));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabFormMain.SuspendLayout();
            this.tabPageStat.SuspendLayout();
            this.panel6.SuspendLayout();
            this.tabControl3.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tabPageQC.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPageSysSetting.SuspendLayout();
            this.panelFunc.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPageBBInfo.SuspendLayout();
            this.panel8.SuspendLayout();
            this.tabControl4.SuspendLayout();
            this.panel7.SuspendLayout();
            this.tabPageBlood.SuspendLayout();
            this.panel10.SuspendLayout();
            this.tabControl5.SuspendLayout();
            this.panel9.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslPersonInfo,
            this.tsslDept,
            this.tsslResInfo});
            this.statusStrip1.Location = new System.Drawing.Point(0, 712);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1016, 22);
            this.statusStrip1.TabIndex = 90;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsslPersonInfo
            // 
            this.tsslPersonInfo.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.tsslPersonInfo.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tsslPersonInfo.Name = "tsslPersonInfo";
            this.tsslPersonInfo.Size = new System.Drawing.Size(93, 17);
            this.tsslPersonInfo.Text = "tsslPersonInfo";
            // 
            // tsslDept
            // 
            this.tsslDept.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.tsslDept.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tsslDept.Name = "tsslDept";
            this.tsslDept.Size = new System.Drawing.Size(57, 17);
            this.tsslDept.Text = "tsslDept";
            // 
            // tsslResInfo
            // 
            this.tsslResInfo.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.tsslResInfo.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.tsslResInfo.Name = "tsslResInfo";
            this.tsslResInfo.Size = new System.Drawing.Size(4, 17);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabFormMain);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1016, 712);
            this.panel1.TabIndex = 91;
            // 
            // tabFormMain
            // 
            this.tabFormMain.Controls.Add(this.tabPageCheckReport);
            this.tabFormMain.Controls.Add(this.tabPageCheckApply);
            this.tabFormMain.Controls.Add(this.tabPageReceive);
            this.tabFormMain.Controls.Add(this.tabPageReportSearch);
            this.tabFormMain.Controls.Add(this.tabPageSampleReceive);
            this.tabFormMain.Controls.Add(this.tabPageStat);
            this.tabFormMain.Controls.Add(this.tabPageQC);
            this.tabFormMain.Controls.Add(this.tabPageSysSetting);
            this.tabFormMain.Controls.Add(this.tabPageBBInfo);
            this.tabFormMain.Controls.Add(this.tabPageInBB);
            this.tabFormMain.Controls.Add(this.tabPageBlood);
            this.tabFormMain.Controls.Add(this.tabPageBloodApply);
            this.tabFormMain.Controls.Add(this.tabPageCrossBlood);
            this.tabFormMain.Controls.Add(this.tabPageBloodExp);
            this.tabFormMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabFormMain.Font = new System.Drawing.Font("宋体", 10F);
            this.tabFormMain.HotTrack = true;
            this.tabFormMain.ItemSize = new System.Drawing.Size(150, 20);
            this.tabFormMain.Location = new System.Drawing.Point(0, 0);
            this.tabFormMain.Name = "tabFormMain";
            this.tabFormMain.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabFormMain.SelectedIndex = 0;
            this.tabFormMain.Size = new System.Drawing.Size(1016, 712);
            this.tabFormMain.TabIndex = 90;
            this.tabFormMain.SelectedIndexChanged += new System.EventHandler(this.tabFormMain_SelectedIndexChanged);
            // 
            // tabPageCheckReport
            // 
            this.tabPageCheckReport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.tabPageCheckReport.Font = new System.Drawing.Font("宋体", 9F);
            this.tabPageCheckReport.ForeColor = System.Drawing.Color.Black;
            this.tabPageCheckReport.ImageIndex = 1;
            this.tabPageCheckReport.Location = new System.Drawing.Point(4, 24);
            this.tabPageCheckReport.Name = "tabPageCheckReport";
            this.tabPageCheckReport.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCheckReport.Size = new System.Drawing.Size(1008, 684);
            this.tabPageCheckReport.TabIndex = 0;
            this.tabPageCheckReport.Tag = "";
            this.tabPageCheckReport.Text = "检验报告";
            this.tabPageCheckReport.UseVisualStyleBackColor = true;
            this.tabPageCheckReport.Click += new System.EventHandler(this.tabPageCheckReport_Click);
            // 
            // tabPageCheckApply
            // 
            this.tabPageCheckApply.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.tabPageCheckApply.Font = new System.Drawing.Font("宋体", 10F);
            this.tabPageCheckApply.Location = new System.Drawing.Point(4, 24);
            this.tabPageCheckApply.Name = "tabPageCheckApply";
            this.tabPageCheckApply.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCheckApply.Size = new System.Drawing.Size(1008, 684);
            this.tabPageCheckApply.TabIndex = 4;
            this.tabPageCheckApply.Text = "检验申请";
            this.tabPageCheckApply.UseVisualStyleBackColor = true;
            // 
            // tabPageReceive
            // 
            this.tabPageReceive.Location = new System.Drawing.Point(4, 24);
            this.tabPageReceive.Name = "tabPageReceive";
            this.tabPageReceive.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageReceive.Size = new System.Drawing.Size(1008, 684);
            this.tabPageReceive.TabIndex = 13;
            this.tabPageReceive.Text = "样品接收";
            this.tabPageReceive.UseVisualStyleBackColor = true;
            // 
            // tabPageReportSearch
            // 
            this.tabPageReportSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.tabPageReportSearch.Font = new System.Drawing.Font("宋体", 9F);
            this.tabPageReportSearch.Location = new System.Drawing.Point(4, 24);
            this.tabPageReportSearch.Name = "tabPageReportSearch";
            this.tabPageReportSearch.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageReportSearch.Size = new System.Drawing.Size(1008, 684);
            this.tabPageReportSearch.TabIndex = 2;
            this.tabPageReportSearch.Text = "报告查询";
            this.tabPageReportSearch.UseVisualStyleBackColor = true;
            // 
            // tabPageSampleReceive
            // 
            this.tabPageSampleReceive.Font = new System.Drawing.Font("宋体", 9F);
            this.tabPageSampleReceive.Location = new System.Drawing.Point(4, 24);
            this.tabPageSampleReceive.Name = "tabPageSampleReceive";
            this.tabPageSampleReceive.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSampleReceive.Size = new System.Drawing.Size(1008, 684);
            this.tabPageSampleReceive.TabIndex = 12;
            this.tabPageSampleReceive.Text = "样品申请信息";
            this.tabPageSampleReceive.UseVisualStyleBackColor = true;
            // 
            // tabPageStat
            // 
            this.tabPageStat.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.tabPageStat.Controls.Add(this.panel6);
            this.tabPageStat.Controls.Add(this.panel5);
            this.tabPageStat.Location = new System.Drawing.Point(4, 24);
            this.tabPageStat.Name = "tabPageStat";
            this.tabPageStat.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageStat.Size = new System.Drawing.Size(1008, 684);
            this.tabPageStat.TabIndex = 5;
            this.tabPageStat.Text = "统计报表";
            this.tabPageStat.UseVisualStyleBackColor = true;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.panel6.Controls.Add(this.tabControl3);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(222, 3);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(783, 678);
            this.panel6.TabIndex = 3;
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.tabPageStatFunc);
            this.tabControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl3.Font = new System.Drawing.Font("宋体", 9F);
            this.tabControl3.Location = new System.Drawing.Point(0, 0);
            this.tabControl3.Name = "tabControl3";
            this.tabControl3.SelectedIndex = 0;
            this.tabControl3.Size = new System.Drawing.Size(783, 678);
            this.tabControl3.TabIndex = 0;
            // 
            // tabPageStatFunc
            // 
            this.tabPageStatFunc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.tabPageStatFunc.Location = new System.Drawing.Point(4, 21);
            this.tabPageStatFunc.Name = "tabPageStatFunc";
            this.tabPageStatFunc.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageStatFunc.Size = new System.Drawing.Size(775, 653);
            this.tabPageStatFunc.TabIndex = 0;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.treeViewStatFunc);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(219, 678);
            this.panel5.TabIndex = 1;
            // 
            // treeViewStatFunc
            // 
            this.treeViewStatFunc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.treeViewStatFunc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewStatFunc.Location = new System.Drawing.Point(0, 0);
            this.treeViewStatFunc.Name = "treeViewStatFunc";
            this.treeViewStatFunc.Size = new System.Drawing.Size(219, 678);
            this.treeViewStatFunc.TabIndex = 1;
            this.treeViewStatFunc.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewStatFunc_AfterSelect);
            // 
            // tabPageQC
            // 
            this.tabPageQC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(226)))), ((int)(((byte)(250)))));
            this.tabPageQC.Controls.Add(this.panel4);
            this.tabPageQC.Controls.Add(this.panel3);
            this.tabPageQC.Location = new System.Drawing.Point(4, 24);
            this.tabPageQC.Name = "tabPageQC";
            this.tabPageQC.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageQC.Size = new System.Drawing.Size(1008, 684);
            this.tabPageQC.TabIndex = 3;
            this.tabPageQC.Text = "质控报告";
            this.tabPageQC.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.panel4.Controls.Add(this.tabControl2);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(222, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(783, 678);
            this.panel4.TabIndex = 2;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPageQCFunc);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Font = new System.Drawing.Font("宋体", 9F);
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(783, 678);
            this.tabControl2.TabIndex = 0;
            // 
            // tabPageQCFunc
            // 
            this.tabPageQCFunc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.tabPageQCFunc.Location = new System.Drawing.Point(4, 21);
            this.tabPageQCFunc.Name = "tabPageQCFunc";
            this.tabPageQCFunc.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageQCFunc.Size = new System.Drawing.Size(775, 653);
            this.tabPageQCFunc.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.treeViewQCFunc);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(219, 678);
            this.panel3.TabIndex = 0;
            // 
            // treeViewQCFunc
            // 
            this.treeViewQCFunc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.treeViewQCFunc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewQCFunc.Location = new System.Drawing.Point(0, 0);
            this.treeViewQCFunc.Name = "treeViewQCFunc";
            this.treeViewQCFunc.Size = new System.Drawing.Size(219, 678);
            this.treeViewQCFunc.TabIndex = 1;
            this.treeViewQCFunc.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewQCFunc_AfterSelect);
            // 
            // tabPageSysSetting
            // 
            this.tabPageSysSetting.Controls.Add(this.panelFunc);
            this.tabPageSysSetting.Controls.Add(this.panel2);
            this.tabPageSysSetting.ImageIndex = 1;
            this.tabPageSysSetting.Location = new System.Drawing.Point(4, 24);
            this.tabPageSysSetting.Name = "tabPageSysSetting";
            this.tabPageSysSetting.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSysSetting.Size = new System.Drawing.Size(1008, 684);
            this.tabPageSysSetting.TabIndex = 1;
            this.tabPageSysSetting.Text = "系统设置";
            this.tabPageSysSetting.UseVisualStyleBackColor = true;
            // 
            // panelFunc
            // 
            this.panelFunc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.panelFunc.Controls.Add(this.tabControl1);
            this.panelFunc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFunc.Location = new System.Drawing.Point(233, 3);
            this.panelFunc.Name = "panelFunc";
            this.panelFunc.Size = new System.Drawing.Size(772, 678);
            this.panelFunc.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageFunc);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("宋体", 9F);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(772, 678);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageFunc
            // 
            this.tabPageFunc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.tabPageFunc.Location = new System.Drawing.Point(4, 21);
            this.tabPageFunc.Name = "tabPageFunc";
            this.tabPageFunc.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageFunc.Size = new System.Drawing.Size(764, 653);
            this.tabPageFunc.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.treeViewFunc);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(230, 678);
            this.panel2.TabIndex = 0;
            // 
            // treeViewFunc
            // 
            this.treeViewFunc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.treeViewFunc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewFunc.Font = new System.Drawing.Font("宋体", 12F);
            this.treeViewFunc.Location = new System.Drawing.Point(0, 0);
            this.treeViewFunc.Name = "treeViewFunc";
            this.treeViewFunc.Size = new System.Drawing.Size(230, 678);
            this.treeViewFunc.TabIndex = 0;
            this.treeViewFunc.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFunc_AfterSelect);
            // 
            // tabPageBBInfo
            // 
            this.tabPageBBInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.tabPageBBInfo.Controls.Add(this.panel8);
            this.tabPageBBInfo.Controls.Add(this.panel7);
            this.tabPageBBInfo.Location = new System.Drawing.Point(4, 24);
            this.tabPageBBInfo.Name = "tabPageBBInfo";
            this.tabPageBBInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBBInfo.Size = new System.Drawing.Size(1008, 684);
            this.tabPageBBInfo.TabIndex = 6;
            this.tabPageBBInfo.Text = "血库设置";
            this.tabPageBBInfo.UseVisualStyleBackColor = true;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.panel8.Controls.Add(this.tabControl4);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(222, 3);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(783, 678);
            this.panel8.TabIndex = 4;
            // 
            // tabControl4
            // 
            this.tabControl4.Controls.Add(this.tabPageBBISfunc);
            this.tabControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl4.Font = new System.Drawing.Font("宋体", 9F);
            this.tabControl4.Location = new System.Drawing.Point(0, 0);
            this.tabControl4.Name = "tabControl4";
            this.tabControl4.SelectedIndex = 0;
            this.tabControl4.Size = new System.Drawing.Size(783, 678);
            this.tabControl4.TabIndex = 0;
            // 
            // tabPageBBISfunc
            // 
            this.tabPageBBISfunc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.tabPageBBISfunc.Location = new System.Drawing.Point(4, 21);
            this.tabPageBBISfunc.Name = "tabPageBBISfunc";
            this.tabPageBBISfunc.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBBISfunc.Size = new System.Drawing.Size(775, 653);
            this.tabPageBBISfunc.TabIndex = 0;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.treeViewBBISFunc);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel7.Location = new System.Drawing.Point(3, 3);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(219, 678);
            this.panel7.TabIndex = 2;
            // 
            // treeViewBBISFunc
            // 
            this.treeViewBBISFunc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.treeViewBBISFunc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewBBISFunc.Location = new System.Drawing.Point(0, 0);
            this.treeViewBBISFunc.Name = "treeViewBBISFunc";
            this.treeViewBBISFunc.Size = new System.Drawing.Size(219, 678);
            this.treeViewBBISFunc.TabIndex = 1;
            this.treeViewBBISFunc.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewBBISFunc_AfterSelect);
            this.treeViewBBISFunc.Click += new System.EventHandler(this.treeViewBBISFunc_Click);
            // 
            // tabPageInBB
            // 
            this.tabPageInBB.Font = new System.Drawing.Font("宋体", 9F);
            this.tabPageInBB.Location = new System.Drawing.Point(4, 24);
            this.tabPageInBB.Name = "tabPageInBB";
            this.tabPageInBB.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageInBB.Size = new System.Drawing.Size(1008, 684);
            this.tabPageInBB.TabIndex = 7;
            this.tabPageInBB.Text = "血液入库";
            this.tabPageInBB.UseVisualStyleBackColor = true;
            // 
            // tabPageBlood
            // 
            this.tabPageBlood.Controls.Add(this.panel10);
            this.tabPageBlood.Controls.Add(this.panel9);
            this.tabPageBlood.Location = new System.Drawing.Point(4, 24);
            this.tabPageBlood.Name = "tabPageBlood";
            this.tabPageBlood.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBlood.Size = new System.Drawing.Size(1008, 684);
            this.tabPageBlood.TabIndex = 8;
            this.tabPageBlood.Text = "库存管理";
            this.tabPageBlood.UseVisualStyleBackColor = true;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.panel10.Controls.Add(this.tabControl5);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(222, 3);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(783, 678);
            this.panel10.TabIndex = 5;
            // 
            // tabControl5
            // 
            this.tabControl5.Controls.Add(this.tabPageBloodOP);
            this.tabControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl5.Font = new System.Drawing.Font("宋体", 9F);
            this.tabControl5.Location = new System.Drawing.Point(0, 0);
            this.tabControl5.Name = "tabControl5";
            this.tabControl5.SelectedIndex = 0;
            this.tabControl5.Size = new System.Drawing.Size(783, 678);
            this.tabControl5.TabIndex = 0;
            // 
            // tabPageBloodOP
            // 
            this.tabPageBloodOP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.tabPageBloodOP.Location = new System.Drawing.Point(4, 21);
            this.tabPageBloodOP.Name = "tabPageBloodOP";
            this.tabPageBloodOP.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBloodOP.Size = new System.Drawing.Size(775, 653);
            this.tabPageBloodOP.TabIndex = 0;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.treeViewBloodOP);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel9.Location = new System.Drawing.Point(3, 3);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(219, 678);
            this.panel9.TabIndex = 3;
            // 
            // treeViewBloodOP
            // 
            this.treeViewBloodOP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.treeViewBloodOP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewBloodOP.Location = new System.Drawing.Point(0, 0);
            this.treeViewBloodOP.Name = "treeViewBloodOP";
            this.treeViewBloodOP.Size = new System.Drawing.Size(219, 678);
            this.treeViewBloodOP.TabIndex = 1;
            this.treeViewBloodOP.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewBloodOP_AfterSelect);
            this.treeViewBloodOP.Click += new System.EventHandler(this.treeViewBloodOP_Click);
            // 
            // tabPageBloodApply
            // 
            this.tabPageBloodApply.Location = new System.Drawing.Point(4, 24);
            this.tabPageBloodApply.Name = "tabPageBloodApply";
            this.tabPageBloodApply.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBloodApply.Size = new System.Drawing.Size(1008, 684);
            this.tabPageBloodApply.TabIndex = 9;
            this.tabPageBloodApply.Text = "输血申请";
            this.tabPageBloodApply.UseVisualStyleBackColor = true;
            // 
            // tabPageCrossBlood
            // 
            this.tabPageCrossBlood.Font = new System.Drawing.Font("宋体", 9F);
            this.tabPageCrossBlood.Location = new System.Drawing.Point(4, 24);
            this.tabPageCrossBlood.Name = "tabPageCrossBlood";
            this.tabPageCrossBlood.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCrossBlood.Size = new System.Drawing.Size(1008, 684);
            this.tabPageCrossBlood.TabIndex = 10;
            this.tabPageCrossBlood.Text = "交叉配血";
            this.tabPageCrossBlood.UseVisualStyleBackColor = true;
            // 
            // tabPageBloodExp
            // 
            this.tabPageBloodExp.Font = new System.Drawing.Font("宋体", 9F);
            this.tabPageBloodExp.Location = new System.Drawing.Point(4, 24);
            this.tabPageBloodExp.Name = "tabPageBloodExp";
            this.tabPageBloodExp.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBloodExp.Size = new System.Drawing.Size(1008, 684);
            this.tabPageBloodExp.TabIndex = 11;
            this.tabPageBloodExp.Text = "发血";
            this.tabPageBloodExp.UseVisualStyleBackColor = true;
            // 
            // skinEngine1
            // 
            this.skinEngine1.SerialNumber = "";
            this.skinEngine1.SkinFile = null;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "(01,10).png");
            this.imageList1.Images.SetKeyName(1, "(01,11).png");
            this.imageList1.Images.SetKeyName(2, "(01,12).png");
            this.imageList1.Images.SetKeyName(3, "(01,13).png");
            // 
            // LisMain_Frm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "LisMain_Frm";
            this.Text = "医学实验室信息系统";
            this.Load += new System.EventHandler(this.LisMain_Frm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LisMain_Frm_FormClosing);
            this.Shown += new System.EventHandler(this.LisMain_Frm_Shown);
            this.Activated += new System.EventHandler(this.LisMain_Frm_Activated);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabFormMain.ResumeLayout(false);
            this.tabPageStat.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.tabControl3.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.tabPageQC.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tabPageSysSetting.ResumeLayout(false);
            this.panelFunc.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabPageBBInfo.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.tabControl4.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.tabPageBlood.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.tabControl5.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsslPersonInfo;
        private System.Windows.Forms.ToolStripStatusLabel tsslDept;
        private System.Windows.Forms.ToolStripStatusLabel tsslResInfo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tabFormMain;
        private System.Windows.Forms.TabPage tabPageCheckReport;
        private System.Windows.Forms.TabPage tabPageCheckApply;
        private System.Windows.Forms.TabPage tabPageReportSearch;
        private System.Windows.Forms.TabPage tabPageStat;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.TabControl tabControl3;
        private System.Windows.Forms.TabPage tabPageStatFunc;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TreeView treeViewStatFunc;
        private System.Windows.Forms.TabPage tabPageQC;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPageQCFunc;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TreeView treeViewQCFunc;
        private System.Windows.Forms.TabPage tabPageSysSetting;
        private System.Windows.Forms.Panel panelFunc;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageFunc;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TreeView treeViewFunc;
        private System.Windows.Forms.TabPage tabPageBBInfo;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.TabControl tabControl4;
        private System.Windows.Forms.TabPage tabPageBBISfunc;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.TreeView treeViewBBISFunc;
        private System.Windows.Forms.TabPage tabPageInBB;
        private System.Windows.Forms.TabPage tabPageBlood;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.TabControl tabControl5;
        private System.Windows.Forms.TabPage tabPageBloodOP;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.TreeView treeViewBloodOP;
        private System.Windows.Forms.TabPage tabPageBloodApply;
        private System.Windows.Forms.TabPage tabPageCrossBlood;
        private System.Windows.Forms.TabPage tabPageBloodExp;
        private Sunisoft.IrisSkin.SkinEngine skinEngine1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabPage tabPageSampleReceive;
        private System.Windows.Forms.TabPage tabPageReceive;
    }
}

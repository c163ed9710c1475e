namespace ZL_CheckReport
{
    partial class CheckReportBaseFrm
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckReportBaseFrm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelPinfo = new System.Windows.Forms.Label();
            this.labelEInfo = new System.Windows.Forms.Label();
            this.comboxExamine = new System.Windows.Forms.ComboBox();
            this.comboxCheck = new System.Windows.Forms.ComboBox();
            this.comboxSampleSort = new System.Windows.Forms.ComboBox();
            this.txtPrintTime = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.TimeReceive = new System.Windows.Forms.DateTimePicker();
            this.comboxDept = new System.Windows.Forms.ComboBox();
            this.comboxPatientSort = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.comboxBloodType = new System.Windows.Forms.ComboBox();
            this.TimeExamine = new System.Windows.Forms.DateTimePicker();
            this.TimeCheck = new System.Windows.Forms.DateTimePicker();
            this.comboxSex = new System.Windows.Forms.ComboBox();
            this.txtReportRemark = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.txtDiagnoses = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.comboxAgeUnit = new System.Windows.Forms.ComboBox();
            this.txtDoctor = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtBedNum = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtInNum = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtPatientID = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtAge = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPatientName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dgvReport = new System.Windows.Forms.DataGridView();
            this.ColumnCheckNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ZPatientInNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsReoort = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.添加项目ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.审核打印ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.审核ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.取消审核ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.打印报告ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.预览报告ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.删除报告ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bsReport = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboxInstr = new System.Windows.Forms.ComboBox();
            this.txtSampleSerialNumber = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpCheckTime = new System.Windows.Forms.DateTimePicker();
            this.label9 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.dgvResult = new System.Windows.Forms.DataGridView();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.项目默认结果ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.删除项目ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.历史结果比对ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bsResult = new System.Windows.Forms.BindingSource(this.components);
            this.bindingNavigator1 = new System.Windows.Forms.BindingNavigator(this.components);
            this.tsbRef = new System.Windows.Forms.ToolStripButton();
            this.tsbLast = new System.Windows.Forms.ToolStripButton();
            this.tsbNext = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tsbEAndP = new System.Windows.Forms.ToolStripButton();
            this.tsbEx = new System.Windows.Forms.ToolStripButton();
            this.tsbCanelEx = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPrint = new System.Windows.Forms.ToolStripButton();
            this.tsbPreview = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.tsbSearchApplyItem = new System.Windows.Forms.ToolStripButton();
            this.tsbSetIteminfo = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAddItemGroup = new System.Windows.Forms.ToolStripButton();
            this.tsbAddItem = new System.Windows.Forms.ToolStripButton();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbZALNOREN = new System.Windows.Forms.ToolStripButton();
            this.tsbAddResult = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.tsmiEandC = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.panel5 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.bsSampleSort = new System.Windows.Forms.BindingSource(this.components);
            this.bsCheck = new System.Windows.Forms.BindingSource(this.components);
            this.bsExamine = new System.Windows.Forms.BindingSource(this.components);
            this.bsDept = new System.Windows.Forms.BindingSource(this.components);
            this.bsInstr = new System.Windows.Forms.BindingSource(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReport)).BeginInit();
            this.cmsReoort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsReport)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator1)).BeginInit();
            this.bindingNavigator1.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsSampleSort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsExamine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsDept)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsInstr)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.MintCream;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(1028, 606);
            this.splitContainer1.SplitterDistance = 557;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.TabStop = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.panel3);
            this.splitContainer2.Panel1.Controls.Add(this.panel2);
            this.splitContainer2.Panel1.Controls.Add(this.panel1);
            this.splitContainer2.Panel1.Font = new System.Drawing.Font("宋体", 10F);
            this.splitContainer2.Panel2.Controls.Add(this.panel4);
            this.splitContainer2.Size = new System.Drawing.Size(1028, 606);
            this.splitContainer2.SplitterDistance = 503;
            this.splitContainer2.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.labelPinfo);
            this.panel3.Controls.Add(this.labelEInfo);
            this.panel3.Controls.Add(this.comboxExamine);
            this.panel3.Controls.Add(this.comboxCheck);
            this.panel3.Controls.Add(this.comboxSampleSort);
            this.panel3.Controls.Add(this.txtPrintTime);
            this.panel3.Controls.Add(this.label17);
            this.panel3.Controls.Add(this.TimeReceive);
            this.panel3.Controls.Add(this.comboxDept);
            this.panel3.Controls.Add(this.comboxPatientSort);
            this.panel3.Controls.Add(this.label21);
            this.panel3.Controls.Add(this.comboxBloodType);
            this.panel3.Controls.Add(this.TimeExamine);
            this.panel3.Controls.Add(this.TimeCheck);
            this.panel3.Controls.Add(this.comboxSex);
            this.panel3.Controls.Add(this.txtReportRemark);
            this.panel3.Controls.Add(this.label20);
            this.panel3.Controls.Add(this.label19);
            this.panel3.Controls.Add(this.txtDiagnoses);
            this.panel3.Controls.Add(this.label18);
            this.panel3.Controls.Add(this.label15);
            this.panel3.Controls.Add(this.label16);
            this.panel3.Controls.Add(this.label13);
            this.panel3.Controls.Add(this.label14);
            this.panel3.Controls.Add(this.comboxAgeUnit);
            this.panel3.Controls.Add(this.txtDoctor);
            this.panel3.Controls.Add(this.label10);
            this.panel3.Controls.Add(this.label11);
            this.panel3.Controls.Add(this.txtBedNum);
            this.panel3.Controls.Add(this.label12);
            this.panel3.Controls.Add(this.txtInNum);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.txtPatientID);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.txtAge);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.txtPatientName);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(290, 39);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(213, 567);
            this.panel3.TabIndex = 2;
            // 
            // labelPinfo
            // 
            this.labelPinfo.AutoSize = true;
            this.labelPinfo.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelPinfo.Location = new System.Drawing.Point(133, 530);
            this.labelPinfo.Name = "labelPinfo";
            this.labelPinfo.Size = new System.Drawing.Size(0, 29);
            this.labelPinfo.TabIndex = 132;
            // 
            // labelEInfo
            // 
            this.labelEInfo.AutoSize = true;
            this.labelEInfo.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEInfo.Location = new System.Drawing.Point(7, 530);
            this.labelEInfo.Name = "labelEInfo";
            this.labelEInfo.Size = new System.Drawing.Size(0, 29);
            this.labelEInfo.TabIndex = 131;
            // 
            // comboxExamine
            // 
            this.comboxExamine.Enabled = false;
            this.comboxExamine.Font = new System.Drawing.Font("宋体", 12F);
            this.comboxExamine.FormattingEnabled = true;
            this.comboxExamine.Location = new System.Drawing.Point(76, 361);
            this.comboxExamine.Name = "comboxExamine";
            this.comboxExamine.Size = new System.Drawing.Size(195, 24);
            this.comboxExamine.TabIndex = 124;
            this.comboxExamine.Enter += new System.EventHandler(this.txtPatientID_Enter);
            // 
            // comboxCheck
            // 
            this.comboxCheck.Enabled = false;
            this.comboxCheck.Font = new System.Drawing.Font("宋体", 12F);
            this.comboxCheck.FormattingEnabled = true;
            this.comboxCheck.Location = new System.Drawing.Point(76, 309);
            this.comboxCheck.Name = "comboxCheck";
            this.comboxCheck.Size = new System.Drawing.Size(195, 24);
            this.comboxCheck.TabIndex = 120;
            // 
            // comboxSampleSort
            // 
            this.comboxSampleSort.Enabled = false;
            this.comboxSampleSort.Font = new System.Drawing.Font("宋体", 12F);
            this.comboxSampleSort.FormattingEnabled = true;
            this.comboxSampleSort.Location = new System.Drawing.Point(76, 199);
            this.comboxSampleSort.Name = "comboxSampleSort";
            this.comboxSampleSort.Size = new System.Drawing.Size(195, 24);
            this.comboxSampleSort.TabIndex = 112;
            this.comboxSampleSort.Leave += new System.EventHandler(this.txtPatientID_Leave);
            this.comboxSampleSort.Enter += new System.EventHandler(this.txtPatientID_Enter);
            this.comboxSampleSort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            // 
            // txtPrintTime
            // 
            this.txtPrintTime.Font = new System.Drawing.Font("宋体", 12F);
            this.txtPrintTime.Location = new System.Drawing.Point(76, 450);
            this.txtPrintTime.Multiline = true;
            this.txtPrintTime.Name = "txtPrintTime";
            this.txtPrintTime.ReadOnly = true;
            this.txtPrintTime.Size = new System.Drawing.Size(195, 27);
            this.txtPrintTime.TabIndex = 130;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("宋体", 12F);
            this.label17.Location = new System.Drawing.Point(3, 458);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(72, 16);
            this.label17.TabIndex = 129;
            this.label17.Text = "打印时间";
            // 
            // TimeReceive
            // 
            this.TimeReceive.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.TimeReceive.Font = new System.Drawing.Font("宋体", 12F);
            this.TimeReceive.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.TimeReceive.Location = new System.Drawing.Point(76, 421);
            this.TimeReceive.Name = "TimeReceive";
            this.TimeReceive.Size = new System.Drawing.Size(195, 26);
            this.TimeReceive.TabIndex = 126;
            this.TimeReceive.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            // 
            // comboxDept
            // 
            this.comboxDept.Enabled = false;
            this.comboxDept.Font = new System.Drawing.Font("宋体", 12F);
            this.comboxDept.FormattingEnabled = true;
            this.comboxDept.Location = new System.Drawing.Point(76, 143);
            this.comboxDept.Name = "comboxDept";
            this.comboxDept.Size = new System.Drawing.Size(195, 24);
            this.comboxDept.TabIndex = 110;
            this.comboxDept.Leave += new System.EventHandler(this.comboxDept_Leave);
            this.comboxDept.Enter += new System.EventHandler(this.txtPatientID_Enter);
            this.comboxDept.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            // 
            // comboxPatientSort
            // 
            this.comboxPatientSort.DropDownWidth = 100;
            this.comboxPatientSort.Enabled = false;
            this.comboxPatientSort.Font = new System.Drawing.Font("宋体", 12F);
            this.comboxPatientSort.FormattingEnabled = true;
            this.comboxPatientSort.Items.AddRange(new object[] {
            "1   门诊",
            "2   住院",
            "3   体检",
            "4   外院"});
            this.comboxPatientSort.Location = new System.Drawing.Point(76, 118);
            this.comboxPatientSort.Name = "comboxPatientSort";
            this.comboxPatientSort.Size = new System.Drawing.Size(53, 24);
            this.comboxPatientSort.TabIndex = 108;
            this.comboxPatientSort.Leave += new System.EventHandler(this.comboxPatientSort_Leave);
            this.comboxPatientSort.Enter += new System.EventHandler(this.txtPatientID_Enter);
            this.comboxPatientSort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("宋体", 12F);
            this.label21.Location = new System.Drawing.Point(3, 122);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(72, 16);
            this.label21.TabIndex = 128;
            this.label21.Text = "患者类型";
            // 
            // comboxBloodType
            // 
            this.comboxBloodType.DropDownWidth = 100;
            this.comboxBloodType.Enabled = false;
            this.comboxBloodType.Font = new System.Drawing.Font("宋体", 12F);
            this.comboxBloodType.FormattingEnabled = true;
            this.comboxBloodType.Items.AddRange(new object[] {
            "A",
            "B",
            "AB",
            "O"});
            this.comboxBloodType.Location = new System.Drawing.Point(168, 118);
            this.comboxBloodType.Name = "comboxBloodType";
            this.comboxBloodType.Size = new System.Drawing.Size(103, 24);
            this.comboxBloodType.TabIndex = 109;
            this.comboxBloodType.Enter += new System.EventHandler(this.txtPatientID_Enter);
            this.comboxBloodType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            // 
            // TimeExamine
            // 
            this.TimeExamine.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.TimeExamine.Enabled = false;
            this.TimeExamine.Font = new System.Drawing.Font("宋体", 12F);
            this.TimeExamine.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.TimeExamine.Location = new System.Drawing.Point(76, 392);
            this.TimeExamine.Name = "TimeExamine";
            this.TimeExamine.Size = new System.Drawing.Size(195, 26);
            this.TimeExamine.TabIndex = 125;
            // 
            // TimeCheck
            // 
            this.TimeCheck.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.TimeCheck.Enabled = false;
            this.TimeCheck.Font = new System.Drawing.Font("宋体", 12F);
            this.TimeCheck.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.TimeCheck.Location = new System.Drawing.Point(76, 336);
            this.TimeCheck.Name = "TimeCheck";
            this.TimeCheck.Size = new System.Drawing.Size(195, 26);
            this.TimeCheck.TabIndex = 122;
            // 
            // comboxSex
            // 
            this.comboxSex.DropDownWidth = 80;
            this.comboxSex.Enabled = false;
            this.comboxSex.Font = new System.Drawing.Font("宋体", 12F);
            this.comboxSex.FormattingEnabled = true;
            this.comboxSex.Items.AddRange(new object[] {
            "1   男",
            "2   女",
            "3 未知"});
            this.comboxSex.Location = new System.Drawing.Point(76, 90);
            this.comboxSex.Name = "comboxSex";
            this.comboxSex.Size = new System.Drawing.Size(53, 24);
            this.comboxSex.TabIndex = 103;
            this.comboxSex.Leave += new System.EventHandler(this.comboxSex_Leave);
            this.comboxSex.Enter += new System.EventHandler(this.txtPatientID_Enter);
            this.comboxSex.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            this.comboxSex.TextChanged += new System.EventHandler(this.comboxSex_TextChanged);
            // 
            // txtReportRemark
            // 
            this.txtReportRemark.AcceptsReturn = true;
            this.txtReportRemark.Font = new System.Drawing.Font("宋体", 12F);
            this.txtReportRemark.Location = new System.Drawing.Point(76, 488);
            this.txtReportRemark.Multiline = true;
            this.txtReportRemark.Name = "txtReportRemark";
            this.txtReportRemark.Size = new System.Drawing.Size(195, 39);
            this.txtReportRemark.TabIndex = 127;
            this.txtReportRemark.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            this.txtReportRemark.Leave += new System.EventHandler(this.txtPatientID_Leave);
            this.txtReportRemark.Enter += new System.EventHandler(this.txtPatientID_Enter);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("宋体", 12F);
            this.label20.Location = new System.Drawing.Point(4, 499);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(72, 16);
            this.label20.TabIndex = 123;
            this.label20.Text = "报告备注";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("宋体", 12F);
            this.label19.Location = new System.Drawing.Point(3, 275);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(72, 16);
            this.label19.TabIndex = 121;
            this.label19.Text = "临床诊断";
            // 
            // txtDiagnoses
            // 
            this.txtDiagnoses.Font = new System.Drawing.Font("宋体", 10F);
            this.txtDiagnoses.ForeColor = System.Drawing.Color.Red;
            this.txtDiagnoses.Location = new System.Drawing.Point(76, 261);
            this.txtDiagnoses.Multiline = true;
            this.txtDiagnoses.Name = "txtDiagnoses";
            this.txtDiagnoses.Size = new System.Drawing.Size(195, 44);
            this.txtDiagnoses.TabIndex = 119;
            this.txtDiagnoses.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            this.txtDiagnoses.Leave += new System.EventHandler(this.txtPatientID_Leave);
            this.txtDiagnoses.Enter += new System.EventHandler(this.txtPatientID_Enter);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("宋体", 12F);
            this.label18.Location = new System.Drawing.Point(3, 429);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(72, 16);
            this.label18.TabIndex = 118;
            this.label18.Text = "接收时间";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("宋体", 12F);
            this.label15.Location = new System.Drawing.Point(3, 342);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(72, 16);
            this.label15.TabIndex = 117;
            this.label15.Text = "检验时间";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("宋体", 12F);
            this.label16.Location = new System.Drawing.Point(3, 313);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(56, 16);
            this.label16.TabIndex = 116;
            this.label16.Text = "检验者";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("宋体", 12F);
            this.label13.Location = new System.Drawing.Point(3, 234);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(72, 16);
            this.label13.TabIndex = 115;
            this.label13.Text = "送检医生";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("宋体", 12F);
            this.label14.Location = new System.Drawing.Point(3, 206);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(72, 16);
            this.label14.TabIndex = 113;
            this.label14.Text = "标本类型";
            // 
            // comboxAgeUnit
            // 
            this.comboxAgeUnit.DropDownWidth = 80;
            this.comboxAgeUnit.Enabled = false;
            this.comboxAgeUnit.Font = new System.Drawing.Font("宋体", 12F);
            this.comboxAgeUnit.FormattingEnabled = true;
            this.comboxAgeUnit.Items.AddRange(new object[] {
            "1    岁",
            "2    月",
            "3    天"});
            this.comboxAgeUnit.Location = new System.Drawing.Point(228, 90);
            this.comboxAgeUnit.Name = "comboxAgeUnit";
            this.comboxAgeUnit.Size = new System.Drawing.Size(43, 24);
            this.comboxAgeUnit.TabIndex = 106;
            this.comboxAgeUnit.Leave += new System.EventHandler(this.comboxAgeUnit_Leave);
            this.comboxAgeUnit.Enter += new System.EventHandler(this.txtPatientID_Enter);
            this.comboxAgeUnit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            this.comboxAgeUnit.TextChanged += new System.EventHandler(this.txtAge_TextChanged);
            // 
            // txtDoctor
            // 
            this.txtDoctor.Font = new System.Drawing.Font("宋体", 12F);
            this.txtDoctor.ForeColor = System.Drawing.Color.Red;
            this.txtDoctor.Location = new System.Drawing.Point(76, 226);
            this.txtDoctor.Name = "txtDoctor";
            this.txtDoctor.Size = new System.Drawing.Size(195, 26);
            this.txtDoctor.TabIndex = 114;
            this.txtDoctor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            this.txtDoctor.Leave += new System.EventHandler(this.txtPatientID_Leave);
            this.txtDoctor.Enter += new System.EventHandler(this.txtPatientID_Enter);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("宋体", 12F);
            this.label10.Location = new System.Drawing.Point(3, 400);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(72, 16);
            this.label10.TabIndex = 107;
            this.label10.Text = "审核时间";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("宋体", 12F);
            this.label11.Location = new System.Drawing.Point(3, 371);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(56, 16);
            this.label11.TabIndex = 104;
            this.label11.Text = "审核者";
            // 
            // txtBedNum
            // 
            this.txtBedNum.Font = new System.Drawing.Font("宋体", 12F);
            this.txtBedNum.Location = new System.Drawing.Point(76, 170);
            this.txtBedNum.Name = "txtBedNum";
            this.txtBedNum.Size = new System.Drawing.Size(195, 26);
            this.txtBedNum.TabIndex = 111;
            this.txtBedNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            this.txtBedNum.Leave += new System.EventHandler(this.txtPatientID_Leave);
            this.txtBedNum.Enter += new System.EventHandler(this.txtPatientID_Enter);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("宋体", 12F);
            this.label12.Location = new System.Drawing.Point(3, 178);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(40, 16);
            this.label12.TabIndex = 101;
            this.label12.Text = "床号";
            // 
            // txtInNum
            // 
            this.txtInNum.Font = new System.Drawing.Font("宋体", 12F);
            this.txtInNum.Location = new System.Drawing.Point(76, 34);
            this.txtInNum.Name = "txtInNum";
            this.txtInNum.Size = new System.Drawing.Size(195, 26);
            this.txtInNum.TabIndex = 100;
            this.txtInNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            this.txtInNum.Leave += new System.EventHandler(this.txtPatientID_Leave);
            this.txtInNum.Enter += new System.EventHandler(this.txtPatientID_Enter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 12F);
            this.label5.Location = new System.Drawing.Point(3, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 16);
            this.label5.TabIndex = 99;
            this.label5.Text = "住院号";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 12F);
            this.label6.Location = new System.Drawing.Point(4, 150);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 16);
            this.label6.TabIndex = 98;
            this.label6.Text = "送检科室";
            // 
            // txtPatientID
            // 
            this.txtPatientID.Font = new System.Drawing.Font("宋体", 12F);
            this.txtPatientID.Location = new System.Drawing.Point(76, 5);
            this.txtPatientID.Name = "txtPatientID";
            this.txtPatientID.Size = new System.Drawing.Size(195, 26);
            this.txtPatientID.TabIndex = 97;
            this.txtPatientID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            this.txtPatientID.Leave += new System.EventHandler(this.txtPatientID_Leave);
            this.txtPatientID.Enter += new System.EventHandler(this.txtPatientID_Enter);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 12F);
            this.label7.Location = new System.Drawing.Point(3, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 16);
            this.label7.TabIndex = 96;
            this.label7.Text = "编号";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(135, 123);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 14);
            this.label8.TabIndex = 95;
            this.label8.Text = "血型";
            // 
            // txtAge
            // 
            this.txtAge.Enabled = false;
            this.txtAge.Font = new System.Drawing.Font("宋体", 12F);
            this.txtAge.Location = new System.Drawing.Point(169, 89);
            this.txtAge.Name = "txtAge";
            this.txtAge.Size = new System.Drawing.Size(53, 26);
            this.txtAge.TabIndex = 105;
            this.txtAge.TextChanged += new System.EventHandler(this.txtAge_TextChanged);
            this.txtAge.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            this.txtAge.Leave += new System.EventHandler(this.txtPatientID_Leave);
            this.txtAge.Enter += new System.EventHandler(this.txtPatientID_Enter);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(135, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 14);
            this.label4.TabIndex = 94;
            this.label4.Text = "年龄";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 12F);
            this.label3.Location = new System.Drawing.Point(5, 94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 16);
            this.label3.TabIndex = 93;
            this.label3.Text = "性别";
            // 
            // txtPatientName
            // 
            this.txtPatientName.Location = new System.Drawing.Point(76, 63);
            this.txtPatientName.Name = "txtPatientName";
            this.txtPatientName.Size = new System.Drawing.Size(195, 23);
            this.txtPatientName.TabIndex = 102;
            this.txtPatientName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientID_KeyDown);
            this.txtPatientName.Leave += new System.EventHandler(this.txtPatientID_Leave);
            this.txtPatientName.Enter += new System.EventHandler(this.txtPatientID_Enter);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 12F);
            this.label2.Location = new System.Drawing.Point(4, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 92;
            this.label2.Text = "姓名";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dgvReport);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 39);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(290, 567);
            this.panel2.TabIndex = 1;
            // 
            // dgvReport
            // 
            this.dgvReport.AllowUserToAddRows = false;
            this.dgvReport.AllowUserToDeleteRows = false;
            this.dgvReport.AutoGenerateColumns = false;
            this.dgvReport.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.dgvReport.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 10F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Red;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvReport.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvReport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvReport.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCheckNumber,
            this.Column2,
            this.ZPatientInNum,
            this.Column9,
            this.Column10});
            this.dgvReport.ContextMenuStrip = this.cmsReoort;
            this.dgvReport.DataSource = this.bsReport;
            this.dgvReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvReport.EnableHeadersVisualStyles = false;
            this.dgvReport.Location = new System.Drawing.Point(0, 0);
            this.dgvReport.MultiSelect = false;
            this.dgvReport.Name = "dgvReport";
            this.dgvReport.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 10F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Red;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvReport.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvReport.RowHeadersWidth = 25;
            this.dgvReport.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvReport.RowTemplate.Height = 23;
            this.dgvReport.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvReport.Size = new System.Drawing.Size(290, 567);
            this.dgvReport.TabIndex = 0;
            this.dgvReport.Tag = "";
            this.dgvReport.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvReport_CellMouseDown);
            this.dgvReport.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvReport_RowPostPaint);
            this.dgvReport.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            // 
            // ColumnCheckNumber
            // 
            this.ColumnCheckNumber.DataPropertyName = "ZCheckNumber";
            this.ColumnCheckNumber.HeaderText = "标本号";
            this.ColumnCheckNumber.Name = "ColumnCheckNumber";
            this.ColumnCheckNumber.ReadOnly = true;
            this.ColumnCheckNumber.Width = 120;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "ZPatientName";
            this.Column2.HeaderText = "患者姓名";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 90;
            // 
            // ZPatientInNum
            // 
            this.ZPatientInNum.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ZPatientInNum.DataPropertyName = "ZPatientInNum";
            this.ZPatientInNum.HeaderText = "住院号";
            this.ZPatientInNum.Name = "ZPatientInNum";
            this.ZPatientInNum.ReadOnly = true;
            // 
            // Column9
            // 
            this.Column9.DataPropertyName = "ZReportStatus";
            this.Column9.HeaderText = "审核状态";
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            this.Column9.Visible = false;
            // 
            // Column10
            // 
            this.Column10.DataPropertyName = "ZIsPrint";
            this.Column10.HeaderText = "打印状态";
            this.Column10.Name = "Column10";
            this.Column10.ReadOnly = true;
            this.Column10.Visible = false;
            // 
            // cmsReoort
            // 
            this.cmsReoort.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.添加项目ToolStripMenuItem,
            this.toolStripSeparator4,
            this.审核打印ToolStripMenuItem,
            this.审核ToolStripMenuItem,
            this.取消审核ToolStripMenuItem,
            this.toolStripSeparator5,
            this.打印报告ToolStripMenuItem,
            this.预览报告ToolStripMenuItem,
            this.toolStripSeparator6,
            this.删除报告ToolStripMenuItem});
            this.cmsReoort.Name = "cmsReoort";
            this.cmsReoort.Size = new System.Drawing.Size(143, 198);
            this.cmsReoort.Tag = "9999";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem1.Image")));
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(142, 22);
            this.toolStripMenuItem1.Text = "添加仪器结果";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // 添加项目ToolStripMenuItem
            // 
            this.添加项目ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("添加项目ToolStripMenuItem.Image")));
            this.添加项目ToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.添加项目ToolStripMenuItem.Name = "添加项目ToolStripMenuItem";
            this.添加项目ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.添加项目ToolStripMenuItem.Text = "添加项目";
            this.添加项目ToolStripMenuItem.Click += new System.EventHandler(this.tsbAddItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(139, 6);
            // 
            // 审核打印ToolStripMenuItem
            // 
            this.审核打印ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("审核打印ToolStripMenuItem.Image")));
            this.审核打印ToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.审核打印ToolStripMenuItem.Name = "审核打印ToolStripMenuItem";
            this.审核打印ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.审核打印ToolStripMenuItem.Text = "审核打印";
            this.审核打印ToolStripMenuItem.Click += new System.EventHandler(this.tsbEAndP_Click);
            // 
            // 审核ToolStripMenuItem
            // 
            this.审核ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("审核ToolStripMenuItem.Image")));
            this.审核ToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.审核ToolStripMenuItem.Name = "审核ToolStripMenuItem";
            this.审核ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.审核ToolStripMenuItem.Text = "审核";
            this.审核ToolStripMenuItem.Click += new System.EventHandler(this.tsbEx_Click);
            // 
            // 取消审核ToolStripMenuItem
            // 
            this.取消审核ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("取消审核ToolStripMenuItem.Image")));
            this.取消审核ToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.取消审核ToolStripMenuItem.Name = "取消审核ToolStripMenuItem";
            this.取消审核ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.取消审核ToolStripMenuItem.Text = "取消审核";
            this.取消审核ToolStripMenuItem.Click += new System.EventHandler(this.tsbCanelEx_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(139, 6);
            // 
            // 打印报告ToolStripMenuItem
            // 
            this.打印报告ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("打印报告ToolStripMenuItem.Image")));
            this.打印报告ToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.打印报告ToolStripMenuItem.Name = "打印报告ToolStripMenuItem";
            this.打印报告ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.打印报告ToolStripMenuItem.Text = "打印报告";
            this.打印报告ToolStripMenuItem.Click += new System.EventHandler(this.tsbPrint_Click);
            // 
            // 预览报告ToolStripMenuItem
            // 
            this.预览报告ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("预览报告ToolStripMenuItem.Image")));
            this.预览报告ToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.预览报告ToolStripMenuItem.Name = "预览报告ToolStripMenuItem";
            this.预览报告ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.预览报告ToolStripMenuItem.Text = "预览报告";
            this.预览报告ToolStripMenuItem.Click += new System.EventHandler(this.tsbPreview_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(139, 6);
            // 
            // 删除报告ToolStripMenuItem
            // 
            this.删除报告ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("删除报告ToolStripMenuItem.Image")));
            this.删除报告ToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.删除报告ToolStripMenuItem.Name = "删除报告ToolStripMenuItem";
            this.删除报告ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.删除报告ToolStripMenuItem.Text = "删除报告";
            this.删除报告ToolStripMenuItem.Click += new System.EventHandler(this.tsbDelete_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.comboxInstr);
            this.panel1.Controls.Add(this.txtSampleSerialNumber);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.dtpCheckTime);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(503, 39);
            this.panel1.TabIndex = 0;
            // 
            // comboxInstr
            // 
            this.comboxInstr.Font = new System.Drawing.Font("宋体", 12F);
            this.comboxInstr.ForeColor = System.Drawing.Color.Blue;
            this.comboxInstr.FormattingEnabled = true;
            this.comboxInstr.Location = new System.Drawing.Point(8, 3);
            this.comboxInstr.Name = "comboxInstr";
            this.comboxInstr.Size = new System.Drawing.Size(125, 24);
            this.comboxInstr.TabIndex = 18;
            this.comboxInstr.TabStop = false;
            this.comboxInstr.SelectedIndexChanged += new System.EventHandler(this.comboxInstr_SelectedIndexChanged);
            // 
            // txtSampleSerialNumber
            // 
            this.txtSampleSerialNumber.Font = new System.Drawing.Font("宋体", 14F);
            this.txtSampleSerialNumber.ForeColor = System.Drawing.Color.Red;
            this.txtSampleSerialNumber.Location = new System.Drawing.Point(401, 1);
            this.txtSampleSerialNumber.Name = "txtSampleSerialNumber";
            this.txtSampleSerialNumber.Size = new System.Drawing.Size(82, 29);
            this.txtSampleSerialNumber.TabIndex = 1;
            this.txtSampleSerialNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSampleSerialNumber_KeyDown);
            this.txtSampleSerialNumber.Leave += new System.EventHandler(this.txtSampleSerialNumber_Leave);
            this.txtSampleSerialNumber.Enter += new System.EventHandler(this.txtSampleSerialNumber_Enter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 14F);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(330, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "标本号";
            // 
            // dtpCheckTime
            // 
            this.dtpCheckTime.CustomFormat = "yyyy-MM-dd";
            this.dtpCheckTime.Font = new System.Drawing.Font("宋体", 16F);
            this.dtpCheckTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpCheckTime.Location = new System.Drawing.Point(191, -1);
            this.dtpCheckTime.Name = "dtpCheckTime";
            this.dtpCheckTime.Size = new System.Drawing.Size(133, 32);
            this.dtpCheckTime.TabIndex = 17;
            this.dtpCheckTime.ValueChanged += new System.EventHandler(this.dtpCheckTime_ValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("宋体", 16F);
            this.label9.Location = new System.Drawing.Point(135, 4);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(54, 22);
            this.label9.TabIndex = 16;
            this.label9.Text = "日期";
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.splitContainer3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(521, 606);
            this.panel4.TabIndex = 2;
            // 
            // splitContainer3
            // 
            this.splitContainer3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.dgvResult);
            this.splitContainer3.Panel2.AllowDrop = true;
            this.splitContainer3.Panel2.AutoScroll = true;
            this.splitContainer3.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.splitContainer3.Size = new System.Drawing.Size(519, 604);
            this.splitContainer3.SplitterDistance = 480;
            this.splitContainer3.TabIndex = 2;
            // 
            // dgvResult
            // 
            this.dgvResult.AllowUserToAddRows = false;
            this.dgvResult.AllowUserToDeleteRows = false;
            this.dgvResult.AutoGenerateColumns = false;
            this.dgvResult.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.dgvResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 10F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvResult.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column4,
            this.Column5,
            this.Column3,
            this.Column6,
            this.Column8,
            this.Column7});
            this.dgvResult.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvResult.DataSource = this.bsResult;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 12F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvResult.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgvResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvResult.EnableHeadersVisualStyles = false;
            this.dgvResult.GridColor = System.Drawing.Color.LightGray;
            this.dgvResult.Location = new System.Drawing.Point(0, 0);
            this.dgvResult.Name = "dgvResult";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvResult.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvResult.RowHeadersWidth = 30;
            this.dgvResult.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvResult.RowTemplate.Height = 23;
            this.dgvResult.Size = new System.Drawing.Size(519, 480);
            this.dgvResult.TabIndex = 1;
            this.dgvResult.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvResult_CellValueChanged);
            this.dgvResult.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvResult_RowPostPaint);
            this.dgvResult.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvResult_CellEndEdit);
            this.dgvResult.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvResult_CellPainting);
            this.dgvResult.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvResult_CellMouseDoubleClick);
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "ZItemCode";
            this.Column4.HeaderText = "项目代号";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column4.Width = 80;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "ZItemName";
            this.Column5.HeaderText = "项目名称";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column5.Width = 200;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "ZOverRef";
            this.Column3.HeaderText = "";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column3.Width = 20;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "ZResult";
            this.Column6.HeaderText = "结果";
            this.Column6.Name = "Column6";
            this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column8
            // 
            this.Column8.DataPropertyName = "ZItemUnitName";
            this.Column8.HeaderText = "单位";
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            this.Column8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column7
            // 
            this.Column7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column7.DataPropertyName = "ZReference";
            this.Column7.HeaderText = "参考值";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.项目默认结果ToolStripMenuItem,
            this.toolStripSeparator7,
            this.删除项目ToolStripMenuItem,
            this.toolStripSeparator8,
            this.历史结果比对ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(143, 82);
            this.contextMenuStrip1.Tag = "9999";
            // 
            // 项目默认结果ToolStripMenuItem
            // 
            this.项目默认结果ToolStripMenuItem.Name = "项目默认结果ToolStripMenuItem";
            this.项目默认结果ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.项目默认结果ToolStripMenuItem.Text = "项目默认结果";
            this.项目默认结果ToolStripMenuItem.Click += new System.EventHandler(this.项目默认结果ToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(139, 6);
            // 
            // 删除项目ToolStripMenuItem
            // 
            this.删除项目ToolStripMenuItem.Name = "删除项目ToolStripMenuItem";
            this.删除项目ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.删除项目ToolStripMenuItem.Text = "删除项目";
            this.删除项目ToolStripMenuItem.Click += new System.EventHandler(this.删除项目ToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(139, 6);
            // 
            // 历史结果比对ToolStripMenuItem
            // 
            this.历史结果比对ToolStripMenuItem.Name = "历史结果比对ToolStripMenuItem";
            this.历史结果比对ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.历史结果比对ToolStripMenuItem.Text = "历史结果比对";
            this.历史结果比对ToolStripMenuItem.Click += new System.EventHandler(this.历史结果比对ToolStripMenuItem_Click);
            // 
            // bindingNavigator1
            // 
            this.bindingNavigator1.AddNewItem = null;
            this.bindingNavigator1.CountItem = null;
            this.bindingNavigator1.DeleteItem = null;
            this.bindingNavigator1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRef,
            this.tsbLast,
            this.tsbNext,
            this.bindingNavigatorSeparator,
            this.tsbEAndP,
            this.tsbEx,
            this.tsbCanelEx,
            this.bindingNavigatorSeparator1,
            this.tsbPrint,
            this.tsbPreview,
            this.toolStripSeparator2,
            this.toolStripButton1,
            this.tsbSearchApplyItem,
            this.tsbSetIteminfo,
            this.bindingNavigatorSeparator2,
            this.tsbAddItemGroup,
            this.tsbAddItem,
            this.tsbDelete,
            this.toolStripSeparator3,
            this.tsbZALNOREN,
            this.tsbAddResult,
            this.toolStripSeparator1,
            this.toolStripSplitButton1});
            this.bindingNavigator1.Location = new System.Drawing.Point(0, 0);
            this.bindingNavigator1.MoveFirstItem = null;
            this.bindingNavigator1.MoveLastItem = null;
            this.bindingNavigator1.MoveNextItem = null;
            this.bindingNavigator1.MovePreviousItem = null;
            this.bindingNavigator1.Name = "bindingNavigator1";
            this.bindingNavigator1.PositionItem = null;
            this.bindingNavigator1.Size = new System.Drawing.Size(1028, 35);
            this.bindingNavigator1.TabIndex = 1;
            this.bindingNavigator1.Text = "bindingNavigator1";
            this.bindingNavigator1.RefreshItems += new System.EventHandler(this.bindingNavigator1_RefreshItems);
            // 
            // tsbRef
            // 
            this.tsbRef.Image = ((System.Drawing.Image)(resources.GetObject("tsbRef.Image")));
            this.tsbRef.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRef.Name = "tsbRef";
            this.tsbRef.Size = new System.Drawing.Size(57, 32);
            this.tsbRef.Text = "刷新(F1)";
            this.tsbRef.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbRef.Click += new System.EventHandler(this.tsbRef_Click);
            // 
            // tsbLast
            // 
            this.tsbLast.Image = ((System.Drawing.Image)(resources.GetObject("tsbLast.Image")));
            this.tsbLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLast.Name = "tsbLast";
            this.tsbLast.Size = new System.Drawing.Size(69, 32);
            this.tsbLast.Text = "上一个(F2)";
            this.tsbLast.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbLast.Click += new System.EventHandler(this.tsbLast_Click);
            // 
            // tsbNext
            // 
            this.tsbNext.Image = ((System.Drawing.Image)(resources.GetObject("tsbNext.Image")));
            this.tsbNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNext.Name = "tsbNext";
            this.tsbNext.Size = new System.Drawing.Size(69, 32);
            this.tsbNext.Text = "下一个(F3)";
            this.tsbNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbNext.Click += new System.EventHandler(this.tsbNext_Click);
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 35);
            // 
            // tsbEAndP
            // 
            this.tsbEAndP.Image = ((System.Drawing.Image)(resources.GetObject("tsbEAndP.Image")));
            this.tsbEAndP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEAndP.Name = "tsbEAndP";
            this.tsbEAndP.Size = new System.Drawing.Size(81, 32);
            this.tsbEAndP.Text = "审核打印(F4)";
            this.tsbEAndP.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbEAndP.Click += new System.EventHandler(this.tsbEAndP_Click);
            // 
            // tsbEx
            // 
            this.tsbEx.Image = ((System.Drawing.Image)(resources.GetObject("tsbEx.Image")));
            this.tsbEx.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEx.Name = "tsbEx";
            this.tsbEx.Size = new System.Drawing.Size(57, 32);
            this.tsbEx.Text = "审核(F5)";
            this.tsbEx.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbEx.Click += new System.EventHandler(this.tsbEx_Click);
            // 
            // tsbCanelEx
            // 
            this.tsbCanelEx.Image = ((System.Drawing.Image)(resources.GetObject("tsbCanelEx.Image")));
            this.tsbCanelEx.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCanelEx.Name = "tsbCanelEx";
            this.tsbCanelEx.Size = new System.Drawing.Size(81, 32);
            this.tsbCanelEx.Text = "取消审核(F6)";
            this.tsbCanelEx.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbCanelEx.Click += new System.EventHandler(this.tsbCanelEx_Click);
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 35);
            // 
            // tsbPrint
            // 
            this.tsbPrint.Image = ((System.Drawing.Image)(resources.GetObject("tsbPrint.Image")));
            this.tsbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrint.Name = "tsbPrint";
            this.tsbPrint.Size = new System.Drawing.Size(57, 32);
            this.tsbPrint.Text = "打印(F7)";
            this.tsbPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbPrint.Click += new System.EventHandler(this.tsbPrint_Click);
            // 
            // tsbPreview
            // 
            this.tsbPreview.Image = ((System.Drawing.Image)(resources.GetObject("tsbPreview.Image")));
            this.tsbPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPreview.Name = "tsbPreview";
            this.tsbPreview.Size = new System.Drawing.Size(57, 32);
            this.tsbPreview.Text = "预览(F8)";
            this.tsbPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbPreview.Click += new System.EventHandler(this.tsbPreview_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 35);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(81, 32);
            this.toolStripButton1.Text = "重启仪器接口";
            this.toolStripButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // tsbSearchApplyItem
            // 
            this.tsbSearchApplyItem.Image = ((System.Drawing.Image)(resources.GetObject("tsbSearchApplyItem.Image")));
            this.tsbSearchApplyItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSearchApplyItem.Name = "tsbSearchApplyItem";
            this.tsbSearchApplyItem.Size = new System.Drawing.Size(81, 32);
            this.tsbSearchApplyItem.Text = "查看化验项目";
            this.tsbSearchApplyItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSearchApplyItem.Visible = false;
            this.tsbSearchApplyItem.Click += new System.EventHandler(this.tsbSearchApplyItem_Click);
            // 
            // tsbSetIteminfo
            // 
            this.tsbSetIteminfo.Image = ((System.Drawing.Image)(resources.GetObject("tsbSetIteminfo.Image")));
            this.tsbSetIteminfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSetIteminfo.Name = "tsbSetIteminfo";
            this.tsbSetIteminfo.Size = new System.Drawing.Size(105, 32);
            this.tsbSetIteminfo.Text = "立即生效项目信息";
            this.tsbSetIteminfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSetIteminfo.Visible = false;
            this.tsbSetIteminfo.Click += new System.EventHandler(this.tsbSetIteminfo_Click);
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 35);
            // 
            // tsbAddItemGroup
            // 
            this.tsbAddItemGroup.Image = ((System.Drawing.Image)(resources.GetObject("tsbAddItemGroup.Image")));
            this.tsbAddItemGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddItemGroup.Name = "tsbAddItemGroup";
            this.tsbAddItemGroup.Size = new System.Drawing.Size(81, 32);
            this.tsbAddItemGroup.Text = "添加组合(F9)";
            this.tsbAddItemGroup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAddItemGroup.Click += new System.EventHandler(this.tsbAddItemGroup_Click);
            // 
            // tsbAddItem
            // 
            this.tsbAddItem.Image = ((System.Drawing.Image)(resources.GetObject("tsbAddItem.Image")));
            this.tsbAddItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddItem.Name = "tsbAddItem";
            this.tsbAddItem.Size = new System.Drawing.Size(57, 32);
            this.tsbAddItem.Text = "添加项目";
            this.tsbAddItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAddItem.Click += new System.EventHandler(this.tsbAddItem_Click);
            // 
            // tsbDelete
            // 
            this.tsbDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsbDelete.Image")));
            this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Size = new System.Drawing.Size(81, 32);
            this.tsbDelete.Text = "删除报告(10)";
            this.tsbDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 35);
            // 
            // tsbZALNOREN
            // 
            this.tsbZALNOREN.Image = ((System.Drawing.Image)(resources.GetObject("tsbZALNOREN.Image")));
            this.tsbZALNOREN.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZALNOREN.Name = "tsbZALNOREN";
            this.tsbZALNOREN.Size = new System.Drawing.Size(69, 32);
            this.tsbZALNOREN.Text = "酶标仪控制";
            this.tsbZALNOREN.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbZALNOREN.Click += new System.EventHandler(this.tsbZALNOREN_Click);
            // 
            // tsbAddResult
            // 
            this.tsbAddResult.Image = ((System.Drawing.Image)(resources.GetObject("tsbAddResult.Image")));
            this.tsbAddResult.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddResult.Name = "tsbAddResult";
            this.tsbAddResult.Size = new System.Drawing.Size(111, 32);
            this.tsbAddResult.Text = "添加仪器结果(F11)";
            this.tsbAddResult.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAddResult.Click += new System.EventHandler(this.tsbAddResult_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 35);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DropDownButtonWidth = 15;
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiEandC,
            this.tsmiPrint});
            this.toolStripSplitButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton1.Image")));
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(49, 32);
            this.toolStripSplitButton1.Text = "设置";
            this.toolStripSplitButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripSplitButton1.ToolTipText = "参数设置";
            // 
            // tsmiEandC
            // 
            this.tsmiEandC.Image = ((System.Drawing.Image)(resources.GetObject("tsmiEandC.Image")));
            this.tsmiEandC.Name = "tsmiEandC";
            this.tsmiEandC.Size = new System.Drawing.Size(166, 22);
            this.tsmiEandC.Text = "设置检验者审核者";
            this.tsmiEandC.Click += new System.EventHandler(this.tsmiEandC_Click);
            // 
            // tsmiPrint
            // 
            this.tsmiPrint.Image = ((System.Drawing.Image)(resources.GetObject("tsmiPrint.Image")));
            this.tsmiPrint.Name = "tsmiPrint";
            this.tsmiPrint.Size = new System.Drawing.Size(166, 22);
            this.tsmiPrint.Text = "设置打印机";
            this.tsmiPrint.Click += new System.EventHandler(this.tsmiPrint_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.splitContainer1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 35);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(1028, 606);
            this.panel5.TabIndex = 2;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 30000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // CheckReportBaseFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1028, 641);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.bindingNavigator1);
            this.Name = "CheckReportBaseFrm";
            this.Text = "CheckReportBaseFrmcs";
            this.Load += new System.EventHandler(this.CheckReportBaseFrm_Load);
            this.Shown += new System.EventHandler(this.CheckReportBaseFrm_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvReport)).EndInit();
            this.cmsReoort.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsReport)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator1)).EndInit();
            this.bindingNavigator1.ResumeLayout(false);
            this.bindingNavigator1.PerformLayout();
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsSampleSort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsExamine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsDept)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsInstr)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TextBox txtSampleSerialNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DateTimePicker dtpCheckTime;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGridView dgvResult;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.BindingSource bsReport;
        private System.Windows.Forms.BindingSource bsResult;
        private System.Windows.Forms.BindingSource bsSampleSort;
        private System.Windows.Forms.BindingSource bsCheck;
        private System.Windows.Forms.BindingSource bsExamine;
        private System.Windows.Forms.BindingSource bsDept;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 删除项目ToolStripMenuItem;
        private System.Windows.Forms.BindingNavigator bindingNavigator1;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ToolStripButton tsbRef;
        private System.Windows.Forms.ToolStripButton tsbLast;
        private System.Windows.Forms.ToolStripButton tsbNext;
        private System.Windows.Forms.ToolStripButton tsbEAndP;
        private System.Windows.Forms.ToolStripButton tsbEx;
        private System.Windows.Forms.ToolStripButton tsbCanelEx;
        private System.Windows.Forms.ToolStripButton tsbPrint;
        private System.Windows.Forms.ToolStripButton tsbPreview;
        private System.Windows.Forms.ToolStripButton tsbAddItem;
        private System.Windows.Forms.ToolStripButton tsbDelete;
        private System.Windows.Forms.ToolStripButton tsbSetIteminfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ComboBox comboxInstr;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        private System.Windows.Forms.ToolStripMenuItem tsmiPrint;
        private System.Windows.Forms.ToolStripMenuItem tsmiEandC;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbAddResult;
        private System.Windows.Forms.ContextMenuStrip cmsReoort;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem 审核打印ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 审核ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 取消审核ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem 打印报告ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 预览报告ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 添加项目ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除报告ToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridView dgvReport;
        private System.Windows.Forms.Label labelEInfo;
        private System.Windows.Forms.ComboBox comboxExamine;
        private System.Windows.Forms.ComboBox comboxCheck;
        private System.Windows.Forms.ComboBox comboxSampleSort;
        private System.Windows.Forms.TextBox txtPrintTime;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.DateTimePicker TimeReceive;
        private System.Windows.Forms.ComboBox comboxDept;
        private System.Windows.Forms.ComboBox comboxPatientSort;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox comboxBloodType;
        private System.Windows.Forms.DateTimePicker TimeExamine;
        private System.Windows.Forms.DateTimePicker TimeCheck;
        private System.Windows.Forms.ComboBox comboxSex;
        private System.Windows.Forms.TextBox txtReportRemark;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtDiagnoses;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox comboxAgeUnit;
        private System.Windows.Forms.TextBox txtDoctor;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtBedNum;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtInNum;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtPatientID;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtAge;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPatientName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelPinfo;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripButton tsbZALNOREN;
        private System.Windows.Forms.BindingSource bsInstr;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCheckNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ZPatientInNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column10;
        private System.Windows.Forms.ToolStripMenuItem 项目默认结果ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton tsbAddItemGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem 历史结果比对ToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsbSearchApplyItem;
    }
}

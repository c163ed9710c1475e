/*
 * Runs one lab-instrument report desk. The constructor receives a database connection, the
 * logged-in person and a '|'-separated list of instrument IDs, and builds OpRD for the first of
 * them. Load then fills the lookup combo boxes and lists the day's reports for that instrument.
 * dataGridView1_CellClick is the hub every navigation path goes through. It saves the report held
 * in drCurrentReport and its result rows unless the status is "141", re-reads the selected report,
 * binds the patient fields, loads result rows and images, and recomputes reference marks. Toolbar
 * buttons, context menus and function keys all act on drCurrentReport and dsCurrentResult, and a
 * 30-second timer merges newly arrived reports into the list.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ZL_LIS_Main;
using ZL_PrintReport;
using GetAndSettIniValue;
using System.IO;
using System.Reflection;


namespace ZL_CheckReport
{
    public partial class CheckReportBaseFrm : Form
    {
        /// <summary>
        /// Check number of the report last loaded by dataGridView1_CellClick. ValidyNumber does
        /// nothing when the padded number it gets equals this value. tsbNext_Click adds one to it
        /// to make the next number. While it is empty, no report has been loaded yet.
        /// </summary>
        private string NowSerNumber = "";
        /// <summary>
        /// ID of the selected instrument. It is used in DataView filters, as the key into the ini
        /// file and to build OpRD. comboxInstr_SelectedIndexChanged replaces it.
        /// </summary>
        private string strInstrID;
        /// <summary>
        /// Result rows of the current report; table 0 is the data source of bsResult. LoadResult
        /// replaces it each time a report is loaded.
        /// </summary>
        private DataSet dsCurrentResult = null;
        private DataSet dsCurrentResultImg = null;
        /// <summary>
        /// Display text that OpRD.LaodCheckSort returns for the instrument's ZCheckSort. It is used
        /// only inside the printed report title.
        /// </summary>
        private string strCheckSort;
        /// <summary>
        /// Raw ZCheckSort value of the instrument, passed to the add-group dialog.
        /// </summary>
        private string CheckSort;
        /// <summary>
        /// Instruments this user may operate. Table 0 supplies ZInstrID, ZName, ZCheckSort, ZGraph,
        /// ZOpenP and ZOpenD.
        /// </summary>
        private DataSet dsInstr;

        /// <summary>
        /// Row behind the current list position after dataGridView1_CellClick has run, or null when
        /// nothing is loaded. Nearly every action checks it, and also checks that its ZReportStatus
        /// is not "141", before it edits anything.
        /// </summary>
        private DataRow drCurrentReport = null;
        /// <summary>
        /// Report list for the chosen day. Table 0 is the data source of bsReport, and timer1_Tick
        /// appends rows to it.
        /// </summary>
        private DataSet dsReport;
        /// <summary>
        /// Logged-in person passed in as objs[1]. ZPersonID and ZPersonName of row 0 are the
        /// default checker and examiner and go into newly created reports.
        /// </summary>
        private DataSet dsPerson;

        /// <summary>
        /// Copied from the instrument's ZGraph column. It decides whether the image strip below the
        /// result grid is shown and filled.
        /// </summary>
        private bool IsGraph = false;
        /// <summary>
        /// Auto-refresh flag read from the ini file in Shown. Until then its initial "0" keeps
        /// timer1_Tick from doing anything but recording the time.
        /// </summary>
        private string IsRefReport = "0";
        //数据库操作接口
        private ConnSQL CSQL;
        /// <summary>
        /// Data-access object tied to strInstrID. It is rebuilt when the instrument changes and
        /// when item information is reloaded.
        /// </summary>
        private OperaterReportData OpRD;
        /// <summary>
        /// Lookup tables for the sample-type, person and department combo boxes. BindCombox binds
        /// them, so loadSampleSortAndPersonDept must fill them first.
        /// </summary>
        private DataSet dsSampleSort;
        private DataSet dsDoctor;
        private DataSet dsDept;
        /// <summary>
        /// Calculated-item definitions for the instrument, handed to OpRD.CalItem in
        /// ComputeReference.
        /// </summary>
        private DataSet dsCalItem;

        /// <summary>
        /// Serial box text captured on Enter, so that leaving the box blank puts the previous
        /// number back.
        /// </summary>
        private string strOldCheckNumber = "";
        /// <summary>
        /// Time of the last timer tick as text, shown by Ctrl+T.
        /// </summary>
        private string strDateTimeRefresh = "";

        /// <summary>
        /// Set by ProcessCmdKey only when Return is pressed while a result cell is in edit mode,
        /// and cleared on every other key. dgvResult_CellEndEdit reads it to tell an edit ended
        /// with Return from one ended by clicking away.
        /// </summary>
        private bool enterkey;
        private PrintReport printReport;

        //构造方法
        public CheckReportBaseFrm()
        {
            // Only builds the controls. CSQL, OpRD and dsInstr stay null, so the loading done by
            // Load has nothing to work on and its catch reports the error.
            InitializeComponent();
        }

        //构造方法
        public CheckReportBaseFrm(object[] objs)
        {
            // Expects objs[0] to be a ConnSQL, objs[1] the person DataSet and objs[2] a string of
            // instrument IDs joined by '|'. With "3|7", instrument "3" is opened first and both
            // appear in comboxInstr. Any exception shows the error and closes the form.
            try
            {
                InitializeComponent();
                dsPerson = (DataSet)objs[1];
                //操作数据库实例
                CSQL = (ConnSQL)objs[0];

                try
                {
                    // On a screen exactly 1024 pixels wide, the report list is narrowed to leave
                    // room for the patient panel and result grid.
                    if (Screen.PrimaryScreen.Bounds.Width == 1024) { panel2.Width = 200; }
                }
                catch { }

                string strPIDs = objs[2].ToString();
                string[] arrPIDs = strPIDs.Split('|'); ;
                // Split on an empty string still returns one empty element, so Length is never 0.
                // The comparison with "" is what actually rejects an empty ID list.
                if (strPIDs != "" && arrPIDs.Length > 0)
                {
                    strInstrID = arrPIDs[0];
                    OpRD = new OperaterReportData(CSQL, strInstrID);

                    // Only the IDs listed in objs[2] are loaded. An empty result means none of
                    // them is set up, and the form reports this and closes.
                    dsInstr = OpRD.loadInstrInfo(arrPIDs);
                    if (dsInstr != null && dsInstr.Tables[0].Rows.Count > 0)
                    {

                        bsInstr.DataSource = dsInstr.Tables[0];
                        comboxInstr.DataSource = bsInstr;
                        comboxInstr.DisplayMember = "ZName";
                        comboxInstr.ValueMember = "ZInstrID";
                        // Assigning DataSource and SelectedValue raises
                        // comboxInstr_SelectedIndexChanged. That handler returns early because the
                        // value equals strInstrID or is still the row view, so the first
                        // instrument is not loaded twice.
                        comboxInstr.SelectedValue = strInstrID;
                    }
                    else
                    {
                        CommMessageBoxShow.ShowErrorMessage("未设置可操作仪器请联系系统管理人员", "错误");
                        this.Close();
                        return;
                    }
                }
                else
                {
                    CommMessageBoxShow.ShowErrorMessage("未设置可操作仪器请联系系统管理人员", "错误");
                    this.Close();
                    return;
                }

                // Created only when an instrument list was found. The print and preview paths use
                // it through PrintReportbyButton.
                printReport = new PrintReport((ConnSQL)this.CSQL);
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
                this.Close();
            }
        }

        private string strCheckAndExemine;
        private string strPrintName;
        /// <summary>
        /// Looks up the names for the first two IDs of the pair. It returns true only when both
        /// names are non-empty and neither is "ERROR", and then the names come back through the out
        /// parameters. Any exception, for example an array with fewer than two elements, yields
        /// false and empty names.
        /// </summary>
        private bool VaildatyCheckAndExeminePeople(string[] arrCheckAndExemine, out string Check, out string Exemine)
        {
            try
            {
                Check = OpRD.GetPersonNamebyID(arrCheckAndExemine[0]).Trim();
                Exemine = OpRD.GetPersonNamebyID(arrCheckAndExemine[1]).Trim();
                if (Check != "" && Exemine != "" && Check != "ERROR" && Exemine != "ERROR")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                Check = "";
                Exemine = "";
                return false;
            }
        }

        /// <summary>
        /// Also re-entered with null arguments after an instrument switch. The order matters:
        /// lookups and per-instrument flags are read first, BindCombox needs those tables, and only
        /// then is the report list loaded and the image panel shown or hidden.
        /// </summary>
        private void CheckReportBaseFrm_Load(object sender, EventArgs e)
        {
            try
            {
                ClsIme.clsIme.SetIme(this);

                //加载项目和送检从医生和标本类型
                loadSampleSortAndPersonDept();
                BindCombox();
                if (dsInstr != null)
                {
                    // The day is queried as a half-open range from the picked date to the next
                    // day, both formatted "yyyy-MM-dd". The same pair of strings is built
                    // everywhere the list is reloaded.
                    string strStartTime = dtpCheckTime.Value.ToString("yyyy-MM-dd");
                    LoadReportByDateTime(strStartTime, dtpCheckTime.Value.AddDays(1).ToString("yyyy-MM-dd"));
                    

                    if (IsGraph)
                    {
                        // The lower half of splitContainer3 holds the result images and stays
                        // visible only for instruments whose ZGraph is true.
                        splitContainer3.Panel2Collapsed = false;
                    }
                    else
                    {
                        splitContainer3.Panel2Collapsed = true;
                    }
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        /// <summary>
        /// dv[0] throws if strInstrID is not among the loaded instruments, and the catch reports
        /// it. Every call, including the one after an instrument switch, also starts startDecode on
        /// a new thread.
        /// </summary>
        private void loadSampleSortAndPersonDept()
        {
            try
            {
                DataView dv = new DataView(dsInstr.Tables[0], "ZInstrID='" + strInstrID + "'", "", DataViewRowState.CurrentRows);
                // strCheckSort holds the looked-up display text and CheckSort keeps the raw code.
                // The first goes into print titles, the second to AddItemGroup.
                strCheckSort = OpRD.LaodCheckSort(dv[0]["ZCheckSort"].ToString());
                CheckSort = dv[0]["ZCheckSort"].ToString();
                IsGraph = Convert.ToBoolean(dv[0]["ZGraph"]);

                dsSampleSort = OpRD.loadSampleSort();
                dsDoctor = OpRD.loadPerson();
                dsDept = OpRD.loadFept();

                dsCalItem = OpRD.LoadCalItem(strInstrID);

                // The process scan runs on its own thread so the form does not wait for the
                // process list. Its error message is therefore raised from that thread.
                System.Threading.Thread tempthr = new System.Threading.Thread(new System.Threading.ThreadStart(startDecode));
                tempthr.Start();

            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        /// <summary>
        /// Runs once after the first display. It puts focus on the serial box, then reads
        /// per-instrument settings from UniEditor.ini beside the executable: printer, auto-refresh,
        /// HIS mode and the checker/examiner pair. It finishes by showing which checker and
        /// examiner will be used.
        /// </summary>
        private void CheckReportBaseFrm_Shown(object sender, EventArgs e)
        {
            this.txtSampleSerialNumber.Focus();
            string sPath = AppDomain.CurrentDomain.BaseDirectory;
            sPath += "UniEditor.ini";
            GetAndSettIniValueClass oi = new GetAndSettIniValueClass(sPath);
            // The printer entry is stored under the instrument ID and is expected as
            // "printerName|pageType". tsbPrint_Click splits it later.
            strPrintName = oi.GetIni("打印机设置", strInstrID);

            IsRefReport = oi.GetIni("自动刷新", "刷新报告");


            string strIsHIS = oi.GetIni("是否查询HIS申请项目", "IsHisApplyItem");

            // Exactly one of the two hidden toolbar buttons becomes visible. "1" shows the HIS
            // apply-item lookup, and any other value shows the reload-item-info button.
            if (strIsHIS == "1")
            {
                this.tsbSearchApplyItem.Visible = true;
            }
            else
            {
                this.tsbSetIteminfo.Visible = true;
            }

            // Stored as "checkerID|examinerID" and passed unchanged to ADDReportBySerialNumber and
            // ExamReport.
            strCheckAndExemine = oi.GetIni("检验者审核者", strInstrID).Trim();

            // The logged-in person is the default for both roles. The displayed names change only
            // if a stored pair passes validation.
            string strCheck = dsPerson.Tables[0].Rows[0]["ZPersonName"].ToString();
            string strExemine = strCheck;

            //初始化检验者和审核者
            if (strCheckAndExemine == "")
            {
                // No stored pair: both roles become the logged-in person. For ID "12" this gives
                // "12|12".
                strCheckAndExemine = dsPerson.Tables[0].Rows[0]["ZPersonID"].ToString() + "|" + dsPerson.Tables[0].Rows[0]["ZPersonID"].ToString();
            }
            else
            {
                string[] arrCheckAndExemine = strCheckAndExemine.Split('|');
                if (arrCheckAndExemine.Length == 2)
                {
                    //验证是否存在
                    bool IsExist = VaildatyCheckAndExeminePeople(arrCheckAndExemine, out strCheck, out strExemine); ;
                    // The stored IDs no longer resolve to names, so both roles fall back to the
                    // logged-in person. The ini entry is blanked, so the next start also uses the
                    // default.
                    if (!IsExist)
                    {
                        strCheck = dsPerson.Tables[0].Rows[0]["ZPersonName"].ToString();
                        strExemine = strCheck;
                        strCheckAndExemine = dsPerson.Tables[0].Rows[0]["ZPersonID"].ToString() + "|" + dsPerson.Tables[0].Rows[0]["ZPersonID"].ToString();
                        oi.WriteIni("检验者审核者", strInstrID, "");
                    }
                }
                else
                {
                    // A stored value without exactly one '|' is replaced in memory only. The ini
                    // entry keeps its value.
                    strCheckAndExemine = dsPerson.Tables[0].Rows[0]["ZPersonID"].ToString() + "|" + dsPerson.Tables[0].Rows[0]["ZPersonID"].ToString();
                }
            }

            CommMessageBoxShow.ShowCommonMessage("当前检验者为  " + strCheck + "  审核者为  " + strExemine + "\r\n如要修改请点击 设置→设置检验者审核者", "检验者审核者核对");
        }


        //启动仪器接收和解码程序
        private void startDecode()
        {
            try
            {
                DataView dv = new DataView(dsInstr.Tables[0], "ZInstrID='" + strInstrID + "'", "", DataViewRowState.CurrentRows);
                string strName = dv[0]["ZName"].ToString();

                bool IsReceiveRunning = false;
                bool IsDecodeRunning = false;
                System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcesses();
                foreach (System.Diagnostics.Process pOpen in ps)
                {
                    string strProcessName;
                    try { strProcessName = pOpen.ProcessName; }
                    catch { continue; } //进程已退出而读不出名称 (Mono 在此时才读), 不是本程序的
                    if (strProcessName == "ZL_SerialPortReceive")
                    {
                        // Reading MainModule can throw for processes of other users. Such an
                        // exception leaves the loop through the outer catch, and nothing is
                        // started on that call.
                        if (pOpen.MainModule.FileName == AppDomain.CurrentDomain.BaseDirectory + strName + "\\ZL_SerialPortReceive.exe")
                        {
                            IsReceiveRunning = true;
                        }
                    }
                    else if (strProcessName == "ZL_DataDecode")
                    {
                        if (pOpen.MainModule.FileName == AppDomain.CurrentDomain.BaseDirectory + strName + "\\ZL_DataDecode.exe")
                        {
                            IsDecodeRunning = true;
                        }
                    }
                }

                if ((!IsReceiveRunning) && dv[0]["ZOpenP"].ToString() == "1")
                {
                    System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + strName + "/ZL_SerialPortReceive.exe");
                }

                if ((!IsDecodeRunning) && dv[0]["ZOpenD"].ToString() == "1")
                {
                    System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + strName + "/ZL_DataDecode.exe");
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "打开仪器解码程序失败");
            }
        }

        #region 界面事件
        /// <summary>
        /// Shared KeyDown handler for most patient-panel controls; only Return and Down act. Combo
        /// boxes and date pickers fail the TextBox cast, and the empty catch swallows that. For
        /// them the key just moves focus on, because SendKeys runs after the try.
        /// </summary>
        private void txtPatientID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return || e.KeyData == Keys.Down) //判断输入
            {
                try
                {
                    TextBox txtPinfo = (TextBox)sender;
                    //Mono 结束编辑时不读入控件的值: 先写入输入的号, 查到的病人信息随后刷新显示
                    if (txtPinfo.DataBindings.Count > 0) txtPinfo.DataBindings[0].WriteValue();
                    // Only the patient-ID and inpatient-number boxes trigger a lookup. A blank
                    // entry is written back but not looked up.
                    if (txtPinfo.Name == "txtPatientID")
                    {
                        if (txtPinfo.Text.Trim() != "")
                        {
                            GetPinfoBypatientID(txtPinfo.Text.Trim());
                        }
                    }
                    if (txtPinfo.Name == "txtInNum")
                    {
                        if (txtPinfo.Text.Trim() != "")
                        {
                            GetPinfoByInNum(txtPinfo.Text.Trim());
                        }
                    }
                    // Redisplays the current row so the looked-up patient fields appear in their
                    // bound controls.
                    bsReport.CurrencyManager.Refresh();
                }
                catch
                { }

                // Sends Tab to move to the next control. The TabIndex values 97 to 127 set in the
                // designer define that order.
                SendKeys.Send("{TAB}");
            }
        }

        /// <summary>
        /// Fills the current report's patient fields from row 0 of the inpatient-number lookup. The
        /// lookup's ZName and ZInDept go to ZPatientName and ZDeptID. No match leaves the row
        /// untouched, and without a current report nothing is looked up.
        /// </summary>
        private void GetPinfoByInNum(string strPID)
        {
            try
            {
                if (drCurrentReport == null)
                {
                    CommMessageBoxShow.ShowErrorMessage("请先选择报告单在刷条形码，如列表无改报告单请单击刷新按钮", "错误");
                    return;
                }

                DataSet dsResult = this.OpRD.LoadPinfoByInNum(strPID);

                if (dsResult != null && dsResult.Tables[0].Rows.Count > 0)
                {
                    drCurrentReport["ZPatientName"] = dsResult.Tables[0].Rows[0]["ZName"];
                    drCurrentReport["ZAge"] = dsResult.Tables[0].Rows[0]["ZAge"];
                    drCurrentReport["ZAgeUnit"] = dsResult.Tables[0].Rows[0]["ZAgeUnit"];
                    drCurrentReport["ZSex"] = dsResult.Tables[0].Rows[0]["ZSex"];
                    drCurrentReport["ZDeptID"] = dsResult.Tables[0].Rows[0]["ZInDept"];
                    drCurrentReport["ZBedNo"] = dsResult.Tables[0].Rows[0]["ZBedNo"];
                    drCurrentReport["ZPatientSort"] = dsResult.Tables[0].Rows[0]["ZPatientSort"];
                    //如果没有填年龄而有生日，那么计算年龄并填写
                    if (dsResult.Tables[0].Rows[0]["ZAge"].ToString() == "" && dsResult.Tables[0].Rows[0]["ZBirthday"].ToString() != "")
                    {
                        DateTime dtBirthday = Convert.ToDateTime(dsResult.Tables[0].Rows[0]["ZBirthday"]);
                        string[] arrAgeInfo = getAgeByBirthday(dtBirthday);
                        drCurrentReport["ZAge"] = arrAgeInfo[0];
                        drCurrentReport["ZAgeUnit"] = arrAgeInfo[1];
                    }
                    // Commits the direct row edits through the binding source so the bound
                    // controls and later saves see them.
                    bsReport.EndEdit();
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        /// <summary>
        /// Computes age from birthday to now by borrowing, as in manual date subtraction. Day 5 of
        /// the current month against a birthday on day 20 gives -15; one month is stepped back and
        /// that month's length is added (a 30-day month gives 15). A negative month difference adds
        /// 12 and steps back a year. One full year or more yields years with "岁", otherwise months
        /// with "月" if above zero, otherwise days with "日". Three years eleven months gives
        /// {"3","岁"}. Any exception returns null.
        /// </summary>
        private string[] getAgeByBirthday(DateTime dtBirthday)
        {
            try
            {
                DateTime cBirthday = System.DateTime.Now;
                string[] arrAge = new string[2];
                string strAge = string.Empty;//存储年龄的字串变量
                int trueYear = 0, monthYear = 0, dayYear = 0;//定义存储年、月、日的变量变量 

                dayYear = cBirthday.Day - dtBirthday.Day;
                if (dayYear < 0)
                {
                    cBirthday = cBirthday.AddMonths(-1);
                    dayYear += System.DateTime.DaysInMonth(cBirthday.Year, cBirthday.Month);
                }

                monthYear = cBirthday.Month - dtBirthday.Month;
                if (monthYear < 0)
                {
                    monthYear += 12;
                    cBirthday = cBirthday.AddYears(-1);
                }

                //计算年
                trueYear = cBirthday.Year - dtBirthday.Year;//相差年 
                // Whole years win even when months remain. The month and day parts are only used
                // for infants under one year.
                if (trueYear >= 1)
                {
                    arrAge[0] = trueYear.ToString();
                    arrAge[1] = "岁";
                }
                else
                {
                    //计算月
                    if (monthYear > 0 && trueYear <= 5)
                    {
                        arrAge[0] = monthYear.ToString();
                        arrAge[1] = "月";
                    }
                    else if (dayYear >= 0 && trueYear < 1)//计算天数
                    {
                        if (strAge.Length == 0 || dayYear > 0)
                        {
                            arrAge[0] = dayYear.ToString();
                            arrAge[1] = "日";
                        }
                        
                    }
                }
                return arrAge;
            }
            catch
            { return null; }
        }

        /// <summary>
        /// Same as GetPinfoByInNum, but looks the patient up by patient ID.
        /// </summary>
        private void GetPinfoBypatientID(string strPID)
        {
            try
            {
                if (drCurrentReport == null)
                {
                    CommMessageBoxShow.ShowErrorMessage("请先选择报告单在刷条形码，如列表无改报告单请单击刷新按钮", "错误");
                    return;
                }

                DataSet dsResult = this.OpRD.LoadPinfoByID(strPID);

                if (dsResult != null && dsResult.Tables[0].Rows.Count > 0)
                {
                    drCurrentReport["ZPatientName"] = dsResult.Tables[0].Rows[0]["ZName"];
                    drCurrentReport["ZAge"] = dsResult.Tables[0].Rows[0]["ZAge"];
                    drCurrentReport["ZAgeUnit"] = dsResult.Tables[0].Rows[0]["ZAgeUnit"];
                    drCurrentReport["ZSex"] = dsResult.Tables[0].Rows[0]["ZSex"];
                    drCurrentReport["ZDeptID"] = dsResult.Tables[0].Rows[0]["ZInDept"];
                    drCurrentReport["ZBedNo"] = dsResult.Tables[0].Rows[0]["ZBedNo"];
                    drCurrentReport["ZPatientSort"] = dsResult.Tables[0].Rows[0]["ZPatientSort"];
                    //如果没有填年龄而有生日，那么计算年龄并填写
                    if (dsResult.Tables[0].Rows[0]["ZAge"].ToString() == "" && dsResult.Tables[0].Rows[0]["ZBirthday"].ToString() != "")
                    {
                        DateTime dtBirthday = Convert.ToDateTime(dsResult.Tables[0].Rows[0]["ZBirthday"]);
                        string[] arrAgeInfo = getAgeByBirthday(dtBirthday);
                        drCurrentReport["ZAge"] = arrAgeInfo[0];
                        drCurrentReport["ZAgeUnit"] = arrAgeInfo[1];
                    }
                    bsReport.EndEdit();
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        private void dtpCheckTime_ValueChanged(object sender, EventArgs e)
        {
            // Any date change reloads the list for that day, which selects and loads its first
            // report.
            LoadReportByDateTime(dtpCheckTime.Value.ToString("yyyy-MM-dd"), dtpCheckTime.Value.AddDays(1).ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// Replaces the list with the reports for the date range. It sorts by check number, hides
        /// rows whose ZReportstatus is '142', then loads the first report or, for an empty day,
        /// clears the current report and its results.
        /// </summary>
        private void LoadReportByDateTime(string startDate, string EndDate)
        {
            try
            {
                //加载报告列表
                dsReport = OpRD.LoadReportByDate(startDate, EndDate, strInstrID);

                bsReport.SuspendBinding(); //Mono: 新表行数少于原位置时, 先把原位置推给绑定的控件而出错
                bsReport.DataSource = dsReport.Tables[0];
                bsReport.ResumeBinding();
                dgvReport.DataSource = null; dgvReport.DataSource = bsReport; //Mono 只在列表已存在时绑定列
                bsReport.Sort = "ZCheckNumber";
                bsReport.Filter = "ZReportstatus<>'142'";

                // Loading the first row goes through dataGridView1_CellClick. That method first
                // saves whatever drCurrentReport still points to, a row of the previous list,
                // before switching to the new one.
                if (bsReport.Count > 0)
                {
                    dgvReport.Rows[0].Selected = true;
                    bsReport.Position = 0;
                    dataGridView1_CellClick(null, null);
                }
                else
                {
                    drCurrentReport = null;
                    // On an empty day the previous report's result rows are cleared in place.
                    // bsResult keeps the same table and shows an empty grid.
                    if (dsCurrentResult != null)
                    {
                        dsCurrentResult.Tables[0].Rows.Clear();
                    }
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        private void txtSampleSerialNumber_Leave(object sender, EventArgs e)
        {
            try
            {
                // Leaving the box blank restores the number it held on entry, and no report is
                // created or selected.
                if (txtSampleSerialNumber.Text.Trim() == "")
                {
                    this.txtSampleSerialNumber.Text = this.strOldCheckNumber;
                    return;
                }
                ValidyNumber(txtSampleSerialNumber.Text.Trim());
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        private void txtSampleSerialNumber_Enter(object sender, EventArgs e)
        {
            this.strOldCheckNumber = this.txtSampleSerialNumber.Text;
        }

        /// <summary>
        /// Pads the entered number to five digits with zeros: "7" becomes "00007", while "123456"
        /// is kept. The number of the currently loaded report is ignored. Otherwise the report is
        /// selected if it is listed, or created through OpRD and then selected.
        /// </summary>
        private void ValidyNumber(string strCN)
        {
            try
            {
                strCN = strCN.PadLeft(5, '0');
                if (strCN != "" && strCN != NowSerNumber)
                {
                    //验证标本是否存在，不存在则添加
                    bool IsExist = ValidyExist(strCN);

                    if (!IsExist)
                    {
                        DataView dv = new DataView(dsInstr.Tables[0], "ZInstrID='" + strInstrID + "'", "", DataViewRowState.CurrentRows);

                        // The new report is built from the day's report set, the padded number,
                        // the logged-in person's row, the instrument's row and the
                        // checker/examiner pair.
                        OpRD.ADDReportBySerialNumber(dsReport, strCN, dsPerson.Tables[0].Rows[0], dv[0].Row, strCheckAndExemine);
                        //添加后再次验证
                        ValidyExist(strCN);
                    }
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        /// <summary>
        /// Scans the visible grid rows, comparing the first column (ZCheckNumber) as text, so
        /// reports hidden by the '142' filter count as absent. On a match it moves bsReport to that
        /// number and loads the report.
        /// </summary>
        private bool ValidyExist(string CheckNumber)
        {
            try
            {
                foreach (DataGridViewRow dgvr in this.dgvReport.Rows)
                {
                    if (dgvr.Cells[0].Value != null && dgvr.Cells[0].Value.ToString() == CheckNumber)
                    {
                        dgvr.Selected = true;
                        this.bsReport.Position = this.bsReport.Find("ZCheckNumber", CheckNumber);
                        dataGridView1_CellClick(null, null);
                        return true;
                    }
                }
                return false;
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
                return false;
            }
        }

        private void txtSampleSerialNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return in the serial box jumps to the patient-ID field. The Leave that this
                // causes is what validates or creates the report.
                txtPatientID.Focus();
            }
        }

        /// <summary>
        /// Central loader for whatever bsReport.Current points at, called with null arguments from
        /// most actions. It saves the previously loaded report and its results unless that report
        /// has status "141". It then overwrites the selected row with a fresh database copy, makes
        /// it drCurrentReport, shows audit and print state, and rebinds, reloads and recomputes.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (bsReport.Current != null)
                {
                    DataRowView drCurrent = (DataRowView)bsReport.Current;
                    // Commits pending edits from the bound controls into the old row before it is
                    // saved.
                    bsReport.EndEdit();
                    if (drCurrentReport != null && drCurrentReport["ZReportStatus"].ToString() != "141")
                    {
                        OpRD.SaveReportInfo(drCurrentReport);
                        OpRD.SaveResult(dsCurrentResult);
                    }

                    //获取报告，防止刷新后未自动刷新
                    DataRow drNew = OpRD.LoadReportRealInfo(drCurrent.Row.ItemArray[0].ToString());
                    if (drNew != null)
                    {
                        // The fresh values are copied into the existing row rather than swapping
                        // the row, so the list position and bindings stay valid.
                        drCurrent.Row.ItemArray = drNew.ItemArray;
                        drCurrentReport = drCurrent.Row;
                    }
                    else
                    {
                        drCurrentReport = drCurrent.Row;
                    }
                    NowSerNumber = drCurrent["ZCheckNumber"].ToString();
                    bool IsUse = true;
                    // "141" is the status this form labels 已审核 (audited). It disables editing
                    // through BindControl and blocks saving, result changes and recomputation.
                    if (drCurrentReport["ZReportStatus"].ToString() == "141")
                    {
                        IsUse = false;
                        labelEInfo.Text = "已审核";
                        labelEInfo.ForeColor = Color.Blue;
                    }
                    else
                    {
                        labelEInfo.Text = "未审核";
                        labelEInfo.ForeColor = Color.Red;
                    }
                    // Only "0" counts as not printed; any other ZIsPrint value shows 已打印.
                    if (drCurrentReport["ZIsPrint"].ToString() == "0")
                    {
                        labelPinfo.Text = "未打印 ";
                        labelPinfo.ForeColor = Color.Red;
                    }
                    else
                    {
                        labelPinfo.Text = "已打印 ";
                        labelPinfo.ForeColor = Color.Blue;
                    }

                    // Binding must come before LoadResult and ComputeReference, because the
                    // reference step reads patient fields such as sex and age from
                    // drCurrentReport.
                    BindControl(IsUse);
                    LoadResult(IsGraph);
                    ComputeReference();
                    this.txtPatientID.Focus();
                }
                else
                {
                    drCurrentReport = null;
                }
            }
            catch (Exception exp)
            {
                // After any failure no report counts as current, so later actions refuse to run
                // instead of working on a half-loaded row.
                drCurrentReport = null;
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        /// <summary>
        /// Runs only when result rows exist and the report is not status "141", so an audited
        /// report's stored values are never changed here. CalItem is called before CountReference,
        /// so the reference step gets the table after CalItem has worked on it.
        /// </summary>
        private void ComputeReference()
        {
            try
            {
                if (dsCurrentResult != null && dsCurrentResult.Tables.Count > 0 && dsCurrentResult.Tables[0].Rows.Count > 0 && drCurrentReport["ZReportStatus"].ToString() != "141")
                {
                    //计算结果
                    OpRD.CalItem(dsCurrentResult, drCurrentReport, dsCalItem);
                    //计算参考值
                    OpRD.CountReference(dsCurrentResult, drCurrentReport);
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        
        /// <summary>
        /// The image part checks the IsGraph field. Loading results for a report whose first column
        /// is still empty saves it first, so the results can be fetched against a stored report.
        /// </summary>
        private void LoadResult(bool IsImg)
        {
            try
            {
                if (drCurrentReport.ItemArray[0].ToString() == "")
                {
                    OpRD.SaveReportInfo(drCurrentReport);
                }
                dsCurrentResult = OpRD.loadResult(drCurrentReport);

                if (dsCurrentResult != null)
                {
                    //加载报告结果
                    bsResult.DataSource = dsCurrentResult.Tables[0];
                    dgvResult.DataSource = null; dgvResult.DataSource = bsResult;
                    // Result rows are shown in ZItemNumber order, whatever order the load returned
                    // them in.
                    bsResult.Sort = "ZItemNumber";
                }

                if (IsGraph)
                {
                    for (int i = splitContainer3.Panel2.Controls.Count - 1; i >= 0; i--) splitContainer3.Panel2.Controls[i].Dispose(); //释放上一报告的图片框
                    splitContainer3.Panel2.Controls.Clear();
                    //加载结果图片
                    DataSet dsTempImg = OpRD.loadImg(drCurrentReport);
                    if (dsTempImg != null && dsTempImg.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dsTempImg.Tables[0].Rows.Count; i++)
                        {
                            try
                            {
                                PictureBox pb = new PictureBox();
                                pb.Size = new Size(120, 120);
                                // Thumbnails are 120 pixels wide and placed 130 pixels apart in
                                // one row: index 0 at x 12, 1 at 142, 2 at 272. AutoScroll on the
                                // panel lets the user scroll to later ones.
                                pb.Location = new Point(12 + i * 130, 5);
                                Byte[] b = (Byte[])dsTempImg.Tables[0].Rows[i]["ZImg"];
                                MemoryStream stream = new MemoryStream(b);
                                using (Image img = Image.FromStream(stream)) pb.Image = new Bitmap(img); //复制一份, 关闭流后图片仍可绘制
                                stream.Close();
                                this.splitContainer3.Panel2.Controls.Add(pb);
                                // An image that fails to decode is skipped without a message. Its
                                // slot stays empty because positions come from the row index.
                                toolTip1.SetToolTip(pb, "图片名称：" + dsTempImg.Tables[0].Rows[i]["ZImgName"].ToString());
                            }
                            catch { }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        /// <summary>
        /// Rebinds the four lookup combo boxes from the tables filled by
        /// loadSampleSortAndPersonDept. Check and examine each get their own copy of the person
        /// table, so the two lists never share rows or currency.
        /// </summary>
        private void BindCombox()
        {
            try
            {
                // Mono: 切换仪器重新绑定前先解除, 否则按新表的列读旧行而报错
                comboxSampleSort.DataSource = comboxCheck.DataSource = comboxExamine.DataSource = comboxDept.DataSource = null;
                bsSampleSort.DataSource = dsSampleSort.Tables[0];
                comboxSampleSort.DataSource = bsSampleSort;
                comboxSampleSort.DisplayMember = "ZName";
                comboxSampleSort.ValueMember = "ZID";

                bsCheck.DataSource = dsDoctor.Tables[0].Copy();
                comboxCheck.DataSource = bsCheck;
                comboxCheck.DisplayMember = "ZPersonName";
                comboxCheck.ValueMember = "ZPersonID";

                bsExamine.DataSource = dsDoctor.Tables[0].Copy();
                comboxExamine.DataSource = bsExamine;
                comboxExamine.DisplayMember = "ZPersonName";
                comboxExamine.ValueMember = "ZPersonID";

                bsDept.DataSource = dsDept.Tables[0];
                comboxDept.DataSource = bsDept;
                comboxDept.DisplayMember = "ZDeptName";
                comboxDept.ValueMember = "ZDeptID";
                // Starts with no department selected until a report binding supplies ZDeptID.
                comboxDept.SelectedValue = DBNull.Value;

            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        /// <summary>
        /// Bindings are created only on the first call and keep following bsReport afterwards. Each
        /// call only sets whether the patient fields and the result column are editable. The
        /// checker, examiner and their times keep the disabled state set in the designer, and the
        /// blood type box ends disabled whatever IsUse is.
        /// </summary>
        private void BindControl(bool IsUse)
        {
            try
            {
                // 控件绑定到 bsReport 本身, 随当前报告变化, 只绑定一次 (Mono 下清除的绑定仍把控件的值写入原来的行)
                bool blnBind = txtSampleSerialNumber.DataBindings.Count == 0;
                if (!blnBind) bsReport.CurrencyManager.Refresh(); //显示刚重新读取的报告
                if (blnBind) txtSampleSerialNumber.DataBindings.Add("Text", bsReport, "ZCheckNumber");

                if (blnBind) txtPatientID.DataBindings.Add("Text", bsReport, "ZPatientID");
                txtPatientID.Enabled = IsUse;

                if (blnBind) txtInNum.DataBindings.Add("Text", bsReport, "ZPatientInNum");
                txtInNum.Enabled = IsUse;

                if (blnBind) txtPatientName.DataBindings.Add("Text", bsReport, "ZPatientName");
                txtPatientName.Enabled = IsUse;

                if (blnBind) comboxSex.DataBindings.Add("Text", bsReport, "ZSex");
                comboxSex.Enabled = IsUse;

                if (blnBind) txtAge.DataBindings.Add("Text", bsReport, "ZAge");
                txtAge.Enabled = IsUse;

                if (blnBind) comboxAgeUnit.DataBindings.Add("Text", bsReport, "ZAgeUnit");
                comboxAgeUnit.Enabled = IsUse;

                if (blnBind) comboxPatientSort.DataBindings.Add("Text", bsReport, "ZPatientSort");
                comboxPatientSort.Enabled = IsUse;

                // The field name ZBooldType is bound exactly as spelled.
                if (blnBind) comboxBloodType.DataBindings.Add("Text", bsReport, "ZBooldType");
                comboxBloodType.Enabled = IsUse;
                comboxBloodType.Enabled = false;

                if (blnBind) comboxDept.DataBindings.Add("SelectedValue", bsReport, "ZDeptID");
                comboxDept.Enabled = IsUse;

                if (blnBind) txtBedNum.DataBindings.Add("Text", bsReport, "ZBedNo");
                txtBedNum.Enabled = IsUse;

                if (blnBind) comboxSampleSort.DataBindings.Add("SelectedValue", bsReport, "ZSampleSort");
                comboxSampleSort.Enabled = IsUse;

                if (blnBind) txtDoctor.DataBindings.Add("Text", bsReport, "ZDoctorID");
                txtDoctor.Enabled = IsUse;

                if (blnBind) txtDiagnoses.DataBindings.Add("Text", bsReport, "ZDiagnose");
                txtDiagnoses.Enabled = IsUse;

                if (blnBind) comboxCheck.DataBindings.Add("SelectedValue", bsReport, "ZCheckDoctor");
                if (blnBind) TimeCheck.DataBindings.Add("Value", bsReport, "ZCheckTime");

                if (blnBind) comboxExamine.DataBindings.Add("SelectedValue", bsReport, "ZExamineDoctor");
                if (blnBind) TimeExamine.DataBindings.Add("Value", bsReport, "ZExamineTime");

                if (blnBind) TimeReceive.DataBindings.Add("Value", bsReport, "ZSampelAcceptTime");
                TimeReceive.Enabled = IsUse;

                if (blnBind) txtPrintTime.DataBindings.Add("Text", bsReport, "ZPrintTime");

                if (blnBind) txtReportRemark.DataBindings.Add("Text", bsReport, "ZReportRemark");
                txtReportRemark.Enabled = IsUse;

                // Column6 is the ZResult column, so results can be typed only while the report is
                // not status "141".
                Column6.ReadOnly = !IsUse;
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "绑定控件错误");
            }
        }

        /// <summary>
        /// Normalizes typed sex codes: "1", "男" or "1   男" become 男, and "2", "女" or "2   女" become
        /// 女. Everything else, including "3 未知", becomes 未知. It also resets the highlight that the
        /// shared Enter handler set.
        /// </summary>
        private void comboxSex_Leave(object sender, EventArgs e)
        {
            switch (comboxSex.Text)
            {
                case "1":
                case "男":
                case "1   男":
                    comboxSex.Text = "男";
                    break;
                case "2":
                case "女":
                case "2   女":
                    comboxSex.Text = "女";
                    break;
                default:
                    comboxSex.Text = "未知";
                    break;
            }

            Control ct = (Control)sender;
            ct.BackColor = Color.White;
        }

        /// <summary>
        /// Normalizes the age unit. Codes 1, 2 and 3 or their characters become 岁, 月 or 天, and "年"
        /// and "日" are also accepted. Any other text clears the unit.
        /// </summary>
        private void comboxAgeUnit_Leave(object sender, EventArgs e)
        {
            switch (comboxAgeUnit.Text)
            {
                case "1":
                case "岁":
                case "年":
                case "1   岁":
                    comboxAgeUnit.Text = "岁";
                    break;
                case "2":
                case "月":
                case "2   月":
                    comboxAgeUnit.Text = "月";
                    break;
                case "3":
                case "天":
                case "日":
                case "3   日":
                    comboxAgeUnit.Text = "天";
                    break;
                default:
                    comboxAgeUnit.Text = "";
                    break;
            }
            Control ct = (Control)sender;
            ct.BackColor = Color.White;
        }

        /// <summary>
        /// Normalizes patient type from a digit, first character, full word or list text.
        /// Unrecognized text, including blank, becomes 门诊.
        /// </summary>
        private void comboxPatientSort_Leave(object sender, EventArgs e)
        {
            switch (comboxPatientSort.Text)
            {
                case "1":
                case "门":
                case "门诊":
                case "1   门诊":
                    comboxPatientSort.Text = "门诊";
                    break;
                case "2":
                case "住院":
                case "住":
                case "2   住院":
                    comboxPatientSort.Text = "住院";
                    break;
                case "3":
                case "体":
                case "体检":
                case "3   体检":
                    comboxPatientSort.Text = "体检";
                    break;
                case "4":
                case "外院":
                case "4   外院":
                    comboxPatientSort.Text = "外院";
                    break;
                default:
                    comboxPatientSort.Text = "门诊";
                    break;
            }

            Control ct = (Control)sender;
            ct.BackColor = Color.White;
        }

        /// <summary>
        /// Turns typed department text into an ID by matching either code column or the name. An
        /// unknown text leaves the current selection as it is.
        /// </summary>
        private void comboxDept_Leave(object sender, EventArgs e)
        {
            if (comboxDept.Text.Trim() != "")
            {
                string strDept = getDeptByText(comboxDept.Text.Trim());
                if (strDept != "")
                    comboxDept.SelectedValue = strDept;
            }
            Control ct = (Control)sender;
            ct.BackColor = Color.White;
        }

        private string getDeptByText(string strDeptText)
        {
            try
            {
                DataTable dtDeptInfo = dsDept.Tables[0];
                // Single quotes are doubled so the text stays one literal in the DataView filter:
                // "a'b" becomes "a''b".
                strDeptText = strDeptText.Replace("'", "''");
                DataView dvTemp = new DataView(dtDeptInfo, "ZDeptCode1='" + strDeptText + "' or ZDeptCode2='" + strDeptText + "' or ZDeptName='" + strDeptText + "'", "", DataViewRowState.CurrentRows);
                if (dvTemp.Count > 0)
                {
                    return dvTemp[0]["ZDeptID"].ToString().Trim();
                }
                else
                {
                    return "";
                }
            }
            catch
            { return ""; }
        }

        /// <summary>
        /// Draws a red 1-based row number in each row header of the result grid.
        /// </summary>
        private void dgvResult_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            using (SolidBrush b = new SolidBrush(Color.Red))
            {
                e.Graphics.DrawString(Convert.ToString(e.RowIndex + 1), e.InheritedRowStyle.Font ?? dgvResult.Font, b, e.RowBounds.Location.X + 10, (e.RowBounds.Location.Y + 4));
                b.Dispose();
            }
        }

        /// <summary>
        /// Column index 2 is the ZOverRef flag column. "H" is painted white on red and "L" white on
        /// blue, and other values keep the default style.
        /// </summary>
        private void dgvResult_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            //绘制背景
            if (e.ColumnIndex == 2 && e.Value != null)
            {
                if (e.Value.ToString() == "H")
                {
                    e.CellStyle.BackColor = Color.Red;
                    e.CellStyle.ForeColor = Color.White;
                }
                if (e.Value.ToString() == "L")
                {
                    e.CellStyle.BackColor = Color.Blue;
                    e.CellStyle.ForeColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Column index 3 is ZResult, so every result change reruns the calculation and reference
        /// marks.
        /// </summary>
        private void dgvResult_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 3)
            {
                ComputeReference();
            }
        }


        /// <summary>
        /// Sex affects the reference computation, so a change is written to the report row and the
        /// marks are recomputed and repainted.
        /// </summary>
        private void comboxSex_TextChanged(object sender, EventArgs e)
        {
            if (bsReport.Current == null || ((DataRowView)bsReport.Current).Row != drCurrentReport) return; //绑定换到另一张报告时带来的变化
            drCurrentReport["ZSex"] = this.comboxSex.Text;
            bsReport.EndEdit();
            ComputeReference();
            this.dgvResult.Refresh();
        }

        /// <summary>
        /// Shared by txtAge and comboxAgeUnit. Each writes only its own column, then the marks are
        /// recomputed because references can depend on age.
        /// </summary>
        private void txtAge_TextChanged(object sender, EventArgs e)
        {
            if (bsReport.Current == null || ((DataRowView)bsReport.Current).Row != drCurrentReport) return; //绑定换到另一张报告时带来的变化
            //年龄与年龄单位各写各的值 (显示报告时各自的绑定先后填入)
            if (sender == txtAge) drCurrentReport["ZAge"] = this.txtAge.Text;
            else drCurrentReport["ZAgeUnit"] = this.comboxAgeUnit.Text;
            bsReport.EndEdit();
            ComputeReference();
            this.dgvResult.Refresh();
        }

        /// <summary>
        /// Recomputes and repaints the marks when the sample type changes.
        /// </summary>
        private void comboxSampleSort_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComputeReference();
            this.dgvResult.Refresh();
        }

        /// <summary>
        /// Marks the rows of all selected result cells as deleted in dsCurrentResult. The deletion
        /// reaches the database only when the results are next saved, for example by navigation or
        /// audit. The status check uses bsReport.Current rather than drCurrentReport.
        /// </summary>
        private void 删除项目ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (bsReport.Current != null)
            {
                DataRowView drvCurrentReport = (DataRowView)bsReport.Current;
                if (drvCurrentReport["ZReportStatus"].ToString() != "141")
                {
                    if (this.dgvResult.SelectedCells.Count > 0)
                    {
                        foreach (DataGridViewCell dgvc in this.dgvResult.SelectedCells)
                        {
                            DataRowView drv = (DataRowView)dgvc.OwningRow.DataBoundItem;
                            if (drv != null)
                            {
                                drv.Delete();
                            }
                        }
                    }
                }
                else { CommMessageBoxShow.ShowErrorMessage("已审核的报告无法删除项目", "错误"); }
            }
        }

        //刷新报告单
        private void tsbRef_Click(object sender, EventArgs e)
        {
            // Saves and reloads the current report first, then reloads the whole list, which
            // selects the first report of the day again.
            dataGridView1_CellClick(null, null);//当前报告的结果重新加载
            LoadReportByDateTime(dtpCheckTime.Value.ToString("yyyy-MM-dd"), dtpCheckTime.Value.AddDays(1).ToString("yyyy-MM-dd"));//重新加载报告列表
            
        }

        //上一个报告单
        private void tsbLast_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing on the first report, because the position is only moved back while
                // it is 1 or more.
                if (bsReport.Position >= 1)
                {
                    bsReport.Position = bsReport.Position - 1;
                    dataGridView1_CellClick(null, null);
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        //下一个报告单
        private void tsbNext_Click(object sender, EventArgs e)
        {
            try
            {
                // No report loaded yet: selects or creates check number "00001".
                if (NowSerNumber == "")
                {
                    ValidyNumber("1");
                    return;
                }

                // Within the list it moves to the next row. At the end it creates the next number:
                // "00012" becomes 13, which ValidyNumber pads to "00013". A non-numeric current
                // number shows 非数字.
                if (bsReport.Position + 1 < bsReport.Count)
                {
                    bsReport.Position = bsReport.Position + 1;
                    dataGridView1_CellClick(null, null);
                }
                else
                {
                    try
                    {
                        string strSer = Convert.ToString((Convert.ToInt32(NowSerNumber) + 1));
                        ValidyNumber(strSer);
                    }
                    catch
                    {
                        CommMessageBoxShow.ShowErrorMessage("非数字", "错误");
                    }
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        //审核打印
        private void tsbEAndP_Click(object sender, EventArgs e)
        {
            // Audit-and-print sequence: check that every item has a result, commit grid edits,
            // save the report and results, mark it audited with the checker/examiner pair, print,
            // then move to the next report. It refuses reports that are already status "141".
            try
            {
                if (drCurrentReport != null)
                {
                    if (drCurrentReport["ZReportStatus"].ToString() != "141")
                    {
                        if (!ValidatyExaine())
                        {
                            return;
                        }
                        // The grid edit is ended before the binding source edit so a value still
                        // being typed reaches dsCurrentResult before SaveResult.
                        dgvResult.EndEdit();
                        bsResult.EndEdit();
                        OpRD.SaveReportInfo(drCurrentReport);
                        OpRD.SaveResult(dsCurrentResult);
                        OpRD.ExamReport(drCurrentReport, strCheckAndExemine);
                        tsbPrint_Click(null, null);
                        tsbNext_Click(null, null);
                    }
                    else { CommMessageBoxShow.ShowCommonMessage("已审核,无法再次审核!", "提示"); }
                }

            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        //审核
        private void tsbEx_Click(object sender, EventArgs e)
        {
            // Same sequence as tsbEAndP_Click without printing. Focus returns to the serial box
            // before moving on.
            try
            {
                if (drCurrentReport != null)
                {
                    if (drCurrentReport["ZReportStatus"].ToString() != "141")
                    {
                        if (!ValidatyExaine())
                        {
                            return;
                        }
                        dgvResult.EndEdit();
                        bsResult.EndEdit();
                        OpRD.SaveReportInfo(drCurrentReport);
                        OpRD.SaveResult(dsCurrentResult);
                        OpRD.ExamReport(drCurrentReport, strCheckAndExemine);
                        this.txtSampleSerialNumber.Focus();
                        tsbNext_Click(null, null);
                    }
                    else { CommMessageBoxShow.ShowCommonMessage("已审核,无法再次审核!", "提示"); }
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        //取消审核 
        private void tsbCanelEx_Click(object sender, EventArgs e)
        {
            try
            {
                if (drCurrentReport != null)
                {
                    if (drCurrentReport["ZReportStatus"].ToString() == "141")
                    {
                        // Only status "141" reports can be reopened. The reload goes through
                        // dataGridView1_CellClick, which does not save first, because the row
                        // still has status "141".
                        OpRD.CancelExamReport(drCurrentReport);
                        dataGridView1_CellClick(null, null);
                    }
                    else { CommMessageBoxShow.ShowCommonMessage("报告未审核,无法取消审核!", "提示"); }
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }

        }

        //打印
        private void tsbPrint_Click(object sender, EventArgs e)
        {
            // The printer setting must split into exactly two parts, "printerName|pageType". Mode
            // "1" prints; any other shape asks the user to set a printer.
            string strPrintInfo = strPrintName;
            string[] arrPrint = strPrintInfo.Split('|');
            if(arrPrint.Length==2)
            { PrintReportbyButton("1", arrPrint[0], arrPrint[1]); }
            else { CommMessageBoxShow.ShowErrorMessage("未设置打印机请在打印机设置中设置打印机", "请设置打印机"); }
        }

        //预览
        private void tsbPreview_Click(object sender, EventArgs e)
        {
            string strPrintInfo = strPrintName;
            string[] arrPrint = strPrintInfo.Split('|');
            if (arrPrint.Length == 2)
            {
                // Preview uses mode "0" and still works without a printer setting by passing empty
                // names.
                PrintReportbyButton("0", arrPrint[0], arrPrint[1]);
            }
            else 
            {
                PrintReportbyButton("0", "", "");
            }
        }

        //验证报告结果是否都不为空
        private bool ValidatyExaine()
        {
            try
            {
                //判断是否存在结果
                if (dgvResult.Rows.Count < 1)
                {
                    CommMessageBoxShow.ShowErrorMessage("不存在结果无法审核", "不存在结果无法审核");
                    return false;
                }

                //判断结果是否为空
                foreach (DataGridViewRow dgvr in dgvResult.Rows)
                {
                    if (dgvr.Cells["Column6"].Value.ToString() == "")
                    {
                        CommMessageBoxShow.ShowErrorMessage(dgvr.Cells["Column5"].Value.ToString() + "结果为空无法审核", "不存在结果无法审核");
                        return false;
                    }
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
                return false;
            }
            return true;
        }

        //验证是否为数字并转换为整型的字符串
        private string validateNumber(string str)
        {
            try
            {
                if (str != "")
                {
                    double testNumber = Convert.ToDouble(str.Trim());
                    str = Convert.ToInt16(testNumber).ToString();
                }
                return str.Trim();
            }
            catch
            {
                return "";
            }
        }

        //打印报告
        private void PrintReportbyButton(string strType, string strPrintName, string strPageType)
        {
            try
            {
                if (drCurrentReport != null)
                {
                    if (drCurrentReport["ZReportStatus"].ToString() == "141")
                    {
                        string strReportTitle = "";

                        int lastIndex = this.ParentForm.Text.IndexOf("-");
                        if (lastIndex > -1)
                        {
                            strReportTitle = this.ParentForm.Text.Substring(0, lastIndex).Trim();
                        }
                        else
                        {
                            strReportTitle = this.ParentForm.Text.Trim();
                        }

                        strReportTitle = strReportTitle + strCheckSort + "检验报告单";


                        string strReportModelName = AppDomain.CurrentDomain.BaseDirectory + "\\ReportModel\\" + strPageType;

                        string strErr = "";
                        if (printReport.PrintReportbyReportID(strReportModelName, strReportTitle, drCurrentReport["ZReportID"].ToString(), strType, strPrintName, ref strErr))
                        {
                        }
                        else
                        {
                            CommMessageBoxShow.ShowErrorMessage(strErr, "打印错误");
                        }
                    }
                    else { CommMessageBoxShow.ShowCommonMessage("未审核,无法打印及预览!", "提示"); }
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "打印错误");
            }
        }

        //添加项目
        private void tsbAddItem_Click(object sender, EventArgs e)
        {
            // Opens the item picker for this instrument. Chosen items come back through the
            // addItem event to aiF_addItem while the dialog is still open.
            try
            {
                if (drCurrentReport != null)
                {
                    if (drCurrentReport["ZReportStatus"].ToString() != "141")
                    {
                        ADDItemFrm frmAddItem = new ADDItemFrm(strInstrID, CSQL);
                        frmAddItem.StartPosition = FormStartPosition.CenterScreen;
                        frmAddItem.addItem += aiF_addItem;
                        frmAddItem.ShowDialog();
                    }
                    else { CommMessageBoxShow.ShowCommonMessage("已审核,无法增加项目!", "提示"); }
                }
                else
                { CommMessageBoxShow.ShowCommonMessage("未选择报告单,无法增加项目!", "提示"); }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        /// <summary>
        /// Saves a report that has no key yet so the new items can belong to it. It then adds the
        /// items to dsCurrentResult and recomputes the marks.
        /// </summary>
        private void aiF_addItem(DataSet dsItem)
        {
            try
            {
                if (drCurrentReport.ItemArray[0].ToString() == "")
                {
                    OpRD.SaveReportInfo(drCurrentReport);
                }
                OpRD.ADDItemByBut(dsCurrentResult, dsItem, drCurrentReport);
                ComputeReference();
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        //添加组合
        private void tsbAddItemGroup_Click(object sender, EventArgs e)
        {
            // Same flow as tsbAddItem_Click, but the dialog offers item groups for the raw
            // check-sort code.
            try
            {
                if (drCurrentReport != null)
                {
                    if (drCurrentReport["ZReportStatus"].ToString() != "141")
                    {
                        AddItemGroup frmAddItemGroup = new AddItemGroup(CheckSort, CSQL);
                        frmAddItemGroup.StartPosition = FormStartPosition.CenterScreen;
                        frmAddItemGroup.addItem += aiF_addItem;
                        frmAddItemGroup.ShowDialog();
                    }
                    else { CommMessageBoxShow.ShowCommonMessage("已审核,无法增加项目!", "提示"); }
                }
                else
                { CommMessageBoxShow.ShowCommonMessage("未选择报告单,无法增加项目!", "提示"); }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        //删除报告
        private void tsbDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (bsReport.Current != null)
                {
                    DataRowView drvCurrentReport = (DataRowView)bsReport.Current;
                    if (drvCurrentReport["ZReportStatus"].ToString() != "141")
                    {
                        DialogResult DSelect = CommMessageBoxShow.ShowQuestionMessage("确认删除  编号为 " + drvCurrentReport["ZCheckNumber"].ToString() + " 的报告单吗", "确认删除");
                        if (DSelect == DialogResult.Yes)
                        {
                            int iPosition = bsReport.Position;
                            drvCurrentReport.Delete();
                            OpRD.SaveReportInfo(drCurrentReport);
                            // Clearing it here keeps dataGridView1_CellClick from saving the
                            // deleted row again before loading the next report.
                            drCurrentReport = null; //已删除的报告不再是当前报告
                            if (bsReport.Count > 0)
                            {
                                bsReport.Position = iPosition; //下一张报告已移到被删报告的位置
                                dataGridView1_CellClick(null, null);
                            }
                            else
                            {
                                drCurrentReport = null;
                                if (dsCurrentResult != null && dsCurrentResult.Tables.Count > 0)
                                {
                                    dsCurrentResult.Clear();
                                }
                                if(dsCurrentResultImg!=null && dsCurrentResultImg.Tables.Count>0)
                                {
                                    dsCurrentResultImg.Clear();
                                }

                            }

                        }
                    }
                    else { CommMessageBoxShow.ShowErrorMessage("已审核的报告无法删除", "错误"); }
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "错误");
            }
        }

        //设置打印机
        private void tsmiPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog may change the stored printer for this instrument, so the setting is
                // read from the ini file again once it closes.
                PrintSeetingFrm f = new PrintSeetingFrm(strInstrID, CSQL);
                f.ShowDialog();
                string sPath = AppDomain.CurrentDomain.BaseDirectory;
                sPath += "UniEditor.ini";
                GetAndSettIniValueClass oi = new GetAndSettIniValueClass(sPath);
                strPrintName = oi.GetIni("打印机设置", strInstrID);
            }
            catch { }
        }

        //设置检验者审核者
        private void tsmiEandC_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current pair. Whatever checker and examiner it returns
            // replace the in-memory pair used for new reports and audits.
            CheckAndExemine cAe = new CheckAndExemine(strCheckAndExemine, CSQL, strInstrID);
            cAe.StartPosition = FormStartPosition.CenterScreen;
            cAe.ShowDialog();
            strCheckAndExemine = cAe.strCheck + "|" + cAe.strExemine;
        }

        //报告列表行重绘事件
        private void dgvReport_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (e.RowIndex > dgvReport.Rows.Count - 1)
            { }
            else
            {
                DataGridViewRow dr = dgvReport.Rows[e.RowIndex];
                try
                {
                    if (dr.Cells["Column9"].Value.ToString() == "141")
                    {
                        dr.DefaultCellStyle.BackColor = Color.LightSkyBlue;
                    }
                    else
                    {
                        dr.DefaultCellStyle.BackColor = Color.White;
                    }

                    ColumnCheckNumber.HeaderText = "标本号 ( " + dgvReport.Rows.Count + " )";

                }
                catch (Exception errs)
                {
                    MessageBox.Show(errs.Message);
                }
            }
        }

        //设置项目信息
        private void tsbSetIteminfo_Click(object sender, EventArgs e)
        {
            // Rebuilds OpRD and re-reads the sample-type, person and department tables. The
            // current report is then reloaded so edited item information shows up.
            try
            {
               OpRD = new OperaterReportData(CSQL, strInstrID);

               dsSampleSort = OpRD.loadSampleSort();
               dsDoctor = OpRD.loadPerson();
               dsDept = OpRD.loadFept();

               dataGridView1_CellClick(null, null);
               CommMessageBoxShow.ShowCommonMessage("重新获取修改过的项目信息，修改项目名称请删除项目后重新添加项目", "提示");
            }
            catch { }
        }

        //重新开启仪器接口
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Restarts the receiver and decoder of every instrument in dsInstr, not just the
            // selected one. Matching processes are killed, then started again according to each
            // instrument's ZOpenP and ZOpenD flags. A failed start is swallowed per instrument so
            // the loop continues.
            try
            {
                foreach (DataRow dr in dsInstr.Tables[0].Rows)
                {
                    string strName = dr["ZName"].ToString();

                    System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcesses();
                    foreach (System.Diagnostics.Process pOpen in ps)
                    {
                        string strProcessName;
                        try { strProcessName = pOpen.ProcessName; }
                        catch { continue; } //进程已退出而读不出名称 (Mono 在此时才读), 不是本程序的
                        if (strProcessName == "ZL_SerialPortReceive")
                        {
                            if (pOpen.MainModule.FileName == AppDomain.CurrentDomain.BaseDirectory + strName + "\\ZL_SerialPortReceive.exe")
                            {
                                pOpen.Kill();
                            }
                        }
                        else if (strProcessName == "ZL_DataDecode")
                        {
                            if (pOpen.MainModule.FileName == AppDomain.CurrentDomain.BaseDirectory + strName + "\\ZL_DataDecode.exe")
                            {
                                pOpen.Kill();
                            }
                        }
                    }

                    try
                    {
                        if (dr["ZOpenP"].ToString() == "1")
                        {
                            System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + strName + "/ZL_SerialPortReceive.exe");
                        }

                        if (dr["ZOpenD"].ToString() == "1")
                        {
                            System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + strName + "/ZL_DataDecode.exe");
                        }
                    }
                    catch { }
                }
            }
            catch (Exception exp)
            {
                CommMessageBoxShow.ShowErrorMessage(exp.ToString(), "打开仪器解码程序失败");
            }
        }

        //报告列表单元格鼠标按下
        private void dgvReport_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Right-click selects the clicked report and loads it, so the context menu that opens
            // acts on that report. Header clicks (row index below 0) are ignored.
            if (e.Button == MouseButtons.Right)
            {
                if (e.RowIndex < 0) { return; }
                else
                {
                    dgvReport.ClearSelection();
                    dgvReport.Rows[e.RowIndex].Selected = true;
                    this.bsReport.Position = e.RowIndex; //移动报告单管理器光标到当前报告
                    dataGridView1_CellClick(null, null); //加载报告
                }
            }
        }

        //添加仪器结果
        private void tsbAddResult_Click(object sender, EventArgs e)
        {
            // Same action as the 添加仪器结果 context-menu item; F11 also ends up here.
            toolStripMenuItem1_Click(null, null);
        }

        /// <summary>
        /// Shared Enter handler that highlights the focused field in pale yellow (255, 255, 192).
        /// The Leave handlers set it back to white.
        /// </summary>
        private void txtPatientID_Enter(object sender, EventArgs e)
        {
            try
            {
                Control ct = (Control)sender;
                ct.BackColor = Color.FromArgb(255, 255, 192);
            }
            catch { }
        }

        private void txtPatientID_Leave(object sender, EventArgs e)
        {
            try
            {
                Control ct = (Control)sender;
                ct.BackColor = Color.White;
            }
            catch { }
        }

        //加载酶标仪控制接口
        private void tsbZALNOREN_Click(object sender, EventArgs e)
        {
            // Loads TorneBex.dll from the ZALNOREN folder at run time and creates its
            // TorneBex.CheckSetting form. The argument array is wrapped once more, so the
            // constructor receives a single object[] holding the connection and instrument ID. If
            // loading fails, the error is shown and no dialog opens.
            try
            {
                string assemblyString = Application.StartupPath + "\\ZALNOREN\\TorneBex.dll";
                Form objForm = null;
                object[] obj = new object[2] { CSQL, strInstrID };
                try
                {
                    Assembly assem = Assembly.LoadFrom(assemblyString);
                    Type objType = assem.GetType("TorneBex.CheckSetting");
                    objForm = (Form)Activator.CreateInstance(objType, new object[] { obj });
                }
                catch (Exception ex)
                {
                    MessageBox.Show("加载程序失败请重试\r\n" + ex.ToString());
                }
                if (objForm != null)
                {
                    objForm.StartPosition = FormStartPosition.CenterScreen;
                    objForm.ShowDialog();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString());
            }
        }

        /// <summary>
        /// Ignores re-selection of the same instrument and the row-view text that appears while the
        /// list is being bound. A real change switches strInstrID, reloads that instrument's
        /// printer setting, rebuilds OpRD and reruns Load, which rebinds the lookups and reloads
        /// the day's list.
        /// </summary>
        private void comboxInstr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboxInstr.SelectedValue != null)
            {
                if (strInstrID == comboxInstr.SelectedValue.ToString()) { return; }
                else if (comboxInstr.SelectedValue.ToString() == "System.Data.DataRowView") { return; }
                else
                {
                    strInstrID = comboxInstr.SelectedValue.ToString();

                    //读取当前仪器的打印机设置
                    string sPath = AppDomain.CurrentDomain.BaseDirectory;
                    sPath += "UniEditor.ini";
                    GetAndSettIniValueClass oi = new GetAndSettIniValueClass(sPath);
                    strPrintName = oi.GetIni("打印机设置", strInstrID);

                    OpRD = new OperaterReportData(CSQL, strInstrID);

                    CheckReportBaseFrm_Load(null, null);
                }
            }
        }

        /// <summary>
        /// Double-clicking a result opens a picker for the first selected cell's item, given the
        /// check number, item name and item ID. A non-blank choice is written into ZResult and
        /// committed. If no cell is selected, the exception is swallowed.
        /// </summary>
        private void dgvResult_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dgvResult.SelectedCells != null)
            {
                if (drCurrentReport!=null && drCurrentReport["ZReportStatus"].ToString() != "141")
                {
                    try
                    {
                        DataRowView drSelect = (DataRowView)(dgvResult.SelectedCells[0].OwningRow.DataBoundItem);
                        string[] curres = new string[3] { drCurrentReport["ZCheckNumber"].ToString(), drSelect["ZItemName"].ToString(), drSelect["ZItemID"].ToString() };
                        CommonResultFrm crsFrm = new CommonResultFrm(CSQL, curres);
                        crsFrm.StartPosition = FormStartPosition.CenterParent;
                        crsFrm.ShowDialog();
                        string strResult = crsFrm.strValue;
                        if (strResult.Trim() != "")
                        {
                            drSelect["ZResult"] = strResult.Trim();
                            this.dgvResult.EndEdit();
                            this.bsResult.EndEdit();
                        }
                        crsFrm.Dispose();
                    }
                    catch { }
                }
                else
                {
                    CommMessageBoxShow.ShowCommonMessage("报告已审核,无法修改结果!", "提示");
                }
            }
        }

        /// <summary>
        /// Imports instrument results for the current check number and check time. A non-empty
        /// return string is a message and stops the import. On success, the pending result changes
        /// are accepted before reloading, so the save inside dataGridView1_CellClick receives a
        /// table with no pending changes.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (bsReport.Current != null)
            {
                if (drCurrentReport != null && drCurrentReport["ZReportStatus"].ToString() != "141")
                {
                    DataRowView drvReport = (DataRowView)bsReport.Current;
                    ResultToReport rrp = new ResultToReport(strInstrID, CSQL);
                    string strRe = rrp.DoResultAddReport(drvReport["ZCheckNumber"].ToString(), drvReport["ZCheckTime"].ToString());
                    if (strRe != "")
                    {
                        CommMessageBoxShow.ShowCommonMessage(strRe, "提示");
                        rrp = null;
                        return;
                    }
                    else
                    {
                        dsCurrentResult.AcceptChanges();
                        dataGridView1_CellClick(null, null);
                        rrp = null;
                    }
                }
                else
                {
                    CommMessageBoxShow.ShowCommonMessage("报告已审核,无法重新添加仪器结果!", "提示");
                }
            }
        }

        /// <summary>
        /// Fires every 30 seconds. It fetches the day's reports for the instrument and appends any
        /// check number not yet listed, except rows with status '142'. If the current report is
        /// among them, its results are reloaded and recomputed. updateResultAddStatus is called for
        /// every fetched row, and all errors are silently ignored.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                strDateTimeRefresh = DateTime.Now.ToString();
                if (this.IsRefReport == "0") { return; } //未设置自动刷新

                string strSel = "";
                if (drCurrentReport != null) { strSel = drCurrentReport["ZCheckNumber"].ToString(); }

                DataSet dsNew = OpRD.LoadReportByIns(dtpCheckTime.Value.ToString("yyyy-MM-dd"), dtpCheckTime.Value.AddDays(1).ToString("yyyy-MM-dd"), strInstrID);

                foreach (DataRow dr in dsNew.Tables[0].Rows)
                {
                    string strCheck = dr["ZCheckNumber"].ToString();
                    DataView dvExp = new DataView(dsReport.Tables[0], "ZCheckNumber='" + strCheck + "' and ZReportstatus<>'142'", "", DataViewRowState.CurrentRows);
                    if (dvExp.Count == 0)
                    {
                        DataRow drTemp = dsReport.Tables[0].NewRow();
                        drTemp.ItemArray = dr.ItemArray;
                        dsReport.Tables[0].Rows.Add(drTemp);
                        // Accepting the copied row leaves it Unchanged, the same state as rows
                        // loaded with the list.
                        drTemp.AcceptChanges();
                        dgvReport.Refresh();
                    }

                    if (strSel == strCheck) //是当前刷新的报告。刷新结果
                    {
                        dsCurrentResult.AcceptChanges();
                        LoadResult(IsGraph);
                        ComputeReference();
                    }
                    OpRD.updateResultAddStatus(dr["ZReportID"].ToString());
                }

                //防止加载第一条时，未加载第一条报告
                if (drCurrentReport == null && this.dgvReport.Rows.Count > 0)
                {
                    bsReport.Position = 0;
                    dataGridView1_CellClick(null, null);//当前报告的结果重新加载
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Treats the text just entered in the selected result as a shortcut for that item. A
        /// non-blank expansion from GetResultByShortcutKey replaces the text, and the marks are
        /// recomputed.
        /// </summary>
        private void getRelResult()
        {
            try
            {
                DataRowView drSelect = (DataRowView)(dgvResult.SelectedCells[0].OwningRow.DataBoundItem);
                string strResult = drSelect["ZResult"].ToString();
                if (strResult.Trim() != "")
                {
                    string strItemID = drSelect["ZItemID"].ToString();
                    string strCommonResult = OpRD.GetResultByShortcutKey(strItemID,strResult);
                    if (strCommonResult.Trim() != "")
                    {
                        drSelect["ZResult"] = strCommonResult.Trim();
                        this.dgvResult.EndEdit();
                        this.bsResult.EndEdit();
                        ComputeReference();
                        this.dgvResult.Refresh();
                    }
                }
            }
            catch { }
        }

        private void dgvResult_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Shortcut expansion runs only when the edit was ended with Return; ending an edit by
            // clicking elsewhere keeps the typed text.
            if (enterkey)
            {
                getRelResult();
            }
        }

        /// <summary>
        /// Fills every result row with its item's default result. Blank and "ERROR" replies leave
        /// that row as it was. The whole action is refused for missing or status "141" reports.
        /// </summary>
        private void 项目默认结果ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (drCurrentReport != null && drCurrentReport["ZReportStatus"].ToString() != "141")
            {
                foreach (DataGridViewRow dgvr in dgvResult.Rows)
                {
                    DataRowView drSelect = (DataRowView)(dgvr.DataBoundItem);
                    string strItemID = drSelect["ZItemID"].ToString();
                    string strCommonResult = OpRD.GetResultByDef(strItemID);
                    if (strCommonResult.Trim() != "" && strCommonResult.Trim() != "ERROR")
                    {
                        drSelect["ZResult"] = strCommonResult.Trim();
                        this.dgvResult.EndEdit();
                        this.bsResult.EndEdit();
                        ComputeReference();
                        this.dgvResult.Refresh();
                    }
                }
            }
            else { CommMessageBoxShow.ShowCommonMessage("未选择报告或已审核,无法操作!", "提示"); }
        }

        private void 历史结果比对ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The inpatient number is preferred and passed with mode "1". Otherwise the patient ID
            // is passed with mode "2". At least one of the two must be filled in.
            if (drCurrentReport != null&&( drCurrentReport["ZPatientID"].ToString()!="" || drCurrentReport["ZPatientInNum"].ToString()!="") )
            {
                if (drCurrentReport["ZPatientInNum"].ToString() != "")
                {
                    HistoryResultFrm fHR = new HistoryResultFrm(drCurrentReport["ZPatientName"].ToString(), drCurrentReport["ZPatientInNum"].ToString(), "1", CSQL);
                    fHR.StartPosition = FormStartPosition.CenterParent;
                    fHR.ShowDialog();
                }
                else
                {
                    HistoryResultFrm fHR = new HistoryResultFrm(drCurrentReport["ZPatientName"].ToString(), drCurrentReport["ZPatientID"].ToString(), "2", CSQL);
                    fHR.StartPosition = FormStartPosition.CenterParent;
                    fHR.ShowDialog();
                }
            }
            else { CommMessageBoxShow.ShowCommonMessage("未选择报告或未输入条码号或住院号!", "提示"); }
        }

        private void tsbSearchApplyItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes the picked date, ZCheckInsName, check number, patient ID joined directly
                // to the inpatient number, patient name and report ID. With no current report the
                // exception is swallowed and no window opens.
                string[] strInfo=new string[6];

                strInfo[0]=dtpCheckTime.Value.ToString("yyyy-MM-dd");
                strInfo[1] = drCurrentReport["ZCheckInsName"].ToString();
                strInfo[2] = drCurrentReport["ZCheckNumber"].ToString();
                strInfo[3] = drCurrentReport["ZPatientID"].ToString()+drCurrentReport["ZPatientInNum"].ToString();
                strInfo[4] = drCurrentReport["ZPatientName"].ToString();
                strInfo[5] = drCurrentReport["ZReportID"].ToString();

                ShowHisItem frm = new ShowHisItem(strInfo, CSQL);
                frm.Show();
            }
            catch { }
        }

        private void bindingNavigator1_RefreshItems(object sender, EventArgs e)
        {

        }
        #endregion

        #region 系统重写方法

        /// <summary>
        /// Handles function keys for the whole form. F1 to F11 and PageUp/PageDown run toolbar
        /// actions and return true, so no control receives them. Ctrl+T shows the last timer tick
        /// and Return can set enterkey; both then fall through to normal handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Reset on every key, so only a Return in edit mode can be seen by the CellEndEdit
            // that follows.
            enterkey = false;

            switch (keyData)
            {
                case Keys.F1:
                    this.tsbRef_Click(null, null);
                    return true;
                case Keys.F2:
                case Keys.PageUp:
                    this.tsbLast_Click(null, null);
                    return true;
                case Keys.F3:
                case Keys.PageDown:
                    this.tsbNext_Click(null, null);
                    return true;
                case Keys.F4:
                    this.tsbEAndP_Click(null, null);
                    return true;
                case Keys.F5:
                    this.tsbEx_Click(null, null);
                    return true;
                case Keys.F6:
                    this.tsbCanelEx_Click(null, null);
                    return true;
                case Keys.F7:
                    this.tsbPrint_Click(null, null);
                    return true;
                case Keys.F8:
                    this.tsbPreview_Click(null, null);
                    return true;
                case Keys.F9:
                    this.tsbAddItemGroup_Click(null, null);
                    return true;
                case Keys.F10:
                    this.tsbDelete_Click(null, null);
                    return true;
                case Keys.F11:
                    this.tsbAddResult_Click(null, null);
                    return true;
                case Keys.Control | Keys.T:
                    CommMessageBoxShow.ShowCommonMessage(strDateTimeRefresh, "提示");
                    break;
                case Keys.Return:
                    // Set here because this runs before the grid handles Return and ends the edit,
                    // so dgvResult_CellEndEdit sees the flag.
                    if (this.dgvResult.IsCurrentCellInEditMode)
                    {
                        enterkey = true;
                    }
                    break;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion
    }
}

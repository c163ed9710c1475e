/*
 * Tests for the check-report window, driven through the main program against a live database. Each
 * test first calls NewLab to create a user, a check category, an instrument and the GLU item with
 * its reference range. It then adds reports with NewReport, which reads lab[2], lab[3] and lab[4],
 * so NewLab must run first. WithCheckReport writes the ini settings, logs in, builds LisMain_Frm
 * and hands the embedded report form to the test delegate. Assertions check the form's data sets,
 * the entries in ui.Messages, and the database rows after the window has closed.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZL_LIS_Main;

namespace LIS.Tests
{
    /// <summary>检验报告插件 ZL_CheckReport, 由主程序按用户科室的第一台仪器打开</summary>
    public class CheckReportTests
    {
        /// <summary>新科室: 用户, 检验类别, 仪器, 项目 GLU (参考值 3.9-6.1); 返回 {登录名, 科室, 仪器, 项目, 检验类别}</summary>
        internal static string[] NewLab()
        {
            // The instrument name here, and the patient IDs in later tests, are built from
            // user[0], so they differ whenever the user names differ.
            string[] user = Db.NewUser("普通");
            // Inserting and then selecting by @@IDENTITY in one begin…end batch returns the new
            // row's ZID. That ZID becomes lab[4] and is used as ZCheckSort on the instrument and
            // on every report.
            string sort = Db.Scalar("begin insert into ZL_Base_Data (ZName, ZParentID, ZStatus) values ('生化', '123', 1) select ZID from ZL_Base_Data where ZID=@@IDENTITY end").ToString();
            // ZOpenD starts at 0 here. InstrumentInterface_StartsDecoderInItsFolder later sets it
            // to 1 to test the instrument interface.
            string instr = Db.Scalar("begin insert into ZL_InstrInfo (ZName, ZCode, ZGraph, ZDeptID, ZDefSample, ZStatus, ZCheckSort, ZOpenD, ZOpenP) values (@p0, 'I1', 0, @p1, '', 1, @p2, 0, 0) "
                + "select ZInstrID from ZL_InstrInfo where ZInstrID=@@IDENTITY end", "仪器" + user[0], user[1], sort).ToString();
            // ZItemNumber 1 puts GLU first when results are sorted by ZItemNumber. The code GLU is
            // also what the instrument result rows in AddInstrumentResults_FillReport carry.
            string item = Db.Scalar("begin insert into ZL_ItemInfo (ZItemName, ZItemCode, ZItemNumber, ZItemInstr, ZValidity, ZDataType, ZItemDigits, ZConRate, ZInterface) values ('GLU', 'GLU', 1, @p0, 1, '130', '-1', '1', 'GLU') "
                + "select ZItemID from ZL_ItemInfo where ZItemID=@@IDENTITY end", instr).ToString();
            // The age range runs from 0 to 54750 days (150 × 365), which includes the 30-year-old
            // patients of these reports. A GLU result of 7.5 is therefore above the upper bound of
            // 6.1 and is expected to be flagged H.
            Db.Scalar("insert into ZL_ItemReference (ZItemID, ZSex, ZUAge, ZLAge, ZReference, ZUReference, ZLReference) values (@p0, '', 54750, 0, '3.9-6.1', '6.1', '3.9')", item);
            return new[] { user[0], user[1], instr, item, sort };
        }

        /// <summary>今天的一张报告及一个结果, 返回报告ID</summary>
        internal static string NewReport(string[] lab, string number, string result)
        {
            // Reports start at status 140, which Examine_RefusesBlankResult treats as unexamined.
            // All four timestamps are DateTime.Now rendered in the current culture, so the report
            // falls on today.
            string id = Db.Scalar("begin insert into ZL_Report (ZCheckNumber, ZCheckInsID, ZCheckTime, ZApplyTime, ZSampelAcceptTime, ZExamineTime, ZReportStatus, ZIsPrint, ZSex, ZAge, ZAgeUnit, ZCheckSort, ZPatientName) "
                + "values (@p0, @p1, @p2, @p2, @p2, @p2, 140, '0', '男', '30', '岁', @p3, '张三') "
                + "select ZReportID from ZL_Report where ZReportID=@@IDENTITY end", number, lab[2], DateTime.Now.ToString(), lab[4]).ToString();
            // Passing an empty result string is how Examine_RefusesBlankResult and
            // AddInstrumentResults_FillReport get a blank GLU result.
            Db.Scalar("insert into ZL_Report_Result (ZReportID, ZitemID, ZItemName, ZItemCode, ZItemNumber, ZResult, ZResultStatus) values (@p0, @p1, 'GLU', 'GLU', 1, @p2, 1)", id, lab[3], result);
            return id;
        }

        /// <summary>以 lab 的用户启动主程序, 在界面线程上对检验报告窗体执行 test</summary>
        internal static void WithCheckReport(string[] lab, Action<Ui, Form> test, string instruments = null)
        {
            // Both settings are written before the main window is built inside Ui.Run. The using
            // block ends only after Ui.Run returns.
            using (var ini = new IniScope())
            {
                // By default only this lab's instrument is listed.
                // SwitchingInstrument_ReloadsReports passes two instrument IDs joined by '|'.
                ini.Set("支持仪器", "Instr", instruments ?? lab[2]);
                ini.Set("tabpage", "检验报告", "1");
                Ui.Run(() =>
                {
                    using (var ui = new Ui(MainProgramTests.Login(lab[0], "pw")))
                    {
                        var main = new LisMain_Frm();
                        // Single() fails the test if the tab page holds no Form or more than one.
                        Form frm = Ui.Get<TabPage>(main, "tabPageCheckReport").Controls.OfType<Form>().Single();
                        Assert.Equal("ZL_CheckReport.CheckReportBaseFrm", frm.GetType().FullName);
                        // Nothing is tested until a message starting with 当前检验者为 has been
                        // recorded; if Ui.Wait returns false, the assertion fails.
                        Assert.True(Ui.Wait(() => ui.Messages.Any(m => m.StartsWith("当前检验者为"))));
                        test(ui, frm);
                        // main is disposed only when test returns normally. If test throws, this
                        // line is skipped and only the using block disposes ui.
                        main.Dispose();
                    }
                });
            }
        }

        /// <summary>启动时打开科室第一台仪器的检验报告; 当天报告, 结果的参考值与 H/L; 报告保留自己的年龄单位, 按年龄段 (天) 取参考值;
        /// 选中后面的报告再改日期: 报告较少的一天载入其报告, 没有报告的一天不出错</summary>
        [Fact]
        public void OpensAtStart_ListsDaysReports_FlagsResults()
        {
            string[] lab = NewLab();
            string id = NewReport(lab, "00001", "7.5");
            NewReport(lab, "00002", "5.0");
            NewReport(lab, "00003", "5.0");
            // Sample number 00001 is created a second time, and the next line moves it to
            // yesterday. This leaves the day filter alone to decide which 00001 is listed.
            string yesterday = NewReport(lab, "00001", "4.4");
            Db.Scalar("update ZL_Report set ZCheckTime=@p1 where ZReportID=@p0", yesterday, DateTime.Now.AddDays(-1).ToString());
            // ALP gets two age ranges in days. For 0 to 5475 (15 × 365) the range is 42-390, and
            // for 5476 to 54750 it is 40-150. A 30-year-old (about 10950 days) falls in the second
            // range, so a result of 160 is above 150 and is expected to be flagged H.
            string alp = Db.Scalar("begin insert into ZL_ItemInfo (ZItemName, ZItemCode, ZItemNumber, ZItemInstr, ZValidity) values ('ALP', 'ALP', 2, @p0, 1) "
                + "select ZItemID from ZL_ItemInfo where ZItemID=@@IDENTITY end", lab[2]).ToString();
            Db.Scalar("insert into ZL_ItemReference (ZItemID, ZSex, ZUAge, ZLAge, ZReference, ZUReference, ZLReference) values (@p0, '', 5475, 0, '42-390', '390', '42')", alp);
            Db.Scalar("insert into ZL_ItemReference (ZItemID, ZSex, ZUAge, ZLAge, ZReference, ZUReference, ZLReference) values (@p0, '', 54750, 5476, '40-150', '150', '40')", alp);
            Db.Scalar("insert into ZL_Report_Result (ZReportID, ZitemID, ZItemName, ZItemCode, ZItemNumber, ZResult, ZResultStatus) values (@p0, @p1, 'ALP', 'ALP', 2, '160', 1)", id, alp);
            WithCheckReport(lab, (ui, frm) =>
            {
                DataTable reports = Ui.Get<DataSet>(frm, "dsReport").Tables[0];
                // Only today's three reports are listed; yesterday's 00001 is absent.
                Assert.Equal(new[] { "00001", "00002", "00003" }, reports.Rows.Cast<DataRow>().Select(r => r["ZCheckNumber"].ToString()));
                // Sorting by ZItemNumber puts GLU (1) in results[0] and ALP (2) in results[1].
                DataRow[] results = Ui.Get<DataSet>(frm, "dsCurrentResult").Tables[0].Select("", "ZItemNumber");
                Assert.Equal(new[] { "GLU", "3.9-6.1", "H" }, new[] { "ZItemName", "ZReference", "ZOverRef" }.Select(c => results[0][c].ToString()));
                Assert.Equal("岁", Ui.Get<ComboBox>(frm, "comboxAgeUnit").Text);
                Assert.Equal(new[] { "ALP", "40-150", "H" }, new[] { "ZItemName", "ZReference", "ZOverRef" }.Select(c => results[1][c].ToString()));

                DataGridView list = Ui.Get<DataGridView>(frm, "dgvReport");
                // Report 00003 is selected before the date changes, so the check below shows the
                // other day's report being loaded regardless of the selected row.
                list.CurrentCell = list.Rows[2].Cells[0];
                Ui.Invoke(frm, "dataGridView1_CellClick", null, null);
                DateTimePicker date = Ui.Get<DateTimePicker>(frm, "dtpCheckTime");
                // Yesterday holds one report, fewer than today's three, and the form is expected
                // to make that report current.
                date.Value = date.Value.AddDays(-1);
                Assert.Equal(yesterday, Ui.Get<DataRow>(frm, "drCurrentReport")["ZReportID"].ToString());
                Assert.Equal("3.9-6.1", Ui.Get<DataSet>(frm, "dsCurrentResult").Tables[0].Rows[0]["ZReference"].ToString());
                // Two days on from yesterday is tomorrow, which has no reports, so no report may
                // be current.
                date.Value = date.Value.AddDays(2);
                Assert.Null(Ui.Get<DataRow>(frm, "drCurrentReport"));
                // No message may start with a System. type name.
                Assert.DoesNotContain(ui.Messages, m => m.StartsWith("System."));
            });
            // Checked after the window has closed, so the stored age unit must still be 岁.
            Assert.Equal("岁", Db.Scalar("select ZAgeUnit from ZL_Report where ZReportID=@p0", id));
        }

        /// <summary>打印机设置窗口写入后, 结果单元格正在编辑时按 F4 审核并打印: 存入编辑后的结果, 打印到替身并标记已打印</summary>
        [Fact]
        public void Print_AfterPrinterSetting_MarksPrinted()
        {
            string[] lab = NewLab();
            string id = NewReport(lab, "00001", "5.0");
            WithCheckReport(lab, (ui, frm) =>
            {
                ((Form)frm.TopLevelControl).Show();
                var type = frm.GetType().Assembly.GetType("ZL_CheckReport.PrintSeetingFrm");
                // The delegate handles only PrintSeetingFrm: it picks printer ReportPrinter and
                // template CheckReport.frx, clicks OK and returns true. It returns false for any
                // other form.
                using (new Ui(f =>
                {
                    if (f.GetType() != type) return false;
                    Ui.Find<ComboBox>(f, "cbPrinter").Text = "ReportPrinter";
                    Ui.Find<ComboBox>(f, "cbModel").SelectedItem = "CheckReport.frx";
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                    return true;
                }))
                {
                    // The menu click runs inside the using block, while the delegate above is in
                    // place.
                    Ui.Invoke(frm, "tsmiPrint_Click", null, EventArgs.Empty);
                }
                var grid = Ui.Get<DataGridView>(frm, "dgvResult");
                // The value 6.5 is left uncommitted in the editing control when F4 is sent. The
                // stored 6.5 checked below therefore shows that F4 takes the pending edit.
                grid.CurrentCell = grid.Rows[0].Cells["Column6"];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "6.5";
                Ui.Invoke(frm, "ProcessCmdKey", new Message(), Keys.F4);
            });
            // 141 is the examined status, the one Examine_RefusesBlankResult reaches.
            Assert.Equal("141", Db.Scalar("select ZReportStatus from ZL_Report where ZReportID=@p0", id).ToString());
            Assert.Equal("6.5", Db.Scalar("select ZResult from ZL_Report_Result where ZReportID=@p0", id).ToString());
            string printed = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "printed/ReportPrinter.txt");
            // Matching the ID together with the line break keeps a longer ID from passing. For
            // example, ID 12 must not match the text ZReportID=123.
            Assert.Contains("ZReportID=" + id + "\r\n", printed);
            Assert.Contains("检验报告单", printed);
            Assert.Equal("1", Db.Scalar("select ZIsPrint from ZL_Report where ZReportID=@p0", id).ToString());
        }

        /// <summary>没有打印机设置时提示设置; 未审核的报告不打印</summary>
        [Fact]
        public void Print_RefusedWithoutPrinterOrExamination()
        {
            string[] lab = NewLab();
            string id = NewReport(lab, "00001", "5.0");
            WithCheckReport(lab, (ui, frm) =>
            {
                Ui.Invoke(frm, "tsbPrint_Click", null, EventArgs.Empty);
                Assert.Equal("未设置打印机请在打印机设置中设置打印机", ui.Messages.Last());
                // The private field is set through reflection to printer and template joined by
                // '|', the same pair the settings dialog picks in
                // Print_AfterPrinterSetting_MarksPrinted. The second click then gets past the
                // printer check to the examination check, since the report is still at 140.
                frm.GetType().GetField("strPrintName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(frm, "ReportPrinter|CheckReport.frx");
                Ui.Invoke(frm, "tsbPrint_Click", null, EventArgs.Empty);
                Assert.Equal("未审核,无法打印及预览!", ui.Messages.Last());
            });
            // Neither refused print may set ZIsPrint.
            Assert.Equal("0", Db.Scalar("select ZIsPrint from ZL_Report where ZReportID=@p0", id).ToString());
        }

        /// <summary>空结果不能审核; 填写结果后审核, 报告状态为 141; 取消审核回到 140, 未审核的不能取消</summary>
        [Fact]
        public void Examine_RefusesBlankResult()
        {
            string[] lab = NewLab();
            string id = NewReport(lab, "00001", "");
            WithCheckReport(lab, (ui, frm) =>
            {
                Ui.Invoke(frm, "tsbEx_Click", null, EventArgs.Empty);
                Assert.Equal("GLU结果为空无法审核", ui.Messages.Last());
                Assert.Equal("140", Db.Scalar("select ZReportStatus from ZL_Report where ZReportID=@p0", id).ToString());

                // The result is written straight into the data set row rather than through the
                // grid, and examination is then retried.
                Ui.Get<DataSet>(frm, "dsCurrentResult").Tables[0].Rows[0]["ZResult"] = "5.0";
                Ui.Invoke(frm, "tsbEx_Click", null, EventArgs.Empty);
                Assert.Equal("141", Db.Scalar("select ZReportStatus from ZL_Report where ZReportID=@p0", id).ToString());
                Assert.Equal("5.0", Db.Scalar("select ZResult from ZL_Report_Result where ZReportID=@p0", id).ToString());

                Ui.Invoke(frm, "tsbCanelEx_Click", null, EventArgs.Empty);
                Assert.Equal("140", Ui.Get<DataRow>(frm, "drCurrentReport")["ZReportStatus"].ToString());
                // A second cancel finds the report already at 140 and is refused.
                Ui.Invoke(frm, "tsbCanelEx_Click", null, EventArgs.Empty);
                Assert.Equal("报告未审核,无法取消审核!", ui.Messages.Last());
            });
        }

        /// <summary>看过其他报告后输入样本号: 新号 (补足 5 位) 新建一张报告, 已有的号转到该报告, 各报告保留自己的号; 按病人ID查到病人, 由生日算年龄, 立即显示</summary>
        [Fact]
        public void TypedSampleNumber_CreatesPaddedReport()
        {
            string[] lab = NewLab();
            foreach (string n in new[] { "00001", "00002", "00003" }) NewReport(lab, n, "5.0");
            string patient = "P" + lab[0];
            // A birthday of twelve years and one day ago gives an age of exactly 12 without
            // landing on the birthday itself.
            Db.Scalar("insert into ZL_Patient (ZPatientID, ZName, ZSex, ZBirthday, ZInterfaceID, ZBedNo) values (@p0, '李四', '女', @p1, @p0, '床12')", patient, DateTime.Today.AddYears(-12).AddDays(-1).ToString("yyyy-MM-dd"));
            WithCheckReport(lab, (ui, frm) =>
            {
                ((Form)frm.TopLevelControl).Show(); //控件有句柄, 离开时绑定才写回
                TextBox number = Ui.Get<TextBox>(frm, "txtSampleSerialNumber"), id = Ui.Get<TextBox>(frm, "txtPatientID");
                // After the text is set, focus moves to the patient ID box and
                // Application.DoEvents runs, so the form processes leaving the sample box before
                // the next step.
                Action<string> type = text => { number.Focus(); number.Text = text; id.Focus(); Application.DoEvents(); };
                // Report 00002 is shown first, so the typed numbers are entered while another
                // report is current.
                Ui.Get<DataGridView>(frm, "dgvReport").CurrentCell = Ui.Get<DataGridView>(frm, "dgvReport").Rows[1].Cells[0];
                Ui.Invoke(frm, "dataGridView1_CellClick", null, null);
                // "3" is padded to 00003, which already exists, so no new report is expected from
                // this entry.
                type("3");
                // "7" is padded to 00007, which is new, and becomes the current report. Its row is
                // kept in report for the patient checks below.
                type("7");
                DataRow report = Ui.Get<DataRow>(frm, "drCurrentReport");
                Assert.Equal("00007", report["ZCheckNumber"].ToString());
                type("2");
                Assert.Equal("00002", Ui.Get<DataRow>(frm, "drCurrentReport")["ZCheckNumber"].ToString());
                // The four numbers appear once each after sorting; typing 3 and 2 made no
                // duplicates.
                Assert.Equal(new[] { "00001", "00002", "00003", "00007" }, Ui.Get<DataSet>(frm, "dsReport").Tables[0].Rows.Cast<DataRow>().Select(r => r["ZCheckNumber"].ToString()).OrderBy(n => n));

                // The patient lookup is done on report 00007.
                type("7");
                id.Text = patient;
                Ui.Invoke(frm, "txtPatientID_KeyDown", id, new KeyEventArgs(Keys.Return));
                Assert.Equal("李四", Ui.Get<TextBox>(frm, "txtPatientName").Text);
                // Focus leaves the patient boxes and messages are pumped so the bound fields are
                // written back to the 00007 row before it is read.
                Ui.Get<TextBox>(frm, "txtInNum").Focus();
                Application.DoEvents();
                Assert.Equal(new[] { patient, "李四", "女", "12", "床12" }, new[] { "ZPatientID", "ZPatientName", "ZSex", "ZAge", "ZBedNo" }.Select(c => report[c].ToString()));
            });
            // The database holds each number exactly once for this instrument.
            foreach (string n in new[] { "00001", "00002", "00003", "00007" })
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from ZL_Report where ZCheckInsID=@p0 and ZCheckNumber=@p1", lab[2], n)));
        }

        /// <summary>自动刷新加入解码程序新建的报告; 添加仪器结果: 本样本号的仪器结果进入报告; 没有仪器结果时提示</summary>
        [Fact]
        public void AddInstrumentResults_FillReport()
        {
            string[] lab = NewLab();
            string id = NewReport(lab, "00001", "");
            // ZResultID '00001' matches the sample number of the blank report, and ZInsID ties the
            // row to this lab's instrument.
            string ins = Db.Scalar("begin insert into ZL_InsResult (ZInsID, ZResultID, ZDateTime, ZValidity, ZType, ZFlag, ZCdate) values (@p0, '00001', @p1, 1, '常规', 0, @p1) "
                + "select ZInsResultID from ZL_InsResult where ZInsResultID=@@IDENTITY end", lab[2], DateTime.Now.ToString()).ToString();
            // The detail row's code GLU matches the item's code, and its value 6.6 is what the
            // report should receive.
            Db.Scalar("insert into ZL_InsResult_Detailed (ZInsResultID, ZItemCode, ZValue, ZStatus) values (@p0, 'GLU', '6.6', 1)", ins);
            using (var ini = new IniScope())
            {
                ini.Set("自动刷新", "刷新报告", "1");
                WithCheckReport(lab, (ui, frm) =>
                {
                    // Report 00003 is created after the window has opened, with ZExt1 set to '0'.
                    // The list is checked right after timer1_Tick runs.
                    Db.Scalar("update ZL_Report set ZExt1='0' where ZReportID=@p0", NewReport(lab, "00003", "1.0"));
                    Ui.Invoke(frm, "timer1_Tick", null, EventArgs.Empty);
                    Assert.Contains("00003", Ui.Get<DataSet>(frm, "dsReport").Tables[0].Rows.Cast<DataRow>().Select(r => r["ZCheckNumber"].ToString()));

                    Ui.Invoke(frm, "tsbAddResult_Click", null, EventArgs.Empty);
                    // Only result rows whose ZResultStatus is not 0 are read.
                    Assert.Equal("6.6", Db.Scalar("select ZResult from ZL_Report_Result where ZReportID=@p0 and ZResultStatus<>0", id).ToString());

                    // Sample number 2 has no ZL_InsResult row, so adding instrument results must
                    // be refused.
                    Ui.Invoke(frm, "ValidyNumber", "2");
                    Ui.Invoke(frm, "tsbAddResult_Click", null, EventArgs.Empty);
                    Assert.Equal("未接收到仪器结果，请确认！", ui.Messages.Last());
                });
            }
        }

        /// <summary>快捷码变为常用结果, 默认结果, 双击选常用结果, 添加项目, 添加组合, 删除项目; 删除项目后计算项目照常算出</summary>
        [Fact]
        public void ResultEditing_CommonResults_AddAndDeleteItems()
        {
            string[] lab = NewLab();
            NewReport(lab, "00001", "1");
            // Shortcut code '1' names 阴性 and code '2' names 阳性. Only 阳性 is marked ZDefault '1',
            // and the report's result '1' is the shortcut code.
            Db.Scalar("insert into ZL_CommonResult (ZItemID, ZCode, ZName, ZDefault) values (@p0, '1', '阴性', '0')", lab[3]);
            Db.Scalar("insert into ZL_CommonResult (ZItemID, ZCode, ZName, ZDefault) values (@p0, '2', '阳性', '1')", lab[3]);
            string alt = Db.Scalar("begin insert into ZL_ItemInfo (ZItemName, ZItemCode, ZItemNumber, ZItemInstr, ZValidity) values ('ALT', 'ALT', 2, @p0, 1) "
                + "select ZItemID from ZL_ItemInfo where ZItemID=@@IDENTITY end", lab[2]).ToString();
            string ast = Db.Scalar("begin insert into ZL_ItemInfo (ZItemName, ZItemCode, ZItemNumber, ZItemInstr, ZValidity) values ('AST', 'AST', 3, @p0, 1) "
                + "select ZItemID from ZL_ItemInfo where ZItemID=@@IDENTITY end", lab[2]).ToString();
            // Group 肝功 holds only AST, so adding the group adds AST while ALT comes from the
            // add-item dialog.
            string group = Db.Scalar("begin insert into ZL_ItemGroup (ZGroupName, ZCheckSort) values ('肝功', @p0) select ZGroupID from ZL_ItemGroup where ZGroupID=@@IDENTITY end", lab[4]).ToString();
            Db.Scalar("insert into ZL_ItemGroupDetail (ZGroupID, ZItemID) values (@p0, @p1)", group, ast);
            string ratio = Db.Scalar("begin insert into ZL_ItemInfo (ZItemName, ZItemCode, ZItemNumber, ZItemInstr, ZValidity) values ('AST/ALT', 'AAR', 4, @p0, 1) "
                + "select ZItemID from ZL_ItemInfo where ZItemID=@@IDENTITY end", lab[2]).ToString();
            // The calculated item AST/ALT uses formula A/B with A = AST and B = ALT.
            Db.Scalar("insert into ZL_CalItem (ZItemInstr, ZItem, ZItemA, ZItemB, ZFormula) values (@p0, @p1, @p2, @p3, 'A/B')", lab[2], ratio, ast, alt);
            WithCheckReport(lab, (ui, frm) =>
            {
                var grid = Ui.Get<DataGridView>(frm, "dgvResult");
                Func<string, DataRow> row = name => Ui.Get<DataSet>(frm, "dsCurrentResult").Tables[0].Rows.Cast<DataRow>().First(r => r.RowState != DataRowState.Deleted && r["ZItemName"].ToString() == name);
                grid.CurrentCell = grid.Rows[0].Cells["Column6"];
                // The private enterkey field is set through reflection before CellEndEdit is
                // invoked, and the shortcut '1' is then expected to become 阴性.
                frm.GetType().GetField("enterkey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(frm, true);
                Ui.Invoke(frm, "dgvResult_CellEndEdit", null, null);
                Assert.Equal("阴性", row("GLU")["ZResult"]);

                Ui.Invoke(frm, "项目默认结果ToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("阳性", row("GLU")["ZResult"]);

                // CommonResultFrm gets 阴性. Any form with a CheckedListBox gets 肝功 when it is
                // AddItemGroup and ALT otherwise. All other forms are left alone.
                using (new Ui(f =>
                {
                    var lb = f.Controls.OfType<ListBox>().FirstOrDefault();
                    if (f.GetType().Name == "CommonResultFrm") { lb.SelectedItem = "阴性"; Ui.Find<Button>(f, "btnOK").PerformClick(); return true; }
                    var clb = f.Controls.OfType<CheckedListBox>().FirstOrDefault();
                    if (clb == null) return false;
                    clb.SetItemChecked(clb.Items.IndexOf(f.GetType().Name == "AddItemGroup" ? "肝功" : "ALT"), true);
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                    return true;
                }))
                {
                    Ui.Invoke(frm, "dgvResult_CellMouseDoubleClick", null, null);
                    Assert.Equal("阴性", row("GLU")["ZResult"]);
                    Ui.Invoke(frm, "tsbAddItem_Click", null, EventArgs.Empty);
                    Ui.Invoke(frm, "tsbAddItemGroup_Click", null, EventArgs.Empty);
                }
                Assert.Equal(alt, row("ALT")["ZitemID"].ToString());
                Assert.Equal(ast, row("AST")["ZitemID"].ToString());

                grid.ClearSelection();
                grid.Rows.Cast<DataGridViewRow>().First(r => ((DataRowView)r.DataBoundItem)["ZItemName"].ToString() == "GLU").Cells["Column6"].Selected = true;
                Ui.Invoke(frm, "删除项目ToolStripMenuItem_Click", null, EventArgs.Empty);
                // Once GLU is deleted, no non-deleted GLU row is left, so First throws
                // InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => row("GLU"));

                row("AST")["ZResult"] = "60";
                row("ALT")["ZResult"] = "30";
                // 60 / 30 gives 2, which the calculated item shows as 2.00 even with GLU gone.
                Ui.Invoke(frm, "dgvResult_CellValueChanged", null, new DataGridViewCellEventArgs(3, 0));
                Assert.Equal("2.00", row("AST/ALT")["ZResult"]);
            });
        }

        /// <summary>历史结果, HIS 申请项目 (ini 启用时), 重新获取项目信息, 删除报告 (状态 142) 后无错误地显示下一张</summary>
        [Fact]
        public void History_HisItems_Reload_DeleteReport()
        {
            string[] lab = NewLab();
            string first = NewReport(lab, "00001", "5.0"), second = NewReport(lab, "00002", "6.0");
            NewReport(lab, "00003", "7.0");
            string pid = "H" + lab[0];
            // Only the first two reports share the patient ID, so history comparison is expected
            // to list two reports.
            Db.Scalar("update ZL_Report set ZPatientID=@p0 where ZReportID in (@p1, @p2)", pid, first, second);
            // Giving the second report sex 女 and age 40 lets the check after deletion show that
            // its own data was loaded into the text boxes.
            Db.Scalar("update ZL_Report set ZSex='女', ZAge='40' where ZReportID=@p0", second);
            string app = Db.Scalar("begin insert into ZL_AppGroup (ZGroupID, ZAppGroupName, ZAppPatientID) values ('1', '血糖', @p0) select ZAppGroupID from ZL_AppGroup where ZAppGroupID=@@IDENTITY end", pid).ToString();
            Db.Scalar("insert into ZL_AppItem (ZApplyGroupID, ZItemID, ZItemName) values (@p0, @p1, 'GLU')", app, lab[3]);
            // history stays -1 if HistoryResultFrm never appears, and the assertion then fails.
            int history = -1;
            using (var ini = new IniScope())
            {
                ini.Set("是否查询HIS申请项目", "IsHisApplyItem", "1");
                WithCheckReport(lab, (ui, frm) =>
                {
                    using (new Ui(f =>
                    {
                        if (f.GetType().Name != "HistoryResultFrm") return false;
                        history = Ui.Find<DataGridView>(f, "dgvReport").Rows.Count;
                        f.Close();
                        return true;
                    }))
                    {
                        Ui.Invoke(frm, "历史结果比对ToolStripMenuItem_Click", null, EventArgs.Empty);
                    }
                    Assert.Equal(2, history);

                    Ui.Invoke(frm, "tsbSearchApplyItem_Click", null, EventArgs.Empty);
                    // First throws if no ShowHisItem window is open.
                    Form his = Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == "ShowHisItem");
                    Assert.Equal("GLU", ((DataTable)Ui.Find<DataGridView>(his, "dgvItem").DataSource).Rows[0]["ZItemName"]);
                    his.Close();

                    Ui.Invoke(frm, "tsbSetIteminfo_Click", null, EventArgs.Empty);
                    Assert.StartsWith("重新获取修改过的项目信息", ui.Messages.Last());

                    // Only messages shown during the delete are compared, and the confirmation
                    // must be the only one.
                    int shown = ui.Messages.Count;
                    Ui.Invoke(frm, "tsbDelete_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { "确认删除  编号为 00001 的报告单吗" }, ui.Messages.Skip(shown));
                    Assert.Equal("00002", Ui.Get<DataRow>(frm, "drCurrentReport")["ZCheckNumber"].ToString());
                    Assert.Equal(new[] { "00002", "40" }, new[] { "txtSampleSerialNumber", "txtAge" }.Select(t => Ui.Get<TextBox>(frm, t).Text));
                });
            }
            // The deleted report is marked 142, while the report shown next keeps 140.
            Assert.Equal("142", Db.Scalar("select ZReportStatus from ZL_Report where ZReportID=@p0", first).ToString());
            Assert.Equal("140", Db.Scalar("select ZReportStatus from ZL_Report where ZReportID=@p0", second).ToString());
        }

        /// <summary>切换仪器后报告列表为该仪器的报告, 下拉框重新绑定不报错</summary>
        [Fact]
        public void SwitchingInstrument_ReloadsReports()
        {
            string[] lab = NewLab();
            NewReport(lab, "00001", "5.0");
            // The copy keeps the user, department, item and category and swaps in a second
            // instrument, so NewReport places 00009 on that instrument.
            string[] other = (string[])lab.Clone();
            other[2] = Db.Scalar("begin insert into ZL_InstrInfo (ZName, ZGraph, ZDeptID, ZDefSample, ZStatus, ZCheckSort, ZOpenD, ZOpenP) values (@p0, 0, @p1, '', 1, @p2, 0, 0) "
                + "select ZInstrID from ZL_InstrInfo where ZInstrID=@@IDENTITY end", "仪器B" + lab[0], lab[1], lab[4]).ToString();
            NewReport(other, "00009", "1.0");
            // Both instrument IDs are passed joined by '|'.
            WithCheckReport(lab, (ui, frm) =>
            {
                Func<string[]> numbers = () => Ui.Get<DataSet>(frm, "dsReport").Tables[0].Rows.Cast<DataRow>().Select(r => r["ZCheckNumber"].ToString()).ToArray();
                Assert.Equal(new[] { "00001" }, numbers());
                // Setting SelectedValue to the other instrument must swap the list to its single
                // report.
                Ui.Get<ComboBox>(frm, "comboxInstr").SelectedValue = other[2];
                Assert.Equal(new[] { "00009" }, numbers());
                Assert.DoesNotContain(ui.Messages, m => m.StartsWith("System.ArgumentException"));
            }, lab[2] + "|" + other[2]);
        }

        /// <summary>仪器接口 (ZOpenD=1): 打开报告时启动仪器目录中的解码程序; 重启仪器接口 再启动一个 (Mono 下按名称找不到运行中的那个)</summary>
        [Fact]
        public void InstrumentInterface_StartsDecoderInItsFolder()
        {
            string[] lab = NewLab();
            // The decoder path is quoted as a whole so that pgrep and pkill match the full command
            // line.
            string dir = DecodeTests.InstrumentFolder(lab), decoder = "\"" + dir + "/ZL_DataDecode.exe\"";
            // pgrep -fc prints how many processes have a command line matching the decoder path.
            Func<int> decoders = () =>
            {
                var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pgrep", "-fc " + decoder) { UseShellExecute = false, RedirectStandardOutput = true });
                string count = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return int.Parse(count.Trim());
            };
            Db.Scalar("update ZL_InstrInfo set ZOpenD=1 where ZInstrID=@p0", lab[2]);
            // The framed message, sample 1 with GLU 5.6 at the current time, is queued before the
            // window opens. The decoder started by the form is expected to turn it into one
            // report.
            DecodeTests.Receive(dir, "\x02" + "1|" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "|GLU=5.6\x03");
            try
            {
                WithCheckReport(lab, (ui, frm) =>
                {
                    Assert.True(DecodeTests.WaitFor(() => DecodeTests.Count("select count(*) from ZL_Report where ZCheckInsID=@p0", lab[2]) == 1));
                    // Restarting the interface is expected to leave two decoder processes running.
                    Ui.Invoke(frm, "toolStripButton1_Click", null, EventArgs.Empty);
                    Assert.True(DecodeTests.WaitFor(() => decoders() == 2));
                });
            }
            finally
            {
                // The finally block kills every decoder matching the path, even when an assertion
                // has failed.
                System.Diagnostics.Process.Start("pkill", "-f " + decoder).WaitForExit();
                System.Threading.Thread.Sleep(500);
            }
        }
    }
}

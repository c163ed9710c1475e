/*
 * Exercises the TorneBex CheckSetting window that the check report's button opens: plate layouts
 * and templates, reading OD values over a serial port, grading wells by item formulas, and sending
 * runs to instrument results. Each test builds a lab with CheckReportTests.NewLab plus items that
 * carry ZALNOREN parameters, works inside CheckReportTests.WithCheckReport, and opens CheckSetting
 * through OpenCheckSetting. There a Ui handler runs the checks and then closes the form.
 * WithReader points ZymaseSetting.txt at a port, by default a socat pseudo-terminal fed by a
 * script holding an 8×12 plate, and restores the file afterwards. Database results are checked
 * through Db once the window has closed.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LIS.Tests
{
    /// <summary>酶标仪插件 TorneBex: 检验报告的酶标仪按钮打开 CheckSetting</summary>
    public class ZalnorenTests
    {
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>NewLab 的仪器加酶标仪项目 HBsAg (接口码即其项目ID); 返回 {登录名, 科室, 仪器, 项目, 检验类别}</summary>
        private static string[] NewZalnorenLab()
        {
            // NewLab returns {login, dept, instrument, item, category}. Index 3 is replaced with
            // the HBsAg ID, so lab[3] refers to the ZALNOREN item from here on.
            string[] lab = CheckReportTests.NewLab();
            lab[3] = AddItem(lab, "HBsAg", "A > NC*2.1");
            return lab;
        }

        private static string AddItem(string[] lab, string name, string posFormula, string weakFormula = "A > NC*1.5")
        {
            // @p0 is the instrument ID and @p1 the name, which also serves as the item code.
            // ZInterface is set to the item's own ID in a second statement because that ID exists
            // only after the insert. The cutoff formula stays fixed at NC*2.1 for every item.
            string item = Db.Scalar("begin insert into ZL_ItemInfo (ZItemName, ZItemCode, ZItemNumber, ZItemInstr, ZValidity, ZDataType) values (@p1, @p1, 2, @p0, 1, '131') "
                + "select ZItemID from ZL_ItemInfo where ZItemID=@@IDENTITY end", lab[2], name).ToString();
            Db.Scalar("update ZL_ItemInfo set ZInterface=ZItemID where ZItemID=@p0", item);
            Db.Scalar("insert into ZL_ZALNORENItemParameter (ZItemID, ZPosFormula, ZWeakPosFormula, ZCuttofFormula) values (@p0, @p1, @p2, 'NC*2.1')", item, posFormula, weakFormula);
            return item;
        }

        /// <summary>点检验报告的酶标仪按钮, 在打开的 CheckSetting 上执行 test 后关闭它</summary>
        private static void OpenCheckSetting(Form report, Action<Form> test)
        {
            // Exceptions inside the handler are stored in error and rethrown after the Ui is
            // disposed. The opened flag keeps the handler from acting on a second CheckSetting,
            // and the final assert fails if the window never appeared.
            Exception error = null;
            bool opened = false;
            using (new Ui(f =>
            {
                if (opened || f.GetType().FullName != "TorneBex.CheckSetting") return false;
                opened = true;
                try { test(f); } catch (Exception ex) { error = ex; }
                f.Close();
                return true;
            }))
            {
                // The click runs inside the using block so the Ui timers are already ticking while
                // the window is shown and the test runs.
                Ui.Invoke(report, "tsbZALNOREN_Click", null, EventArgs.Empty);
            }
            if (error != null) throw new Exception("CheckSetting", error);
            Assert.True(opened);
        }

        /// <summary>ZymaseSetting.txt 的串口改为 port, 没有时为酶标仪替身 (socat 伪终端) 以 od 作答; 然后执行 test</summary>
        private static void WithReader(Func<int, int, double> od, Action test, string port = null)
        {
            // The original text is read before anything changes. The finally block writes it back
            // and kills the reader even when the test fails.
            string setting = Bin + "ZymaseSetting.txt", saved = File.ReadAllText(setting);
            Process reader = null;
            try
            {
                if (port == null)
                {
                    string plate = Path.GetTempFileName();
                    // The plate file holds 8 lines of 12 values, each od(r, c) formatted as 0.000.
                    // For example, od = r + c/100 gives 7.110 at row 7, column 11.
                    File.WriteAllLines(plate, Enumerable.Range(0, 8).Select(r => string.Join(" ", Enumerable.Range(0, 12).Select(c => od(r, c).ToString("0.000")))));
                    // The unique temp path becomes the link to socat's pseudo-terminal, which runs
                    // the reader script on the plate file. The loop waits at most 50 × 100 ms = 5
                    // s for the link to appear.
                    port = Path.GetTempPath() + "ttyZymase" + Guid.NewGuid().ToString("N");
                    reader = Process.Start(new ProcessStartInfo("socat", "PTY,link=" + port + ",raw,echo=0 EXEC:\"bash " + Bin + "stubs/ZymaseReader/ZymaseReader.sh " + plate + "\"") { UseShellExecute = false });
                    for (int i = 0; i < 50 && !File.Exists(port); i++) System.Threading.Thread.Sleep(100);
                }
                // Only the literal PortName=/tmp/ttyZymase text is replaced; a setting file
                // without it is written back unchanged.
                File.WriteAllText(setting, saved.Replace("PortName=/tmp/ttyZymase", "PortName=" + port));
                test();
            }
            finally
            {
                reader?.Kill();
                File.WriteAllText(setting, saved);
            }
        }

        /// <summary>读板: 酶标仪控制窗口读完自行关闭; 出错时它留着, 由用户 (closeControl) 关闭</summary>
        private static void Read(Form f, bool closeControl = false)
        {
            // With closeControl the handler closes the ZymaseImmuneCountrolForm that stays open
            // after a read error. Otherwise it handles nothing, and the control window has to
            // close by itself.
            using (new Ui(c => { if (!closeControl || c.GetType().Name != "ZymaseImmuneCountrolForm") return false; c.Close(); return true; }))
            {
                Ui.Invoke(f, "btnRead_Click", null, EventArgs.Empty);
            }
        }

        private static void Click(Form f, int row, int col)
        {
            // DataGridViewCellEventArgs takes (column, row), the reverse of Click's parameter
            // order.
            Ui.Invoke(f, "dgvPlate_CellClick", null, new DataGridViewCellEventArgs(col, row));
        }

        private static string[][] Plate(Form f)
        {
            // Cell values are read as strings, so an empty well comes back as null.
            return Ui.Get<DataGridView>(f, "dgvPlate").Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray()).ToArray();
        }

        /// <summary>项目列表; 按类型累加样本号; 保存为模板, 重新打开后载入 (接着各类型最大的号), 删除后消失, 同一窗口删除后再存的也能删除</summary>
        [Fact]
        public void Templates_SavedLoadedDeleted_SampleNumbersByType()
        {
            string[] lab = NewZalnorenLab();
            string name = "模板" + lab[0], id = null;
            CheckReportTests.WithCheckReport(lab, (ui, report) =>
            {
                OpenCheckSetting(report, f =>
                {
                    Assert.Equal(new[] { "HBsAg" }, Ui.Get<ComboBox>(f, "cboItem").Items.Cast<object>().Select(i => Ui.Get<ComboBox>(f, "cboItem").GetItemText(i)));
                    ComboBox sort = Ui.Get<ComboBox>(f, "cboSampleSort");
                    // NC wells stay plain "NC", while S and QC wells are numbered separately: S
                    // continues S1, S2, S3, S4 across the QC well, and QC becomes QC1. Clicking
                    // (7, 11) twice leaves that well empty again.
                    sort.SelectedItem = "NC"; Click(f, 0, 0); Click(f, 1, 0);
                    sort.SelectedItem = "S"; Click(f, 2, 0); Click(f, 3, 0);
                    sort.SelectedItem = "QC"; Click(f, 4, 0);
                    sort.SelectedItem = "S"; Click(f, 5, 0); Click(f, 0, 1);
                    Click(f, 7, 11); Click(f, 7, 11);
                    Assert.Equal(new[] { "NC", "NC", "S1", "S2", "QC1", "S3", null, null }, Plate(f).Select(r => r[0]));
                    Assert.Equal("S4", Plate(f)[0][1]);
                    Assert.Null(Plate(f)[7][11]);
                    Ui.Get<TextBox>(f, "txtTemplateName").Text = name;
                    Ui.Invoke(f, "btnSaveTemplate_Click", null, EventArgs.Empty);
                });
                id = Db.Scalar("select ZID from ZL_ZALNORENTemplate where ZTemplateName=@p0", name).ToString();
                // Seven detail rows match the seven filled wells: two NC, four S and one QC.
                Assert.Equal(7, Convert.ToInt32(Db.Scalar("select count(*) from ZL_ZALNORENTemplate_Detail where ZTemplateID=@p0", id)));
                OpenCheckSetting(report, f =>
                {
                    ComboBox templates = Ui.Get<ComboBox>(f, "cboTemplate");
                    templates.SelectedIndex = templates.FindStringExact(name);
                    Ui.Invoke(f, "btnLoadTemplate_Click", null, EventArgs.Empty);
                    // After loading, the next S click continues at S5 because the highest S number
                    // loaded is S4.
                    Assert.Equal(new[] { "NC", "NC", "S1", "S2", "QC1", "S3", null, null }, Plate(f).Select(r => r[0]));
                    Click(f, 0, 2);
                    Assert.Equal("S5", Plate(f)[0][2]);
                    // The window deletes the loaded template, then saves a second one under
                    // name+"B" and deletes that too. The counts after the run require both names
                    // and the first template's details to be gone.
                    Ui.Invoke(f, "btnDelTemplate_Click", null, EventArgs.Empty);
                    Ui.Get<TextBox>(f, "txtTemplateName").Text = name + "B";
                    Ui.Invoke(f, "btnSaveTemplate_Click", null, EventArgs.Empty);
                    Ui.Invoke(f, "btnDelTemplate_Click", null, EventArgs.Empty);
                });
                OpenCheckSetting(report, f => Assert.Equal(-1, Ui.Get<ComboBox>(f, "cboTemplate").FindStringExact(name)));
            });
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from ZL_ZALNORENTemplate where ZTemplateName in (@p0, @p1)", name, name + "B")));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from ZL_ZALNORENTemplate_Detail where ZTemplateID=@p0", id)));
        }

        /// <summary>不存在的串口提示打开串口错误; 经串口读入酶标仪的 96 个 OD</summary>
        [Fact]
        public void ReadPlate_BringsReadersODs_MissingPortShowsError()
        {
            string[] lab = NewZalnorenLab();
            CheckReportTests.WithCheckReport(lab, (ui, report) =>
            {
                // A port is given, so no reader process starts and od is never used. Read closes
                // the control window left open by the error, the last message must report a
                // failure to open the serial port, and no OD table may be bound.
                WithReader(null, () => OpenCheckSetting(report, f =>
                {
                    Read(f, true);
                    Assert.StartsWith("打开串口错误", ui.Messages.Last());
                    Assert.Null(Ui.Get<DataGridView>(f, "dgvOD").DataSource);
                }), "/nonexistent/tty");
                // od = r + c/100 gives 7.11 at row 7, column 11 and 0.05 at row 0, column 5.
                WithReader((r, c) => r + c / 100.0, () => OpenCheckSetting(report, f =>
                {
                    Read(f);
                    DataTable od = (DataTable)Ui.Get<DataGridView>(f, "dgvOD").DataSource;
                    Assert.Equal(8, od.Rows.Count);
                    Assert.Equal(7.11, Convert.ToDouble(od.Rows[7][11]));
                    Assert.Equal(0.05, Convert.ToDouble(od.Rows[0][5]));
                }));
            });
        }

        /// <summary>各孔按项目公式与 NC/PC 均值判定, 保存测试及各孔; "<" 公式的弱阳性孔不因阳性判定未中而成阴性; 公式段数不对或无法计算的项目判为 error</summary>
        [Fact]
        public void Grading_ByFormulas_SavesRunAndWells()
        {
            string[] lab = NewZalnorenLab();
            AddItem(lab, "HCV", "A >NC*2.1");
            AddItem(lab, "HBeAb", "A < NC*0.3", "A < NC*0.5");
            AddItem(lab, "HAV", "A > NC*/2.1");
            // Only column 0 has values. Rows 0–1 are NC with a mean of 0.06, row 2 is PC at 1.5,
            // and rows 3–7 are S wells at 0.5, 0.1, 0.05, 0.01 and 0.025.
            double[] column = { 0.05, 0.07, 1.5, 0.5, 0.1, 0.05, 0.01, 0.025 };
            CheckReportTests.WithCheckReport(lab, (ui, report) => WithReader((r, c) => c == 0 ? column[r] : 0, () => OpenCheckSetting(report, f =>
            {
                ComboBox sort = Ui.Get<ComboBox>(f, "cboSampleSort");
                sort.SelectedItem = "NC"; Click(f, 0, 0); Click(f, 1, 0);
                sort.SelectedItem = "PC"; Click(f, 2, 0);
                sort.SelectedItem = "S"; for (int r = 3; r < 8; r++) Click(f, r, 0);
                Read(f);
                DataTable wells = (DataTable)Ui.Get<DataGridView>(f, "dgvWells").DataSource;
                // For HBsAg a well is positive when A > 0.06×2.1 = 0.126 and weak when A >
                // 0.06×1.5 = 0.09. So 0.5 is positive, 0.1 is weak, and 0.05, 0.01 and 0.025 are
                // negative.
                Assert.Equal(new[] { "(+)阳性", "(±)弱阳性", "(-)阴性", "(-)阴性", "(-)阴性" }, wells.Select("类型='S'").Select(w => w["结果"].ToString()));
                Ui.Invoke(f, "btnSave_Click", null, EventArgs.Empty);
                Assert.Equal("保存成功", ui.Messages.Last());

                ComboBox items = Ui.Get<ComboBox>(f, "cboItem");
                items.SelectedIndex = items.FindStringExact("HBeAb");
                Read(f);
                wells = (DataTable)Ui.Get<DataGridView>(f, "dgvWells").DataSource;
                // For HBeAb a well is positive when A < 0.06×0.3 = 0.018 and weak when A <
                // 0.06×0.5 = 0.03. 0.01 is positive, and 0.025 fails the positive test but is
                // still weak rather than negative.
                Assert.Equal(new[] { "(-)阴性", "(-)阴性", "(-)阴性", "(+)阳性", "(±)弱阳性" }, wells.Select("类型='S'").Select(w => w["结果"].ToString()));

                foreach (string name in new[] { "HCV", "HAV" })
                {
                    items.SelectedIndex = items.FindStringExact(name);
                    Read(f);
                    wells = (DataTable)Ui.Get<DataGridView>(f, "dgvWells").DataSource;
                    Assert.All(wells.Rows.Cast<DataRow>(), w => Assert.Equal("error", w["结果"]));
                }
            })));
            // The saved run is found by NC 0.06, PC 1.5 and cutoff 0.126 = 0.06×2.1. Its eight
            // details are the eight column-0 wells, and S2 (OD 0.1) must be stored as weak.
            string run = Db.Scalar("select ZMBYResultID from ZL_ZALNORENResult where ZInstrID=@p0 and ZItemID=@p1 and ZNC='0.06' and ZPC='1.5' and ZCuttof='0.126'", lab[2], lab[3]).ToString();
            Assert.Equal(8, Convert.ToInt32(Db.Scalar("select count(*) from ZL_MBYresult_detail where ZResultID=@p0", run)));
            Assert.Equal("(±)弱阳性", Db.Scalar("select ZResult from ZL_MBYresult_detail where ZResultID=@p0 and ZType='S' and ZSampleCode='2' and ZOD='0.1'", run));
        }

        /// <summary>按日期查询测试及其孔; 发送后 S 与 QC 孔成为仪器结果 (OD 与 cutoff 各在其列), 检验报告的添加仪器结果取到它</summary>
        [Fact]
        public void Runs_ListedByDate_SentToInstrumentResults()
        {
            string[] lab = NewZalnorenLab();
            string report = CheckReportTests.NewReport(lab, "00001", "");
            // Each run is inserted with its timestamp formatted as text, and the new ZMBYResultID
            // is returned.
            Func<DateTime, string> newRun = day => Db.Scalar("begin insert into ZL_ZALNORENResult (ZInstrID, ZItemID, ZNC, ZPC, ZCuttof, ZDateTime) values (@p0, @p1, '0.06', '1.5', '0.126', @p2) "
                + "select ZMBYResultID from ZL_ZALNORENResult where ZMBYResultID=@@IDENTITY end", lab[2], lab[3], day.ToString("yyyy-MM-dd HH:mm:ss")).ToString();
            // The run three days back lies before the query start and must not be listed.
            newRun(DateTime.Now.AddDays(-3));
            string run = newRun(DateTime.Now);
            // Three wells are added to today's run: S code 1, QC code 2 and an NC without a code.
            // Only the S and QC wells are expected to be sent.
            foreach (string[] w in new[] { new[] { "1", "S", "(+)阳性", "0.5" }, new[] { "2", "QC", "(-)阴性", "0.252" }, new[] { "", "NC", "(-)阴性", "0.06" } })
                Db.Scalar("insert into ZL_MBYresult_detail (ZResultID, ZSampleCode, ZType, ZResult, ZOD, ZCuttof) values (@p0, @p1, @p2, @p3, @p4, '0.126')", run, w[0], w[1], w[2], w[3]);
            CheckReportTests.WithCheckReport(lab, (ui, frm) =>
            {
                OpenCheckSetting(frm, f =>
                {
                    // The start date is moved to yesterday, so only today's run is listed, and its
                    // wells grid shows all three wells.
                    Ui.Get<DateTimePicker>(f, "dtpStart").Value = DateTime.Today.AddDays(-1);
                    Ui.Invoke(f, "btnQuery_Click", null, EventArgs.Empty);
                    DataGridView tasks = Ui.Get<DataGridView>(f, "dgvTask");
                    Assert.Equal(new[] { run }, ((DataTable)tasks.DataSource).Rows.Cast<DataRow>().Select(r => r["ZMBYResultID"].ToString()));
                    Assert.Equal(3, ((DataTable)Ui.Get<DataGridView>(f, "dgvTaskWells").DataSource).Rows.Count);
                    Ui.Invoke(f, "btnSend_Click", null, EventArgs.Empty);
                    Assert.Equal("已发送 2 个结果", ui.Messages.Last());
                });
                // The QC well with code 2 must appear as the quality-control instrument result
                // 00002. The S well with code 1 must appear as 00001, with its OD and cutoff in
                // their own columns.
                Assert.Equal("2", Db.Scalar("select d.ZValue from ZL_InsResult_Detailed d inner join ZL_InsResult r on d.ZInsResultID=r.ZInsResultID where r.ZInsID=@p0 and r.ZResultID='00002' and r.ZType='质控'", lab[2]).ToString());
                Assert.Equal(1, DecodeTests.Count("select count(*) from ZL_InsResult_Detailed d inner join ZL_InsResult r on d.ZInsResultID=r.ZInsResultID where r.ZInsID=@p0 and r.ZResultID='00001' and d.ZOD='0.5' and d.ZCuttof='0.126'", lab[2]));
                // The report was created for sample 00001, so adding instrument results must copy
                // the positive grade into its HBsAg row.
                Ui.Invoke(frm, "tsbAddResult_Click", null, EventArgs.Empty);
                Assert.Equal("(+)阳性", Db.Scalar("select ZResult from ZL_Report_Result where ZReportID=@p0 and ZitemID=@p1", report, lab[3]));
            });
        }
    }
}

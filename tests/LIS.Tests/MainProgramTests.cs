/*
 * Exercises the main program through its real forms. Login builds a callback that drives the login
 * dialog step by step. Each test runs inside Ui.Run with a Ui scope that records the messages
 * shown and supplies queued dialog answers. Tests seed users and ZL_FUNC rows through Db and set
 * tab flags through IniScope, then inspect the main window's status labels, tabs and function
 * trees. The registration test starts a separate license server process and checks the
 * registration string before and after it runs.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZL_LIS_Main;

namespace LIS.Tests
{
    /// <summary>主程序 ZL_LIS_Main: 登录, 主窗口, 选项卡与功能树, 退出确认</summary>
    public class MainProgramTests
    {
        /// <summary>按步骤登录: 空登录名, 错误密码, 正确密码</summary>
        internal static Func<Form, bool> Login(string login, params string[] passwords)
        {
            // step and busy are captured by the returned callback, so each call of Login gives an
            // independent sequence.
            int step = 0;
            bool busy = false;
            return f =>
            {
                var lf = f as Login_Frm;
                // Ignores other forms, calls made while a click is running, and calls made while a
                // message box is open. Each step therefore waits until the previous message is
                // dismissed.
                if (lf == null || busy || Application.OpenForms.Cast<Form>().Any(o => o.GetType().Name == "MessageBoxForm")) return false;
                // Once every step has been tried, the callback returns true.
                if (step > passwords.Length) return true;
                // With more than one password, the first step leaves the name empty and later
                // steps take passwords shifted back by one. For (user, "wrong", "pw"): step 0
                // sends an empty name with "wrong", step 1 sends user with "wrong", step 2 sends
                // user with "pw", and step 3 returns true. With a single password, step 0 sends
                // user with it and step 1 returns true.
                Ui.Find<TextBox>(lf, "txtLogin").Text = step == 0 && passwords.Length > 1 ? "" : login;
                Ui.Find<TextBox>(lf, "txtPassword").Text = passwords[Math.Max(0, step - (passwords.Length > 1 ? 1 : 0))];
                step++;
                // busy blocks re-entry from any calls made while PerformClick is running.
                busy = true;
                Ui.Find<Button>(lf, "btnOK").PerformClick(); busy = false;
                return false;
            };
        }

        /// <summary>登录并打开主窗口 (没有仪器时提示, 关闭确认)</summary>
        [Fact]
        public void Login_RefusesBadInput_ThenShowsMainWindow()
        {
            string[] user = Db.NewUser("普通");
            Ui.Run(() =>
            {
                using (var ui = new Ui(Login(user[0], "wrong", "pw")))
                {
                    var main = new LisMain_Frm();
                    // The three messages match the empty name, the wrong password, and then a new
                    // user's lab having no instrument.
                    Assert.Equal(new[] { "请输入登录名！", "登录名或密码错误！", "未设置仪器,请设置仪器！" }, ui.Messages);
                    Assert.StartsWith(user[0] + "   登录名：" + user[0] + "   登录时间：" + DateTime.Now.ToString("yyyy-MM-dd"), Ui.Get<ToolStripStatusLabel>(main, "tsslPersonInfo").Text);
                    Assert.Equal("   登录部门：科室" + user[0] + "  登录权限：普通", Ui.Get<ToolStripStatusLabel>(main, "tsslDept").Text);
                    Assert.Equal(new GetAndSettIniValue.GetAndSettIniValueClass(IniScope.Path).GetIni("医院名称", "HosPatil"), main.Text);
                    Assert.StartsWith("系统已注册", Ui.Get<ToolStripStatusLabel>(main, "tsslResInfo").Text);

                    // Answering No to the exit confirmation must leave the window open. The answer
                    // is queued before Close because the confirmation appears during it.
                    ui.Answers.Enqueue(DialogResult.No);
                    main.Close();
                    Ui.Wait(() => ui.Messages.Count == 4);
                    Assert.Equal("确认退出LIS吗？", ui.Messages[3]);
                    Assert.False(main.IsDisposed);
                    ui.Answers.Enqueue(DialogResult.Yes);
                    main.Close();
                    Assert.True(Ui.Wait(() => main.IsDisposed));
                }
            });
        }
    
        private static string[] TabTexts(LisMain_Frm main)
        {
            // Tab captions, used to check which tabs the ini flags and user rights kept.
            return Ui.Get<TabControl>(main, "tabFormMain").TabPages.Cast<TabPage>().Select(t => t.Text).ToArray();
        }

        /// <summary>只保留 ini 启用的选项卡, 功能树按 ZL_FUNC 建立, 加载失败的插件提示, 选另一功能时替换并释放原插件窗体, 首次进入主选项卡打开同名功能</summary>
        [Fact]
        public void Tabs_FollowIniAndRights_TreesListFuncRows()
        {
            string[] admin = Db.NewUser("管理员"), plain = Db.NewUser("普通");
            // Function names are prefixed with the admin's login so the tree assertions can ignore
            // rows from other tests.
            string tag = admin[0];
            // Parent 113 rows are inserted out of order (number 2, then 1, then 3 and 4), so the
            // QC tree must sort by ZL_FUNC_Number. The NoSuch rows cannot load, while c and d load
            // a real form.
            Db.Scalar("insert into ZL_FUNC (ZL_FUNC_Name, ZL_FUNC_Parent, ZL_FUNC_Number, ZL_FUNC_DLLName, ZL_FUNC_Parameter, ZL_FUNC_Status) values (@p0, '113', 2, 'NoSuch.dll', 'NoSuch.Frm', 1)", tag + "b");
            Db.Scalar("insert into ZL_FUNC (ZL_FUNC_Name, ZL_FUNC_Parent, ZL_FUNC_Number, ZL_FUNC_DLLName, ZL_FUNC_Parameter, ZL_FUNC_Status) values (@p0, '113', 1, 'NoSuch.dll', 'NoSuch.Frm', 1)", tag + "a");
            Db.Scalar("insert into ZL_FUNC (ZL_FUNC_Name, ZL_FUNC_Parent, ZL_FUNC_Number, ZL_FUNC_DLLName, ZL_FUNC_Parameter, ZL_FUNC_Status) values (@p0, '112', 1, 'NoSuch.dll', 'NoSuch.Frm', 1)", tag + "s");
            foreach (string n in new[] { "c", "d" })
                Db.Scalar("insert into ZL_FUNC (ZL_FUNC_Name, ZL_FUNC_Parent, ZL_FUNC_Number, ZL_FUNC_DLLName, ZL_FUNC_Parameter, ZL_FUNC_Status) values (@p0, '113', @p1, 'ZL_SampleCode.dll', 'ZL_SampleCode.SampleApplyFrm', 1)", tag + n, n == "c" ? 3 : 4);
            // This row has the same name as the report search tab, so its form should open when
            // that tab is first selected.
            Db.Scalar("insert into ZL_FUNC (ZL_FUNC_Name, ZL_FUNC_Parent, ZL_FUNC_Number, ZL_FUNC_DLLName, ZL_FUNC_Parameter, ZL_FUNC_Status) values ('报告查询', '1', 1, 'ZL_SampleCode.dll', 'ZL_SampleCode.SampleApplyFrm', 1)");
            using (var ini = new IniScope())
            {
                // 统计报表 is disabled and 发血 is never set, so both tabs are expected to be missing.
                ini.Set("tabpage", "质控报告", "1");
                ini.Set("tabpage", "统计报表", "0");
                ini.Set("tabpage", "系统设置", "1");
                ini.Set("tabpage", "报告查询", "1");
                Ui.Run(() =>
                {
                    using (var ui = new Ui(Login(admin[0], "pw")))
                    {
                        var main = new LisMain_Frm();
                        string[] tabs = TabTexts(main);
                        Assert.Contains("质控报告", tabs);
                        Assert.Contains("系统设置", tabs);
                        Assert.Contains("报告查询", tabs);
                        Assert.DoesNotContain("统计报表", tabs);
                        Assert.DoesNotContain("发血", tabs);
                        var qc = Ui.Get<TreeView>(main, "treeViewQCFunc");
                        Assert.Equal(new[] { tag + "a", tag + "b", tag + "c", tag + "d" }, qc.Nodes.Cast<TreeNode>().Select(n => n.Text).Where(t => t.StartsWith(tag)));
                        Assert.Contains(tag + "s", Ui.Get<TreeView>(main, "treeViewFunc").Nodes.Cast<TreeNode>().Select(n => n.Text));

                        Ui.Get<TabControl>(main, "tabFormMain").SelectedTab = Ui.Get<TabPage>(main, "tabPageQC");
                        // Lets the tab change be processed before a node in that tab is selected.
                        Application.DoEvents();
                        qc.SelectedNode = qc.Nodes.Cast<TreeNode>().First(n => n.Text == tag + "b");
                        Assert.True(Ui.Wait(() => ui.Messages.Any(m => m.StartsWith("加载程序失败请重试"))));
                        var qcPage = Ui.Get<TabPage>(main, "tabPageQCFunc");
                        // Selecting a loadable function puts exactly one form in the function
                        // page.
                        qc.SelectedNode = qc.Nodes.Cast<TreeNode>().First(n => n.Text == tag + "c");
                        Form first = qcPage.Controls.OfType<Form>().Single();
                        // Switching to d must dispose c's form and put a new one in its place.
                        qc.SelectedNode = qc.Nodes.Cast<TreeNode>().First(n => n.Text == tag + "d");
                        Assert.True(first.IsDisposed);
                        Assert.NotSame(first, qcPage.Controls.OfType<Form>().Single());
                        var report = Ui.Get<TabPage>(main, "tabPageReportSearch");
                        Ui.Get<TabControl>(main, "tabFormMain").SelectedTab = report;
                        Assert.Equal("ZL_SampleCode.SampleApplyFrm", report.Controls.OfType<Form>().Single().GetType().FullName);
                        main.Dispose();
                    }
                    // The same ini enables the settings tab, but the plain user's rights still
                    // hide it.
                    using (var ui = new Ui(Login(plain[0], "pw")))
                    {
                        var main = new LisMain_Frm();
                        Assert.DoesNotContain("系统设置", TabTexts(main));
                        main.Dispose();
                    }
                });
            }
        }

        /// <summary>注册信息: 没有授权服务器时未注册, 授权服务器 (替身) 拒绝时为 1, 从不注册</summary>
        [Fact]
        public void RegisterInfo_IsNeverRegistered()
        {
            // With no license server running, the first field of the registration string is 0.
            var reg = new SystemRegister(new ConnSQL("sa", "lis", "ZL_LIS", SqlServerStandInTests.Server));
            Assert.Equal("0|示例软件有限公司|0", reg.RegisterInfo());
            var p = Process.Start(new ProcessStartInfo("mono", "stubs/LicenseServer/LicenseServer.exe")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            try
            {
                // Reading the first output line waits until the server reports it is running.
                // Asking again then gives 1 in the first field, while the last field stays 0.
                Assert.StartsWith("licence server stand-in registered", p.StandardOutput.ReadLine());
                Assert.Equal("1|示例软件有限公司|0", reg.RegisterInfo());
            }
            finally
            {
                p.Kill();
            }
        }
    }
}

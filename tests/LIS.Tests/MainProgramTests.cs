using System;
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
        private static Func<Form, bool> Login(string login, params string[] passwords)
        {
            int step = 0;
            bool busy = false;
            return f =>
            {
                var lf = f as Login_Frm;
                if (lf == null || busy || Application.OpenForms.Cast<Form>().Any(o => o.GetType().Name == "MessageBoxForm")) return false;
                if (step > passwords.Length) return true;
                Ui.Find<TextBox>(lf, "txtLogin").Text = step == 0 && passwords.Length > 1 ? "" : login;
                Ui.Find<TextBox>(lf, "txtPassword").Text = passwords[Math.Max(0, step - (passwords.Length > 1 ? 1 : 0))];
                step++;
                busy = true;
                Ui.Find<Button>(lf, "btnOK").PerformClick(); busy = false;
                return false;
            };
        }

        /// <summary>J1 登录并打开主窗口 (J3 没有仪器时提示, J4 关闭确认)</summary>
        [Fact]
        public void Login_RefusesBadInput_ThenShowsMainWindow()
        {
            string[] user = Db.NewUser("普通");
            Ui.Run(() =>
            {
                using (var ui = new Ui(Login(user[0], "wrong", "pw")))
                {
                    var main = new LisMain_Frm();
                    Assert.Equal(new[] { "请输入登录名！", "登录名或密码错误！", "未设置仪器,请设置仪器！" }, ui.Messages);
                    Assert.StartsWith(user[0] + "   登录名：" + user[0] + "   登录时间：" + DateTime.Now.ToString("yyyy-MM-dd"), Ui.Get<ToolStripStatusLabel>(main, "tsslPersonInfo").Text);
                    Assert.Equal("   登录部门：科室" + user[0] + "  登录权限：普通", Ui.Get<ToolStripStatusLabel>(main, "tsslDept").Text);
                    Assert.Equal(new GetAndSettIniValue.GetAndSettIniValueClass(IniScope.Path).GetIni("医院名称", "HosPatil"), main.Text);
                    Assert.StartsWith("系统已注册", Ui.Get<ToolStripStatusLabel>(main, "tsslResInfo").Text);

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
    }
}

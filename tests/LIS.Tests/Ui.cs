/*
 * Test helpers for the WinForms LIS program. Ui polls Application.OpenForms on two 50 ms timers.
 * One timer answers message boxes by reading their private fields and logging the text; the other
 * passes each visible, unhandled form to the handlers until one returns true. A Ui created while
 * another is alive shares the outermost one's Messages, Answers and handled set, so nested helpers
 * write one log. Run executes a body on its own STA thread and rethrows its failure, and Get,
 * Invoke and Find reach private fields, methods and child controls by name. Db writes rows to
 * ZL_LIS through SqlClient, and IniScope saves UniEditor.ini and writes it back on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace LIS.Tests
{
    /// <summary>
    /// 测试辅助: 在单独的界面线程上运行窗体, 由定时器应答打开的对话框和提示框
    /// </summary>
    public class Ui : IDisposable
    {
        /// <summary>已出现的提示框文本 (嵌套的 Ui 与最外层的共用, 连同回答和已处理的窗体)</summary>
        public readonly List<string> Messages = outermost?.Messages ?? new List<string>();
        /// <summary>问题提示框依次给出的回答 (没有时回答 Yes)</summary>
        public readonly Queue<DialogResult> Answers = outermost?.Answers ?? new Queue<DialogResult>();
        /// <summary>
        /// Field initializers run before the constructor body, so the shared fields above read the
        /// previous outermost Ui. The first Ui therefore creates new collections and only then
        /// becomes outermost.
        /// </summary>
        private static Ui outermost;
        /// <summary>
        /// Handlers belong to each instance and are not shared, so a nested Ui applies only the
        /// handlers passed to it.
        /// </summary>
        private readonly Func<Form, bool>[] handlers;
        // 两个定时器: 处理窗体时 (可能停在模态对话框里) 另一个仍能应答提示框
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly System.Windows.Forms.Timer formTimer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// The handled set is shared so that a box or form answered by one Ui is not answered again
        /// by another. seen is kept per instance and lists every form this Ui must consider in
        /// Dispose.
        /// </summary>
        private readonly HashSet<Form> handled = outermost?.handled ?? new HashSet<Form>();
        private readonly HashSet<Form> seen = new HashSet<Form>();

        /// <summary>每个 handler 对新打开的窗体调用, 直到某个返回 true (已处理)</summary>
        public Ui(params Func<Form, bool>[] handlers)
        {
            this.handlers = handlers;
            outermost = outermost ?? this;
            timer.Tick += (s, e) => Tick(true);
            formTimer.Tick += (s, e) => Tick(false);
            timer.Start();
            formTimer.Start();
        }

        /// <summary>
        /// Tick(true) deals only with message boxes and Tick(false) only with other forms.
        /// OpenForms is copied with ToList because a handler may close forms while the loop runs.
        /// </summary>
        private void Tick(bool messages)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                seen.Add(f);
                if (f.GetType().Name == "MessageBoxForm")
                {
                    if (!messages) continue;
                    // A box is marked handled before it is answered, because it stays open until
                    // the BeginInvoke runs and would otherwise be logged again on the next tick.
                    if (!f.Visible || handled.Contains(f)) continue;
                    handled.Add(f);
                    Messages.Add(Get<string>(f, "msgbox_text"));
                    var buttons = Get<MessageBoxButtons>(f, "msgbox_buttons");
                    // YesNo and YesNoCancel boxes take the next queued answer, or Yes when the
                    // queue is empty; every other button layout gets OK.
                    DialogResult answer = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel
                        ? (Answers.Count > 0 ? Answers.Dequeue() : DialogResult.Yes) : DialogResult.OK;
                    // 提示框也可能由后台线程弹出 (如检验报告的 startDecode), 那里的按钮不可用: 在它自己的线程上给出结果
                    f.BeginInvoke((Action)(() => f.DialogResult = answer));
                }
                else if (!messages && f.Visible && !handled.Contains(f) && handlers.Any(h => h(f)))
                    handled.Add(f);
            }
        }

        /// <summary>对话框在界面线程上释放 (Mono 由终结器释放带所有者的窗体时会使进程崩溃)</summary>
        public void Dispose()
        {
            // Stopping the timers first keeps them from ticking over forms that are about to be
            // disposed. outermost is cleared only by the Ui that set it, so disposing an inner Ui
            // keeps the sharing intact.
            timer.Dispose();
            formTimer.Dispose();
            if (outermost == this) outermost = null;
            foreach (Form f in seen)
                if (!f.IsDisposed && !f.Visible) f.Dispose();
        }

        /// <summary>在新的界面线程上运行, 异常带回调用线程</summary>
        public static void Run(Action action)
        {
            // The failure is captured in the closure and rethrown on the calling thread as the
            // inner exception. A thread still running after two minutes raises TimeoutException
            // instead.
            Exception error = null;
            var t = new Thread(() => { try { action(); } catch (Exception ex) { error = ex; } });
            // WinForms controls and dialogs need a single-threaded apartment thread.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            if (!t.Join(TimeSpan.FromMinutes(2))) throw new TimeoutException("UI thread did not finish");
            if (error != null) throw new Exception("UI thread failed", error);
        }

        /// <summary>处理消息直到条件成立 (最多 timeoutMs)</summary>
        public static bool Wait(Func<bool> until, int timeoutMs = 10000)
        {
            // Messages are pumped with DoEvents every 20 ms. The result is a final evaluation of
            // until, so a condition met right at the deadline still returns true.
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!until() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
            return until();
        }

        public static T Get<T>(object o, string field)
        {
            // The loop walks up the base types because GetField on a derived type does not return
            // private fields declared in a base class. MissingFieldException is thrown when no
            // type in the chain has the field.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                var fi = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null) return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, field);
        }

        public static void Invoke(object o, string method, params object[] args)
        {
            // Only methods visible through the object's own runtime type are searched; private
            // methods declared in base classes are not found.
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // The search is recursive through all child controls. First throws if no control has
            // the name, and returns the earliest match when several do.
            return (T)parent.Controls.Find(name, true).First();
        }
    }

    /// <summary>测试数据: 经 SqlClient 写入 SQL Server 替身的 ZL_LIS 库</summary>
    public static class Db
    {
        public static SqlConnection Open()
        {
            // The connection targets the ZL_LIS database on the same server used by
            // SqlServerStandInTests.
            var c = new SqlConnection("User ID=sa;Password=lis;Initial Catalog=ZL_LIS;Data Source=" + SqlServerStandInTests.Server);
            c.Open();
            return c;
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (var c = Open())
            using (var cmd = new SqlCommand(sql, c))
            {
                // Values are bound by position as @p0, @p1 and so on, so SQL may repeat a
                // placeholder, as NewUser does with @p0.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>新科室与其中一个用户, 返回 {登录名, 科室ID}</summary>
        public static string[] NewUser(string popedom)
        {
            // A new department is created and named after the random login. The person row then
            // uses the login as both name and login, with that department's name and ID and the
            // given popedom.
            string login = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string dept = Scalar("begin insert into ZL_SYS_Dept (ZDeptName) values (@p0) select ZDeptID from ZL_SYS_Dept where ZDeptID=@@IDENTITY end", "科室" + login).ToString();
            Scalar("insert into ZL_SYS_Person (ZPersonName, ZPersnLogin, ZPassword, ZPersonDept, ZPersonDeptID, ZPopedom) values (@p0, @p0, 'pw', @p1, @p2, @p3)", login, "科室" + login, dept, popedom);
            return new[] { login, dept };
        }
    }

    /// <summary>程序目录中的 UniEditor.ini: 测试改写的值在结束时还原</summary>
    public class IniScope : IDisposable
    {
        public static readonly string Path = AppDomain.CurrentDomain.BaseDirectory + "UniEditor.ini";
        /// <summary>
        /// The snapshot is taken at construction, so the file must already exist. Dispose writes
        /// the whole byte array back, which undoes every Set.
        /// </summary>
        private readonly byte[] saved = File.ReadAllBytes(Path);
        public void Set(string section, string key, string value) { new GetAndSettIniValue.GetAndSettIniValueClass(Path).WriteIni(section, key, value); }
        public void Dispose() { File.WriteAllBytes(Path, saved); }
    }
}

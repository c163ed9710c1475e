/*
 * Drives the check-application tab of LisMain_Frm end to end. The test seeds a patient and two
 * single-item groups through Db, logs in, and ticks only the groups tagged for this run. It saves
 * first for an unknown patient and then for the real one, then checks the database rows and the
 * text the printers wrote under printed/. A second Ui.Run opens the reprint dialog through a form
 * handler, enters an unknown code and then the saved one, and counts how often that sample code
 * appears in the barcode printer's file. IniScope puts UniEditor.ini back after the tab setting is
 * written.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZL_LIS_Main;

namespace LIS.Tests
{
    /// <summary>检验申请插件 ZL_SampleCode, 由主程序的 检验申请 选项卡打开</summary>
    public class SampleCodeTests
    {
        /// <summary>
        /// Reads printed/&lt;printer&gt;.txt under the test base directory. It returns an empty
        /// string while the printer has written nothing, so the Contains and Split checks below
        /// still work before the first print.
        /// </summary>
        private static string Printed(string printer)
        {
            string f = AppDomain.CurrentDomain.BaseDirectory + "printed/" + printer + ".txt";
            return File.Exists(f) ? File.ReadAllText(f) : "";
        }

        /// <summary>为病人保存两个组合, 打印条码与回执; 未知病人不保存. 按条码补打, 未知条码提示</summary>
        [Fact]
        public void ApplyGroups_PrintsBarcodes_AndReprints()
        {
            // NewUser returns {login, dept}. The login is random, so it serves as a tag that makes
            // every inserted name unique and lets later filters pick out only this run's rows.
            string[] user = Db.NewUser("普通");
            string tag = user[0];
            string pid = "P" + tag;
            Db.Scalar("insert into ZL_Patient (ZPatientID, ZName, ZSex) values (@p0, '李四', '女')", pid);
            string[] groups = new string[2];
            for (int i = 0; i < 2; i++)
            {
                // Each batch inserts a row and selects back its new ID through @@IDENTITY in one
                // Scalar call. Group i holds exactly one item, so saving both groups should
                // produce two applied items.
                string item = Db.Scalar("begin insert into ZL_ItemInfo (ZItemName, ZValidity) values (@p0, 1) select ZItemID from ZL_ItemInfo where ZItemID=@@IDENTITY end", "项目" + i + tag).ToString();
                groups[i] = Db.Scalar("begin insert into ZL_ItemGroup (ZGroupName, ZCheckSort, ZSampleID) values (@p0, '', '') select ZGroupID from ZL_ItemGroup where ZGroupID=@@IDENTITY end", "组合" + i + tag).ToString();
                Db.Scalar("insert into ZL_ItemGroupDetail (ZGroupID, ZItemID) values (@p0, @p1)", groups[i], item);
            }
            using (var ini = new IniScope())
            {
                // The tabpage entry is written before LisMain_Frm is constructed, so the form
                // reads the changed value; IniScope restores the file when the block ends.
                ini.Set("tabpage", "检验报告", "0");
                Ui.Run(() =>
                {
                    using (var ui = new Ui(MainProgramTests.Login(user[0], "pw")))
                    {
                        var main = new LisMain_Frm();
                        // The check-apply tab hosts the plugin as a child Form control; Single
                        // throws if there is none or more than one.
                        Form frm = Ui.Get<TabPage>(main, "tabPageCheckApply").Controls.OfType<Form>().Single();
                        var clb = Ui.Find<CheckedListBox>(frm, "clbGroup");
                        // Only groups whose text ends with this run's tag are ticked, so groups
                        // left in the shared database by other runs are not saved.
                        for (int i = 0; i < clb.Items.Count; i++)
                            clb.SetItemChecked(i, clb.Items[i].ToString().EndsWith(tag));

                        // An unknown patient ID is tried first; the last message box must then be
                        // the patient-not-found text.
                        Ui.Find<TextBox>(frm, "txtPatientID").Text = "nobody" + tag;
                        Ui.Find<Button>(frm, "btnSave").PerformClick();
                        Assert.Equal("病人不存在！", ui.Messages.Last());

                        Ui.Find<TextBox>(frm, "txtPatientID").Text = pid;
                        Ui.Find<Button>(frm, "btnSave").PerformClick();
                        Assert.Equal("已保存 2 个组合", ui.Messages.Last());
                        main.Dispose();
                    }
                });
                // These checks run after Ui.Run has joined the UI thread. Two ZL_AppGroup rows are
                // expected, plus two ZL_AppItem rows reached through ZApplyGroupID, which is one
                // item per group.
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from ZL_AppGroup where ZAppPatientID=@p0", pid)));
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from ZL_AppItem i inner join ZL_AppGroup g on i.ZApplyGroupID=g.ZAppGroupID where g.ZAppPatientID=@p0", pid)));
                // The sample code printed for a group is its ZAppGroupID. The barcode file must
                // therefore show the group name with that ID on the following SampleCode line.
                string code = Db.Scalar("select ZAppGroupID from ZL_AppGroup where ZAppPatientID=@p0 and ZAppGroupName=@p1", pid, "组合0" + tag).ToString();
                Assert.Contains("GroupName=组合0" + tag + "\r\nSampleCode=" + code + "\r\n", Printed("BarcodePrinter"));
                Assert.Contains("PName=李四\r\nPSex=女", Printed("BarcodePrinter"));
                Assert.Contains("PID=" + pid, Printed("ReceiptPrinter"));

                // 补打
                int before = Printed("BarcodePrinter").Split(new[] { "SampleCode=" + code + "\r\n" }, StringSplitOptions.None).Length;
                Ui.Run(() =>
                {
                    // The handler reacts only to RePrintSampelCodeFrm and returns true, so the
                    // shared handled set keeps it from running twice on the same dialog.
                    using (var ui = new Ui(f =>
                    {
                        if (f.GetType().Name != "RePrintSampelCodeFrm") return false;
                        var txt = Ui.Find<TextBox>(f, "txtCoed");
                        // An unknown code followed by Return must leave the text box empty. The
                        // saved code is then entered and sent with Return the same way.
                        txt.Text = "999999";
                        Ui.Invoke(f, "txtCoed_KeyDown", txt, new KeyEventArgs(Keys.Return));
                        Assert.Equal("", txt.Text);
                        txt.Text = code;
                        Ui.Invoke(f, "txtCoed_KeyDown", txt, new KeyEventArgs(Keys.Return));
                        return true;
                    }, MainProgramTests.Login(user[0], "pw")))
                    {
                        var main = new LisMain_Frm();
                        Form frm = Ui.Get<TabPage>(main, "tabPageCheckApply").Controls.OfType<Form>().Single();
                        Ui.Find<Button>(frm, "btnRePrint").PerformClick();
                        Assert.Equal("打印样品条码失败，请重试！", ui.Messages.Last());
                        main.Dispose();
                    }
                });
                int after = Printed("BarcodePrinter").Split(new[] { "SampleCode=" + code + "\r\n" }, StringSplitOptions.None).Length;
                Assert.Equal(before + 1, after);
            }
        }
    }
}

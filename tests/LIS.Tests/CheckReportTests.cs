using System;
using System.Data;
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
            string[] user = Db.NewUser("普通");
            string sort = Db.Scalar("begin insert into ZL_Base_Data (ZName, ZParentID, ZStatus) values ('生化', '123', 1) select ZID from ZL_Base_Data where ZID=@@IDENTITY end").ToString();
            string instr = Db.Scalar("begin insert into ZL_InstrInfo (ZName, ZCode, ZGraph, ZDeptID, ZDefSample, ZStatus, ZCheckSort, ZOpenD, ZOpenP) values (@p0, 'I1', 0, @p1, '', 1, @p2, 0, 0) "
                + "select ZInstrID from ZL_InstrInfo where ZInstrID=@@IDENTITY end", "仪器" + user[0], user[1], sort).ToString();
            string item = Db.Scalar("begin insert into ZL_ItemInfo (ZItemName, ZItemCode, ZItemNumber, ZItemInstr, ZValidity, ZDataType, ZItemDigits, ZConRate, ZInterface) values ('GLU', 'GLU', 1, @p0, 1, '130', '-1', '1', 'GLU') "
                + "select ZItemID from ZL_ItemInfo where ZItemID=@@IDENTITY end", instr).ToString();
            Db.Scalar("insert into ZL_ItemReference (ZItemID, ZSex, ZUAge, ZLAge, ZReference, ZUReference, ZLReference) values (@p0, '', 200, 0, '3.9-6.1', '6.1', '3.9')", item);
            return new[] { user[0], user[1], instr, item, sort };
        }

        /// <summary>今天的一张报告及一个结果, 返回报告ID</summary>
        internal static string NewReport(string[] lab, string number, string result)
        {
            string id = Db.Scalar("begin insert into ZL_Report (ZCheckNumber, ZCheckInsID, ZCheckTime, ZReportStatus, ZIsPrint, ZSex, ZAge, ZAgeUnit, ZCheckSort, ZPatientName) values (@p0, @p1, @p2, 140, '0', '男', '30', '岁', @p3, '张三') "
                + "select ZReportID from ZL_Report where ZReportID=@@IDENTITY end", number, lab[2], DateTime.Now.ToString(), lab[4]).ToString();
            Db.Scalar("insert into ZL_Report_Result (ZReportID, ZitemID, ZItemName, ZItemCode, ZItemNumber, ZResult, ZResultStatus) values (@p0, @p1, 'GLU', 'GLU', 1, @p2, 1)", id, lab[3], result);
            return id;
        }

        /// <summary>以 lab 的用户启动主程序, 在界面线程上对检验报告窗体执行 test</summary>
        internal static void WithCheckReport(string[] lab, Action<Ui, Form> test)
        {
            using (var ini = new IniScope())
            {
                ini.Set("支持仪器", "Instr", lab[2]);
                ini.Set("tabpage", "检验报告", "1");
                Ui.Run(() =>
                {
                    using (var ui = new Ui(MainProgramTests.Login(lab[0], "pw")))
                    {
                        var main = new LisMain_Frm();
                        Form frm = Ui.Get<TabPage>(main, "tabPageCheckReport").Controls.OfType<Form>().Single();
                        Assert.Equal("ZL_CheckReport.CheckReportBaseFrm", frm.GetType().FullName);
                        Assert.True(Ui.Wait(() => ui.Messages.Any(m => m.StartsWith("当前检验者为"))));
                        test(ui, frm);
                        main.Dispose();
                    }
                });
            }
        }

        /// <summary>J3 启动时打开科室第一台仪器的检验报告; J7 当天报告, 结果的参考值与 H/L</summary>
        [Fact]
        public void OpensAtStart_ListsDaysReports_FlagsResults()
        {
            string[] lab = NewLab();
            NewReport(lab, "00001", "7.5");
            WithCheckReport(lab, (ui, frm) =>
            {
                DataTable reports = Ui.Get<DataSet>(frm, "dsReport").Tables[0];
                Assert.Equal(new[] { "00001" }, reports.Rows.Cast<DataRow>().Select(r => r["ZCheckNumber"].ToString()));
                DataRow result = Ui.Get<DataSet>(frm, "dsCurrentResult").Tables[0].Rows[0];
                Assert.Equal("GLU", result["ZItemName"]);
                Assert.Equal("3.9-6.1", result["ZReference"]);
                Assert.Equal("H", result["ZOverRef"]);
            });
        }
    }
}

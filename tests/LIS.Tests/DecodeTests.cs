/*
 * Runs the decoder end to end. Each test copies the decoder into a folder for its instrument and
 * feeds framed text through the serial receive program's standard input. It then starts the
 * decoder in that folder and polls the database until the expected instrument results and reports
 * appear. InstrumentFolder must run before Receive, because both programs work in the folder it
 * returns. The decoder process is killed in a finally block so it does not outlive the test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace LIS.Tests
{
    /// <summary>解码程序 ZL_DataDecode.exe 从仪器目录启动, 数据经接收程序替身进入本地缓存</summary>
    public class DecodeTests
    {
        internal static void Receive(string dir, string text)
        {
            var p = Process.Start(new ProcessStartInfo("mono", "ZL_SerialPortReceive.exe") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true });
            p.StandardInput.Write(text);
            // Closing the input ends the stream so the receive program can finish. The test fails
            // unless it exits with code 0 within 30 seconds.
            p.StandardInput.Close();
            Assert.True(p.WaitForExit(30000));
            Assert.Equal(0, p.ExitCode);
        }

        internal static int Count(string sql, params object[] values)
        {
            return Convert.ToInt32(Db.Scalar(sql, values));
        }

        internal static bool WaitFor(Func<bool> until)
        {
            // Polls at most 300 times with 100 ms sleeps, about 30 seconds, and stops early once
            // the condition holds. The condition is checked once more for the result, so one that
            // turns true at the very end still passes.
            for (int i = 0; i < 300 && !until(); i++) Thread.Sleep(100);
            return until();
        }

        /// <summary>解码程序复制到仪器目录 bin/&lt;仪器名&gt; 并设为该仪器, 返回目录</summary>
        internal static string InstrumentFolder(string[] lab)
        {
            // lab[2] is used as the instrument id, and its ZName becomes the folder name under the
            // test output directory.
            string name = Db.Scalar("select ZName from ZL_InstrInfo where ZInstrID=@p0", lab[2]).ToString();
            string bin = AppDomain.CurrentDomain.BaseDirectory, dir = bin + name;
            // Every file in bin/DataDecode is copied with overwrite, so rerunning against an
            // existing folder refreshes the decoder.
            foreach (string f in Directory.GetFiles(bin + "DataDecode"))
                File.Copy(f, Path.Combine(Directory.CreateDirectory(dir).FullName, Path.GetFileName(f)), true);
            // Points the copied settings at this lab's instrument by rewriting the InstrID
            // element. The replacement only takes effect if the file holds exactly
            // <InstrID>1</InstrID>.
            File.WriteAllText(dir + "/DecodeSetting.xml", File.ReadAllText(dir + "/DecodeSetting.xml").Replace("<InstrID>1</InstrID>", "<InstrID>" + lab[2] + "</InstrID>"));
            return dir;
        }

        /// <summary>两个完整帧 → 两个仪器结果和两张报告; 被截断的帧补齐后到达; 坏帧之后的好帧照常; 截断帧之后的完整帧只解码一次;
        /// 结果乘以项目的转换系数, 带限定符的值 (如 "<3.3") 原样保留</summary>
        [Fact]
        public void ReceivedFrames_BecomeInstrumentResultsAndReports()
        {
            string[] lab = CheckReportTests.NewLab();
            string dir = InstrumentFolder(lab);
            // A conversion rate of 2 makes converted values easy to check: GLU=7.1 from sample 2
            // should appear in its report as 14.2.
            Db.Scalar("update ZL_ItemInfo set ZConRate='2' where ZItemID=@p0", lab[3]);
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            // Three STX/ETX frames arrive in one write. Samples 1 and 2 are complete, while sample
            // 3 is cut off after "GL" with no ETX and must stay pending.
            Receive(dir, "\x02" + "1|" + now + "|GLU=5.6\x03\x02" + "2|" + now + "|GLU=7.1\x03\x02" + "3|" + now + "|GL");
            var decode = Process.Start(new ProcessStartInfo("mono", "ZL_DataDecode.exe") { WorkingDirectory = dir, UseShellExecute = false });
            try
            {
                // Sample numbers are stored padded to five digits, so sample "3" is looked up as
                // 00003 and must have no result yet.
                Assert.True(WaitFor(() => Count("select count(*) from ZL_Report where ZCheckInsID=@p0 and ZExt1='0'", lab[2]) == 2));
                Assert.Equal(2, Count("select count(*) from ZL_InsResult_Detailed d inner join ZL_InsResult r on d.ZInsResultID=r.ZInsResultID where r.ZInsID=@p0", lab[2]));
                Assert.Equal("14.2", Db.Scalar("select t.ZResult from ZL_Report_Result t inner join ZL_Report r on t.ZReportID=r.ZReportID where r.ZCheckInsID=@p0 and r.ZCheckNumber='00002'", lab[2]).ToString());
                Assert.Equal(0, Count("select count(*) from ZL_InsResult where ZInsID=@p0 and ZResultID='00003'", lab[2]));

                // Supplies the rest of sample 3 ("U=2.0" plus ETX), then a malformed frame, then
                // sample 4 with the qualified value "<3.3".
                Receive(dir, "U=2.0\x03\x02garbage\x03\x02" + "4|" + now + "|GLU=<3.3\x03");
                Assert.True(WaitFor(() => Count("select count(*) from ZL_Report where ZCheckInsID=@p0", lab[2]) == 4));
                // The detail value is 2.0, reassembled from text split across two writes.
                Assert.Equal("2.0", Db.Scalar("select d.ZValue from ZL_InsResult_Detailed d inner join ZL_InsResult r on d.ZInsResultID=r.ZInsResultID where r.ZInsID=@p0 and r.ZResultID='00003'", lab[2]).ToString());
                Assert.Equal(1, Count("select count(*) from ZL_InsResult where ZInsID=@p0 and ZResultID='00004'", lab[2]));
                // The qualified value must reach the report unchanged rather than multiplied by
                // the rate.
                Assert.True(WaitFor(() => Count("select count(*) from ZL_Report_Result t inner join ZL_Report r on t.ZReportID=r.ZReportID where r.ZCheckInsID=@p0 and r.ZCheckNumber='00004' and t.ZResult='<3.3'", lab[2]) == 1));

                // 截断的帧后跟完整帧: 完整帧只解码一次
                Receive(dir, "\x02" + "5|" + now + "|GLU=7.7|TG=1.5|ALT=30\x02" + "6|" + now + "|GLU=8.8\x03");
                // Sample 5's frame has no ETX before sample 6's STX. Waiting for sample 7, which
                // arrives in a later write, gives the decoder time to handle sample 6 before the
                // test checks it was stored once.
                Receive(dir, "\x02" + "7|" + now + "|GLU=9.9\x03");
                Assert.True(WaitFor(() => Count("select count(*) from ZL_InsResult where ZInsID=@p0 and ZResultID='00007'", lab[2]) == 1));
                Assert.Equal(1, Count("select count(*) from ZL_InsResult where ZInsID=@p0 and ZResultID='00006'", lab[2]));
            }
            finally
            {
                decode.Kill();
            }
        }
    }
}

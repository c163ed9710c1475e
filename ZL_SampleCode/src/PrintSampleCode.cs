/*
 * Fills a FastReport sample-label template stored beside the application with the caller's values,
 * then prints copies to a named printer or shows a preview. Failures surface as a message box, not
 * an exception.
 */
using System;
using System.Windows.Forms;

namespace ZL_SampleCode
{
    public class PrintSampleCode
    {
        private string strfrxPath;
        public PrintSampleCode()
        {
            // The template path is fixed once per instance, so SampleCode.frx must sit in the
            // application base directory.
            strfrxPath = AppDomain.CurrentDomain.BaseDirectory + "\\SampleCode.frx";
        }
        public void PrintCode(string strGroupName, string strSampleCode, string ApplyTime, string strPName, string PSex, string PDept, string CheckSort, string SampleType, string PrintMode, string PrinterName, int PrintCount)
        {
            try
            {
                FastReport.Report report = new FastReport.Report();
                report.Load(strfrxPath);
                if (!report.IsRunning)
                {
                    // These parameter names must match those defined in the template.
                    report.SetParameterValue("GroupName", strGroupName);
                    report.SetParameterValue("SampleCode", strSampleCode);
                    report.SetParameterValue("ApplyTime", ApplyTime);
                    report.SetParameterValue("PName", strPName);
                    report.SetParameterValue("PSex", PSex);
                    report.SetParameterValue("PDept", PDept);
                    report.SetParameterValue("CheckSort", CheckSort);
                    report.SetParameterValue("SampleType", SampleType);
                    // Only the exact string "1" prints; any other value, including null, opens a
                    // preview.
                    if (PrintMode=="1")
                    {
                        if (PrintCount>0)
                        {
                            // Each copy is prepared and printed as its own job, so a PrintCount of
                            // 3 sends three jobs, while zero or less prints nothing.
                            for (int i = 0; i < PrintCount;i++ )
                            {
                                System.Drawing.Printing.PrinterSettings rSetting = new System.Drawing.Printing.PrinterSettings();
                                rSetting.PrinterName = PrinterName;
                                report.Prepare();
                                report.PrintPrepared(rSetting);
                            }
                        }
                    }
                    else
                    {
                        report.Show();
                    }
                }
                report.Dispose();
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing template, ends here with its message shown.
                MessageBox.Show("打印样品条码失败" + "\r\n" + ex.Message, "提示");
            }
        }
    }
}

using System;
using System.Windows.Forms;
using System.Data;

namespace ZL_SampleCode
{
    public class PrintReceipt
    {
        private string strfrxPath;
        public PrintReceipt()
        {
            strfrxPath = AppDomain.CurrentDomain.BaseDirectory + "\\ReportReceipt.frx";
        }
        public void printReceipt(string  HosName,string SampleDate,string PName,string PID,  DataSet DsReceipt,string PrintMode, string PrinterName)
        {
            try
            {
                FastReport.Report report = new FastReport.Report();
                report.Load(strfrxPath);
                if (!report.IsRunning)
                {
                    report.RegisterData(DsReceipt, "ReportReceipt");
                    report.SetParameterValue("HosName", HosName);
                    report.SetParameterValue("SampleDate", SampleDate);
                    report.SetParameterValue("PName", PName);
                    report.SetParameterValue("PID", PID);
                    if (PrintMode == "1")
                    {
                        System.Drawing.Printing.PrinterSettings rSetting = new System.Drawing.Printing.PrinterSettings();
                        rSetting.PrinterName = PrinterName;
                        report.Prepare();
                        report.PrintPrepared(rSetting);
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
                MessageBox.Show("打印回执失败" + "\r\n" + ex.Message, "提示");
            }
        }
    }
}

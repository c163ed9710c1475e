/*
 * Prints or previews one lab report with a FastReport template. The report's header row is loaded
 * by ID and its result table is registered as the template's data source. The title and every
 * header column then become template parameters before the report is prepared. A successful print
 * also marks the report as printed in ZL_Report. Any exception returns false with its message in
 * strErr.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using ZL_CheckReport;
using ZL_LIS_Main;

namespace ZL_PrintReport
{
    /// <summary>
    /// 检验报告的打印与预览: 用报告单及其结果填充报表模板
    /// </summary>
    public class PrintReport
    {
        private ConnSQL CSQL;

        public PrintReport(ConnSQL CSQL)
        {
            this.CSQL = CSQL;
        }

        /// <summary>
        /// 打印 (strType "1") 或预览 (其它) 一张报告; 打印后标记已打印. 失败时返回 false, 原因在 strErr
        /// </summary>
        public bool PrintReportbyReportID(string strModelPath, string strTitle, string strReportID, string strType, string strPrintName, ref string strErr)
        {
            try
            {
                OperaterReportData opRD = new OperaterReportData(CSQL, "");
                DataRow drReport = opRD.LoadReportRealInfo(strReportID);
                if (drReport == null)
                {
                    strErr = "未找到报告单";
                    return false;
                }
                using (FastReport.Report report = new FastReport.Report())
                {
                    report.Load(strModelPath);
                    report.RegisterData(opRD.loadResult(drReport), "ZL_Report_Result");
                    report.SetParameterValue("Title", strTitle);
                    // One parameter per column of the report row, named exactly like the column,
                    // so template parameters must use ZL_Report column names; a column named Title
                    // would overwrite the title set above.
                    foreach (DataColumn dc in drReport.Table.Columns)
                    {
                        report.SetParameterValue(dc.ColumnName, drReport[dc]);
                    }
                    report.Prepare();
                    if (strType == "1")
                    {
                        report.PrintPrepared(new PrinterSettings { PrinterName = strPrintName });
                        // The printed flag and time are written only after PrintPrepared returns
                        // without throwing; a preview never marks the report.
                        CSQL.exeSql("update ZL_Report set ZIsPrint='1',ZPrintTime=getdate() where ZReportID=@ZReportID", new SqlParameter[] { new SqlParameter("@ZReportID", strReportID) });
                    }
                    else
                    {
                        report.Show();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                strErr = ex.Message;
                return false;
            }
        }
    }
}

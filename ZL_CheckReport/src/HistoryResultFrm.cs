/*
 * Shows a patient's earlier reports, newest first, and the results of the selected report below
 * them. Reports match on patient name plus either the in-patient number or the patient ID, and
 * those with ZReportStatus 142 are left out. Results with ZResultStatus 0 are not shown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using ZL_LIS_Main;

namespace ZL_CheckReport
{
    /// <summary>
    /// 历史结果: 病人 (按住院号 "1" 或病人ID "2") 以前的报告, 选中一张显示其结果
    /// </summary>
    public class HistoryResultFrm : Form
    {
        private ConnSQL CSQL;
        private DataGridView dgvReport = new DataGridView { Name = "dgvReport", Dock = DockStyle.Top, Height = 200, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        private DataGridView dgvResult = new DataGridView { Name = "dgvResult", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public HistoryResultFrm(string strName, string strNumber, string strType, ConnSQL CSQL)
        {
            this.CSQL = CSQL;
            this.Text = "历史结果 - " + strName;
            this.ClientSize = new Size(700, 500);
            // The Fill grid is added before the Top grid because docking is laid out in reverse
            // order of addition. The results grid then takes only the space left under the report
            // list.
            this.Controls.Add(dgvResult);
            this.Controls.Add(dgvReport);
            // strType "1" matches the in-patient number, and any other value matches the patient
            // ID. Only the column name changes; the number itself stays a parameter.
            string strWhere = strType == "1" ? "ZPatientInNum=@ZNumber" : "ZPatientID=@ZNumber";
            DataSet ds = CSQL.query("select ZReportID,ZCheckNumber,ZCheckTime,ZCheckInsName,ZPatientName from ZL_Report where ZReportStatus<>142 and ZPatientName=@ZPatientName and "
                + strWhere + " order by ZCheckTime desc", new SqlParameter("@ZPatientName", strName), new SqlParameter("@ZNumber", strNumber));
            dgvReport.DataSource = ds.Tables[0];
            // The results grid reloads each time the current report row changes.
            dgvReport.SelectionChanged += new EventHandler(dgvReport_SelectionChanged);
        }

        private void dgvReport_SelectionChanged(object sender, EventArgs e)
        {
            // With no matching reports there is no current row, and the results grid is left as it
            // is.
            if (dgvReport.CurrentRow == null) return;
            DataRowView drv = (DataRowView)dgvReport.CurrentRow.DataBoundItem;
            dgvResult.DataSource = CSQL.query("select ZItemName,ZResult,ZItemUnitName,ZReference,ZOverRef from ZL_Report_Result where ZResultStatus<>0 and ZReportID=@ZReportID order by ZItemNumber",
                new SqlParameter("@ZReportID", drv["ZReportID"].ToString())).Tables[0];
        }
    }
}

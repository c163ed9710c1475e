/*
 * Opens a read-only grid of a patient's HIS application groups and their items, queried through
 * the supplied ConnSQL when the form is constructed.
 */
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using ZL_LIS_Main;

namespace ZL_CheckReport
{
    /// <summary>
    /// HIS 申请项目: 病人申请的项目组合 (ZL_AppGroup) 及其项目 (ZL_AppItem)
    /// </summary>
    public class ShowHisItem : Form
    {
        /// <param name="strInfo">{日期, 仪器名称, 样本号, 病人ID+住院号, 姓名, 报告ID}</param>
        public ShowHisItem(string[] strInfo, ConnSQL CSQL)
        {
            // Uses strInfo slots 4, 1, 2 and 0 for the title: name, instrument, sample number,
            // date.
            this.Text = "申请项目 - " + strInfo[4] + "  " + strInfo[1] + " " + strInfo[2] + "  " + strInfo[0];
            this.ClientSize = new Size(600, 400);
            // The inner join gives one row per item, so a group name repeats for each of its
            // items; a patient with no groups gives an empty grid.
            DataSet ds = CSQL.query("select g.ZAppGroupID,g.ZAppGroupName,i.ZItemName,g.ZApplyTime from ZL_AppGroup g inner join ZL_AppItem i on i.ZApplyGroupID=g.ZAppGroupID"
                + " where g.ZAppPatientID=@ZPatientID order by g.ZAppGroupID", new SqlParameter("@ZPatientID", strInfo[3]));
            this.Controls.Add(new DataGridView { Name = "dgvItem", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = ds.Tables[0] });
        }
    }
}

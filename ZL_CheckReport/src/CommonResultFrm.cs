/*
 * Lists one item's common results in ZCode order and puts the chosen text in strValue when the
 * dialog closes. Double-click and OK share one handler, so either way the current selection is
 * taken and the form closes.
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
    /// 常用结果: 双击或确定选出项目的一个常用结果 (ZL_CommonResult), 放在 strValue
    /// </summary>
    public class CommonResultFrm : Form
    {
        public string strValue = "";
        private ListBox lbResult = new ListBox { Name = "lbResult", Dock = DockStyle.Fill };

        /// <param name="curres">{样本号, 项目名称, 项目ID}</param>
        public CommonResultFrm(ConnSQL CSQL, string[] curres)
        {
            this.Text = "常用结果 - " + curres[0] + " " + curres[1];
            this.ClientSize = new Size(300, 300);
            Button btnOK = new Button { Name = "btnOK", Text = "确定", Dock = DockStyle.Bottom };
            this.Controls.Add(lbResult);
            this.Controls.Add(btnOK);
            DataSet ds = CSQL.query("select ZName from ZL_CommonResult where ZItemID=@ZItemID order by ZCode", new SqlParameter("@ZItemID", curres[2]));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                lbResult.Items.Add(dr["ZName"].ToString());
            }
            lbResult.DoubleClick += new EventHandler(btnOK_Click);
            btnOK.Click += new EventHandler(btnOK_Click);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Closing with nothing selected leaves strValue "", so the caller can tell that no
            // result was chosen.
            if (lbResult.SelectedItem != null)
            {
                strValue = lbResult.SelectedItem.ToString();
            }
            this.Close();
        }
    }
}

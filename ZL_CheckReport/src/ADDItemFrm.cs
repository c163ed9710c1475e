/*
 * Lets the user check rows of an item table and hands the checked rows, as a DataSet, to addItem
 * subscribers before closing. The public constructor loads the instrument's items and lists their
 * names in table order, so a checked index is also a dtItem row index. The protected constructor
 * only builds the list and the OK button; subclasses fill dtItem and the list themselves and may
 * override SelectedItems.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZL_LIS_Main;

namespace ZL_CheckReport
{
    public delegate void AddItemHandler(DataSet dsItem);

    /// <summary>
    /// 添加项目: 勾选本仪器的项目, 以 addItem 交给报告
    /// </summary>
    public class ADDItemFrm : Form
    {
        public event AddItemHandler addItem;
        protected CheckedListBox clbItem = new CheckedListBox { Name = "clbItem", Dock = DockStyle.Fill, CheckOnClick = true };
        protected Button btnOK = new Button { Name = "btnOK", Text = "确定", Dock = DockStyle.Bottom };
        protected DataTable dtItem;

        /// <summary>
        /// Chaining to this() builds the controls before any item is added to the list.
        /// </summary>
        public ADDItemFrm(string strInstrID, ConnSQL CSQL) : this()
        {
            dtItem = new OperaterReportData(CSQL, strInstrID).dsItem.Tables[0];
            foreach (DataRow dr in dtItem.Rows)
            {
                clbItem.Items.Add(dr["ZItemName"].ToString());
            }
        }

        protected ADDItemFrm()
        {
            this.Text = "添加项目";
            this.ClientSize = new Size(300, 400);
            this.Controls.Add(clbItem);
            this.Controls.Add(btnOK);
            btnOK.Click += new EventHandler(btnOK_Click);
        }

        /// <summary>
        /// 选中的行
        /// </summary>
        protected virtual DataSet SelectedItems()
        {
            DataSet ds = new DataSet();
            // Clone copies only the schema, and ImportRow then copies each checked row with its
            // values.
            ds.Tables.Add(dtItem.Clone());
            foreach (int i in clbItem.CheckedIndices)
            {
                ds.Tables[0].ImportRow(dtItem.Rows[i]);
            }
            return ds;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DataSet ds = SelectedItems();
            // addItem is not raised when nothing is checked, but the form closes either way.
            if (ds.Tables[0].Rows.Count > 0)
            {
                addItem?.Invoke(ds);
            }
            this.Close();
        }
    }
}

/*
 * Reuses ADDItemFrm's list and OK button for the item groups of one check sort, listed by
 * ZGroupName in ZGroupID order. The override returns the items of every checked group, with method
 * and unit names joined in.
 */
using System.Data;
using System.Data.SqlClient;
using ZL_LIS_Main;

namespace ZL_CheckReport
{
    /// <summary>
    /// 添加组合: 勾选本检验类别的项目组合 (ZL_ItemGroup), 其项目 (ZL_ItemGroupDetail) 以 addItem 交给报告
    /// </summary>
    public class AddItemGroup : ADDItemFrm
    {
        private ConnSQL CSQL;

        /// <summary>
        /// The base class's protected constructor runs first and creates the list this constructor
        /// fills.
        /// </summary>
        public AddItemGroup(string CheckSort, ConnSQL CSQL)
        {
            this.CSQL = CSQL;
            this.Text = "添加组合";
            dtItem = CSQL.query("select * from ZL_ItemGroup where ZCheckSort=@ZCheckSort order by ZGroupID", new SqlParameter("@ZCheckSort", CheckSort)).Tables[0];
            foreach (DataRow dr in dtItem.Rows)
            {
                clbItem.Items.Add(dr["ZGroupName"].ToString());
            }
        }

        protected override DataSet SelectedItems()
        {
            DataSet ds = null;
            foreach (int i in clbItem.CheckedIndices)
            {
                DataSet dsGroup = CSQL.query("select i.*,b1.ZName as CheckMethodName,b2.ZName as UnitName from ZL_ItemGroupDetail d inner join ZL_ItemInfo i on d.ZItemID=i.ZItemID"
                    + " left join ZL_Base_Data b1 on i.ZCheckMethod=b1.ZID left join ZL_Base_Data b2 on i.ZUnit=b2.ZID where d.ZGroupID=@ZGroupID order by i.ZItemNumber",
                    new SqlParameter("@ZGroupID", dtItem.Rows[i]["ZGroupID"].ToString()));
                // The first group's DataSet is kept, and each later group's result is merged into
                // it.
                if (ds == null) ds = dsGroup; else ds.Merge(dsGroup);
            }
            // With nothing checked, an empty table is returned, so the base OK handler finds zero
            // rows and does not raise addItem.
            return ds ?? new DataSet { Tables = { new DataTable() } };
        }
    }
}

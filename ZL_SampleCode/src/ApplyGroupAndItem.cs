/*
 * Keeps two in-memory DataSets, one of sample groups and one of test items within them, which
 * callers edit through the add and remove methods and then write to the database. Both sets are
 * loaded once through the OperatData object in the constructor. Items are tied to a group only by
 * matching ZGroupID and ZSampleID values. Save walks every group row, inserts it, reads back the
 * new identity value, then inserts that group's items in one batch and reports each group whose
 * items were written.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZL_SampleCode
{
    /// <summary>
    /// 自定义修改分组配置
    /// </summary>
    public class ApplyGroupAndItem
    {
        #region "变量
        /// <summary>
        /// 组套
        /// </summary>
        public DataSet dsAppItemGroup;
        /// <summary>
        /// 项目组合
        /// </summary>
        public DataSet dsAppItemDetail;
        //数据层操作
        OperatData Opdata;
        #endregion
        #region "初始化"
        public ApplyGroupAndItem(OperatData opdata)
        {
            // The OperatData instance is kept because Save uses it again to run the inserts.
            Opdata = opdata;
            // Both DataSets must be filled here before any add, remove or save call, since every
            // method reads Tables[0] of these sets directly.
            dsAppItemGroup = Opdata.LoadItemGroupSearch();
            dsAppItemDetail = Opdata.loadItemSearch();
        }
        #endregion
        #region "组合操作"
        /// <summary>
        /// 增加组
        /// </summary>
        /// <param name="strSampleID"></param>
        /// <param name="strGroupID"></param>
        /// <param name="strGroupName"></param>
        /// <param name="strPatientID"></param>
        /// <param name="strCheckSort"></param>
        //功能: 增加组
        //参数: strSampleID :样本编码，strGroupID： 组编码  strGroupName 组名，strPatientID 病人编码，strCheckSort 分组人员
        internal void AddGroup(string strSampleID, string strGroupID, string strGroupName, string strPatientID,string strCheckSort)
        {
            // NewRow takes the schema of Tables[0], so these five column names must exist in the
            // table from LoadItemGroupSearch. No duplicate check is made, so adding the same group
            // and sample twice gives two rows.
            DataRow dAppGroup = dsAppItemGroup.Tables[0].NewRow();
            dAppGroup["ZGroupID"] = strGroupID;
            dAppGroup["ZAppPatientID"] = strPatientID;
            dAppGroup["ZSampleID"] = strSampleID;
            dAppGroup["ZAppGroupName"] = strGroupName;
            dAppGroup["ZCheckSort"] = strCheckSort;
            dsAppItemGroup.Tables[0].Rows.Add(dAppGroup);
        }

        /// <summary>
        /// 移除组
        /// </summary>
        /// <param name="strSampleID"></param>
        /// <param name="strGroupID"></param>
        /// <param name="strPatientID"></param>
        //功能: 移除组
        //参数: strSampleID :样本编码，strGroupID： 组编码，strPatientID 病人编码
        internal void RemoveGroup(string strSampleID, string strGroupID, string strPatientID)
        {
            
            // The filter matches on group and sample only, so strPatientID plays no part. Only the
            // first matching current row is removed, and no match leaves the table unchanged.
            // Items of that group in dsAppItemDetail stay where they are.
            DataView dvGroup = new DataView(dsAppItemGroup.Tables[0],
                "ZGroupID='" + Quote(strGroupID) + "' and ZSampleID='"+Quote(strSampleID)+"'",
                "", DataViewRowState.CurrentRows);
            if (dvGroup.Count > 0)
            {
                dsAppItemGroup.Tables[0].Rows.Remove(dvGroup[0].Row);
            }
        }


        /// <summary>
        /// 增加项目
        /// </summary>
        /// <param name="strSampleID"></param>
        /// <param name="strGroupID"></param>
        /// <param name="strItemID"></param>
        /// <param name="strItemName"></param>
        //功能: 增加项目
        //参数: strSampleID :样本编码，strGroupID： 组编码,strItemID 检验项目编码,strItemName 检验项目 
        internal void AddItem(string strSampleID, string strGroupID, string strItemID, string strItemName)
        {
            // Items carry no key of their own. The ZGroupID and ZSampleID values are what Save
            // later uses to find them under their group.
            DataRow dAppItem = dsAppItemDetail.Tables[0].NewRow();
            dAppItem["ZItemID"] = strItemID;
            dAppItem["ZItemName"] = strItemName;
            dAppItem["ZGroupID"] = strGroupID;
            dAppItem["ZSampleID"] = strSampleID;
            dsAppItemDetail.Tables[0].Rows.Add(dAppItem);
        }

        /// <summary>
        /// 移除项目
        /// </summary>
        /// <param name="strSampleID"></param>
        /// <param name="strGroupID"></param>
        /// <param name="strItemID"></param>
        /// <param name="strItemName"></param>
        //功能: 移除项目
        //参数: strSampleID :样本编码，strGroupID： 组编码,strItemID 检验项目编码,strItemName 检验项目 
        internal void RemoveItem(string strSampleID, string strGroupID, string strItemID, string strItemName)
        {
            // Matches on group, sample and item codes, and strItemName is not used. Only the first
            // match is removed, so a duplicated item needs one call per copy.
            DataView dvItem = new DataView(dsAppItemDetail.Tables[0],
                "ZGroupID='" + Quote(strGroupID) + "' and ZSampleID='"+Quote(strSampleID)+"' and ZItemID='"+Quote(strItemID)+"'",
                "", DataViewRowState.CurrentRows);
            if (dvItem.Count > 0)
            {
                dsAppItemDetail.Tables[0].Rows.Remove(dvItem[0].Row);
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        //功能: 保存
        //返回值: List<string[]>strApplyIDSample：申请单编码、组名，显示顺序、组对应的样本编码
        internal List<string[]> Save(string strCreate)
        {
            // Each entry holds four strings: the new group id, the group name, the ZCheckSort
            // value and the sample code.
            List<string[]> strApplyIDSample = new List<string[]>();

            // Every row in Tables[0] is inserted, whether it came from the initial load or was
            // added later.
            foreach (DataRow dr in dsAppItemGroup.Tables[0].Rows)//组合循环赋值循环
            {
                string strGroupSql="";
                strGroupSql = " begin ";
                string strGroupID = dr["ZGroupID"].ToString();
                string strSampleID = dr["ZSampleID"].ToString();
                strGroupSql += "  insert into ZL_AppGroup(ZGroupID,ZAppGroupName,ZAppPatientID,ZSampleID,ZCheckSort,ZCreate,ZCreateTime,ZApplyTime) values  ";
                strGroupSql += "   ('" + Quote(strGroupID) + "','" + Quote(dr["ZAppGroupName"].ToString()) + "','" + Quote(dr["ZAppPatientID"].ToString()) + "','" + Quote(strSampleID) + "' ";
                strGroupSql += "   ,'" + Quote(dr["ZCheckSort"].ToString()) + "','" +Quote(strCreate) + "','" + DateTime.Now.ToString() + "','" + DateTime.Now.ToString() + "') ;";
                // The batch ends by selecting the row whose ZAppGroupID equals @@IDENTITY, so the
                // scalar result is the key just generated. Each item row then stores it as
                // ZApplyGroupID.
                strGroupSql += "select   ZAppGroupID   from   ZL_AppGroup   where   ZAppGroupID=@@IDENTITY  ; end ;";
                string AppGroupID = Opdata.exeSQLScalar(strGroupSql);
                // An empty result or the string "ERROR" from exeSQLScalar skips the group's items
                // and leaves the group out of the returned list.
                if (AppGroupID != "" && AppGroupID != "ERROR")
                {
                    // This uses the same group and sample filter as RemoveItem, so it finds
                    // exactly the items added under this group.
                    DataView dvitem = new DataView(dsAppItemDetail.Tables[0],
                    "ZGroupID='" + Quote(strGroupID) + "' and ZSampleID='" + Quote(strSampleID) + "'",
                    "", DataViewRowState.CurrentRows);   
                    // A group with no items is still inserted but is not reported in the result.
                    if (dvitem.Count >0)
                        {
                             string strDetailsql="";
                             strDetailsql = " begin ";
                            // All item inserts for one group are joined into one begin...end batch
                            // sent by a single exeSQL call. For example, three items give three
                            // insert statements in one string.
                            foreach (DataRowView drv in dvitem)
                            {

                                 strDetailsql += "  insert into ZL_AppItem(ZApplyGroupID,ZItemID,ZItemName,ZGroupID,ZSampleID,ZCreat,ZCreatTime)";
                                 strDetailsql += " values ('" + Quote(AppGroupID) + "','" + Quote(drv["ZItemID"].ToString()) + "','" + Quote(drv["ZItemName"].ToString()) + "','" + Quote(strGroupID) + "',";
                                 strDetailsql += "'" + Quote(strSampleID) + "','" + Quote(strCreate) + "','" + DateTime.Now.ToString() + "') ;";
                            }
                             strDetailsql += " end ";
                             int flag = Opdata.exeSQL(strDetailsql);
                            // Only a positive value from exeSQL adds the group to the result.
                            if(flag >0)
                             {
                                string[] strArrSys = new string[4];
                                strArrSys[0] = AppGroupID;
                                strArrSys[1] = dr["ZAppGroupName"].ToString();
                                strArrSys[2] = dr["ZCheckSort"].ToString();
                                strArrSys[3] = dr["ZSampleID"].ToString();
                                strApplyIDSample.Add(strArrSys);
                             }
                        }
                }

            }
            return strApplyIDSample;
        }

        /// <summary>
        /// 转义单引号
        /// </summary>
        private static string Quote(string value)
        {
            // Doubling each single quote keeps a value such as a'b as one literal, written a''b,
            // inside the quoted SQL and filter text. Null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}

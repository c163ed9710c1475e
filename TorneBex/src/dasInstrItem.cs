/*
 * Data access for templates, per-instrument items, runs, per-well absorbance values and instrument
 * results, all through one shared ConnSQL object. Queries are built as SQL text, and every string
 * value passes through SqlText before it is placed in quotes. Inserts that need the new key send a
 * begin...end batch that inserts a row and selects it back by @@IDENTITY, then hand that key out
 * through an out parameter. The id returned for a run is what ZResultID in the absorbance rows
 * refers to, and what GetLis_ZALNORENBoreValue filters on.
 */
namespace TorneBex
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    using ZL_LIS_Main;

    class dasInstrItem
    {
        private DataSet dsTemplateDetail;
        private DataSet dsTemplate;
        private ConnSQL CSQL;

        public dasInstrItem()
        {
            // Every instance uses the connection object held in the static ClassConnSQL.CSQL
            // rather than opening its own.
            CSQL=ClassConnSQL.CSQL;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string strValue)
        {
            // Doubles each single quote, so a'b becomes a''b inside a quoted SQL literal. Null
            // becomes an empty string.
            return strValue == null ? "" : strValue.Replace("'", "''");
        }

        /// <summary>
        /// 从数据库中取得定义在该仪器上的项目
        /// </summary>
        /// <returns>返回(DataSet)值</returns>
        public DataSet GetInstrItems()
        {
            // Joins item info with its ZALNOREN parameters on ZItemID and keeps only the items of the
            // instrument in ClassConnSQL.strInstrID.
            string strSql = "select * from ZL_ItemInfo i, ZL_ZALNORENItemParameter m where i.ZItemID=m.ZItemID and ZItemInstr='" + SqlText(ClassConnSQL.strInstrID) + "'";
            DataSet ds = CSQL.query(strSql);

            return ds;
        }

        /// <summary>
        /// 取得数据集中的模板集
        /// </summary>
        /// <returns>返回(DataSet)值</returns>
        public DataSet GetTemplateDetail()
        {
            string strSql = "select * from ZL_ZALNORENTemplate_Detail ";            
            // Keeps the loaded detail set in a field as well as returning it.
            dsTemplateDetail = CSQL.query(strSql);

            return dsTemplateDetail;
        }

        /// <summary>
        /// 保存数据集
        /// </summary>
        public void SaveTemplateDetail()
        {
            // 已删除的行留在表中原位 (孔对象按行号找行), 再次保存时重复删除无害
            foreach (DataRow dr in dsTemplateDetail.Tables[0].Rows)
            {
                if (dr.RowState == DataRowState.Added)
                {
                    CSQL.exeSql("insert into ZL_ZALNORENTemplate_Detail (ZID,ZTemplateID,ZSampleCode,FItemID,ZHole,ZRow,ZColumn) values (@ZID,@ZTemplateID,@ZSampleCode,@FItemID,@ZHole,@ZRow,@ZColumn)",
                        new SqlParameter[] { new SqlParameter("@ZID", dr["ZID"].ToString()), new SqlParameter("@ZTemplateID", dr["ZTemplateID"].ToString()), new SqlParameter("@ZSampleCode", dr["ZSampleCode"].ToString()),
                            new SqlParameter("@FItemID", dr["FItemID"].ToString()), new SqlParameter("@ZHole", dr["ZHole"].ToString()), new SqlParameter("@ZRow", dr["ZRow"].ToString()), new SqlParameter("@ZColumn", dr["ZColumn"].ToString()) });
                    dr.AcceptChanges();
                }
                else if (dr.RowState == DataRowState.Deleted)
                {
                    CSQL.exeSql("delete from ZL_ZALNORENTemplate_Detail where ZTemplateID=@ZTemplateID and ZHole=@ZHole",
                        new SqlParameter[] { new SqlParameter("@ZTemplateID", dr["ZTemplateID", DataRowVersion.Original].ToString()), new SqlParameter("@ZHole", dr["ZHole", DataRowVersion.Original].ToString()) });
                }
            }
        }

        /// <summary>
        /// 取得数据集中的模板
        /// </summary>
        /// <returns>返回(DataSet)值</returns>
        public DataSet GetTemplate()
        {
            string strSql = "select * from ZL_ZALNORENTemplate order by ZTemplateName";
            // Sorted by template name, which sets the order of the template list built from it.
            dsTemplate = CSQL.query(strSql);

            return dsTemplate;
        }

        /// <summary>
        /// 保存模板
        /// </summary>
        public void SaveTemplate()
        {
            foreach (DataRow dr in dsTemplate.Tables[0].Rows)
            {
                if (dr.RowState == DataRowState.Added)
                {
                    CSQL.exeSql("insert into ZL_ZALNORENTemplate (ZID,ZTemplateName,ZStatus) values (@ZID,@ZTemplateName,@ZStatus)",
                        new SqlParameter[] { new SqlParameter("@ZID", dr["ZID"].ToString()), new SqlParameter("@ZTemplateName", dr["ZTemplateName"].ToString()), new SqlParameter("@ZStatus", dr["ZStatus"]) });
                    dr.AcceptChanges();
                }
                else if (dr.RowState == DataRowState.Modified)
                {
                    CSQL.exeSql("update ZL_ZALNORENTemplate set ZTemplateName=@ZTemplateName where ZID=@ZID",
                        new SqlParameter[] { new SqlParameter("@ZID", dr["ZID"].ToString()), new SqlParameter("@ZTemplateName", dr["ZTemplateName"].ToString()) });
                    dr.AcceptChanges();
                }
                else if (dr.RowState == DataRowState.Deleted)
                {
                    CSQL.exeSql("delete from ZL_ZALNORENTemplate where ZID=@ZID", new SqlParameter[] { new SqlParameter("@ZID", dr["ZID", DataRowVersion.Original].ToString()) });
                }
            }
        }

        /// <summary>
        /// 保存测试结果
        /// </summary>
        /// <param name="dt">本次测试结果值</param>
        /// <returns>返回(Int32)值</returns>
        public Int32 SaveResult(DataTable dt)
        {
            return 0;
        }

        #region ZALNOREN
        /// <summary>
        /// 保存培养测试任务
        /// </summary>
        /// <param name="dtLis_ZALNORENTask">测试的任务和结果表</param>
        /// <returns>int</returns>
        public Int32 SaveLis_ZALNORENTask(DataTable dtLis_ZALNORENTask,out string strTaskID)
        {
            // Any exception, including an empty table where Rows[0] does not exist, ends in the
            // catch with an empty id and 0.
            try
            {

                strTaskID = "";

                // Only the first row of the table is read, and every value, numbers included, is
                // sent as a quoted string.
                string strSql = "begin insert into ZL_ZALNORENResult (ZInstrID,ZItemID,ZBC,ZNC,ZPC,ZCuttof,ZDateTime) VALUES ('" +
                SqlText(dtLis_ZALNORENTask.Rows[0]["FInstrID"].ToString()) + "','" + SqlText(dtLis_ZALNORENTask.Rows[0]["FItem"].ToString()) + "','" +
                SqlText(dtLis_ZALNORENTask.Rows[0]["FBC"].ToString()) + "','" + SqlText(dtLis_ZALNORENTask.Rows[0]["FNC"].ToString()) +
                "','" + SqlText(dtLis_ZALNORENTask.Rows[0]["FPC"].ToString()) + "','" + SqlText(dtLis_ZALNORENTask.Rows[0]["FCutoff"].ToString())
                + "','" + SqlText(dtLis_ZALNORENTask.Rows[0]["FDateTime"].ToString())
                + "') ;";

                // @@IDENTITY holds the last identity value generated in the session, so this
                // select returns the key of the row just inserted.
                strSql = strSql + "select   ZMBYResultID   from   ZL_ZALNORENResult   where   ZMBYResultID=@@IDENTITY  ;"; //得到返回的自增列属性
                strSql = strSql + " end ;";

                strTaskID = CSQL.exeSqlreturnValue(strSql);
                // A non-empty returned value counts as success and stays in strTaskID as the new
                // ZMBYResultID.
                if (strTaskID !="")
                {
                    return 1;
                }
                else
                { return 0; }

            }
            catch
            {
                strTaskID = "";
                return 0;
            }
        }

        /// <summary>
        /// 读取培养任务
        /// </summary>
        /// <param name="strStartDate">开始时间</param>
        /// <param name="strEndDate">结束时间</param>
        /// <returns>DataTable</returns>
        public DataTable GetLis_ZALNORENTask(string strStartDate, string strEndDate)
        {
            // Style 120 renders ZDateTime as yyyy-mm-dd hh:mi:ss, and char(10) keeps the
            // yyyy-mm-dd part, so the bounds must use that form. They are compared as text and
            // both are inclusive, so equal start and end select one whole day. Newest runs come
            // first.
            string strSql = "select m.* ,i.ZItemName from  ZL_ZALNORENResult m, ZL_ItemInfo i  where m.ZItemID=i.ZItemID" +
               " and m.ZInstrID='" + SqlText(ClassConnSQL.strInstrID) + "' and convert(char(10),m.ZDateTime,120)>='" + SqlText(strStartDate) +
                "' and convert(char(10),m.ZDateTime,120)<='" + SqlText(strEndDate) + "' order by m.ZMBYResultID desc";

            DataSet ds = CSQL.query(strSql);
            // A null DataSet from the query is passed on as a null table.
            if (ds != null)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 读取具体任务的吸光度
        /// </summary>
        /// <param name="strTaskID">任务ID</param>
        /// <returns>DataTable</returns>
        public DataTable GetLis_ZALNORENBoreValue(string strTaskID)
        {
            // Returns all well rows whose ZResultID equals the given run id.
            string strSql = "select b.* from ZL_MBYresult_detail b  where b.ZResultID='" + SqlText(strTaskID) + "'";

            DataSet ds = CSQL.query(strSql);
            if (ds != null)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 保存培养任务吸光度
        /// </summary>
        /// <param name="dtLis_ZALNORENBoreValue">测试的任务吸光度表</param>
        /// <returns>int</returns>
        public Int32 SaveLis_ZALNORENBoreValue(DataTable dtLis_ZALNORENBoreValue)
        {
            try
            {
                DataSet dsCurrTask = new DataSet();
                DataTable dtCopy = dtLis_ZALNORENBoreValue.Copy();
                dsCurrTask.Tables.Add(dtCopy);
                // Each row of the caller's table becomes one insert inside a single begin...end
                // batch, so all wells reach the database in one call.
                String strSql = "begin ";
                foreach (DataRow r in dtCopy.Rows)
                {
                    // Maps FTaskID to ZResultID, FBoreCode to ZHoleID, FRowsCode and FColumnCode
                    // to ZRow and ZColumn, and the other F columns to their Z counterparts.
                    // FCutoff goes to ZCuttof.
                    strSql += "insert into  ZL_MBYresult_detail (ZResultID,ZHoleID,ZRow,ZColumn,ZResult,ZOD,ZCuttof,ZSampleCode,ZType)" +
                         " values ('" + SqlText(r["FTaskID"].ToString()) + "','" + SqlText(r["FBoreCode"].ToString()) + "','" +
                         SqlText(r["FRowsCode"].ToString()) + "','" + SqlText(r["FColumnCode"].ToString()) + "','" +
                          SqlText(r["FResult"].ToString()) + "','" + SqlText(r["FOD"].ToString()) + "','" + SqlText(r["FCutoff"].ToString()) + "','" + SqlText(r["FSampleCode"].ToString())
                          + "','" + SqlText(r["FType"].ToString()) + "') ;";
                }
                strSql += " end;";
                
                // Returns the count exeSql reports for the batch. An exception while building or
                // running it returns 0.
                Int32 i = this.CSQL.exeSql(strSql);                
               return i;
            }
            catch
            {
                return 0;
            }

        }

        /// <summary>
        /// 获取表里某些列
        /// </summary>
        /// <param name="strSQL">SQL语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetTableBySql(string strSQL)
        {
            // Runs the text exactly as given. No quoting is applied here, so any values in it must
            // already be escaped.
            DataSet ds= this.CSQL.query(strSQL);
            if (ds != null)
            {
                return ds.Tables[0];
            }
            else
            { return null; }

        }

        /// <summary>
        /// 执行SQL
        /// </summary>
        /// <param name="strSQL">SQL语句</param>
        /// <returns>String</returns>
        public String ExecuteScalar(String strSQL)
        {
            return null;
        }

        /// <summary>
        /// 保存仪器结果
        /// </summary>
        /// <param name="dtCurr">仪器结果表</param>
        /// <param name="strTaskID">返回的结果ID</param>
        /// <returns>int</returns>
        public Int32 SaveLis_Ins_Result(DataTable dtCurr,out string strTaskID)
        {
            try
            {
                strTaskID = "";
                // Works like SaveLis_ZALNORENTask: it reads only the first row, fixes ZValidity at 1
                // and ZFlag at 0, and returns the new ZInsResultID found through @@IDENTITY.
                String strSql = "begin Insert into ZL_InsResult(ZInsID,ZResultID,ZDateTime,ZValidity,ZType,ZFlag) values('" +
                    SqlText(dtCurr.Rows[0]["ZInsID"].ToString()) + "','" + SqlText(dtCurr.Rows[0]["ZResultID"].ToString()) + "','" +
                    SqlText(dtCurr.Rows[0]["ZDateTime"].ToString()) + "',1,'" + SqlText(dtCurr.Rows[0]["ZType"].ToString()) + "',0) ;";

                strSql = strSql + "select   ZInsResultID   from   ZL_InsResult   where   ZInsResultID=@@IDENTITY  ;"; //得到返回的自增列属性
                strSql = strSql + " end ;";
                strTaskID = CSQL.exeSqlreturnValue(strSql);
                if (strTaskID != "")
                {
                    return 1;
                }
                else
                { return 0; }
            }
            catch
            {
                strTaskID = "";
                return 0;
            }
        }

        /// <summary>
        /// 保存仪器详细结果
        /// </summary>
        /// <param name="dtCurr">仪器详细结果表</param>
        /// <returns>int</returns>
        public Int32 SaveLis_Ins_Result_Detail(DataTable dtCurr)
        {
            try
            {
                // A single insert built from the first row only, with ZNumber fixed at '1' and
                // ZStatus at 1. ZInsResultID is the key that SaveLis_Ins_Result returns.
                string strSql = "Insert into ZL_InsResult_Detailed(ZInsResultID,ZItemCode,ZNumber,ZValue," +
                    "ZStatus,ZOD,ZCuttof) values('" + SqlText(dtCurr.Rows[0]["ZInsResultID"].ToString()) +
                    "','" + SqlText(dtCurr.Rows[0]["ZItemCode"].ToString()) +
                    "','1','" + SqlText(dtCurr.Rows[0]["ZValue"].ToString()) + "',1,'" + SqlText(dtCurr.Rows[0]["ZOD"].ToString())
                    + "','" + SqlText(dtCurr.Rows[0]["ZCuttof"].ToString());
                // Closes the last quoted value and the values list.
                strSql = strSql + "') ";
                // Returns exeSql's count. Any exception, such as an empty table, returns 0.
                return CSQL.exeSql(strSql);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 取得任务名
        /// </summary>
        /// <param name="strid">任务ID</param>
        /// <returns>String</returns>
        public String GetTaskName(string strid)
        {
            return null;
        }



        internal DataSet GetParmeter()
        {
            return null;
        }

        internal int SaveLis_ZALNORENTaskbyBH(string FCSBH, double douAverageBC, double douAverageCO)
        {
            return 0;
        }
        #endregion
    }

    
}

/*
 * Loads and saves a lab instrument's reports, their result rows and their reference ranges through
 * the shared ConnSQL connection, building each SQL statement as text with quotes doubled by
 * SqlValue. The constructor runs once per instrument and caches that instrument's item list and
 * reference ranges. Callers then load reports and results into DataSets, add or edit rows in
 * memory, and persist them by row state with SaveReportInfo and SaveResult. Deletes only set a
 * status flag (142 for reports, '0' for results), and the load queries filter those flags out.
 * CountReference and CalItem fill derived values into result rows before saving.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ZL_LIS_Main;

namespace ZL_CheckReport
{
    /// <summary>
    /// Holds one connection and one instrument's cached item and reference data, so a separate
    /// instance is needed for each instrument code.
    /// </summary>
    public class OperaterReportData
    {
        /// <summary>
        /// 数据库访问类
        /// </summary>
        ConnSQL CSQL;

        /// <summary>
        /// 项目参考值
        /// </summary>
        DataSet dsItemReference;

        /// <summary>
        /// Items for the instrument from the constructor, with method and unit names joined in.
        /// CalItem reads it to copy item details into calculated results. It is null if loadItem
        /// failed.
        /// </summary>
        internal DataSet dsItem;

        /// <summary>
        /// The reference query is the only constructor step without a try block, so a failed
        /// reference load throws out of the constructor. A failed item load just leaves dsItem
        /// null.
        /// </summary>
        public OperaterReportData(ConnSQL ConnSQl, string strInstr)
        {
            CSQL = ConnSQl;
            dsItemReference = loadReference(strInstr);
            dsItem = loadItem(strInstr);
        }
        /// <summary>
        /// 转义SQL文本值
        /// </summary>
        private static string SqlValue(object value)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal. Null
            // becomes an empty string. DBNull becomes its ToString() text, which is also empty.
            // Example: O'Neil becomes O''Neil.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
        /// <summary>
        /// 加载项目
        /// </summary>
        /// <returns></returns>
        private DataSet loadItem(string strInstr)
        {
            try
            {
                // Keeps only items whose ZValidity is non-zero and orders them by ZItemNumber.
                // Both left joins use ZL_Base_Data, so an item with no method or unit still
                // appears, with null names.
                string sql = "select i.*,b1.ZName as CheckMethodName,b2.ZName as UnitName "
                    + " from  ZL_ItemInfo i left join ZL_Base_Data b1 on  i.ZCheckMethod =b1.ZID  "
                    + " left join ZL_Base_Data b2  on i.ZUnit=b2.ZID where  i.ZValidity <> 0 " +
                                " and i.ZItemInstr='" + SqlValue(strInstr) + "'    order by i.ZItemNumber";
                // Sets the field as well as returning it, so the field and the return value are
                // the same DataSet.
                dsItem = CSQL.query (sql );
                return dsItem;
            }
            catch
            {
                // Any failure, from the connection or the query, is swallowed. The caller gets
                // null.
                return null;
            }
        }
        /// <summary>
        /// 加载项目参考值
        /// </summary>
        /// <returns></returns>
        private DataSet loadReference(string strInstr)
        {
            // Picks every reference row whose item belongs to this instrument. CountReference
            // later narrows these rows per item, sex and age.
            string sql = "select * from ZL_ItemReference where ZItemID in (select ZItemID from ZL_ItemInfo where ZItemInstr='" + SqlValue(strInstr) + "')";
            return CSQL.query(sql);

        }
        /// <summary>
        /// 按日期表查看报告
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="strInsID"></param>
        /// <returns></returns>
        internal DataSet LoadReportByDate(string startDate, string EndDate, string strInstrID)
        {
            try
            {
                // Leaves out reports soft-deleted with status 142. The dates are compared as text,
                // with the start inclusive and the end exclusive. The range only works if the
                // stored times use the same sortable "yyyy-MM-dd HH:mm:ss" format that this class
                // writes.
                string sql = "select *  FROM ZL_Report where ZReportStatus!='142' " +
                " and ZCheckInsID='" + SqlValue(strInstrID) + "' and ZCheckTime >='" + SqlValue(startDate) + "' and  ZCheckTime<'" + SqlValue(EndDate) + "'";
                DataSet ds = CSQL.query(sql);
                return ds;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 按日期和仪器查看报告
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="strInsID"></param>
        /// <returns></returns>
        internal DataSet LoadReportByIns(string startDate, string EndDate, string strInstrID)
        {
            try
            {

                // Same filter as LoadReportByDate plus ZExt1='0'. A report drops out of this list
                // once updateResultAddStatus sets its ZExt1 to '1'.
                string sql = "select *  FROM ZL_Report where ZReportStatus!='142' " +
           " and ZCheckInsID='" + SqlValue(strInstrID) + "' and ZCheckTime >='" + SqlValue(startDate) + "' and  ZCheckTime<'" + SqlValue(EndDate) + "' and ZExt1='0'";
                DataSet ds = CSQL.query(sql);
                return ds;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 按条码号增加条目
        /// </summary>
        /// <param name="dsReport"></param>
        /// <param name="strID"></param>
        /// <returns></returns>
        internal void ADDReportBySerialNumber(DataSet dsReport, string CheckNumber, DataRow drPerson, DataRow drInstr, string strCheckAndExemine)
        {
            // Builds a new report row in memory only. Nothing is written to the database until
            // SaveReportInfo sees the row in the Added state.
            try
            {
                string str = strCheckAndExemine;
                char[] sp = { '|' };
                // The text is split on '|'. Only the first part is used here, as both the check
                // doctor and the examine doctor. If the string is empty, that first part is an
                // empty string.
                string[] strValue = str.Split(sp);
                DataRow drReport = dsReport.Tables[0].NewRow();
                drReport["ZCheckNumber"] = CheckNumber;
                // drInstr must be a row from loadInstrInfo, and drPerson must have ZPersonDeptID
                // and ZpersonID columns. A missing column throws, and the catch below drops the
                // whole row silently.
                drReport["ZCheckSort"] = drInstr["ZCheckSort"];
                drReport["ZReportType"] = "常规标本";
                // Every timestamp uses "yyyy-MM-dd HH:mm:ss". Text in this format sorts in the
                // same order as time, which the string range in LoadReportByDate depends on.
                drReport["ZApplyTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                drReport["ZReportStatus"] = "140"; //成功后变141
                drReport["ZSampelAccept"] = "";
                drReport["ZSampelAcceptTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                drReport["ZCheckLab"] = drPerson["ZPersonDeptID"];
                drReport["ZCheckInsID"] = drInstr["ZInstrID"];
                drReport["ZCheckInsName"] = drInstr["ZName"];
                drReport["ZCheckTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                drReport["ZExamineDoctor"] = drInstr["ZCheckSort"];
                drReport["ZExamineTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                drReport["ZCheckDoctor"] = drPerson["ZpersonID"];
                drReport["ZExamineDoctor"] = drPerson["ZpersonID"];
                drReport["ZSampleSort"] = drInstr["ZDefSample"];
                drReport["ZPatientSort"] = "门诊";
                drReport["ZIsDangerStatus"] = "0";
                drReport["ZCheckState"] = "140";
                drReport["ZDeptID"] = "100000";
                drReport["ZAgeUnit"] = "岁";
                drReport["ZIsPrint"] = "0";
                // These two assignments come after the ones above that used drInstr and drPerson,
                // so they decide the final doctor values.
                drReport["ZCheckDoctor"] = strValue[0];
                drReport["ZExamineDoctor"] = strValue[0];
        
                // The row is added last, so a failure anywhere above leaves the table unchanged.
                dsReport.Tables[0].Rows.Add(drReport);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 加载仪器信息
        /// </summary>
        /// <returns></returns>
        internal DataSet loadInstrInfo(string[] arrInstrID)
        {
            try
            {
                // ZInstrID is converted to varchar so the IDs come back as text, matching the
                // quoted string comparisons used elsewhere.
                string sql = " SELECT convert(varchar(50),ZInstrID) as ZInstrID,ZName,ZCode,ZName,ZGraph,ZDeptID,ZDefSample,ZStatus,ZCheckSort,ZOpenD,ZOpenP" +
                    " from ZL_InstrInfo where ZInstrID in( ";
                foreach (string strID in arrInstrID)
                {
                    // Each ID is quoted and followed by a comma. Example: ["3","7"] builds in(
                    // '3','7', and the next step trims the final comma before the closing
                    // parenthesis is added.
                    sql += "'" + SqlValue(strID) + "',";
                }

                // Removes the last character of the statement, which is the trailing comma
                // whenever at least one ID was appended.
                sql = sql.Substring(0, sql.Length - 1);
                sql += ")";
                return CSQL.query(sql);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 保存报告信息
        /// </summary>
        internal void SaveReportInfo(DataRow drCurrentReport)
        {
            try
            {
                // The statement stays empty for Unchanged or Detached rows, so those rows cause no
                // database call.
                string sql = "";
                if (drCurrentReport.RowState == DataRowState.Added)
                {
                    // The insert and the identity SELECT run in one batch. @@IDENTITY then returns
                    // the key just generated for the new ZL_Report row.
                    sql = "begin ";
                    sql += "insert into ZL_Report(ZCheckSort,ZReportType,ZPatientID,ZPatientName,ZSex,ZAge,ZAgeUnit,ZPatientSort,ZBooldType, ";
                    sql += "ZDeptID,ZPatientInNum,ZBedNo,ZDoctorID,ZApplyTime,ZReportStatus,ZSampleSort, ";
                    sql += "  ZSampelAccept,ZSampelAcceptTime,ZCheckNumber, ";
                    sql += "  ZCheckLab,ZCheckInsID,ZCheckInsName,ZCheckDoctor,ZCheckTime,ZExamineDoctor,ZExamineTime,ZIsDangerStatus,ZDiagnose, ";
                    sql += "   ZReportRemark,ZCheckState,ZIsPrint) ";
                    sql += "    values('" + SqlValue(drCurrentReport["ZCheckSort"]) + "','" + SqlValue(drCurrentReport["ZReportType"]) + "','" + SqlValue(drCurrentReport["ZPatientID"]) + "', ";
                    sql += "  '" + SqlValue(drCurrentReport["ZPatientName"]) + "', '" + SqlValue(drCurrentReport["ZSex"]) + "', '" + SqlValue(drCurrentReport["ZAge"]) + "', '" + SqlValue(drCurrentReport["ZAgeUnit"]) + "',";
                    sql += "  '" + SqlValue(drCurrentReport["ZPatientSort"]) + "', '" + SqlValue(drCurrentReport["ZBooldType"]) + "', '" + SqlValue(drCurrentReport["ZDeptID"]) + "', '" + SqlValue(drCurrentReport["ZPatientInNum"]) + "',";
                    sql += "  '" + SqlValue(drCurrentReport["ZBedNo"]) + "', '" + SqlValue(drCurrentReport["ZDoctorID"]) + "', '" + SqlValue(drCurrentReport["ZApplyTime"]) + "', '" + SqlValue(drCurrentReport["ZReportStatus"]) + "',";
                    sql += "  '" + SqlValue(drCurrentReport["ZSampleSort"]) + "', '" + SqlValue(drCurrentReport["ZSampelAccept"]) + "', '" + SqlValue(drCurrentReport["ZSampelAcceptTime"]) + "', '" + SqlValue(drCurrentReport["ZCheckNumber"]) + "',";
                    sql += "  '" + SqlValue(drCurrentReport["ZCheckLab"]) + "', '" + SqlValue(drCurrentReport["ZCheckInsID"]) + "', '" + SqlValue(drCurrentReport["ZCheckInsName"]) + "', '" + SqlValue(drCurrentReport["ZCheckDoctor"]) + "',";
                    sql += "  '" + SqlValue(drCurrentReport["ZCheckTime"]) + "', '" + SqlValue(drCurrentReport["ZExamineDoctor"]) + "', '" + SqlValue(drCurrentReport["ZExamineTime"]) + "', '" + SqlValue(drCurrentReport["ZIsDangerStatus"]) + "',";
                    // The report status value is sent twice, once for ZReportStatus and once for
                    // ZCheckState. ZIsPrint is always inserted as '0'.
                    sql += "  '" + SqlValue(drCurrentReport["ZDiagnose"]) + "', '" + SqlValue(drCurrentReport["ZReportRemark"]) + "', '" + SqlValue(drCurrentReport["ZReportStatus"]) + "','0') ;";
                    sql += "select   ZReportID   from   ZL_Report   where   ZReportID=@@IDENTITY  ; end ;";
                    // exeSqlreturnValue returns the selected ZReportID as text. An empty string is
                    // taken to mean the insert failed.
                    string strID = CSQL.exeSqlreturnValue(sql);
                    if (strID != "")
                    {
                        // Storing the new key and accepting changes turns the row into Unchanged
                        // with a real ID. Later result rows and updates can then refer to it, and
                        // the next save will not insert the row again.
                        drCurrentReport["ZReportID"] = strID;
                        drCurrentReport.AcceptChanges();
                    }
                    else CommMessageBoxShow.ShowErrorMessage("报告保存失败", "错误");
                    // Returns here so the checks below never see a row that was just inserted.
                    return;
                }
                if (drCurrentReport.RowState == DataRowState.Modified)
                {
                    // The update writes patient, sample, doctor and time fields, plus
                    // ZReportStatus. This is how a status changed in memory, such as by
                    // CancelExamReport, reaches the database. The row is matched by ZReportID.
                    sql = "update ZL_Report set ZPatientID='" + SqlValue(drCurrentReport["ZPatientID"]) + "',ZPatientName='" + SqlValue(drCurrentReport["ZPatientName"]) + "', ";
                    sql += "ZSex='" + SqlValue(drCurrentReport["ZSex"]) + "',ZAge= '" + SqlValue(drCurrentReport["ZAge"]) + "',ZAgeUnit='" + SqlValue(drCurrentReport["ZAgeUnit"]) + "',";
                    sql += "	ZPatientSort='" + SqlValue(drCurrentReport["ZPatientSort"]) + "', ";
                    sql += " ZBooldType= '" + SqlValue(drCurrentReport["ZBooldType"]) + "',ZDeptID= '" + SqlValue(drCurrentReport["ZDeptID"]) + "',ZPatientInNum= '" + SqlValue(drCurrentReport["ZPatientInNum"]) + "' ,";
                    sql += " ZBedNo='" + SqlValue(drCurrentReport["ZBedNo"]) + "',ZDoctorID='" + SqlValue(drCurrentReport["ZDoctorID"]) + "',ZApplyTime='" + SqlValue(drCurrentReport["ZApplyTime"]) + "',";
                    sql += "	ZReportStatus='" + SqlValue(drCurrentReport["ZReportStatus"]) + "', ";
                    sql += "	ZSampleSort ='" + SqlValue(drCurrentReport["ZSampleSort"]) + "',ZSampelAcceptTime='" + SqlValue(drCurrentReport["ZSampelAcceptTime"]) + "',ZCheckDoctor='" + SqlValue(drCurrentReport["ZCheckDoctor"]) + "',ZCheckTime='" + SqlValue(drCurrentReport["ZCheckTime"]) + "', ";
                    sql += " ZExamineDoctor='" + SqlValue(drCurrentReport["ZExamineDoctor"]) + "',ZExamineTime= '" + SqlValue(drCurrentReport["ZExamineTime"]) + "',ZIsDangerStatus= '" + SqlValue(drCurrentReport["ZIsDangerStatus"]) + "',";
                    sql += "	ZDiagnose= '" + SqlValue(drCurrentReport["ZDiagnose"]) + "',ZReportRemark= '" + SqlValue(drCurrentReport["ZReportRemark"]) + "' ";
                    sql += " 	where ZReportID='" + SqlValue(drCurrentReport["ZReportID"]) + "'";
                }

                if (drCurrentReport.RowState == DataRowState.Deleted)
                {
                    // A deleted DataRow throws if its current values are read, so the key comes
                    // from the Original version. The row is kept in the table and only marked with
                    // status 142.
                    sql = "update   ZL_Report  set ZReportStatus='142' where ZReportID='" + SqlValue(drCurrentReport["ZReportID", DataRowVersion.Original]) + "'";
                }

                if (sql != "")
                {
                    int ItemInfoNumber = CSQL.exeSql(sql);
                    // Success means exactly one affected row. Any other count leaves the row's
                    // changes pending, so a later call will try again.
                    if (ItemInfoNumber == 1)
                    {
                        drCurrentReport.AcceptChanges();
                    }
                    else CommMessageBoxShow.ShowErrorMessage("报告保存失败", "错误");
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user, not thrown, so callers cannot tell from the method
                // whether the save worked.
                CommMessageBoxShow.ShowErrorMessage("报告保存失败" + "\r\n" + ex.Message, "错误");
            }
        }
        /// <summary>
        /// 加载结果
        /// </summary>
        /// <returns></returns>
        internal DataSet loadResult(DataRow drCurrentReport)
        {
            try
            {
                // Skips soft-deleted result rows, which SaveResult marks with ZResultStatus '0'.
                // The report must already have a ZReportID, so an unsaved new report matches
                // nothing.
                string sql = "select * from ZL_Report_Result where ZReportID='" + SqlValue(drCurrentReport["ZReportID"]) + "' and ZResultStatus<>'0' ";

                return CSQL.query(sql);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 加载图片
        /// </summary>
        /// <param name="drCurrentReport"></param>
        /// <returns></returns>
        internal DataSet loadImg(DataRow drCurrentReport)
        {
            try
            {

                // Images come back in ZImgNumber order for the given report.
                string sql = "select * from ZL_Report_Img where ZReportID='" + SqlValue(drCurrentReport["ZReportID"]) + "' order by ZImgNumber ";
                return CSQL.query(sql);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 增加检验项结果
        /// </summary>
        /// <param name="dsCurrentResult"></param>
        /// <param name="dsItem"></param>
        /// <param name="drReport"></param>
        internal void ADDItemByBut(DataSet dsCurrentResult, DataSet dsItem, DataRow drReport)
        {
            try
            {
                // Adds one empty result row for each instrument item that has no current row in
                // the result table. Calling it twice adds nothing the second time. The filter sees
                // only current rows, so a deleted result for an item does not block adding it
                // again.
                foreach (DataRow drItem in dsItem.Tables[0].Rows)
                {
                    // The item ID is put into the filter expression as it is, without SqlValue,
                    // because DataView filters have their own syntax.
                    DataView dv = new DataView(dsCurrentResult.Tables[0], "ZitemID='" + drItem["ZItemID"].ToString() + "'", "", DataViewRowState.CurrentRows);
                    if (dv.Count == 0)
                    {
                        DataRow dsResult = dsCurrentResult.Tables[0].NewRow();
                        dsResult["ZReportID"] = drReport["ZReportID"];
                        dsResult["ZitemID"] = drItem["ZItemID"];
                        dsResult["ZResult"] = "";
                        dsResult["ZItemName"] = drItem["ZItemName"];
                        dsResult["ZItemCode"] = drItem["ZItemCode"];
                        dsResult["ZItemNumber"] = drItem["ZItemNumber"];
                        // The names come from the CheckMethodName and UnitName aliases in
                        // loadItem's join, so dsItem must come from that query.
                        dsResult["ZMethodName"] = drItem["CheckMethodName"];
                        dsResult["ZItemUnitName"] = drItem["UnitName"];
                        dsResult["ZUEndangerHigh"] = drItem["ZHEndanger"];
                        dsResult["ZUEndangerLow"] = drItem["ZLEndange"];
                        // Status 1 marks the row as active. SaveResult's delete branch sets it to
                        // '0', and loadResult then hides the row.
                        dsResult["ZResultStatus"] = 1;
                        dsCurrentResult.Tables[0].Rows.Add(dsResult);
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 增加检验计算结果
        /// </summary>
        /// <param name="dsCurrentResult"></param>
        /// <param name="dsItem"></param>
        /// <param name="drReport"></param>
        internal void ADDItemByCalItem(DataSet dsCurrentResult, DataView dvItem, DataRow drReport, string Value)
        {
            try
            {

                // Only the first row of dvItem is used. CalItem passes a view filtered on one item
                // ID, so that row is the item being calculated.
                DataView dv = new DataView(dsCurrentResult.Tables[0], "ZitemID='" + dvItem[0]["ZItemID"].ToString() + "'", "", DataViewRowState.CurrentRows);
                if (dv.Count == 0)
                {
                    DataRow dsResult = dsCurrentResult.Tables[0].NewRow();
                    dsResult["ZReportID"] = drReport["ZReportID"];
                    dsResult["ZitemID"] = dvItem[0]["ZItemID"];
                    dsResult["ZResult"] = Value;
                    dsResult["ZItemName"] = dvItem[0]["ZItemName"];
                    dsResult["ZItemCode"] = dvItem[0]["ZItemCode"];
                    dsResult["ZItemNumber"] = dvItem[0]["ZItemNumber"];
                    dsResult["ZMethodName"] = dvItem[0]["CheckMethodName"];
                    dsResult["ZItemUnitName"] = dvItem[0]["UnitName"];
                    dsResult["ZUEndangerHigh"] = dvItem[0]["ZHEndanger"];
                    dsResult["ZUEndangerLow"] = dvItem[0]["ZLEndange"];
                    dsResult["ZResultStatus"] = 1;
                    dsCurrentResult.Tables[0].Rows.Add(dsResult);
                }
                else
                {
                    // Writing through the view changes the existing row. An unchanged row becomes
                    // Modified, so SaveResult updates it by ZID.
                    dv[0]["ZResult"] = Value;
                }
            }
            catch
            {

            }
        }
        
        /// <summary>
        /// 保存结果
        /// </summary>
        /// <param name="dsCurrentResult"></param>
        internal void SaveResult(DataSet dsCurrentResult)
        {
            try
            {
                // Becomes true only when some row is Added, Modified or Deleted. A table with no
                // changes causes no database call.
                bool blnSave = false;
                // Every change is put into one begin…end batch, so all statements go in a single
                // exeSql call.
                string sql = " begin ";
                foreach (DataRow drResult in dsCurrentResult.Tables[0].Rows)
                {
                    if (drResult.RowState == DataRowState.Added)
                    {
                        blnSave = true;
                        // Inserted rows have no ZID yet. The database assigns it, and SaveResult
                        // does not read it back.
                        sql += "  insert into ZL_Report_Result(ZReportID,ZitemID,ZItemName,ZItemCode,ZItemNumber,ZMethodName,ZResult,ZItemUnitName,ZReference,ZRefHigh,ZRefLow,ZItemIsEndanger,";
                        sql += "ZUEndangerHigh,ZUEndangerLow,ZResultStatus,ZOverRef) values ('" + SqlValue(drResult["ZReportID"]) + "','" + SqlValue(drResult["ZitemID"]) + "','" + SqlValue(drResult["ZItemName"]) + "','" + SqlValue(drResult["ZItemCode"]) + "',";
                        sql += "'" + SqlValue(drResult["ZItemNumber"]) + "','" + SqlValue(drResult["ZMethodName"]) + "','" + SqlValue(drResult["ZResult"]) + "','" + SqlValue(drResult["ZItemUnitName"]) + "','" + SqlValue(drResult["ZReference"]) + "',";
                        sql += "'" + SqlValue(drResult["ZRefHigh"]) + "','" + SqlValue(drResult["ZRefLow"]) + "','" + SqlValue(drResult["ZItemIsEndanger"]) + "','" + SqlValue(drResult["ZUEndangerHigh"]) + "','" + SqlValue(drResult["ZUEndangerLow"]) + "',";
                        sql += "'" + SqlValue(drResult["ZResultStatus"]) + "','" + SqlValue(drResult["ZOverRef"]) + "') ;";
                    }


                    if (drResult.RowState == DataRowState.Modified)
                    {

                        blnSave = true;
                        sql += "  update ZL_Report_Result set ZResult='" + SqlValue(drResult["ZResult"]) + "',ZReference='" + SqlValue(drResult["ZReference"]) + "',ZRefHigh='" + SqlValue(drResult["ZRefHigh"]) + "',ZRefLow='" + SqlValue(drResult["ZRefLow"]) + "',";
                        sql += "ZItemIsEndanger='" + SqlValue(drResult["ZItemIsEndanger"]) + "',ZUEndangerHigh='" + SqlValue(drResult["ZUEndangerHigh"]) + "',ZUEndangerLow='" + SqlValue(drResult["ZUEndangerLow"]) + "',ZOverRef='" + SqlValue(drResult["ZOverRef"]) + "' ";
                        // Updates match on ZID, so they only reach rows that were loaded from
                        // ZL_Report_Result, not ones inserted in this session.
                        sql += " where ZID='" + SqlValue(drResult["ZID"]) + "';";
                    }

                    if (drResult.RowState == DataRowState.Deleted)
                    {

                        blnSave = true;
                        sql += "  update ZL_Report_Result set ZResultStatus='0' ";
                        // As in SaveReportInfo, the deleted row's key is read from its Original
                        // version. The result stays in the table with status '0'.
                        sql += " where ZID='" + SqlValue(drResult["ZID", DataRowVersion.Original]) + "';";
                    }


                }
                sql += " end ";

                if (blnSave == true)
                {
                    int ItemInfoNumber = CSQL.exeSql(sql);
                    // The count covers the whole batch, so any positive total is taken as success.
                    // AcceptChanges then also removes Deleted rows from the in-memory table.
                    if (ItemInfoNumber > 0)
                    {
                        dsCurrentResult.AcceptChanges();
                    }
                    else CommMessageBoxShow.ShowErrorMessage("结果保存失败", "错误");
                }
            }
            catch (Exception ex)
            {
                CommMessageBoxShow.ShowErrorMessage("结果保存失败" + "\r\n" + ex.Message, "错误");
            }
        }
        #region 计算参考值

        /// <summary>
        /// 计算检验结果参考值
        /// </summary>
        internal void CountReference(DataSet dsCurrentResult, DataRow drCurrentReport)
        {
            try
            {
                // Deleted rows are skipped because reading their current values throws.
                foreach (DataRow drResult in dsCurrentResult.Tables[0].Rows)
                {
                    if (drResult.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    string strItemID = drResult["ZItemID"].ToString();
                    // Starts from every reference row cached for this item. The filter is then
                    // narrowed by sex and age only if some of those rows set those fields.
                    DataView dvItem = new DataView(dsItemReference.Tables[0], "ZItemID='" + strItemID + "'", "", DataViewRowState.CurrentRows);
                    //是否判断性别和年龄
                    bool blnDistinguishByAge = false;
                    bool blnDistinguishBySex = false;
                    //筛选性别
                    foreach (DataRowView drvItemReference in dvItem)
                    {
                        // If any one reference row for the item has an upper age or a sex, the
                        // item counts as split by that field.
                        if (drvItemReference["ZUAge"] != null && drvItemReference["ZUAge"].ToString().Trim() != "")
                        {
                            blnDistinguishByAge = true;
                        }
                        if (drvItemReference["ZSex"] != null && drvItemReference["ZSex"].ToString().Trim() != "")
                        {
                            blnDistinguishBySex = true;
                        }

                    }
                    if (blnDistinguishBySex == true && drCurrentReport["ZSex"].ToString() != "")
                    {
                        // Narrows by sex only when the report has a sex. Otherwise every row is
                        // kept, and the first one is used below.
                        dvItem.RowFilter = dvItem.RowFilter + "and ZSex='" + drCurrentReport["ZSex"].ToString() + "'";
                    }
                    if (blnDistinguishByAge == true)
                    {
                        //筛选年龄段
                        int intAge = GetAge(drCurrentReport["ZAge"].ToString(), drCurrentReport["ZAgeUnit"].ToString());
                        // GetAge returns 0 when the age or the unit can't be read. In that case no
                        // age filter is added, and the first remaining row is used.
                        if (intAge != 0)
                        {
                            // Keeps rows where the age in days is between ZLAge and ZUAge.
                            // Example: age 2 with unit 月 gives 60, which matches a row with ZLAge
                            // 30 and ZUAge 365.
                            dvItem.RowFilter = dvItem.RowFilter + " and ZUAge>='" + intAge.ToString() + "' and  ZLAge<='" + intAge.ToString() + "'";
                        }
                    }
                    if (dvItem.Count > 0)
                    {
                        // The flag is reset first, so a result that is back in range loses an old
                        // H or L. Only the first matching reference row is used.
                        drResult["ZOverRef"] = "";
                        drResult["ZReference"] = dvItem[0]["ZReference"];
                        drResult["ZRefHigh"] = dvItem[0]["ZUReference"];
                        drResult["ZRefLow"] = dvItem[0]["ZLReference"];

                        try
                        {
                            // ConverDouble returns -1 for values it can't parse. Any negative
                            // number is therefore treated as "no value", and the result, high and
                            // low checks are each skipped for it.
                            double dblResult = ConverDouble(drResult["ZResult"]);
                            if (dblResult >= 0)
                            {
                                double dblZHEndanger = ConverDouble(drResult["ZRefHigh"]);

                                if (dblZHEndanger >= 0)
                                {
                                    // Example: a result of 12.5 with ZRefHigh 10 sets "H". The low
                                    // check runs afterwards, so an "L" would replace the "H".
                                    if (dblResult > dblZHEndanger)
                                    {
                                        drResult["ZOverRef"] = "H";
                                    }
                                }
                                double dblZLEndange = ConverDouble(drResult["ZRefLow"]);
                                if (dblZLEndange >= 0)
                                {
                                    if (dblResult < dblZLEndange)
                                    {
                                        drResult["ZOverRef"] = "L";
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            CommMessageBoxShow.ShowErrorMessage(ex.ToString(), "计算参考值错误");
                        }

                    }
                    else
                    {
                        // With no matching reference row, the range fields are cleared. Any
                        // existing ZOverRef flag is left as it is.
                        drResult["ZReference"] = "";
                        drResult["ZRefHigh"] = "";
                        drResult["ZRefLow"] = "";
                    }
                }
            }
            catch (Exception ex)
            {
                CommMessageBoxShow.ShowErrorMessage(ex.ToString(), "计算参考值错误");
            }
        }
        private double ConverDouble(object strValue)
        {
            try
            {
                return Convert.ToDouble(strValue);
            }
            catch
            {
                return -1;
            }
        }
        private int GetAge(string Age, string AgeUnit)
        {
            try
            {
                // Convert.ToInt16 throws on empty text, non-numbers and values outside ±32767. The
                // catch turns each of these into 0.
                int intAge = Convert.ToInt16(Age);
                switch (AgeUnit.Trim())
                {
                    case "年":
                    case "岁":
                        // Ages are turned into approximate days: years times 365, months times 30,
                        // days as they are. Example: "3" with 岁 gives 1095. Any other unit gives
                        // 0, which turns off age filtering.
                        return intAge * 365;
                    case "月":
                        return intAge * 30;
                    case "日":
                    case "天":
                        return intAge;
                    default:
                        return 0;

                }
            }
            catch
            {
                return 0;
            }
        }

        #endregion
        /// <summary>
        /// 加载标本类型字典
        /// </summary>
        /// <returns></returns>
        internal DataSet loadSampleSort()
        {
            // IDs are converted to text so they compare with the string values stored in the
            // report rows.
            string sql = "select convert(varchar(32),ZID) as ZID,ZName from ZL_Base_Data where ZParentID='123'";
            return CSQL.query(sql);
        }
        /// <summary>
        /// 加载操作员
        /// </summary>
        /// <returns></returns>
        internal DataSet loadPerson()
        {
            // Returns every person with the ID as text, for lookups such as GetPersonNamebyID and
            // the doctor fields.
            string sql = "select convert(varchar(32),ZpersonID) as ZpersonID,ZpersonName from ZL_SYS_Person ";
            return CSQL.query(sql);
        }
        /// <summary>
        /// 加载科室
        /// </summary>
        /// <returns></returns>
        internal DataSet loadFept()
        {
            // Returns every department with the ID as text and both code columns.
            string sql = "select convert(varchar(32),ZDeptID) as ZDeptID,ZDeptCode1,ZDeptCode2,ZDeptName from ZL_SYS_Dept ";
            return CSQL.query(sql);
        }
        /// <summary>
        /// 保存审核信息
        /// </summary>
        internal void ExamReport(DataRow drCurrentReport, string strCandE)
        {
            try
            {
                #region 保存检验单审核信息
                string str = strCandE;
                char[] sp = { '|' };
                // The text must hold two parts separated by '|'. Without a '|', strValue[1]
                // throws, and the catch shows the exception.
                string[] strValue = str.Split(sp);
                // The in-memory row and the database are updated separately. The row is left
                // Modified, so a later SaveReportInfo writes the same values again.
                drCurrentReport["ZReportStatus"] = 141;
                drCurrentReport["ZExamineTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                drCurrentReport["ZCheckDoctor"] = strValue[0];
                drCurrentReport["ZExamineDoctor"] = strValue[1];

                string strReportID = drCurrentReport["ZReportID"].ToString();
                // Writes status 141 and the audit time and doctors straight to the database. The
                // exeSql count is not checked.
                string sql = "update ZL_Report set ZReportStatus='141', ZExamineTime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "', ZCheckDoctor='" + SqlValue(strValue[0]) + "' ,ZExamineDoctor='" + SqlValue(strValue[1]) + "' where ZReportID='" + SqlValue(strReportID) + "'";
                CSQL.exeSql(sql);
                #endregion
            }
            catch (Exception ex)
            {
                CommMessageBoxShow.ShowErrorMessage(ex.ToString(), "错误");
            }
        }
        /// <summary>
        /// 保存撤销审核
        /// </summary>
        internal void CancelExamReport(DataRow drCurrentReport)
        {
            // Changes only the in-memory row. The database keeps 141 until SaveReportInfo runs for
            // this Modified row.
            drCurrentReport["ZReportStatus"] = 140;
        }

        internal string LaodCheckSort(string strCheckSort)
        {
            try
            {
                // Looks up the base-data name for a check-category ID. An error gives an empty
                // string, the same as a missing ID would give if exeSqlreturnValue returns empty
                // text for no rows.
                string Sql = "select ZName from ZL_Base_Data where ZID='" + SqlValue(strCheckSort) + "'";
                return CSQL.exeSqlreturnValue(Sql);
            }
            catch
            {
                return "";
            }
        }

        internal string GetPersonNamebyID(string strPersonID)
        {
            try
            {
                // Returns the person's name as text for the given ID, or an empty string if the
                // query throws.
                string Sql = "select ZPersonName from ZL_SYS_Person where ZPersonID='" + SqlValue(strPersonID) + "'";
                return CSQL.exeSqlreturnValue(Sql);
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 串口获取报告是否存在，存在，返回数据集，否则返回null
        /// </summary>
        /// <param name="strReportID"></param>
        /// <returns></returns>
        internal DataRow LoadReportRealInfo(string strReportID)
        {
            try
            {
                // A blank ID skips the query. A report with any status is returned, including 142.
                if (strReportID.Trim() != "")
                {
                    string sql = "select * from ZL_Report where ZReportID='" + SqlValue(strReportID) + "'  ";

                    DataSet ds = CSQL.query(sql);
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        return ds.Tables[0].Rows[0];
                    }

                }

                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 读取一张图片
        /// </summary>
        /// <returns></returns>
        internal DataSet loadImg1()
        {
            try
            {
                // Returns whichever ZL_InsResult_Img row the database gives first, since there is
                // no ORDER BY.
                string sql = "select Top 1 * from ZL_InsResult_Img ";
                return CSQL.query(sql);
            }
            catch
            {
                return null;
            }
        }

        internal DataSet LoadPinfoByID(string strPID)
        {
            try
            {
                // Finds a patient whose interface ID or in-code equals the value. Both columns are
                // compared with the same text, so the result may contain several rows.
                string sql = "select * from ZL_Patient where ZInterfaceID='" + SqlValue(strPID) + "' or ZInCode='" + SqlValue(strPID) + "'";
                return CSQL.query(sql);
            }
            catch
            {
                return null;
            }
        }

        internal DataSet LoadPinfoByInNum(string strPID)
        {
            try
            {
                // Matches on ZInCode only, unlike LoadPinfoByID.
                string sql = "select * from ZL_Patient where ZInCode='" + SqlValue(strPID) + "'";
                return CSQL.query(sql);
            }
            catch
            {
                return null;
            }
        }

        internal void updateResultAddStatus(string strReportID)
        {
            try
            {
                // Setting ZExt1 to '1' removes the report from LoadReportByIns, which asks for
                // ZExt1='0'. Errors are ignored.
                string sql = "update ZL_Report set ZExt1='1' where ZReportID='" + SqlValue(strReportID) + "' ";
                CSQL.query(sql);
            }
            catch
            {
            }
        }

        internal string GetResultByShortcutKey(string strItemID, string strCode)
        {
            try
            {

                // Looks up a preset result text by item and code. Only the value exeSqlreturnValue
                // returns is used.
                string sql = "SELECT ZName FROM ZL_CommonResult where ZCode='" + SqlValue(strCode) + "' and ZItemID='" + SqlValue(strItemID) + "'";
                return CSQL.exeSqlreturnValue(sql);
            }
            catch
            {
                return "";
            }
        }

        internal string GetResultByDef(string strItemID)
        {
            try
            {

                // Returns the common result marked as the default (ZDefault='1') for the item.
                string sql = "SELECT ZName FROM ZL_CommonResult where   ZItemID='" + SqlValue(strItemID) + "' and ZDefault='1'";
                return CSQL.exeSqlreturnValue(sql);
            }
            catch
            {
                return "";
            }
        }

        internal DataSet LoadCalItem(string strInsID)
        {
            try
            {
                // Returns the calculation rules for the instrument. CalItem reads ZItemA, ZItemB,
                // ZFormula and ZItem from these rows.
                string sql = "SELECT * FROM ZL_CalItem where   ZItemInstr='" + SqlValue(strInsID) + "'";
                return CSQL.query(sql);
            }
            catch
            {
                return null;
            }
        }

        internal void CalItem(DataSet dsCurrentResult, DataRow drCurrentReport, DataSet dsCalItem)
        {
            try
            {
                // dsItem is null when loadItem failed in the constructor. Without it, CalItem
                // cannot find item details for the calculated results.
                if (dsItem == null || dsItem.Tables[0].Rows.Count == 0)
                {
                    CommMessageBoxShow.ShowErrorMessage("加载计算项目失败,请重新开启程序重试！", "错误"); return;
                }
                if (dsCalItem != null && dsCalItem.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drCalItem in dsCalItem.Tables[0].Rows)
                    {
                        string strItemA = drCalItem["ZItemA"].ToString();
                        string strItemB = drCalItem["ZItemB"].ToString();
                        string ValueA = "";
                        string ValueB = "";
                        // Scans the current results for the two input items. If an item appears
                        // more than once, the last row found wins. Deleted rows are skipped
                        // because their current values can't be read.
                        foreach (DataRow drResult in dsCurrentResult.Tables[0].Rows)
                        {
                            if (drResult.RowState == DataRowState.Deleted)
                            {
                                continue;
                            }
                            if (drResult["ZitemID"].ToString() == strItemA)
                            {
                                ValueA = drResult["ZResult"].ToString();
                            }
                            else
                                if (drResult["ZitemID"].ToString() == strItemB)
                                {
                                    ValueB = drResult["ZResult"].ToString();
                                }
                        }
                        // A rule only runs when both inputs have non-empty results. Otherwise no
                        // calculated row is added or changed.
                        if (ValueA != "" && ValueB != "")
                        {
                            try
                            {
                                string strFormula = drCalItem["ZFormula"].ToString();
                                // Every "A" and then every "B" in the formula is replaced by the
                                // result text. Example: "A/B" with 10 and 4 becomes "10/4".
                                strFormula = strFormula.Replace("A", ValueA).Replace("B", ValueB);
                                strFormula = FormulaGenerator.EvaluationResult(strFormula);
                                // The result from FormulaGenerator is parsed as a double and
                                // formatted with "F", which gives two decimals. For example, 2.5
                                // becomes "2.50" in a culture that uses a period.
                                strFormula = string.Format("{0:F}", Convert.ToDouble(strFormula));
                                // The target item must be in this instrument's cached items. If
                                // not, the calculated value is dropped.
                                DataView dvItem = new DataView(dsItem.Tables[0], "ZItemID='" + drCalItem["ZItem"].ToString() + "'", "", DataViewRowState.CurrentRows);
                                if (dvItem.Count > 0)
                                {
                                    // Adds a new result row for the target item, or overwrites the
                                    // result already there. Each rule is handled in its own try
                                    // block, so a formula that fails only skips that rule.
                                    ADDItemByCalItem(dsCurrentResult, dvItem, drCurrentReport, strFormula);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }
    }
}

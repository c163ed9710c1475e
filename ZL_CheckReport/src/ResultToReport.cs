/*
 * Copies one instrument's raw results into that instrument's existing lab reports. The constructor
 * caches the instrument row and the item definitions with ZValidity <> 0. DoResultAddReport finds
 * the day's ZL_InsResult rows for a sample ID and passes each to LoadResultbyResultID, which finds
 * the same-day report and maps detail rows to items through their interface codes (Result2Report).
 * Values are converted in AddResut and written in one batch by SaveResult; when IsGraph is set,
 * images go through AddImgToReport and SaveImg. A raw result gets ZFlag = '1' only when everything
 * it holds was saved or its report has status '141'.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZL_LIS_Main;

namespace ZL_CheckReport
{
    public class ResultToReport
    {

        ConnSQL CSQL;
        /// <summary>
        /// Read once in the constructor and then used as an in-memory lookup by interface code and
        /// item ID, so later edits to ZL_ItemInfo are not seen by this instance.
        /// </summary>
        public DataSet DsIteminfo;    //项目信息，二级表
        public string InstrID;        //仪器ID
        //仪器名称
        public string strInstrIDName;
        //排序方式
        public string strSort;
        //可以做该仪器的检验科室
        public string strCheckLab;
        //仪器信息
        public DataSet dsInstrinfo;
        public string strSample;    //标本名，Report中ZSampleSort字段
        /// <summary>
        /// Taken from the instrument's ZGraph column; when true, image rows are loaded and saved
        /// alongside the detail results.
        /// </summary>
        public bool IsGraph;        //是否质谱仪器

        /// <summary>
        /// 构造函数，初始化信息
        /// </summary>
        /// <param name="strInstrID">仪器的编码</param>
        /// <param name="connSQL">sql数据库连接对象</param>
        public ResultToReport(string strInstrID,ConnSQL connSQL)
        {
            try
            {
                InstrID = strInstrID;                       //从参数获得仪器编码
                CSQL = connSQL;                             //连接到SQL服务器上的数据库

                // Every field below reads Rows[0] of this query, so an unknown instrument ID
                // throws and ends up in the catch.
                string strSql = "select * from  ZL_InstrInfo where ZInstrID='" + SqlText(strInstrID) + "' ";//打开仪器信息表
                dsInstrinfo = CSQL.query(strSql);

                //加LEFT JOIN，用于获取检验方法名和单位名

                strSql = "select i.*,b1.ZName as CheckMethodName,b2.ZName as UnitName from "
                    + " ZL_ItemInfo i left join ZL_Base_Data b1 on  i.ZCheckMethod =b1.ZID "
                    + "  left join ZL_Base_Data b2  on i.ZUnit=b2.ZID"//ZL_ItemInfo
                    + " where  i.ZValidity <> 0  and i.ZItemInstr='" + SqlText(InstrID) + "'    order by i.ZItemNumber";
                // The left joins supply CheckMethodName and UnitName, which ADDNewLabResulrRow
                // copies into new result rows; rows come back in ZItemNumber order.
                DsIteminfo = CSQL.query(strSql);//获取项目表（访问数据库）

                //是否质谱仪器
                IsGraph = Convert.ToBoolean(dsInstrinfo.Tables[0].Rows[0]["ZGraph"]);

                strSort = dsInstrinfo.Tables[0].Rows[0]["ZCheckSort"].ToString();//检验类型
                strSample = dsInstrinfo.Tables[0].Rows[0]["ZDefSample"].ToString();  //仪器标本
                strCheckLab = dsInstrinfo.Tables[0].Rows[0]["ZDeptID"].ToString();   //所属科室
                strInstrIDName = dsInstrinfo.Tables[0].Rows[0]["ZName"].ToString();  //仪器名称
            }
            catch (Exception err1)
            {
                MessageBox.Show("加载仪器数据失败，程序将退出请重新开启解码程序，多次不成功请联系供应商！"+err1.ToString());
                Application.Exit();
            }
        }


        /// <summary>
        /// 执行仪器结果保存数据到报告内程序
        /// </summary>
        /// <param name="strResultID">仪器结果的ID</param>
        /// <param name="strCheckTime">检验的时间</param>
        /// <returns>空或为错误信息</returns>
        public string DoResultAddReport(string strResultID, string strCheckTime)
        {
            try
            {
                // strCheckTime must parse as a date, or the outer catch returns the retry message;
                // only its day bounds the search.
                DateTime dtCheckTime = Convert.ToDateTime(strCheckTime);
                //获取储存在仪器信息临时表里的数据
                DataSet dsInsResult = LoadInsResult(strResultID, dtCheckTime);
                // Each raw result row is handled on its own and its errors are swallowed, so an
                // empty return string means rows were found, not that all were saved.
                if (dsInsResult != null && dsInsResult.Tables[0].Rows.Count > 0)
                {
                    //如果有需写入的数据就写入数据库
                    string InsResultID;
                    string ResultID;
                    string CheckTime;
                    foreach (DataRow drIns in dsInsResult.Tables[0].Rows)
                    {
                        try
                        {
                            InsResultID = drIns["ZInsResultID"].ToString();
                            ResultID = drIns["ZResultID"].ToString();
                            // The row's own ZDateTime, not strCheckTime, picks the report's day
                            // and becomes the ZCheckTime written to the report.
                            CheckTime = drIns["ZDateTime"].ToString();
                            LoadResultbyResultID(InsResultID, ResultID, CheckTime);
                        }
                        catch
                        { }
                    }
                    return "";
                }
                else
                {
                    return "未接收到仪器结果，请确认！";
                }
            }
            catch
            { return "出现异常请重试！"; }
        }

        /// <summary>
        /// 获取储存在仪器信息临时表里的数据，并写进报告里
        /// </summary>
        /// <param name="InsResultID">仪器结果的ID（Ins_Result的ZInsResultID字段）</param>
        /// <param name="ResultID">仪器结果的ID（Ins_Result的ZResultID字段）</param>
        /// <param name="CheckTime">检验的时间</param>
        private void LoadResultbyResultID(string InsResultID, string ResultID, string CheckTime)
        {
            try
            {
                // The report is looked up only if the detail rows or (when IsGraph) the image rows
                // are non-empty, so an empty raw result is left unflagged.
                string strSql = "select * from ZL_InsResult_Detailed where ZInsResultID ='" + SqlText(InsResultID) + "'";
                DataSet dsInsResultDetail = CSQL.query(strSql);
                DataSet dsInsImg = null;
                if (IsGraph)
                {
                    //质谱数据获取图像 
                    strSql = "select * from ZL_InsResult_Img where  ZInsResultID ='" + SqlText(InsResultID) + "'";
                    dsInsImg = CSQL.query(strSql);
                }
                if ((dsInsResultDetail != null && dsInsResultDetail.Tables[0].Rows.Count
                    > 0) || (dsInsImg != null && dsInsImg.Tables[0].Rows.Count > 0))
                {

                    //读报告记录
                    DateTime dtCheckTime = Convert.ToDateTime(CheckTime);
                    // LoadReport returns null only on a query error; both that and an empty result
                    // end the call without creating a report, so ZFlag stays unset.
                    DataSet dsReport = LoadReport(ResultID, dtCheckTime);
                    if (dsReport == null)   //检验记录排除。
                    {
                        return;
                    }
                    //检验记录为空时
                    string ReportID = "";
                    if (dsReport.Tables[0].Rows.Count > 0)  //检验记录不为空
                    {
                        // If several reports match, only the first row is used.
                        ReportID = dsReport.Tables[0].Rows[0]["ZReportID"].ToString();
                        //报告状态判定，如果报告已经审核则不做替换
                        string strStatus = dsReport.Tables[0].Rows[0]["ZReportStatus"].ToString();
                        // A report in status '141' is left untouched, but the raw result is still
                        // flagged so it counts as handled.
                        if (strStatus == "141") //报告已经存在，并且已经审核
                        {
                            string SqlUpdate = "UPDATE ZL_InsResult SET ZFlag = '1' WHERE ZInsResultID ='" + SqlText(InsResultID) + "'";
                            CSQL.exeSql(SqlUpdate);
                            return; //原报告已经审核，不再做自动存储操作
                        }
                    }
                    else
                    {
                        return;
                    }
                    // Starts true so a raw result holding only details or only images can still be
                    // flagged; any part that saves short clears it.
                    bool flag = true;
                    //存储检验项目
                    if (dsInsResultDetail != null && dsInsResultDetail.Tables[0].Rows.Count > 0)
                    {
                        int resultR = Result2Report(dsInsResultDetail, ReportID);
                        // Result2Report returns rows affected plus unmatched codes, so equality
                        // means every detail row was written or had no item. Example: 5 details, 2
                        // unknown codes and 3 rows affected give 5, so ZCheckTime is updated.
                        if (resultR == dsInsResultDetail.Tables[0].Rows.Count)
                        {
                            string SqlUpdateReport = "update ZL_Report set ZCheckTime='" + SqlText(CheckTime) + "' where ZReportID='" + SqlText(ReportID) + "'";
                            CSQL.exeSql(SqlUpdateReport);
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    //存储图像
                    if (dsInsImg != null && dsInsImg.Tables[0].Rows.Count > 0)
                    {
                        int resultImg = AddImgToReport(dsInsImg, ReportID);
                        // Every image row must produce one affected row in SaveImg, otherwise the
                        // raw result stays unflagged.
                        if (resultImg != dsInsImg.Tables[0].Rows.Count)
                        {
                            flag = false;
                        }
                    }
                    if (flag)
                    {
                        string SqlUpdate = "UPDATE ZL_InsResult SET ZFlag = '1' WHERE ZInsResultID ='" + SqlText(InsResultID) + "'";
                        CSQL.exeSql(SqlUpdate);
                    }
                }
            }
            catch
            {}
        }

        /// <summary>
        /// 结果结果明细赋值报告单，存储到报告的项目里
        /// </summary>
        /// <param name="dsInsResultDetail">结果结果明细</param>
        /// <param name="ReportID">报告单的ID</param>
        /// <returns>保存的结果数加未匹配的项目数</returns>
        private int Result2Report(DataSet dsInsResultDetail, string ReportID)
        {
            try
            {
                // Existing results with ZResultStatus <> 0 are loaded into a local table; new and
                // changed rows are staged there and sent together by SaveResult.
                string strSql = "SELECT * FROM ZL_Report_Result WHERE ZResultStatus<> 0 AND ZReportID ='" + SqlText(ReportID) + "' ORDER BY ZItemNumber";
                DataSet dsReportResult = CSQL.query(strSql);
                // Unmatched codes are added to the return value so they do not count as failed
                // saves.
                int iCount = 0;   //未匹配参数。
                string itemCode;
                string itemId;
                DataView dvItem;
                DataRow drLabResult;

                string DataType;
                string HighValue;
                string LowValue;

                foreach (DataRow drInsResult in dsInsResultDetail.Tables[0].Rows)
                {
                    itemCode = drInsResult["ZItemCode"].ToString();   //获取临检仪器返回的 ZItemCode
                    itemId = GetItemIDbyInterface(itemCode);       //    获取系统内项目字典

                    if (itemId == "")
                    {
                        iCount++;
                    }
                    else
                    {

                        //警戒值
                        dvItem = new DataView(DsIteminfo.Tables[0], "ZItemID='" + SqlText(itemId) + "'", "", DataViewRowState.CurrentRows);
                        // Reset for every detail row so a match found for the previous row is not
                        // reused.
                        drLabResult = null;

                        //获取警告值
                        DataType = dvItem[0]["ZDataType"].ToString();
                        HighValue = dvItem[0]["ZHEndanger"].ToString();
                        LowValue = dvItem[0]["ZLEndange"].ToString();


                        //找一找有没有当前项目
                        for (int i = 0; i < dsReportResult.Tables[0].Rows.Count; i++)
                        {
                            // Matching is by item ID, and the first row wins. Rows added earlier
                            // in this loop are in the same table, so two detail rows for one item
                            // update a single result row instead of inserting two.
                            if (dsReportResult.Tables[0].Rows[i]["ZitemID"].ToString() == itemId)
                            {
                                drLabResult = dsReportResult.Tables[0].Rows[i];
                                break;
                            }
                        }
                        //结果不存在。
                        if (drLabResult == null) //最后返回的是空则需要新填加
                        {
                            // The new row is filled from the item definition and added to the
                            // table, so SaveResult sees it as Added and inserts it.
                            drLabResult = dsReportResult.Tables[0].NewRow();                    //新增一行
                            ADDNewLabResulrRow(drLabResult, dvItem[0], itemId, ReportID, InstrID);
                            dsReportResult.Tables[0].Rows.Add(drLabResult);
                        }

                        // The raw value always goes to ZOriginal; AddResut then derives ZResult
                        // using the item row that matches both the item ID and this interface
                        // code.
                        drLabResult["ZOriginal"] = drInsResult["ZValue"];

                        //计算结果
                        DataView dvLabItem = new DataView(DsIteminfo.Tables[0], "ZItemID='" + SqlText(itemId) + "'"
                            + " and ZInterface='" + SqlText(itemCode) + "'", "", DataViewRowState.Unchanged);
                        //赋值
                        AddResut(drLabResult, drInsResult, dvLabItem[0]);
                    }
                }
                // Any exception returns 0, which the caller treats as a short save; nothing staged
                // so far is written.
                return (SaveResult(dsReportResult) + iCount);
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// 由结果标识获取项目标识
        /// </summary>
        /// <param name="strInterface">仪器标识</param>
        /// <returns></returns>
        private string GetItemIDbyInterface(string strInterface)
        {
            try
            {
                // Returns the ZItemID of the first cached item whose ZInterface equals the code;
                // no match and any error both give "", which Result2Report counts as unmatched.
                DataView dv = new DataView(DsIteminfo.Tables[0], "ZInterface='" + SqlText(strInterface) + "'",
                         "", DataViewRowState.Unchanged);
                if (dv.Count > 0)
                {
                    string Itemid = dv[0]["ZItemID"].ToString();
                    return Itemid;
                }
                else
                {
                    return "";
                }
            }
            catch
            { return ""; }
        }


        /// <summary>
        /// 增加一行LabResult
        /// </summary>
        /// <param name="drLabResult"></param>
        /// <param name="strItemID"></param>
        /// <returns></returns>
        private void ADDNewLabResulrRow(DataRow drLabResult, DataRowView drvItem, string strItemID, string ReportID, string InstrID)
        {
            // Columns not set here, such as ZReference or ZRefHigh, stay DBNull and are written as
            // empty strings by SaveResult through ToString. A ZResultStatus of 1 keeps the row
            // visible to Result2Report's ZResultStatus <> 0 filter.
            drLabResult["ZReportID"] = ReportID;
            drLabResult["ZitemID"] = drvItem["ZItemID"];
            drLabResult["ZResult"] = "";
            drLabResult["ZItemName"] = drvItem["ZItemName"];
            drLabResult["ZItemCode"] = drvItem["ZItemCode"];
            drLabResult["ZItemNumber"] = drvItem["ZItemNumber"];
            drLabResult["ZMethodName"] = drvItem["CheckMethodName"];
            drLabResult["ZItemUnitName"] = drvItem["UnitName"];

            //警告值
            drLabResult["ZUEndangerHigh"] = drvItem["ZHEndanger"];
            drLabResult["ZUEndangerLow"] = drvItem["ZLEndange"];

            //项目状态，可用
            drLabResult["ZResultStatus"] = 1;
        }

        /// <summary> 
        /// 计算结果 
        /// </summary>
        /// <param name="drLabResult"></param>
        /// <param name="drInsResult"></param>
        /// <param name="drvItem"></param>
        private void AddResut(DataRow drLabResult, DataRow drInsResult, DataRowView drvItem)
        {
            double ratio;
            try
            {
                // A missing or non-numeric ZConRate throws here and falls back to 1.
                ratio = Convert.ToDouble(drvItem["ZConRate"]);
            }
            catch
            {
                ratio = 1;
            }
            //如果系数为0或者1，说明不需要运算
            if (ratio == 0 | ratio == 1)
            {
                // Factors 0 and 1 both copy the raw value unchanged, so a zero factor never zeroes
                // a result.
                drLabResult["ZResult"] = drInsResult["ZValue"];
            }
            else
            {
                double ZValue = 0;
                try
                {
                    // Example: factor 0.5 and value "12" store "6".
                    ZValue = Convert.ToDouble(drInsResult["ZValue"]);
                }
                catch
                {
                    ZValue = double.NaN; //非数值 (如 "<0.5") 保留原值
                }
                //运算结果
                drLabResult["ZResult"] = double.IsNaN(ZValue) ? drInsResult["ZValue"].ToString() : Convert.ToString(ZValue * ratio);
            }
            //如果是数字类型，则结果运算
            if (drvItem["ZDataType"].ToString() == "130")
            {
                // ZSecondCount is appended as text to the current result and the combined string
                // is evaluated by FormulaGenerator.EvaluationResult. For example, result "6" and
                // ZSecondCount "+1" pass "6+1". If evaluation throws, the result stays as it was.
                if (drvItem["ZSecondCount"] != null)
                {
                    try
                    {
                        string strResult = drLabResult["ZResult"] + drvItem["ZSecondCount"].ToString();
                        drLabResult["ZResult"] = FormulaGenerator.EvaluationResult(strResult);
                    }
                    catch
                    { }
                }
            }

            //如果是数字类型，则结果小数范围处理。
            if (drvItem["ZDataType"].ToString() == "130")
            {
                // Rounding happens only when ZItemDigits is set and not -1, and only if the result
                // parses as a number. Example: 2 digits turn 3.14159 into "3.14" and 3.1 into
                // "3.10" through the F2 format.
                if (drvItem["ZItemDigits"] != null && drvItem["ZItemDigits"].ToString() != "" && Convert.ToInt16(drvItem["ZItemDigits"]) != -1)
                {
                    double dbResult;
                    Int16 iDigits = Convert.ToInt16(drvItem["ZItemDigits"]);
                    if (Double.TryParse(drLabResult["ZResult"].ToString(), out dbResult))
                    {
                        if (iDigits == 0)
                        {
                            // Math.Round rounds halves to even by default, so with 0 digits 2.5
                            // becomes "2".
                            double dbRound = Math.Round(dbResult, iDigits);
                            drLabResult["ZResult"] = dbRound.ToString();
                        }
                        else
                        {
                            double dbRound = Math.Round(dbResult, iDigits);
                            drLabResult["ZResult"] = dbRound.ToString("F" + iDigits.ToString());
                        }
                    }
                }
            }

            //原始结果处理
            if (drLabResult["ZResult"].ToString().Trim() == "")
            {
                // If every step left an empty result, the raw instrument value is used.
                drLabResult["ZResult"] = drInsResult["ZValue"];
            }
        }


        /// <summary>
        /// 保存结果
        /// </summary>
        /// <param name="dsInsResultDetail"></param>
        /// <returns></returns>
        private int SaveResult(DataSet dsInsResultDetail)
        {
            try
            {
                // Stays false when no row changed, so no empty batch is sent and 0 is returned.
                bool necessary = false;
                // One statement per changed row inside a single begin … end batch, run by one
                // exeSql call.
                string strSql = " begin ";

                foreach (DataRow dr in dsInsResultDetail.Tables[0].Rows)
                {
                    // Inserts carry every column as quoted text through SqlText, so DBNull columns
                    // become empty strings.
                    if (dr.RowState == DataRowState.Added)
                    {
                        necessary = true;
                        strSql += "  insert into ZL_Report_Result(ZReportID,ZitemID,ZItemName,ZItemCode,ZItemNumber,ZMethodName,ZResult,ZItemUnitName,ZReference,ZRefHigh,ZRefLow,ZItemIsEndanger,";
                        strSql += "ZUEndangerHigh,ZUEndangerLow,ZResultStatus,ZOriginal) values ('";
                        strSql += SqlText(dr["ZReportID"].ToString()) + "','";
                        strSql += SqlText(dr["ZitemID"].ToString()) + "','";
                        strSql += SqlText(dr["ZItemName"].ToString()) + "','";
                        strSql += SqlText(dr["ZItemCode"].ToString()) + "',";
                        strSql += "'" + SqlText(dr["ZItemNumber"].ToString()) + "','";

                        strSql += SqlText(dr["ZMethodName"].ToString()) + "','";
                        strSql += SqlText(dr["ZResult"].ToString()) + "','";
                        strSql += SqlText(dr["ZItemUnitName"].ToString()) + "','";
                        strSql += SqlText(dr["ZReference"].ToString()) + "',";
                        strSql += "'" + SqlText(dr["ZRefHigh"].ToString()) + "','";
                        strSql += SqlText(dr["ZRefLow"].ToString()) + "','";
                        strSql += SqlText(dr["ZItemIsEndanger"].ToString()) + "','";
                        strSql += SqlText(dr["ZUEndangerHigh"].ToString()) + "','";
                        strSql += SqlText(dr["ZUEndangerLow"].ToString()) + "',";

                        strSql += "'" + SqlText(dr["ZResultStatus"].ToString()) + "','" + SqlText(dr["ZOriginal"].ToString()) + "') ;";
                    }
                    // Updates locate the row by ZID and change only the result, reference, danger
                    // and ZOverRef columns and ZOriginal; names, codes and status keep their
                    // stored values.
                    if (dr.RowState == DataRowState.Modified)
                    {
                        necessary = true;
                        strSql += "  update ZL_Report_Result set ZResult='" + SqlText(dr["ZResult"].ToString()) + "',";
                        strSql += "ZReference='" + SqlText(dr["ZReference"].ToString()) + "',";
                        strSql += "ZRefHigh='" + SqlText(dr["ZRefHigh"].ToString()) + "',";
                        strSql += "ZRefLow='" + SqlText(dr["ZRefLow"].ToString()) + "',";
                        strSql += "ZItemIsEndanger='" + SqlText(dr["ZItemIsEndanger"].ToString()) + "',";
                        strSql += "ZUEndangerHigh='" + SqlText(dr["ZUEndangerHigh"].ToString()) + "',";
                        strSql += "ZUEndangerLow='" + SqlText(dr["ZUEndangerLow"].ToString()) + "',";
                        strSql += "ZOverRef='" + SqlText(dr["ZOverRef"].ToString()) + "',ZOriginal='" + SqlText(dr["ZOriginal"].ToString()) + "' ";
                        strSql += " where ZID='" + SqlText(dr["ZID"].ToString()) + "';";
                    }
                    // Deleted rows are kept in the table with ZResultStatus '0', which hides them
                    // from Result2Report's query. ZID comes from the Original version because a
                    // deleted row has no current values.
                    if (dr.RowState == DataRowState.Deleted)
                    {
                        necessary = true;
                        strSql += "  update ZL_Report_Result set ZResultStatus='0' ";
                        strSql += " where ZID='" + SqlText(dr["ZID", DataRowVersion.Original].ToString()) + "';";
                    }
                }
                strSql += " end ";
                if (necessary)
                {
                    int RetCount = CSQL.exeSql(strSql);
                    // Marks all staged rows unchanged after the batch ran, so the same changes are
                    // not sent again from this table.
                    dsInsResultDetail.AcceptChanges();

                    return RetCount;
                }
            }
            catch { }
            return 0; //至少得返回0
        }


        /// <summary>
        /// 存储图像到对应报告里
        /// </summary>
        /// <param name="DsInsImg">仪器结果虚拟数据集DsReulst中表Img数据</param>
        /// <param name="ReportID">报告ID</param>
        /// <returns></returns>
        private int AddImgToReport(DataSet DsInsImg, string ReportID)
        {
            try
            {
                // Existing images are matched by ZImgName; an empty name never matches, so every
                // unnamed image becomes a new row.
                string strSql = "SELECT * FROM ZL_Report_Img WHERE   ZReportID ='" + SqlText(ReportID) + "' ORDER BY ZImgNumber";
                DataSet dsReportImg = CSQL.query(strSql);
                DataRow drImgResult;
                string ImgName;

                foreach (DataRow drIns in DsInsImg.Tables[0].Rows)
                {
                    drImgResult = null;
                    ImgName = drIns["ZImgName"].ToString();         //过敏原仪器使用，标识图标结果。
                    for (int i = 0; i < dsReportImg.Tables[0].Rows.Count; i++)
                    {
                        if (ImgName != "" && dsReportImg.Tables[0].Rows[i]["ZImgName"].ToString() == ImgName)
                        {
                            drImgResult = dsReportImg.Tables[0].Rows[i];
                            break;
                        }
                    }
                    //结果不存在。
                    if (drImgResult == null) //最后返回的是空则需要新填加
                    {
                        drImgResult = dsReportImg.Tables[0].NewRow();                    //新增一行
                        drImgResult["ZReportID"] = ReportID;
                        drImgResult["ZImgName"] = ImgName;
                        dsReportImg.Tables[0].Rows.Add(drImgResult);
                    }
                    // Bytes and number are set on new and matched rows alike, so a matched row
                    // becomes Modified and SaveImg updates it.
                    drImgResult["ZImg"] = drIns["ZImg"];
                    drImgResult["ZImgNumber"] = drIns["ZImgNumber"];
                }

                return SaveImg(dsReportImg);
            }
            catch
            {
                return 0;    //至少得返回0
            }
        }

        /// <summary>
        /// 保存图像结果
        /// </summary>
        /// <param name="dsResultImg"></param>
        /// <returns></returns>
        private int SaveImg(DataSet dsResultImg)
        {
            // Each changed row is written by its own exeSqlImg call with the bytes bound to
            // @img_data, and the affected counts are summed. If a later row throws, the method
            // returns 0, but rows already written stay in the database.
            int iCount = 0;
            string strSql;
            try
            {
                foreach (DataRow dr in dsResultImg.Tables[0].Rows)
                {
                    if (dr.RowState == DataRowState.Added)
                    {
                        strSql = "  insert into ZL_Report_Img(ZReportID,ZImgName,ZImgNumber,ZImg) ";
                        strSql += "values ('" + SqlText(dr["ZReportID"].ToString()) + "','" + SqlText(dr["ZImgName"].ToString()) + "','" + SqlText(dr["ZImgNumber"].ToString()) + "',@img_data);";
                        // The cast needs ZImg to hold a byte array; a DBNull value throws and goes
                        // to the catch.
                        iCount += CSQL.exeSqlImg(strSql, (byte[])dr["ZImg"]);
                    }
                    if (dr.RowState == DataRowState.Modified)
                    {
                        // Updates find the row by ZImgID and keep its stored ZImgName.
                        strSql = "  update ZL_Report_Img set ZReportID='" + SqlText(dr["ZReportID"].ToString()) + "',ZImgNumber='" + SqlText(dr["ZImgNumber"].ToString()) + "',ZImg=@img_data";
                        strSql += " where ZImgID='" + SqlText(dr["ZImgID"].ToString()) + "';";
                        iCount += CSQL.exeSqlImg(strSql, (byte[])dr["ZImg"]);
                    }
                }
                return iCount;
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// 新增加行报告
        /// </summary>
        /// <param name="ResultID">检验ID</param>
        /// <returns></returns>
        private string AddNewReport(string ResultID)
        {
            try
            {

                string enterTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                string strSql = "begin ";
                strSql += "insert into ZL_Report(ZCheckSort,ZReportType,ZPatientID,ZPatientName,ZSex,ZAge,ZAgeUnit,ZPatientSort,ZBooldType, ";
                strSql += "ZDeptID,ZPatientInNum,ZBedNo,ZDoctorID,ZApplyTime,ZReportStatus,ZSampleSort, ";
                strSql += "  ZSampelAccept,ZSampelAcceptTime,ZCheckNumber, ";
                strSql += "  ZCheckLab,ZCheckInsID,ZCheckInsName,ZCheckTime,ZExamineTime,ZIsDangerStatus,ZDiagnose, ";
                strSql += "   ZReportRemark,ZCheckState,ZIsPrint) ";

                strSql += "    values('" + SqlText(strSort) + "','常规标本','',  '', '', '', '','门诊', '', '100000', '',  '', '', '";
                strSql += enterTime + "', '140',"; //状态默认为140
                strSql += "  '" + SqlText(strSample) + "', '', '" + enterTime + "', '" + SqlText(ResultID) + "',";

                strSql += "  '" + SqlText(strCheckLab) + "', '" + SqlText(InstrID) + "', '" + SqlText(strInstrIDName) + "',";
                strSql += "  '" + enterTime + "', '" + enterTime + "', '0',";
                strSql += "  '', '', '140','0') ;";

                //获取新增行的id
                strSql += "select   ZReportID   from   ZL_Report   where   ZReportID=@@IDENTITY  ; end ;";
                //执行语句，可以　返回新报告ID值
                string ReportID = CSQL.exeSqlreturnValue(strSql);
                return ReportID;
            }
            catch
            {
                //有异常，返回为空
                return "";
            }
        }


        /// <summary>
        /// 查询报告
        /// </summary>
        /// <param name="ResultID">仪器结果return的ID（Ins_Result的ZResultID字段）</param>
        /// <param name="dtCheckTime">检验的时间</param>
        /// <returns></returns>
        private DataSet LoadReport(string ResultID, DateTime dtCheckTime)
        {
            try
            {
                // Matches sample number and instrument, skips status '142', and keeps ZCheckTime
                // from midnight of the check day up to but not including the next midnight.
                string strSql = "select * from ZL_Report where ZCheckNumber='" + SqlText(ResultID) + "'"
                    + " and ZCheckInsID='" + SqlText(InstrID) + "' and ZReportStatus<>'142'"
                    + " and ZCheckTime>='" + dtCheckTime.Date.ToString("yyyy-MM-dd") + "'"
                    + " and ZCheckTime<'" + dtCheckTime.AddDays(1).ToString("yyyy-MM-dd") + "'";
                return CSQL.query(strSql);
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// 装载检验结果
        /// </summary>
        /// <param name="strResultID">条码号</param>
        /// <param name="dtDay">检验时间（天）</param>
        /// <returns></returns>
        private DataSet LoadInsResult(string strResultID, DateTime dtDay)
        {

            // Uses the same one-day window on ZDateTime and orders by ZCDate, so when two raw
            // results fill the same item, the later one's value is left in the report. Errors are
            // not caught here and reach DoResultAddReport's catch.
            string strSql = "select ZInsResultID,ZResultID,ZDateTime from ZL_InsResult where ZResultID='" + SqlText(strResultID) + "'  and ZInsID='"
               + SqlText(InstrID) + "' and ZDateTime>='" + dtDay.Date.ToString("yyyy-MM-dd")
            + "'  and ZDateTime<'" + dtDay.AddDays(1).Date.ToString("yyyy-MM-dd") + "' order by ZCDate ";

            return CSQL.query(strSql);
        }

        /// <summary>
        /// 将文本转为单引号字符串常量的内容（单引号加倍）
        /// </summary>
        /// <param name="value">文本</param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles single quotes so the text can sit inside a '…' literal, for example a'b
            // becomes a''b; null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }


    }
}

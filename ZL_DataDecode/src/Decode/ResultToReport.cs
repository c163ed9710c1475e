/*
 * Moves decoded instrument results from ZL_InsResult and its detail and image tables into lab
 * reports. The constructor loads this instrument's settings and valid item definitions once.
 * DoResultAddReport then takes each pending result, finds a same-day report for its sample number
 * or creates one, and merges detail rows into ZL_Report_Result and images into ZL_Report_Img.
 * Instrument codes map to report items through ZInterface, and values are converted, evaluated and
 * rounded per item definition. A result is flagged ZFlag '1' only when every row is accounted for,
 * so partial or failed merges are retried on the next call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZL_LIS_Main;

namespace Decode
{
    public class ResultToReport
    {
        /// <summary>
        /// Connection wrapper for the main database; every query and update here goes through it.
        /// </summary>
        private ConnSQL CSQL;

        /// <summary>
        /// Valid item definitions for this instrument, with method and unit names joined in. They
        /// map instrument codes to item IDs and supply conversion, rounding and critical-value
        /// settings.
        /// </summary>
        public DataSet DsIteminfo;
        public string InstrID;//仪器名称
        public string strInstrIDName;
        public string strSort;//样本类型
        public string strCheckLab;//检验室
        public DataSet dsInstrinfo;
        public string strSample;//标本类型
        /// <summary>
        /// From ZGraph: when true, images are queried and merged along with results.
        /// </summary>
        public bool IsGraph;

        /// <summary>
        /// 初始化数据集
        /// </summary>
        public ResultToReport(string strInstrID,ConnSQL  connSQL  )
        {
            try
            {
                InstrID = strInstrID;
                CSQL = connSQL;
                // Both queries run once per instance, so changes to instrument or item settings
                // are seen only by a new instance.
                string strSQL = "select * from  ZL_InstrInfo where ZInstrID='" + SqlValue(strInstrID) + "' ";
                dsInstrinfo = CSQL.query(strSQL);

              strSQL = "select i.*,b1.ZName as CheckMethodName,b2.ZName as UnitName from  ZL_ItemInfo i left join ZL_Base_Data b1 on  i.ZCheckMethod =b1.ZID   left join ZL_Base_Data b2  on i.ZUnit=b2.ZID where  i.ZValidity <> 0  and i.ZItemInstr='" + SqlValue(InstrID) + "'    order by i.ZItemNumber";
                DsIteminfo = CSQL.query(strSQL);
                // Settings come from the first instrument row; with no matching row, Rows[0]
                // throws into the catch.
                IsGraph = System.Convert.ToBoolean(dsInstrinfo.Tables[0].Rows[0]["ZGraph"]);
                strSort = dsInstrinfo.Tables[0].Rows[0]["ZCheckSort"].ToString();

                strSample = dsInstrinfo.Tables[0].Rows[0]["ZDefSample"].ToString();
                strCheckLab = dsInstrinfo.Tables[0].Rows[0]["ZDeptID"].ToString();

                strInstrIDName = dsInstrinfo.Tables[0].Rows[0]["ZName"].ToString();

            }
            catch(Exception ex)
            {
                // Application.Exit only asks the message loops to close; the constructor still
                // returns, and the object may have some fields unset.
                MessageBox.Show("加载仪器数据失败，程序将退出请重新开启解码程序，多次不成功请联系供应商！" + ex.ToString());
                System.Windows.Forms.Application.Exit();
                return ;

            }
        }
        //将仪结果表结果复制到报告结果
        public void DoResultAddReport( )
        {
            try
            {

                // Pending results are those with ZFlag '0' for this instrument, oldest ZCDate
                // first. Each runs in its own try, so a failing record stays pending alone and is
                // retried on a later call.
                DataSet DsResult = LoadInsResult();
                if (DsResult != null && DsResult.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in DsResult.Tables[0].Rows)
                    {
                        try
                        {
                            string InsResultID = dr["ZInsResultID"].ToString();
                            string ResultID = dr["ZResultID"].ToString();
                            string CheckTime = dr["ZDateTime"].ToString();
                            //查找结果和图像
                            LoadResultbyResultID(InsResultID, ResultID, CheckTime);
                        }
                        catch
                        { }
                    }
                }
            }
            catch
            {  }

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlValue(string value)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal: a'b becomes
            // a''b. Null becomes the empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        //通过ID查结果
        private void LoadResultbyResultID(string InsResultID, string ResultID, string CheckTime)
        {
            try
            {
                //查结果
                string ResultSQL = "select * from ZL_InsResult_Detailed where ZInsResultID ='" + SqlValue(InsResultID) + "'";
                // Detail rows are read, plus images for graph instruments. With neither, nothing
                // is written and the record stays pending.
                DataSet  dsInsResultDetail = CSQL.query(ResultSQL);

                //查图片
                DataSet dsInsImg = null;
                if (IsGraph) //有图片
                {
                    string ImgSQL = "select * from ZL_InsResult_Img where  ZInsResultID ='" + SqlValue(InsResultID) + "'";
                    dsInsImg = CSQL.query(ImgSQL);
                }
                if ((dsInsResultDetail != null && dsInsResultDetail.Tables[0].Rows.Count > 0) || (dsInsImg != null && dsInsImg.Tables[0].Rows.Count > 0))//结果已经有数据了
                {
                    //先取本仪器这个结果是否在报告里
                    DateTime dtCheckTime = Convert.ToDateTime(CheckTime);
                    DataSet dsReport = LoadReport(ResultID, dtCheckTime);
                    // Null means the lookup failed, so the record stays pending.
                    if (dsReport == null)//加载出错
                        return;
                    string ReportID = "";
                    if (dsReport.Tables[0].Rows.Count > 0)//已存在报告
                    {
                        ReportID = dsReport.Tables[0].Rows[0]["ZReportID"].ToString();
                        string ReportStatus = dsReport.Tables[0].Rows[0]["ZReportStatus"].ToString();
                        // Status 141 means the report was modified, so its items are left
                        // untouched and the instrument record is flagged done. Later runs
                        // therefore do not overwrite the edits.
                        if (ReportStatus == "141")// 修改过了
                        {
                            string upSQL = "UPDATE ZL_InsResult SET ZFlag = '1' WHERE ZInsResultID ='" + SqlValue(InsResultID) + "'";
                            CSQL.exeSql(upSQL);
                            return;//标记为已处理过
                        }

                    }
                    else //报告不存在 添加新的报告,添加了也有可能加载的数据条目为0
                    {
                        // A new report can end up with no items if every detail row has an unknown
                        // code.
                        ReportID = AddNewReport(ResultID, dtCheckTime);
                        if (ReportID == "")//添加报告异常
                            return;
                    }
                    bool allok=true;//标志插入的数据是否正确
                    if (dsInsResultDetail != null && dsInsResultDetail.Tables[0].Rows.Count > 0)
                    {
                        // Result2Report returns saved rows plus skipped unknown codes. For
                        // example, 5 rows with 1 unknown and 4 reported saved gives 5, a match.
                        // Only on a match is the report's check time moved to this result's time.
                        int AddD = Result2Report(dsInsResultDetail, ReportID);
                        if (AddD == dsInsResultDetail.Tables[0].Rows.Count)
                        {
                            string upReport = "update ZL_Report set ZCheckTime='" + SqlValue(CheckTime) + "' where ZReportID='" + SqlValue(ReportID) + "'";
                            CSQL.exeSql(upReport);
                        }
                        else
                        {
                            allok = false;
                        }
                    }         

                    if (dsInsImg != null && dsInsImg.Tables[0].Rows.Count > 0)
                    {
                        int AddI = AddImgToReport(dsInsImg, ReportID);
                        // Image merging must account for every source image; any shortfall keeps
                        // the record pending.
                        if (AddI != dsInsImg.Tables[0].Rows.Count)
                        {
                            allok = false;
                        }                         

                    }

                    // Only a full merge flags the instrument result done and sets the report's
                    // ZExt1 to '0'. A partial merge leaves ZFlag '0', and the next run finds the
                    // rows already saved and updates them.
                    if (allok)
                    {
                        string upResultflag = "UPDATE ZL_InsResult SET ZFlag = '1' WHERE ZInsResultID ='" + SqlValue(InsResultID) + "'";
                        CSQL.exeSql(upResultflag);
                        string upSQL = "update ZL_Report set ZExt1='0' where ZReportID='" + SqlValue(ReportID) + "'";
                        CSQL.exeSql(upSQL);
                    }
                }
            }
            catch (Exception ex)
            {}
        }

        /// <summary>
        /// 仪器将结果转入过度表
        /// </summary>
        /// <param name="dsInsResultDetail"></param>
        /// <param name="ReportID"></param>
        /// <returns></returns>
        private int Result2Report(DataSet dsInsResultDetail,string ReportID )
        {
            try
            {
                //获取这个报告的结果数据
                string strReport_Result = "SELECT * FROM ZL_Report_Result WHERE ZResultStatus<> 0 AND ZReportID ='" + SqlValue(ReportID) + "' ORDER BY ZItemNumber";
                DataSet dsResult = CSQL.query(strReport_Result); //保存结果的数据集

                int NoInterface = 0;//不在接口定义中项目计数

                //结果逐条入数据库
                foreach (DataRow drIns_Result in dsInsResultDetail.Tables[0].Rows)
                {
                    //接口定义
                    string sItemInterface = drIns_Result["ZItemCode"].ToString();
                    //获取项目ID
                    string sItemID = GetItemIDbyInterface(sItemInterface);
                    if (sItemID == "")//没有这个项目的定义跳过
                    {
                        NoInterface++;//记录数目
                        continue;
                    }

                    // The item ID came from DsIteminfo itself, so this view has at least one row.
                    DataView dvItemInfo = new DataView(DsIteminfo.Tables[0], "ZItemID='" + sItemID + "'", "", DataViewRowState.CurrentRows);

                    DataRow drResult = null;

                    string dataType = dvItemInfo[0]["ZDataType"].ToString();//类型

                    string endangerH = dvItemInfo[0]["ZHEndanger"].ToString(); //危急高值

                    string endangerL = dvItemInfo[0]["ZLEndange"].ToString();//危急低值
                    //如果已经存在一条结果 
                    for (int iLab = 0; iLab < dsResult.Tables[0].Rows.Count; iLab++)
                    {
                        // Linear search by item ID. Rows added earlier in this loop are in the
                        // table too, so two instrument rows mapping to one item share a report
                        // row, and the later value wins.
                        if (dsResult.Tables[0].Rows[iLab]["ZitemID"].ToString() == sItemID)//找到else 退出
                        {
                            drResult = dsResult.Tables[0].Rows[iLab];
                            break;
                        }
                    }

                    //如果结果为空，新建一个行
                    if (drResult == null)
                    {
                        // New rows are in Added state and become inserts in SaveResult; matched
                        // rows become Modified when their values are set below and become updates.
                        drResult = dsResult.Tables[0].NewRow();

                        //--加入一条结果记录
                        ADDNewLabResulrRow(drResult, dvItemInfo[0], sItemID, ReportID, InstrID);
                        //加入行
                        dsResult.Tables[0].Rows.Add(drResult);
                    }

                    //原始值保存
                    drResult["ZOriginal"] = drIns_Result["ZValue"];
                    //添加结果
                    DataView dvInsItem = new DataView(DsIteminfo.Tables[0], "ZItemID='" + sItemID + "' and ZInterface='" + sItemInterface + "'", "", DataViewRowState.Unchanged);
                    // The definition is matched on both ID and interface code, so the conversion
                    // and rounding settings of that exact code apply.
                    AddResut(drResult, drIns_Result, dvInsItem[0]);
                }

                // Skipped rows are added so the caller can compare against the detail row count;
                // an exception returns 0, which cannot match a non-empty set.
                return SaveResult(dsResult) + NoInterface;//返回成功保存的数量
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// 新增一个结果记录
        /// </summary>
        /// <param name="drLabResult">数据行</param>
        private void ADDNewLabResulrRow(DataRow drLabResult, DataRowView drvItem, string strItemID,string ReportID,string InstrID)
        {
            //报告ID
            drLabResult["ZReportID"] = ReportID;
            //项目ID
            drLabResult["ZitemID"] = drvItem["ZItemID"];

            //结果
            drLabResult["ZResult"] = "";

            //项目名称
            drLabResult["ZItemName"] = drvItem["ZItemName"];

            //项目代码
            drLabResult["ZItemCode"] = drvItem["ZItemCode"];

            //项目排序
            drLabResult["ZItemNumber"] = drvItem["ZItemNumber"];

            //方法名称
            drLabResult["ZMethodName"] = drvItem["CheckMethodName"];

            //单位
            drLabResult["ZItemUnitName"] = drvItem["UnitName"];

            //危急值
            drLabResult["ZUEndangerHigh"] = drvItem["ZHEndanger"];

            //危急值
            drLabResult["ZUEndangerLow"] = drvItem["ZLEndange"];

            //状态记录为1 可以由系统填写

            drLabResult["ZResultStatus"] = 1;
           
        }
        /// <summary>
        /// 增加一个结果到结果集
        /// </summary>
        /// <param name="drLabResult">结果行</param>
        /// <param name="drInsResult">仪结果行</param>
        /// <param name="drvItem">项目行</param>
        private void  AddResut(DataRow drLabResult, DataRow drInsResult, DataRowView drvItem)
        {

             //转换系数
            double dConRate;
            try
            {
                // A missing or non-numeric ZConRate falls back to 1, meaning no conversion.
                dConRate = Convert.ToDouble(drvItem["ZConRate"]);
            }
            catch
            {
                dConRate = 1;
            }

            //转换系数为1时,直接取值
            if (dConRate == 0 || dConRate==1)
            {
                // A rate of 0 is treated like 1: the instrument value is copied unchanged,
                // whatever its type.
                drLabResult["ZResult"] = drInsResult["ZValue"];
            }
            else //其它取数值*系数
            {
              double dValue = 0;
                try
                {
                    dValue = Convert.ToDouble(drInsResult["ZValue"]);
                }
                catch
                {
                    dValue = double.NaN; //非数值 (如 "<0.5") 保留原值
                }
                // Numeric values are multiplied: "5.2" with rate 10 gives "52". Text such as
                // "<0.5" cannot be parsed and is kept as sent.
                drLabResult["ZResult"] = double.IsNaN(dValue) ? drInsResult["ZValue"].ToString() : Convert.ToString(dValue * dConRate);
            }

            //结果值
            if (drvItem["ZDataType"].ToString() == "130")//数值型
            {
                //从那获取附加计算
                if (drvItem["ZSecondCount"] != null)
                {
                    // Data type "130" is treated as numeric. A DBNull column is not null, so this
                    // check passes for empty settings too. ZSecondCount is appended and the text
                    // evaluated: "52" with "/2" gives "52/2". An empty setting appends nothing,
                    // and a failed evaluation leaves the result as it was.
                    try
                    {
                        string str = drLabResult["ZResult"] + drvItem["ZSecondCount"].ToString();
                        drLabResult["ZResult"] = FormulaGenerator.EvaluationResult(str);
                    }
                    catch { }
                }
            }

            if (drvItem["ZDataType"].ToString() == "130")
            {
                ///数值类型
                if (drvItem["ZItemDigits"] != null && drvItem["ZItemDigits"].ToString() != "" && Convert.ToInt16(drvItem["ZItemDigits"]) != -1)
                {
                    // -1 or an empty setting means no rounding; the empty check also covers
                    // DBNull, whose ToString is empty.
                    Int16 digts = Convert.ToInt16(drvItem["ZItemDigits"]);

                    Double dput;
                    // Non-numeric results are left unrounded.
                    if (Double.TryParse(drLabResult["ZResult"].ToString(), out dput))
                    {
                        if (digts == 0)
                        {
                            // Math.Round defaults to round-half-to-even: 52.5 gives "52" and 53.5
                            // gives "54".
                            Double doutput = Math.Round(dput, digts);
                            drLabResult["ZResult"] = doutput.ToString();
                        }
                        else
                        {
                            Double doutput = Math.Round(dput, digts);
                            // The fixed-point format keeps trailing zeros: 3 with two digits gives
                            // "3.00", and 3.14159 gives "3.14".
                            drLabResult["ZResult"] = doutput.ToString("F" + digts.ToString() + "");
                        }
                    }
                }
            }

            //如果结果为空，取仪器的原始值
            if (drLabResult["ZResult"].ToString().Trim() == "")
            {
                // An empty result after conversion or evaluation falls back to the raw instrument
                // value.
                drLabResult["ZResult"] = drInsResult["ZValue"];
            }
            
        }

        /// <summary>
        /// 保存结果到报告
        /// </summary>
        /// <param name="dsInsResultDetail">结果集</param>
        private int SaveResult(DataSet dsInsResultDetail)
        {

            try
            {
                bool flag = false;//是否有结果数据

                // Every change is collected into one begin…end batch and sent with a single exeSql
                // call.
                string strSQL = " begin ";

                foreach (DataRow drLabResult in dsInsResultDetail.Tables[0].Rows)
                {
                    // Added rows are inserted with every column. Columns never set for a new row,
                    // such as the reference range, are DBNull and are written as empty strings.
                    if (drLabResult.RowState == DataRowState.Added)//新加入的
                    {
                        //新语句
                        flag = true;
                        strSQL += "  insert into ZL_Report_Result(ZReportID,ZitemID,ZItemName,ZItemCode,ZItemNumber,ZMethodName,ZResult,ZItemUnitName,ZReference,ZRefHigh,ZRefLow,ZItemIsEndanger,";
                        strSQL += "ZUEndangerHigh,ZUEndangerLow,ZResultStatus,ZOriginal) values ('";
                        strSQL += SqlValue(drLabResult["ZReportID"].ToString()) + "','";
                        strSQL += SqlValue(drLabResult["ZitemID"].ToString()) + "','";
                        strSQL += SqlValue(drLabResult["ZItemName"].ToString()) + "','";
                        strSQL += SqlValue(drLabResult["ZItemCode"].ToString()) + "',";
                        strSQL += "'" + SqlValue(drLabResult["ZItemNumber"].ToString()) + "','";
                        strSQL += SqlValue(drLabResult["ZMethodName"].ToString()) + "','";
                        strSQL += SqlValue(drLabResult["ZResult"].ToString()) + "','";
                        strSQL += SqlValue(drLabResult["ZItemUnitName"].ToString()) + "','";
                        strSQL += SqlValue(drLabResult["ZReference"].ToString()) + "',";

                        strSQL += "'" + SqlValue(drLabResult["ZRefHigh"].ToString()) + "','";
                        strSQL += SqlValue(drLabResult["ZRefLow"].ToString()) + "','";
                        strSQL += SqlValue(drLabResult["ZItemIsEndanger"].ToString()) + "','";
                        strSQL += SqlValue(drLabResult["ZUEndangerHigh"].ToString()) + "','";
                        strSQL += SqlValue(drLabResult["ZUEndangerLow"].ToString()) + "',";
                        strSQL += "'" + SqlValue(drLabResult["ZResultStatus"].ToString()) + "','" + SqlValue(drLabResult["ZOriginal"].ToString()) + "') ;";

                    }
                    // Modified rows update only the result, reference, critical-value, over-range
                    // and original-value columns, found by ZID.
                    if (drLabResult.RowState == DataRowState.Modified)//修改的
                    {
                        flag = true;

                        //更新信息
                        strSQL += "  update ZL_Report_Result set ZResult='" + SqlValue(drLabResult["ZResult"].ToString()) + "',ZReference='" + SqlValue(drLabResult["ZReference"].ToString()) + "',ZRefHigh='" + SqlValue(drLabResult["ZRefHigh"].ToString()) + "',ZRefLow='" + SqlValue(drLabResult["ZRefLow"].ToString()) + "',";
                        strSQL += "ZItemIsEndanger='" + SqlValue(drLabResult["ZItemIsEndanger"].ToString()) + "',ZUEndangerHigh='" + SqlValue(drLabResult["ZUEndangerHigh"].ToString()) + "',ZUEndangerLow='" + SqlValue(drLabResult["ZUEndangerLow"].ToString()) + "',ZOverRef='" + SqlValue(drLabResult["ZOverRef"].ToString()) + "',ZOriginal='" + SqlValue(drLabResult["ZOriginal"].ToString()) + "' ";
                        strSQL += " where ZID='" + SqlValue(drLabResult["ZID"].ToString()) + "';";

                    }
                    if (drLabResult.RowState == DataRowState.Deleted)//删除的
                    {
                        flag = true;

                        //更新信息
                        strSQL += "  update ZL_Report_Result set ZResultStatus='0' ";
                        // A deleted row's current values cannot be read, so its ZID comes from the
                        // Original version. The row is marked ZResultStatus '0', not removed.
                        strSQL += " where ZID='" + SqlValue(drLabResult["ZID", DataRowVersion.Original].ToString()) + "';";


                    }
                }

                strSQL += " end ";

                // With no changed rows nothing is sent and 0 is returned. After sending,
                // AcceptChanges resets every row to Unchanged, and exeSql's count is returned.
                if (flag == true)
                {
                    int Relut = CSQL.exeSql(strSQL);
                    dsInsResultDetail.AcceptChanges();
                    return Relut;
                }

            }
            catch
            {}
            // Exceptions are swallowed and also return 0.
            return 0;

        }
        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="DsInsImg">仪器的图片数据集</param>
        /// <param name="ReportID"></param>
        /// <returns></returns>
        private int AddImgToReport(DataSet DsInsImg, string ReportID)
        {
            try
            {
                string strReportImg = "SELECT * FROM ZL_Report_Img WHERE   ZReportID ='" + SqlValue(ReportID) + "' ORDER BY ZImgNumber";
                DataSet dsResulImg = CSQL.query(strReportImg); //保存图片的数据集

                foreach (DataRow drInsImg in DsInsImg.Tables[0].Rows)
                {
                    DataRow DrResultImg = null; //保存图片的数据行

                    string sImgName = drInsImg["ZImgName"].ToString();

                    //如果已经存在一条图片 
                    for (int iRecordCount = 0; iRecordCount < dsResulImg.Tables[0].Rows.Count; iRecordCount++)
                    {
                        // Images are matched by name. A blank name never matches, so each
                        // blank-named image is inserted as a new row.
                        if (sImgName != "" && dsResulImg.Tables[0].Rows[iRecordCount]["ZImgName"].ToString() == sImgName)//找到else 退出
                        {
                            DrResultImg = dsResulImg.Tables[0].Rows[iRecordCount];
                            break;
                        }
                    }

                    //如果为空，新建一个行
                    if (DrResultImg == null)
                    {
                        DrResultImg = dsResulImg.Tables[0].NewRow();
                        //检查ID
                        DrResultImg["ZReportID"] = ReportID;
                        //图片名
                        DrResultImg["ZImgName"] = sImgName;              
                        dsResulImg.Tables[0].Rows.Add(DrResultImg);
                    }

                    // Data and number are set on both new and matched rows; a matched row becomes
                    // Modified and SaveImg updates it.
                    DrResultImg["ZImg"] = drInsImg["ZImg"];

                    DrResultImg["ZImgNumber"] = drInsImg["ZImgNumber"];

                }

                // The caller compares this count with the number of source images.
                return SaveImg(dsResulImg);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// 保存图片
        /// </summary>
        /// <param name="dsResulImg"></param>
        /// <returns></returns>
        private int SaveImg(DataSet dsResulImg)
        {
            try
            {
                int iRelut = 0;

                foreach (DataRow drResultImg in dsResulImg.Tables[0].Rows)
                {
                    string strSQL;

                    // Each changed row is written by its own statement, with the bytes passed as
                    // @img_data. Unchanged rows are skipped, and exeSqlImg's counts are summed.
                    if (drResultImg.RowState == DataRowState.Added)//新加入的
                    {
                        //新语句                        
                        strSQL = "  insert into ZL_Report_Img(ZReportID,ZImgName,ZImgNumber,ZImg) ";
                        strSQL += "values ('" + SqlValue(drResultImg["ZReportID"].ToString()) + "','" + SqlValue(drResultImg["ZImgName"].ToString()) + "','" + SqlValue(drResultImg["ZImgNumber"].ToString()) + "',@img_data);";
                        //执行                        
                        iRelut += CSQL.exeSqlImg(strSQL, ((byte [])drResultImg["ZImg"]) );
                    }
                    if (drResultImg.RowState == DataRowState.Modified)//修改的
                    {
                        //更新信息
                        strSQL = "  update ZL_Report_Img set ZReportID='" + SqlValue(drResultImg["ZReportID"].ToString()) + "',ZImgNumber='" + SqlValue(drResultImg["ZImgNumber"].ToString()) + "',ZImg=@img_data ";
                        strSQL += " where ZImgID='" + SqlValue(drResultImg["ZImgID"].ToString()) + "';";
                        // A ZImg that is not a byte array, such as DBNull, throws on the cast. The
                        // catch then returns 0 for the whole call, although earlier rows were
                        // already written.
                        iRelut += CSQL.exeSqlImg(strSQL, ((byte[])drResultImg["ZImg"]));
                    }
                }
                return iRelut;
            }
            catch
            {

            }
            return 0;
        }

        /// <summary>
        /// 新增一个报告
        /// </summary>
        /// <param name="ResultID">样本号</param>
        /// <param name="dtCheckTime">检验时间</param>
        private string  AddNewReport(string ResultID,DateTime dtCheckTime)
        {

            try
            {
                // The check time, formatted once, fills the apply, sample-accept, check and
                // examine time columns.
                string strCheckTime = dtCheckTime.ToString("yyyy-MM-dd HH:mm:ss");
                string strSQL = "begin ";
                strSQL += "insert into ZL_Report(ZCheckSort,ZReportType,ZPatientID,ZPatientName,ZSex,ZAge,ZAgeUnit,ZPatientSort,ZBooldType, ";
                strSQL += "ZDeptID,ZPatientInNum,ZBedNo,ZDoctorID,ZApplyTime,ZReportStatus,ZSampleSort, ";
                strSQL += "  ZSampelAccept,ZSampelAcceptTime,ZCheckNumber, ";
                strSQL += "  ZCheckLab,ZCheckInsID,ZCheckInsName,ZCheckTime,ZExamineTime,ZIsDangerStatus,ZDiagnose, ";
                strSQL += "   ZReportRemark,ZCheckState,ZIsPrint) ";
                // Patient fields are left empty, and report type and patient category get fixed
                // defaults. Sort, sample type, lab and instrument values come from the
                // constructor's instrument settings.
                strSQL += "    values('"+SqlValue(strSort)+"','常规标本','',  '', '', '', '','门诊', '', '100000', '',  '', '', '";
                strSQL += strCheckTime;
                strSQL += "', '140',";

                //报告状态 140开始 141是修改 142是合并
                strSQL += "  '"+SqlValue(strSample)+"', '', '";
                strSQL += strCheckTime;
                strSQL += "', '";
                strSQL += SqlValue(ResultID);
                strSQL += "',";

                strSQL += "  '"+SqlValue(strCheckLab)+"', '";
                strSQL += SqlValue(InstrID);                
                strSQL += "', '";
                strSQL += SqlValue(strInstrIDName);
                strSQL += "',";

                strSQL += "  '";
                strSQL += strCheckTime;
                strSQL += "', '";
                strSQL += strCheckTime;
                strSQL += "', '0',";
                // The last four values fill ZDiagnose, ZReportRemark, ZCheckState ('140') and
                // ZIsPrint ('0').
                strSQL += "  '', '', '140','0') ;";
                // @@IDENTITY holds the last identity value generated in the session, so the select
                // returns the new report's ID in the same batch. Any failure returns "", and the
                // caller stops on that.
                strSQL += "select   ZReportID   from   ZL_Report   where   ZReportID=@@IDENTITY  ; end ;";

                string ZReportID = CSQL.exeSqlreturnValue(strSQL);
                return ZReportID;
            }
            catch
            {
                return "";
            }
        }


        //通过ResultiD获取报告
        private DataSet LoadReport(string ResultID, DateTime dtCheckTime)
        {
            try
            {
                // Matches the same sample number and instrument, excluding merged reports (status
                // 142). The day is bounded by comparing ZCheckTime with the check date and the
                // next day's date as yyyy-MM-dd text.
                string sql = "select * from ZL_Report where ZCheckNumber='" + SqlValue(ResultID) + "' and ZCheckInsID='" + SqlValue(InstrID) + "' and ZReportStatus<>'142' and ZCheckTime>'" + dtCheckTime.Date.ToString("yyyy-MM-dd") + "' and ZCheckTime<'" + dtCheckTime.AddDays(1).ToString("yyyy-MM-dd") + "'";
                return CSQL.query(sql);
            }
            catch
            {
                // Null signals a failed lookup, distinct from an empty set meaning no report
                // exists yet.
                return null;
            }
        }

        //取前台解码而没有传到报告的结果记录
        private DataSet LoadInsResult()
        {
            // There is no try here: a query failure propagates to DoResultAddReport's outer catch,
            // and nothing is processed.
            string sql = "select ZInsResultID,ZResultID,ZDateTime from ZL_InsResult where ZFlag='0' and ZInsID='" + SqlValue(InstrID) + "' order by ZCDate ";
            return CSQL.query(sql);
        }

        /// <summary>
        /// 通过接口查询项目ID
        /// </summary>
        /// <param name="strInterface"></param>
        /// <returns></returns>
        private string GetItemIDbyInterface(string strInterface)
        {
            try
            {
                // Takes the first definition with this interface code. A code containing a single
                // quote makes the filter expression invalid; the catch turns that into "", so the
                // row counts as unknown.
                DataView dv = new DataView(DsIteminfo.Tables[0], "ZInterface='" + strInterface + "'", "", DataViewRowState.Unchanged);
                if (dv.Count > 0)
                {
                    string sReport = dv[0]["ZItemID"].ToString();
                    return sReport;
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }
    }
}

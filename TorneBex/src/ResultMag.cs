/*
 * Moves enzyme-reader results from the bore task and value tables into the instrument result
 * tables. FillTask and FillResult load their tables into dsResult, replacing any table with the
 * same name. AddResultToInsResult reads the value table, so FillResult must run first. For each QC
 * or S well it saves a header row, then a detail row that uses the task ID returned for that
 * header. The constructor only reads a serial port name from a settings file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.IO.Ports;


namespace TorneBex
{
    class ResultMag
    {
        /// <summary>
        /// Stays null unless the settings file contains a non-empty QCPortName entry.
        /// </summary>
        private SerialPort uSerialport;
        private dasInstrItem cdasInstrItem = new dasInstrItem();
        public ClassLis_ZALNORENTask cLIS_ZALNORENTaskClass = new ClassLis_ZALNORENTask();
        public DataSet dsResult = new DataSet();

        /// <summary>
        /// Any failure, such as a missing settings file, is swallowed and leaves uSerialport null.
        /// </summary>
        public ResultMag()
        {
            try
            {
                string strPortName = "";
                StreamReader sri = new StreamReader(Environment.CurrentDirectory + "\\ZymaseSetting.txt");
                string strAll = sri.ReadToEnd();
                sri.Close();
                // Line endings are normalised so that files with CRLF and files with LF split the
                // same way.
                strAll = strAll.Replace("\r\n", "\n");
                string[] strRow = strAll.Split('\n');
                foreach (string strc in strRow)
                {
                    // Only lines with exactly one equals sign count. For example, QCPortName=COM3
                    // yields COM3, a line with a second equals sign is ignored, and the last valid
                    // entry wins.
                    string[] strValue = strc.Split('=');
                    if (strValue.Length == 2)
                    {
                        switch (strValue[0])
                        {
                            case "QCPortName":
                                strPortName = strValue[1];
                                break;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(strPortName))
                {
                    // Configures 9600 baud, no parity, 8 data bits and one stop bit; the port is
                    // created here but not opened.
                    uSerialport = new SerialPort(strPortName, 9600, Parity.None, 8, StopBits.One);                  
                }
            }
            catch { }
        }
        public void FillTask(string strStartDate, string strEndDate)
        {
            DataTable dtSource = cLIS_ZALNORENTaskClass.FillTask(strStartDate, strEndDate);
            dtSource.TableName = "Lis_ZALNORENBoreTask";
            // A DataSet cannot hold two tables with the same name, so the old table is removed
            // before the copy is added.
            if (dsResult.Tables.Contains("Lis_ZALNORENBoreTask"))
            {
                dsResult.Tables.Remove("Lis_ZALNORENBoreTask");
            }
            DataTable dtResult = dtSource.Copy();
            dsResult.Tables.Add(dtResult);
        }
        public void FillResult(string strTaskID)
        {
            DataTable dtSource = cdasInstrItem.GetLis_ZALNORENBoreValue(strTaskID);
            dtSource.TableName = "Lis_ZALNORENBoreValue";
            if (dsResult.Tables.Contains("Lis_ZALNORENBoreValue"))
            {
                dsResult.Tables.Remove("Lis_ZALNORENBoreValue");
            }
            DataTable dtResult = dtSource.Copy();
            dsResult.Tables.Add(dtResult);
        }
        /// <summary>
        /// drTask is not used, so every task gets a copy of the whole value table. This throws if
        /// FillResult has not loaded that table.
        /// </summary>
        public DataTable GetTaskChild(DataRow drTask)
        {
            return dsResult.Tables["Lis_ZALNORENBoreValue"].Copy();
        }

        /// <summary>
        /// 结果更新到结果表
        /// </summary>
        public int AddResultToInsResult(DataRow drTask)
        {
            string strSavedTaskID = "";
            string strSampleCode = "", strSampleType = "", strResult = "", strOD = "", strCuttof = "", strFID = "", strResultType = "";

            DateTime dttestdate = Convert.ToDateTime(drTask["ZDateTime"]);
            // Relies on the culture's short time text being " 0:00:00"; in formats that write
            // midnight differently, the time part stays in the string.
            string strTestDate = dttestdate.Date.ToString().Replace(" 0:00:00", "");
            string strItemID = drTask["ZItemID"].ToString();
            string strInstrID = drTask["ZInstrID"].ToString();
            strCuttof = drTask["ZCuttof"].ToString();
            strFID = drTask["ZMBYResultID"].ToString();
            string strReagent = "";

            DataTable dtChild = GetTaskChild(drTask);
            // Both helpers are reused across wells; their Add clears the table, so each save
            // writes one row.
            ClassLis_Ins_Result objLIS_Ins_ResultClass = new ClassLis_Ins_Result(strInstrID, strTestDate);
            ClassLis_Ins_Result_Detail objLIS_Ins_Result_DetailClass = new ClassLis_Ins_Result_Detail(strInstrID, strTestDate);

            int ires = 0;
            foreach (DataRow drWell in dtChild.Rows)
            {
                strSampleType = drWell["ZType"].ToString();
                strSampleCode = drWell["ZSampleCode"].ToString();

                int icount = strSampleCode.Length;
                // Codes shorter than five characters are zero-padded, so 12 becomes 00012; longer
                // codes are left unchanged.
                if (icount < 5)
                {
                    strSampleCode = strSampleCode.PadLeft(5, '0');
                }
                // Wells of any other type are skipped and add nothing to the returned count.
                if (strSampleType == "QC" || strSampleType == "S")
                {
                    switch (strSampleType)
                    {
                        case "QC": strResultType = "质控"; break;
                        case "S": strResultType = "常规"; break;
                    }

                    objLIS_Ins_ResultClass.FInstrID = strInstrID;
                    objLIS_Ins_ResultClass.FDateTime = dttestdate;
                    objLIS_Ins_ResultClass.FResultID = strSampleCode;
                    objLIS_Ins_ResultClass.FType = strResultType;
                    objLIS_Ins_ResultClass.FDate = strTestDate;
                    objLIS_Ins_ResultClass.FTransFlag = false;
                    objLIS_Ins_ResultClass.FValidity = true;
                    objLIS_Ins_ResultClass.FSample = strFID;
                    objLIS_Ins_ResultClass.Add();
                    int iret = objLIS_Ins_ResultClass.SaveToDB(out strSavedTaskID);
                    // Returning 0 here drops the running count, even though headers and details
                    // for earlier wells are already saved.
                    if (iret != 1 || strSavedTaskID == "")
                    {
                        return 0;
                    }

                    strResult = drWell["ZResult"].ToString();
                    strOD = drWell["ZOD"].ToString();
                    strCuttof = drWell["ZCutTof"].ToString();

                    // For QC wells the value becomes OD divided by cutoff, so OD 1.5 and cutoff
                    // 0.5 give 3. If either fails to parse, ZResult is kept; a zero cutoff gives
                    // infinity rather than an exception.
                    if (strSampleType == "QC")
                    {
                        try
                        {
                            double dOD = Convert.ToDouble(strOD);
                            double dCutof = Convert.ToDouble(strCuttof);
                            strResult = Convert.ToString(dOD / dCutof);
                        }
                        catch { }
                    }

                    objLIS_Ins_Result_DetailClass.FTaskID = strSavedTaskID;
                    objLIS_Ins_Result_DetailClass.FTime = dttestdate;
                    objLIS_Ins_Result_DetailClass.FItem = strItemID;
                    objLIS_Ins_Result_DetailClass.FValue = strResult;
                    objLIS_Ins_Result_DetailClass.FOD = strOD;
                    objLIS_Ins_Result_DetailClass.FCutoff = strCuttof;
                    objLIS_Ins_Result_DetailClass.FStatus = 0;
                    objLIS_Ins_Result_DetailClass.Add();
                    // The result is the sum of the detail save counts, one call for each QC or S
                    // well.
                    ires = ires + objLIS_Ins_Result_DetailClass.SaveToDB();
                }
            }
            return ires;
        }

        private void ReSendQCResult(string strQCstring)
        {
        }
        internal DataSet FillParameter()
        {
            return cLIS_ZALNORENTaskClass.FillParameter();
        }
        internal int SaveResult()
        {
            try
            {
                // Writes the current Lis_ZALNORENBoreValue table back; any exception, including a
                // missing table, returns 0.
                return cLIS_ZALNORENTaskClass.SaveResultToZALNORENValue(dsResult.Tables["Lis_ZALNORENBoreValue"]);
            }
            catch { return 0; }
        }
        internal int SaveTaskbyBH(string FCSBH, double douAverageBC, double douAverageCO)
        {
            try
            {
                // Exceptions are swallowed and reported as 0, the same way SaveResult does.
                return cLIS_ZALNORENTaskClass.SaveTaskToZALNORENValuebyBH(FCSBH, douAverageBC, douAverageCO);
            }
            catch { return 0; }
        }
     }
}

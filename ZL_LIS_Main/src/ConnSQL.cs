/*
 * Stores decoded instrument results in SQL Server over one connection that is opened when the
 * object is built and shared by every command helper. SaveToServer adjusts the sample number and
 * checks that there is something to store. It then hands off to addLocalResultBody, which inserts
 * a master row into ZL_InsResult and reads back its identity. That identity keys one batched
 * insert of detail rows and one insert per image. Outcomes are reported as text through the
 * MyRTFaddTex event, while most helpers catch exceptions and return 0, an empty string or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using ZL_DecodeInterface;
 

namespace ZL_LIS_Main
{
    /// <summary>
    /// Every helper locks on the single connection field, so commands issued from several threads
    /// run one at a time on the same connection.
    /// </summary>
    public class ConnSQL
    {
        /// <summary>
        /// Opened once in the constructor and never reopened; it also serves as the lock object for
        /// every command helper.
        /// </summary>
        SqlConnection conn;
        /// <summary>
        /// Raised with a status or error text after each save attempt; SaveToServer and
        /// addLocalResultBody invoke it directly, so a handler must be attached before they run.
        /// </summary>
        public event RTFaddTextEvents MyRTFaddTex;

        public delegate void RTFaddTextEvents(string strText);

        /// <summary>
        /// Used only by SaveDataSet, which replaces it on every call.
        /// </summary>
        SqlDataAdapter sda;
        /// <summary>
        /// Besides the login values, supplies the instrument ID, the emergency sample-number offset
        /// and the pad length used by SaveToServer.
        /// </summary>
        private  DecodeParm DecodeParameter;
        public ConnSQL(string strUseID, string strPassword, string strDatabaseName, string strDataSource)
            : this(new DecodeParm { strUseID = strUseID, strPassword = strPassword, strDatabaseName = strDatabaseName, strDataSource = strDataSource })
        {
        }
        /// <summary>
        /// Opens the connection immediately, so construction can block through getConn's retry
        /// waits or end the application.
        /// </summary>
        public ConnSQL(DecodeParm DecodeParm)
        {
            this.DecodeParameter = DecodeParm;       
            conn = getConn();
        }

        /// <summary>
        /// Builds the connection string and opens it, retrying by recursion after a 3-second sleep;
        /// icount is only ever incremented, so the retries are shared across every call on this
        /// instance. Trace: failures raise icount to 1, 2 and 3, each followed by a retry; the
        /// fourth failure makes icount 4 and shows the message box.
        /// </summary>
        public SqlConnection getConn()
        {
         
            bool isok = false;
            SqlConnection sqlConn=null;

            // Persist Security Info=False keeps the password out of the ConnectionString property
            // once the connection is open.
            string strConn = "Persist Security Info=False;User ID=" + DecodeParameter.strUseID  + ";Password=" + DecodeParameter.strPassword + ";Initial Catalog=" + DecodeParameter.strDatabaseName + "; Data Source=" + DecodeParameter.strDataSource;
            try
            {
                sqlConn = new SqlConnection(strConn);                
                sqlConn.Open();
                isok = true;
            }
            catch
            {
                icount += 1;
                if (!isok&& icount < 4 )
                {
                    System.Threading.Thread.Sleep(3000);
                    sqlConn = getConn();
                    isok = true;
                }
                else
                {
                    MessageBox.Show("连接数据库多次尝试后仍失败，请检查后重新开启解码程序");
                    // Application.Exit only asks the message loops to close, so this method still
                    // returns whatever sqlConn holds.
                    Application.Exit();

                }

              
            }
            return sqlConn;
        
        }

        /// <summary>
        /// Failure counter read by getConn; declared here but shared by the whole instance.
        /// </summary>
        int icount = 0;
        public int exeSql(string sql)
        {
            return exeSql(sql, null);
        }

        /// <summary>
        /// Returns the affected row count, or 0 on any exception, so 0 means either failure or no
        /// rows; addLocalResult_Detail treats 0 as failure.
        /// </summary>
        public int exeSql(string sql, SqlParameter[] parms)
        {
            try
            {

                lock (conn)
                {
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        if (parms != null)
                            cmd.Parameters.AddRange(parms);
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch
            {

                return 0;
            }
        }

        public string exeSqlreturnValue(string sql)
        {
            return exeSqlreturnValue(sql, null);
        }

        /// <summary>
        /// Returns the first column of the first row as text. It returns "" on any exception,
        /// including when the query yields no row, because ExecuteScalar then returns null and
        /// ToString throws. A DBNull value also becomes "".
        /// </summary>
        public string exeSqlreturnValue(string sql, SqlParameter[] parms)
        {
            try
            {

                lock (conn)
                {
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        if (parms != null)
                            cmd.Parameters.AddRange(parms);

                        return cmd.ExecuteScalar().ToString();
                    }
                }


            }
            catch (Exception e)
            {
                return "";
            }
        }

        /// <summary>
        /// With params, a call without parameters passes an empty array that AddRange accepts; any
        /// error, including an explicit null array, makes the method return null.
        /// </summary>
        public DataSet query(string sql, params SqlParameter[] parms)
        {

            DataSet ds = null;
            try
            {

                lock (conn)
                {
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    using (SqlDataAdapter sda = new SqlDataAdapter())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Parameters.AddRange(parms);
                        sda.SelectCommand = cmd;
                        ds = new DataSet();
                        sda.Fill(ds);
                        return ds;
                    }
                }

            }
            catch (Exception oE)
            {
                oE.ToString();
            }
            return null;

        }


        public int exeSqlImg(string sql, byte[] byteImg)
        {
            return exeSqlImg(sql, byteImg, null);
        }

        private int exeSqlImg(string sql, byte[] byteImg, SqlParameter[] parms)
        {
            try
            {

                lock (conn)
                {
                    // The @img_data parameter is typed as Image so the byte array is sent as
                    // binary rather than inferred.
                    using (SqlCommand sqlCmd = conn.CreateCommand())
                    {
                        sqlCmd.CommandText = sql;
                        sqlCmd.CommandType = System.Data.CommandType.Text;

                        SqlParameter param;
                        param = sqlCmd.Parameters.Add("@img_data", SqlDbType.Image);
                        param.Value = byteImg;
                        if (parms != null)
                            sqlCmd.Parameters.AddRange(parms);


                        return sqlCmd.ExecuteNonQuery();
                    }
                }

            }
            catch
            {

                return 0;
            }
        }
       
        /// <summary>
        /// SqlCommandBuilder derives insert, update and delete commands from the select text in
        /// strsql, so that select must return the table's key for updates and deletes to be
        /// generated. The method returns the number of rows saved, or 0 on error.
        /// </summary>
        public int SaveDataSet(DataSet ds, string strTabName, string strsql)
        {
            try
            {
                sda = new SqlDataAdapter(strsql, conn);

                SqlCommandBuilder cmd = new SqlCommandBuilder(sda);

                return sda.Update(ds, strTabName);
            }


            catch 
            {

                return 0;
            }
        }


        internal void SaveToServer(string strType, string strSampleNo, string strDate, List<ItemResult> ItemResults, List<ItemImgResult> ItemImgResults, string strSampleData, int Rc)
        {
            try
            {

                int iStatSamplenoR = 0;
                // Offset applied only to samples of type "急诊"; for example offset 1000 and sample
                // "5" give "1005".
                int iStatSamplenoS = DecodeParameter.intStatSamplenosub;
                Exception exx;
                if (iStatSamplenoR > 0 && strType == "常规" && !string.IsNullOrEmpty(strSampleNo))
                {
                    strSampleNo = Convert.ToString(iStatSamplenoR + Convert.ToInt32(strSampleNo));
                }
                if (iStatSamplenoS > 0 && strType == "急诊" && !string.IsNullOrEmpty(strSampleNo))
                {
                    // A sample number that is not an integer makes Convert.ToInt32 throw, which
                    // the catch below reports.
                    strSampleNo = Convert.ToString(iStatSamplenoS + Convert.ToInt32(strSampleNo));
                }
                // Left-pads with zeros, e.g. Nolen 6 turns "1005" into "001005"; a longer number
                // is left unchanged.
                if (DecodeParameter.Nolen > 0)
                {
                    strSampleNo = strSampleNo.PadLeft(DecodeParameter.Nolen, '0');
                }

                // The three checks return when neither list has entries and at least one is null;
                // both lists empty but non-null is handled by the test further down.
                if (ItemResults == null && ItemImgResults == null)  //结果不存储
                {
                    return;
                }

                if (ItemResults == null && ItemImgResults.Count == 0)  //结果不存储
                {
                    return;
                }
                if (ItemImgResults == null && ItemResults.Count == 0)  //结果不存储
                {
                    return;
                }

                // Proceeds only when at least one list has entries.
                if ((ItemResults != null && ItemResults.Count > 0) || (ItemImgResults != null && ItemImgResults.Count > 0))
                {

                    addLocalResultBody(DecodeParameter.strInstrID, strType, strSampleNo, strDate, ItemResults, ItemImgResults, strSampleData, out exx);
                }

            }
            catch (Exception oE)
            {
                // Sample number shown here is the already offset and padded value.
                MyRTFaddTex("存储解码结果至数据库失败,结果号:" + strSampleNo + "\r\n" + oE.ToString());
            }
            finally
            {
                // Forces a full collection of every generation after each save attempt, whether it
                // succeeded or not.
                System.GC.Collect(0);
                System.GC.Collect(1);
                System.GC.Collect(2);
                System.GC.Collect();

            }
        }

        /// <summary>
        /// 存储解码结果到本地
        /// </summary>
        /// <param name="InstrID"></param>
        /// <param name="strType"></param>
        /// <param name="strSampleNo"></param>
        /// <param name="strDate"></param>
        /// <param name="ItemResults"></param>
        /// <param name="ItemImgResults"></param>
        /// <param name="strSampleData"></param>
        /// <param name="ex"></param>
        private void addLocalResultBody(string InstrID, string strType, string strSampleNo, string strDate, List<ItemResult> ItemResults, List<ItemImgResult> ItemImgResults, string strSampleData, out Exception ex)
        {
            // Callers receive the exception from whichever of the detail or image step ran last,
            // since both write to ex.
            ex = null;
            string strRInfo,strIInfo;
            string strInfo = "";
            try
            {

                // One batch inserts the master row with ZValidity 1 and ZFlag 0, then selects it
                // back by @@IDENTITY, so the new key returns as the scalar result.
                string sql1 = "begin Insert into ZL_InsResult(ZInsID,ZResultID,ZDateTime,ZValidity,ZType,ZFlag,ZCdate) " +
                       "values(@ZInsID,@ZResultID,@ZDateTime,1,@ZType,0,@ZCdate) ;";
                sql1 = sql1 + "select   ZInsResultID   from   ZL_InsResult   where   ZInsResultID=@@IDENTITY  ; end ;";
                SqlParameter[] parms = new SqlParameter[]
                {
                    new SqlParameter("@ZInsID", InstrID ?? ""),
                    new SqlParameter("@ZResultID", strSampleNo ?? ""),
                    new SqlParameter("@ZDateTime", strDate ?? ""),
                    new SqlParameter("@ZType", strType ?? ""),
                    new SqlParameter("@ZCdate", System.DateTime.Now.ToString())
                };
                string outTempID = exeSqlreturnValue(sql1, parms);
                // An empty ID means the insert or the read-back failed, and nothing further is
                // stored for this sample.
                if (outTempID != "")
                {
                    strInfo = "样品号:" + strSampleNo + "  检验时间:" + strDate;

                    bool bResult = true;


                    #region - 明细数据 -

                    if (ItemResults != null && ItemResults.Count > 0)
                    {
                        // The detail and image steps run independently; a failed detail insert
                        // does not stop the images from being saved.
                        bResult = addLocalResult_Detail(outTempID, strDate, ItemResults, out  ex, out strRInfo);
                        if (!bResult)
                        {
                            strInfo = strInfo + "\r\n存储解码结果明细至数据库失败,结果号:" + strSampleNo + "\r\n错误原因：" + ex;
                        }
                        else
                        {
                            strInfo = strInfo + "\r\n" + strRInfo;
                        }
                    }

                    #endregion

                    #region - 图像数据 -
                    if (ItemImgResults != null && ItemImgResults.Count > 0)
                    {
                        bResult = addLocalResult_Img(outTempID, ItemImgResults, out  ex, out strIInfo);
                        if (!bResult)
                        {
                            strInfo = strInfo + "\r\n存储解码结果图形至数据库失败,结果号:" + strSampleNo + "\r\n错误原因：" + ex;
                        }
                        else
                        {
                            strInfo = strInfo + "\r\n" + strIInfo;
                        }
                    }

                    #endregion

                    // A single combined message per sample is raised, holding the header line plus
                    // the detail and image outcomes.
                    MyRTFaddTex(strInfo);

                }
                else
                {
                    strInfo = strInfo + "\r\n存储结果主表至数据库失败,结果号:" + strSampleNo + "\r\n错误原因：" + "主表保存失败";
                    MyRTFaddTex(strInfo);
                }

            }
            catch
            {

            }
        }


        /// <summary>
        /// 插入明细数据
        /// </summary>
        /// <param name="strInsResultID"></param>
        /// <param name="strDate"></param>
        /// <param name="ItemResults"></param>
        /// <param name="outEx"></param>
        /// <returns></returns>
        private bool addLocalResult_Detail(string strInsResultID, string strDate, List<ItemResult> ItemResults, out Exception outEx, out string strRInfo)
        {
            // Builds one batch with an insert per item, suffixing the parameter names with the
            // list index. For example, item 0 binds @ZItemCode0, @ZNumber0 and @ZValue0, while all
            // rows share @ZInsResultID. ZNumber keeps the list position, so skipped items leave
            // gaps.
            outEx = null;
            strRInfo = "";
            try
            {
                string strInfo = "";
                int nCount = ItemResults.Count;
                int ret;
                List<SqlParameter> parms = new List<SqlParameter>();
                parms.Add(new SqlParameter("@ZInsResultID", strInsResultID ?? ""));


                string sql = "begin";
                for (int j = 0; j < nCount; j++)
                {
                    string strItemCode = ItemResults[j].ItemID;
                    string strResultValue = ItemResults[j].ItemValue;

                    // Every item, including one with an empty code, appears in the info text, even
                    // though only items with codes are inserted.
                    strInfo = strInfo + strItemCode + ":" + strResultValue + "   ";


                    if (strItemCode != null && strItemCode != "")
                    {
                        sql = sql + " Insert into ZL_InsResult_Detailed(ZInsResultID,ZItemCode,ZNumber,ZValue,ZStatus) " +
                            "values(@ZInsResultID,@ZItemCode" + j + ",@ZNumber" + j + ",@ZValue" + j + ",1) ;";
                        parms.Add(new SqlParameter("@ZItemCode" + j, strItemCode));
                        parms.Add(new SqlParameter("@ZNumber" + j, j.ToString()));
                        parms.Add(new SqlParameter("@ZValue" + j, strResultValue ?? ""));
                    }

                }
                sql = sql + "end;";
                ret = exeSql(sql, parms.ToArray());
                strRInfo = strInfo;
                // Any positive row count from the batch counts as success.
                if (ret == 0)
                    return false;
                return true;
            }
            catch (Exception outEXX)
            {
                outEx = outEXX;
                return false;
            }
        }

        /// <summary>
        /// 插入图像数据
        /// </summary>
        /// <param name="strInsResultID"></param>
        /// <param name="ItemImgResults"></param>
        /// <param name="outEx"></param>
        /// <returns></returns>
        private bool addLocalResult_Img(string strInsResultID, List<ItemImgResult> ItemImgResults, out Exception outEx, out string strIInfo)
        {
            // Runs one exeSqlImg call per image with non-empty bytes and sums the row counts. It
            // fails only if that sum is 0, that is, when no image inserted a row or none had
            // bytes. An image whose FImg is null throws, and the catch returns false.
            outEx = null;
            strIInfo = "";
            try
            {

                int nCount = ItemImgResults.Count;

                int ret = 0;

                for (int j = 0; j < nCount; j++)
                {

                    string strImgName = ItemImgResults[j].FImgNmae;
                    string strImgType = ItemImgResults[j].FImgType;
                    int nImgNumber = ItemImgResults[j].FOrder;
                    string strImgRemark = ItemImgResults[j].FRemark;
                    byte[] byImg = ItemImgResults[j].FImg;
                    if (byImg.Length > 0)
                    {
                        string strsql = " Insert into ZL_InsResult_Img(ZInsResultID,ZImg,ZImgName,ZImgType,ZImgNumber) " +
                           "values(@ZInsResultID,@img_data,@ZImgName,@ZImgType,@ZImgNumber) ;";
                        SqlParameter[] parms = new SqlParameter[]
                        {
                            new SqlParameter("@ZInsResultID", strInsResultID ?? ""),
                            new SqlParameter("@ZImgName", strImgName ?? ""),
                            new SqlParameter("@ZImgType", strImgType ?? ""),
                            new SqlParameter("@ZImgNumber", nImgNumber.ToString())
                        };
                        ret = ret + exeSqlImg(strsql, byImg, parms);
                    }


                }


                // Reports nCount, which includes images skipped for having no bytes.
                strIInfo = "存储图像数：" + nCount.ToString();
                if (ret == 0)
                    return false;
                return true;
            }
            catch (Exception outEXX)
            {
                outEx = outEXX;
                return false;
            }
        }


    }
}

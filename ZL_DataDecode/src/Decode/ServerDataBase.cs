/*
 * Sends decoded results kept in the local SQLite store to the server database through the
 * ZL_LIS_Main.ConnSQL object held in CSQL. CreatRemotingOBJ has to run first, since DoTransResult
 * and UpdateTransFlag call CSQL directly. For each local row still at ZStatus 0, the transfer
 * inserts a server header row and uses the id it returns to insert the item details and images.
 * Only when all of those succeed does it flag the server row and mark the local row as sent. Every
 * read and write of the local store locks LocalDataBase.OpSqlite, the helper shared with other
 * users of the same LocalDataBase.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OperateAccess;
using System.Data.SQLite;
using System.Timers;

namespace Decode
{
    class ServerDataBase
    {
        /// <summary>
        /// Server connection object; it stays null until CreatRemotingOBJ succeeds.
        /// </summary>
        public ZL_LIS_Main.ConnSQL CSQL = null;

        private LocalDataBase LocalDataBase;
        /// <summary>
        /// Instrument id written into every server header row; the constructor sets it and each
        /// CreatRemotingOBJ call replaces it.
        /// </summary>
        private string strInstrID = "";
        public ServerDataBase(string ApplicationPath, string InstrID, LocalDataBase ldb)
        {
            strInstrID = InstrID;
            this.LocalDataBase = ldb;
        }

        /// <summary>
        /// Stores the instrument id, then builds a new connection object; returns true once the
        /// constructor returns and false if it throws, in which case CSQL keeps its previous value.
        /// </summary>
        public bool CreatRemotingOBJ(string strUseID, string strPassword, string strDatabaseName, string strDataSource, string InstrID)
        {
            bool success = false;
            try
            {
                strInstrID = InstrID;
                CSQL = new ZL_LIS_Main.ConnSQL(strUseID, strPassword, strDatabaseName, strDataSource);
                return true;

            }
            catch
            {
                return success;
            }


        }
        private bool ConnRemotingOBJ()
        {
            try
            {
                // The 1=2 condition selects no rows, so the query only tests that the server and
                // table answer; a zero result or any exception is reported as not connected.
                int result = CSQL.exeSql("select FTaskID from Lis_Ins_Result where 1=2");//检查数据库连通状态
                if (result == 0)
                {
                    return false;

                }
                else
                    return true;

            }
            catch
            {
                return false;
            }



        }
        /// <summary>
        /// Public entry for one transfer pass; ActualTransCout receives the number of local rows
        /// fully sent, and ex the last error recorded or null.
        /// </summary>
        public bool DoTransResult(out int ActualTransCout, out Exception ex)
        {
            return GetLocalNoTransResult(out ActualTransCout, out ex);
        }
        /// <summary>
        /// 获取本地未传数据 , 并传输至服务器
        /// </summary>
        /// <param name="ActualTransCout"></param>
        /// <param name="ex"></param>
        /// <returns></returns>
        private bool GetLocalNoTransResult(out int ActualTransCout, out Exception ex)
        {
            // With no pending rows the loop never runs and the method returns true with a count of
            // 0; success is set afresh from each row's header insert, so each row is judged on its
            // own.
            bool success = true;
            ex = null;
            ActualTransCout = 0;
            try
            {
                #region 获取待同步的数据明细

                string GetNoTransSql = " select * from ZL_DecodeResult where ZStatus = 0 ";
                DataSet ds = new DataSet();

                // Locking on the shared helper keeps this read from running alongside other code
                // that locks the same object.
                lock (LocalDataBase.OpSqlite)
                {
                    ds = LocalDataBase.OpSqlite.ExecuteAdapter(GetNoTransSql);    

                }
                #region 发送数据
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    string RTaskID = row["ZTaskID"].ToString();
                    string RResultID = row["ZResultID"].ToString();
                    string RDateTime = row["ZDatetIME"].ToString();

                    // One batch inserts the header row and then selects it back by @@IDENTITY, so
                    // the call returns the new ZInsResultID; each text value goes through SqlText
                    // so quotes in it stay inside the literal.
                    string InsertResultSql = "begin Insert into ZL_InsResult(ZInsID,ZResultID,ZDateTime,ZValidity,ZType,ZFlag,ZCdate) values('"
                    + SqlText(strInstrID) + "','" + SqlText(RResultID) + "','" + SqlText(RDateTime) + "',1,'常规',0,'" + System.DateTime.Now.ToString() + "') ;";
                    InsertResultSql = InsertResultSql + "select   ZInsResultID   from   ZL_InsResult   where   ZInsResultID=@@IDENTITY  ; end ;";
                    string SqlReturn = CSQL.exeSqlreturnValue(InsertResultSql);
                    // A non-empty return is taken as the header id; otherwise details, images and
                    // status updates are skipped and the row stays pending for a later pass.
                    if (SqlReturn != "")
                    {
                        success = true;
                    }
                    else
                    {
                        success = false;
                    }



                    #region 项目明细传至服务器
                    if (success)
                    {
                        string GetDetailSql = " select ZID,ZItem,ZValue,ZTime from ZL_Result_Detail where ZTaskID='" + RTaskID + "'";
                        DataSet ds1 = new DataSet();
                        lock (LocalDataBase.OpSqlite)
                        {
                            ds1 = LocalDataBase.OpSqlite.ExecuteAdapter(GetDetailSql);
                        }
                        DataRowCollection drse = ds1.Tables[0].Rows;
                        // DetailCount starts at the number of detail rows and drops by one per row
                        // with an empty item code, so it equals the number of insert statements
                        // built; for example 5 rows with one empty code give 4 inserts, and the
                        // server must report 4 affected rows.
                        int DetailCount = drse.Count;
                        string CommandBeginSql = "begin";
                        foreach (DataRow drb in drse)
                        {
                            string ItemCode = drb["ZItem"].ToString();
                            string ItemValue = drb["ZValue"].ToString();
                            if (ItemCode != null && ItemCode != "")
                            {
                                CommandBeginSql = CommandBeginSql + " Insert into ZL_InsResult_Detailed(ZInsResultID,ZItemCode,ZNumber,ZValue,ZStatus) values('"
                                        + SqlText(SqlReturn) + "','" + SqlText(ItemCode) + "','0','" + SqlText(ItemValue) + "',1) ;";
                            }
                            else
                            {
                                DetailCount--;
                            }
                        }
                        CommandBeginSql = CommandBeginSql + "end;";

                        // With no usable details, resultDetails and DetailCount are both 0, so the
                        // check below passes without a server call.
                        int resultDetails = DetailCount == 0 ? 0 : CSQL.exeSql(CommandBeginSql); //没有明细时不发送空的语句块
                        if (resultDetails != DetailCount)
                        {
                            ex = new Exception("同步结果明细至服务器时失败,应同步数: " + Convert.ToString(DetailCount) + " ,实际同步数: " + Convert.ToString(resultDetails));
                            success = false;
                        }
                        ds1 = null;//摧毁
                        drse = null;//摧毁
                        // Images go one row at a time because each blob is passed to exeSqlImg as
                        // the @img_data parameter rather than as text.
                        string GetImgSql = "select * from ZL_Result_Img where ZTaskID='" + RTaskID + "'";
                        DataSet dsRet = new DataSet();
                        lock (LocalDataBase.OpSqlite)
                        {
                            dsRet = LocalDataBase.OpSqlite.ExecuteAdapter(GetImgSql);
                        }
                        if (dsRet != null && dsRet.Tables.Count > 0)
                        {
                            int resultImgs = 0;
                            foreach (DataRow dr1 in dsRet.Tables[0].Rows)
                            {
                                string imgSql = "  insert into ZL_InsResult_Img(ZInsResultID,ZImgName,ZImgtype,ZImgNumber,ZImg) ";
                                imgSql = imgSql + "values ('" + SqlText(SqlReturn) + "','" + SqlText(dr1["ZImgName"].ToString()) + "','" + SqlText(dr1["ZImgtype"].ToString()) + "','" + SqlText(dr1["ZImgOrder"].ToString()) + "',@img_data);";
                                // Each call's affected count is summed, so 3 images inserted once
                                // each give 3 and match the row count; a ZImg that is not a byte
                                // array fails the cast and lands in the outer catch, which ends
                                // the whole pass.
                                resultImgs = resultImgs + CSQL.exeSqlImg(imgSql, (byte[])dr1["ZImg"]);

                            }
                            if (resultImgs != dsRet.Tables[0].Rows.Count)
                            {
                                success = false;
                            }
                        }
                    }
                    #endregion

                    #region 更新本地库
                    // Only rows whose header, details and images all went through are flagged; any
                    // other row keeps ZStatus 0 and is read again on the next pass.
                    if (success)
                    {
                        try
                        {
                            string UpFlagSql = "update ZL_InsResult set ZFlag=0 where ZInsResultID='" + SqlText(SqlReturn) + "'";
                            CSQL.exeSql(UpFlagSql);
                            // The row is counted as soon as the server flag update has run, before
                            // the local status update below.
                            ActualTransCout = ActualTransCout + 1;
                            string UpLocalSql = "update ZL_DecodeResult set ZStatus=1,ZSendTime='" + System.DateTime.Now.ToString() + "' where ZTaskid='" + RTaskID + "'";
                            int resultx;
                            lock (LocalDataBase.OpSqlite)
                            {
                                resultx = LocalDataBase.OpSqlite.ExecuteNonQuery(UpLocalSql);
                            }

                            // Only a negative count is treated as failure; an update that matches
                            // no rows still counts as done.
                            if (resultx < 0)
                            {
                                ex = new Exception("更新本地数据状态时失败,更新数量:" + resultx);
                                success = false;
                            }
                        }
                        catch (Exception Serverex)
                        {
                            ex = new Exception("更新本地数据状态时失败." + Serverex.Message, Serverex);
                            success = false;
                        }
                    }
                    #endregion
                }
                #endregion
                #endregion
            }
            catch (Exception Serverex)
            {
                ex = new Exception("获取本地未传输至服务器的结果,并传输至服务器时失败." + Serverex.Message, Serverex);
                success = false;
            }
            finally
            {
                // Runs after every pass, failed or not, forcing collections of each generation and
                // then a full one.
                GC.Collect(0);
                GC.Collect(1);
                GC.Collect(2);
                GC.Collect();
            }

            return success;
        }
        /// <summary>
        /// 更新LIS的传输标识
        /// </summary>
        /// <param name="TaskID"></param>
        /// <returns></returns>
        public int UpdateTransFlag(string TaskID)
        {
            try
            {
                return CSQL.exeSql("update Lis_Ins_Result set FTransFlag = 0  where FTaskID='" + SqlText(TaskID) + "'");

            }
            catch
            {
                return -1;
            }


        }

        /// <summary>
        /// 将文本转为SQL字符串常量内容(单引号加倍)
        /// </summary>
        private static string SqlText(string value)
        {
            // Null yields an empty literal; a'b becomes a''b, which the server reads back as a'b.
            return value == null ? "" : value.Replace("'", "''");
        }

    }
}

/*
 * Stores decoded instrument results in a local SQLite cache and reads raw received data back from
 * it. addLocalResult normalises the sample number, optionally moves configured items to a second
 * instrument ID, and hands each group to addLocalResultBody. That method writes a master row in
 * ZL_DecodeResult, then item rows and images keyed by the master's generated GUID. Progress text,
 * status tokens and failures are all reported through the WriteResult event; failures carry a
 * package of the original arguments so a handler can resubmit. Database access locks the shared
 * OpSqlite helper, and ReaderBufferData drains ZL_ReceiveData by reading its rows and deleting
 * those it read.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using System.Windows.Forms;
using OperateAccess;

namespace Decode
{
    #region 将解码数据存储到本地数据库
    class LocalDataBase
    {
        /// <summary>
        /// Shared SQLite helper; every method here locks on this instance before using it, so it
        /// also serves as the lock object for other code sharing it.
        /// </summary>
        public SqliteHelper OpSqlite;

        /// <summary>
        /// Source of the GUIDs used as primary keys for master, detail and image rows.
        /// </summary>
        private CommRuler CommRuler = new CommRuler();
        private string strInstrID = "";
        private string ApplicationStartPath = "";
        private string LastSampleNo = "";

        /// <summary>
        /// ItemInfo is progress text, a status token such as "NoResult" or "WriteLocalResultOver",
        /// or an error message; ex is the failure if any; objSaveOLD is the resubmission package,
        /// or null for plain progress text.
        /// </summary>
        public delegate void WriteResultHandler(object sender, string ItemInfo, Exception ex, object[] objSaveOLD);
        /// <summary>
        /// 错误结果传输完毕后的事件方法
        /// </summary>
        public event WriteResultHandler WriteResult;
        /// <summary>
        /// Pipe-separated item codes that addLocalResult moves to RelayInstr; relaying runs only
        /// when both strings are non-empty, and the constructor sets both to empty.
        /// </summary>
        private string RelayItems;
        private string RelayInstr;
        private bool OverwriteReItem;
        private bool bolUpdateStatusOnOver;
        /// <summary>
        /// Only stores the path and instrument ID and creates the helper; no database is touched
        /// until a method is called.
        /// </summary>
        public LocalDataBase(string ApplicationPath, string InstrID)
        {
            strInstrID = InstrID;
            ApplicationStartPath = ApplicationPath;
            OpSqlite = new SqliteHelper();
            this.RelayItems = "";
            RelayInstr = "";
            OverwriteReItem = false;
            bolUpdateStatusOnOver = false;
        }
        /// <summary>
        /// ItemResults entries are {item code, value} and ItemImgResults entries are {image name,
        /// byte[] data, int order}. RetryCount is the number of earlier attempts. Nothing is
        /// returned: every outcome, including caught exceptions, goes out through WriteResult.
        /// </summary>
        public void addLocalResult(string strType, string strSampleNo, string strDate, List<object[]> ItemResults, List<object[]> ItemImgResults, int RetryCount)
        {
            // Resubmission package for WriteResult handlers: slots 0 to 4 hold the arguments
            // before type or sample-number rewriting, and slot 6 holds the next retry count. Slot
            // 3 is the same list object, so items later moved out by relaying are missing from it.
            object[] objSaveOLD = new object[10];//用于重发机制
            objSaveOLD[0] = strType;
            objSaveOLD[1] = strSampleNo;
            objSaveOLD[2] = strDate;
            objSaveOLD[3] = ItemResults;
            objSaveOLD[4] = ItemImgResults;
            objSaveOLD[5] = "";
            objSaveOLD[6] = RetryCount + 1;
            objSaveOLD[7] = 0;
            objSaveOLD[8] = 0;
            objSaveOLD[9] = 0;

            // Type code "1401" is treated as a routine sample, so it follows the same offset rules
            // as "常规".
            if (strType == "1401")
            {
                strType = "常规";
            }
            try
            {

                int GeneralSampleNoOffset = 0;
                int EmerSampleNoOffset = 1000;

                #region 构建样本号
                if (GeneralSampleNoOffset > 0 && strType == "常规")
                {
                    if (!string.IsNullOrEmpty(strSampleNo))
                    {
                        strSampleNo = Convert.ToString(GeneralSampleNoOffset + Convert.ToInt32(strSampleNo));
                    }
                }
                // Emergency sample numbers are shifted into their own range: "23" becomes "1023".
                // A non-numeric number makes Convert.ToInt32 throw, and the catch reports that as
                // a storage failure.
                if (EmerSampleNoOffset > 0 && strType == "急诊")
                {
                    if (!string.IsNullOrEmpty(strSampleNo))
                    {
                        strSampleNo = Convert.ToString(EmerSampleNoOffset + Convert.ToInt32(strSampleNo));
                    }
                }
                // Left-pads to at least five characters: "1023" becomes "01023" and "7" becomes
                // "00007"; longer numbers are unchanged.
                int sampleNoLength = strSampleNo.Length;
                if (sampleNoLength < 5)
                {
                    for (int i = 0; i < 5 - sampleNoLength; i++)
                    {
                        strSampleNo = "0" + strSampleNo;
                    }
                }
                #endregion

                // An empty item list is reported but processing continues, so any images are still
                // stored below.
                if (ItemResults.Count == 0)
                {
                    OnWriteResult("NoResult", null, objSaveOLD);
                }
                #region 规则

                if (!string.IsNullOrEmpty(RelayItems) && !string.IsNullOrEmpty(RelayInstr))
                {


                    // Matching items are moved, not copied. Removing at i shifts the next entry
                    // into slot i, so i is stepped back and count refreshed to re-examine that
                    // slot and stop at the new end.
                    List<object[]> RelayResults = new List<object[]>();
                    string[] Items = RelayItems.Split('|');
                    int length = Items.Length;
                    int count = ItemResults.Count;
                    for (int i = 0; i < count; i++)
                    {
                        string Item = ItemResults[i][0].ToString();
                        for (int j = 0; j < length; j++)
                        {
                            if (Item == Items[j])
                            {
                                RelayResults.Add(ItemResults[i]);
                                ItemResults.RemoveAt(i);
                                count = ItemResults.Count;
                                i--;
                                break;

                            }
                        }
                    }
                    if (RelayResults.Count > 0)
                    {
                        Exception exNotUsed = null;
                        // Relayed items are stored as a separate master record under RelayInstr,
                        // and the image list is passed along with them.
                        addLocalResultBody(RelayInstr, strType, strSampleNo, strDate, RelayResults, ItemImgResults, out exNotUsed, objSaveOLD);
                    }
                }
                #endregion

                // Whatever remains is stored under this instrument. If relaying took every item
                // and there are no images, nothing more is written.
                if ((ItemResults != null && ItemResults.Count > 0) || (ItemImgResults != null && ItemImgResults.Count > 0))
                {
                    Exception exNotUsed = null;
                    addLocalResultBody(strInstrID, strType, strSampleNo, strDate, ItemResults, ItemImgResults, out exNotUsed, objSaveOLD);
                }
            }
            catch (Exception ex)
            {
                // Any exception above, including a bad sample number, ends here, and the original
                // arguments are attached for retry.
                OnWriteResult("存储解码结果至本地数据库失败,结果号:" + strSampleNo, ex, objSaveOLD);
            }
            finally
            {
                objSaveOLD = null;
                GC.Collect(0);
                GC.Collect(1);
                GC.Collect(2);
                GC.Collect();
            }
        }
        /// <summary>
        /// If the master insert fails (returns "0"), nothing else is written. Otherwise details and
        /// images are written in turn, each reporting its own failure. "WriteLocalResultOver" is
        /// raised afterwards whatever those outcomes were, so a handler can receive a failure
        /// message followed by it.
        /// </summary>
        private void addLocalResultBody(string InstrID, string strType, string strSampleNo, string strDate, List<object[]> ItemResults, List<object[]> ItemImgResults, out Exception Taskex, object[] objSaveOLD)
        {


            string strTaskGUID = addLocalResult_Mast(InstrID, strType, strSampleNo, strDate, out Taskex);//添加元数据信息
            if (strTaskGUID != "0")//元数据添加成功
            {
                Exception ex;
                bool tran = true;
                if (ItemResults.Count > 0)
                {
                    tran = addLocalResult_Detail(strTaskGUID, strDate, ItemResults, out ex);//添加检验项目
                    if (!tran)
                    {
                        OnWriteResult("存储解码结果明细至本地数据库失败,结果号:" + strSampleNo, ex, objSaveOLD);
                    }
                }
                // A non-null but empty image list still goes through addLocalResult_Img and yields
                // only a bare carriage-return progress message.
                if (ItemImgResults != null)//如果有图像,将传输图像
                {

                    tran = addLocalResult_Img(strTaskGUID, ItemImgResults, out ex);//添加图像数据
                    if (!tran)
                    {
                        OnWriteResult("存储解码结果图形至本地数据库失败,结果号:" + strSampleNo, ex, objSaveOLD);
                    }
                }

                UpdateResultStatus(strTaskGUID);

                OnWriteResult("WriteLocalResultOver", Taskex, objSaveOLD);//结果已传输成功.
            }
            else
            {
                OnWriteResult("存储解码结果至本地数据库失败,结果号:" + strSampleNo, Taskex, objSaveOLD);
            }
        }
        /// <summary>
        /// 添加本地元数据
        /// </summary>
        /// <param name="InstrID"></param>
        /// <param name="strType"></param>
        /// <param name="strSampleID"></param>
        /// <param name="strDateTime"></param>
        /// <param name="ex"></param>
        /// <returns></returns>
        private string addLocalResult_Mast(string InstrID, string strType, string strSampleID, string strDateTime, out Exception  ex)
        {
            ex = null;
            try
            {
                // The GUID is created here and returned so detail and image rows can reference it
                // as ZTaskID; "0" is the failure marker checked by addLocalResultBody.
                string GUID = CommRuler.SysGetGUID();
                string strSQL = "INSERT INTO ZL_DecodeResult(ZTaskID, ZInstrID,ZResultID,ZDateTime,ZValidity,ZType,ZStatus,ZCreatTime) ";
                // Only the GUID and creation time are inlined; instrument, sample number, date and
                // type are parameters. New records start with ZValidity 1 and ZStatus 0.
                strSQL = strSQL +
                "VALUES ('" + GUID + "'," +
                "@InstrID," +
                "@ResultID," +
                "@DateTime," +
                "1,@Type,0,'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')";

                // Locking the shared helper serialises this insert with every other method here
                // that goes through it.
                lock (OpSqlite)
                {
                    OpSqlite.ExecuteNonQuery(OpSqlite.ConnString, strSQL,
                        new SQLiteParameter("@InstrID", InstrID),
                        new SQLiteParameter("@ResultID", strSampleID),
                        new SQLiteParameter("@DateTime", strDateTime),
                        new SQLiteParameter("@Type", strType));
                }

                return GUID;
            }
            catch (Exception Taskex)
            {
                ex = Taskex;
                return "0";
            }
        }
        /// <summary>
        /// 更新元数据状态
        /// </summary>
        /// <param name="TaskID"></param>
        /// <returns></returns>
        public int UpdateResultStatus(string TaskID)
        {
            try
            {
                // Returns the affected row count, which is 0 when no row has that ID, or -1 if the
                // statement throws.
                string strSQL = "update ZL_DecodeResult set ZStatus=0 where ZTaskID=@TaskID";
                lock (OpSqlite)
                {
                    return OpSqlite.ExecuteNonQuery(OpSqlite.ConnString, strSQL, new SQLiteParameter("@TaskID", TaskID));
                }
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// 添加项目明细
        /// </summary>
        /// <param name="TaskID"></param>
        /// <param name="strDateTime"></param>
        /// <param name="ItemResults"></param>
        /// <param name="outEx"></param>
        /// <returns></returns>
        private bool addLocalResult_Detail(string TaskID, string strDateTime, List<object[]> ItemResults, out Exception outEx)
        {
            outEx = null;
            try
            {
                int itemCount = ItemResults.Count;
                int count = 0;
                // Progress text starts with a carriage return and gains "code:value   " per item,
                // e.g. "\rWBC:5.2   RBC:4.1   ".
                string ItemsText = "\r";
                string strSQL = "";
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                // All inserts go into one command text. Parameter names carry the loop index so
                // they stay unique: three items use @Item0 to @Item2, @Value0 to @Value2 and
                // @Time0 to @Time2. Each detail row gets its own GUID but shares TaskID and
                // strDateTime.
                for (int i = 0; i < itemCount; i++)
                {
                    String ItemID = ItemResults[i][0].ToString();
                    string strValue = ItemResults[i][1].ToString();
                    string GUID = CommRuler.SysGetGUID();
                    strSQL = strSQL + "INSERT INTO ZL_Result_Detail(ZID,ZTaskID, ZItem,ZValue,ZTime,ZCreateTime)";
                    strSQL = strSQL + "values('" + GUID + "','" + TaskID + "',@Item" + i + ",@Value" + i + ",@Time" + i + ",'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')";
                    strSQL = strSQL + ";";
                    parameters.Add(new SQLiteParameter("@Item" + i, ItemID));
                    parameters.Add(new SQLiteParameter("@Value" + i, strValue));
                    parameters.Add(new SQLiteParameter("@Time" + i, strDateTime));
                    ItemsText = ItemsText + ItemID + ":" + strValue + "   ";
                }
                lock (OpSqlite)
                {
                    count = OpSqlite.ExecuteNonQuery(OpSqlite.ConnString, strSQL, parameters.ToArray());
                }
                // Progress is raised before the count check and without a resubmission package, so
                // it appears even when the method then returns false.
                OnWriteResult(ItemsText, null, null);

                // Success means the helper's affected-row count equals the number of items; any
                // other count returns false with outEx still null.
                if (count == itemCount)
                {
                    return true;
                }
                return false;


            }
            catch (Exception ex)
            {
                outEx = ex;
                return false;
            }
        }

        /// <summary>
        /// 添加图像数据
        /// </summary>
        /// <param name="TaskID"></param>
        /// <param name="ItemImgResults"></param>
        /// <param name="outEx"></param>
        /// <returns></returns>
        private bool addLocalResult_Img(string TaskID, List<object[]> ItemImgResults, out Exception outEx)
        {
            outEx = null;
            try
            {
                //写本地库
                string ItemsText = "";
                int count = ItemImgResults.Count;
                lock (OpSqlite)
                {
                    // One command serves every image: both parameters are created once, and only
                    // their values and the command text change per row.
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        SQLiteParameter param = cmd.Parameters.Add("@Img", DbType.Binary);
                        SQLiteParameter nameParam = cmd.Parameters.Add("@ImgName", DbType.String);
                        try
                        {
                            for (int i = 0; i < count; i++)
                            {

                                // Each entry must be {string, byte[], int}; other types throw
                                // InvalidCastException, caught below, and images already inserted
                                // remain.
                                String ImgName = (string)ItemImgResults[i][0];
                                string ImgDesc = "";
                                int ImgOrder = (int)ItemImgResults[i][2];
                                byte[] value = (byte[])ItemImgResults[i][1];
                                // Zero-length images are skipped without a message.
                                if (value.Length > 0)
                                {
                                    string GUID = CommRuler.SysGetGUID();
                                    cmd.CommandText = "INSERT INTO ZL_Result_Img(ZImgID,ZTaskID, ZImgName,ZImgOrder,ZImgType,ZImg)";
                                    // The order is inlined as quoted text, and ZImgType receives
                                    // the empty description.
                                    cmd.CommandText = cmd.CommandText +
                                    "values('" + GUID + "','" + TaskID + "',@ImgName,'" + ImgOrder + "','" + ImgDesc + "',@Img)";

                                    param.Value = value;
                                    nameParam.Value = ImgName;
                                    OpSqlite.ExecuteNonQuery(cmd);

                                    ItemsText = ItemsText + "图像: " + ImgName + " " + ImgDesc + "   ";

                                }

                            }

                            // The message lists only the images actually inserted, followed by a
                            // carriage return.
                            OnWriteResult(ItemsText + ('\r'), null, null);

                        }
                        catch (System.Exception ex)
                        {
                            outEx = ex;
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (System.Exception ex)
            {
                outEx = ex;
                return false;
            }
        }
        /// <summary>
        /// 读取缓存数据
        /// </summary>
        public string ReaderBufferData()
        {
            // Return values: the concatenated text once its rows are deleted, "-1" if the delete
            // removed nothing, "" when no row had text, and "0" if anything threw.
            string DataReceive = "";

            string IDs = "";
            try
            {
                string strSelectSQL = "select ID,DateReceive,DataReceive from ZL_ReceiveData order by ID";
                SQLiteDataReader mdr;
                // Holding the lock across the read and the delete keeps other code that locks the
                // same helper from changing rows in between. The nested lock in DeleteBufferData
                // succeeds because Monitor locks are re-entrant on one thread.
                lock (OpSqlite)
                {
                    mdr = OpSqlite.ExecuteReader(strSelectSQL);
                    while (mdr.Read())
                    {
                        // Rows with null data add no text, but their IDs are still collected, so
                        // they are deleted with the rest when any row had text.
                        if (!mdr.IsDBNull(2))
                        {
                            DataReceive = DataReceive + mdr.GetString(2);
                        }
                        // IDs build a comma-terminated list, e.g. "3,4,7,".
                        IDs = IDs + Convert.ToString(mdr.GetInt32(0)) + ",";

                    }
                    mdr.Dispose();

                    if ((DataReceive != "") && (IDs != ""))
                    {
                        if (DeleteBufferData(IDs) > 0)
                        {
                            return DataReceive;

                        }
                        else
                        {
                            return "-1";
                        }

                    }
                }
                return "";
            }
            catch
            {
                return "0";
            }

        }

        /// <summary>
        /// 删除缓存的结果 
        /// </summary>
        /// <param name="strID"></param>
        /// <returns></returns>
        private int DeleteBufferData(string strID)
        {
            try
            {
                // Drops the trailing comma: "3,4,7," becomes "3,4,7". The IDs come from an integer
                // column, so the list holds only digits and commas. An empty string makes
                // Substring throw, which returns 0.
                strID = strID.Substring(0, strID.Length - 1);
                string strSQL = "delete from ZL_ReceiveData where ID in (" + strID + ")";
                lock (OpSqlite)
                {
                    return OpSqlite.ExecuteNonQuery(strSQL);
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Raises WriteResult only when a handler is attached; because it is virtual, a derived
        /// class can intercept every report.
        /// </summary>
        protected virtual void OnWriteResult(string ItemInfo, Exception ex, object[] objSaveOLD)
        {
            if (WriteResult != null)
                WriteResult(this, ItemInfo, ex, objSaveOLD);

        }
    }
    #endregion
}

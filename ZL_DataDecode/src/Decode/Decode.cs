/*
 * A window polls a local buffer once a second for instrument data, decodes it, stores complete
 * results locally, sends them to the server and builds reports. The constructor reads settings
 * from DecodeSetting.xml beside the executable and wires the local store, server link, report
 * builder and decoder callback before starting the timer. Each tick passes new data to the
 * decoder, and decoder_oneDecodeEnd handles each outcome the decoder raises. Every step writes a
 * coloured, timestamped line to the log box.
 */
using System;
using System.Collections.Generic;
using ZL_LIS_Main;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Runtime.Serialization.Formatters.Binary;
using ZL_DecodeInterface;

namespace Decode
{
    public enum DataMode { Text, Hex }
    public enum LogMsgType { Incoming, Outgoing, Normal, Warning, Error };

    /// <summary>
    /// 解码程序窗口: 定时取出接收程序缓存的仪器数据, 解码, 存本地库, 传服务器并生成报告
    /// </summary>
    public class DecodeFrm : Form
    {
        private LocalDataBase ldb;
        private ServerDataBase sdb;
        private ResultToReport rtr;
        /// <summary>
        /// Created at field initialisation so the constructor can use it to read settings before
        /// any other object exists.
        /// </summary>
        private DecodeBase decoder = new TextDecoder();
        private DataMode dataMode;
        private RichTextBox rtbLog = new RichTextBox { Name = "rtbLog", Dock = DockStyle.Fill, ReadOnly = true };
        private Timer timer = new Timer { Interval = 1000 };

        public DecodeFrm()
        {
            string strPath = AppDomain.CurrentDomain.BaseDirectory;
            string strSetting = strPath + "DecodeSetting.xml";
            string strInstrID = decoder.GetXmlNodeValue(strSetting, "DecodeSetting", "InstrID");
            // Any value other than exactly "Hex", including a missing node, selects text mode.
            dataMode = decoder.GetXmlNodeValue(strSetting, "DecodeSetting", "DataMode") == "Hex" ? DataMode.Hex : DataMode.Text;
            this.Text = "仪器解码 - " + strInstrID;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(rtbLog);

            ldb = new LocalDataBase(strPath, strInstrID);
            // The schema is applied to the local SQLite store before the server and report objects
            // that depend on it are built.
            LocalSchema.Apply(ldb.OpSqlite);
            // An entry is logged in red as an error when the write reports an exception; otherwise
            // it is logged as normal.
            ldb.WriteResult += (sender, ItemInfo, ex, objSaveOLD) => Log(ItemInfo + (ex == null ? "" : "\r\n" + ex.Message), ex == null ? LogMsgType.Normal : LogMsgType.Error);
            sdb = new ServerDataBase(strPath, strInstrID, ldb);
            sdb.CreatRemotingOBJ(decoder.GetXmlNodeValue(strSetting, "DecodeSetting", "UserID"), decoder.GetXmlNodeValue(strSetting, "DecodeSetting", "Password"),
                decoder.GetXmlNodeValue(strSetting, "DecodeSetting", "Database"), decoder.GetXmlNodeValue(strSetting, "DecodeSetting", "DataSource"), strInstrID);
            // Built from the server object's CSQL, so it must follow the server object's creation.
            rtr = new ResultToReport(strInstrID, sdb.CSQL);
            decoder.oneDecodeEnd += new DecodeEndHandler(decoder_oneDecodeEnd);
            timer.Tick += new EventHandler(timer_Tick);
            // Started last so no tick can run before the decode handler is attached.
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            string strData = ldb.ReaderBufferData();
            // An empty string, "-1" or "0" means there is nothing to decode, so the tick ends
            // quietly.
            if (strData == "" || strData == "-1" || strData == "0") return;
            // In hex mode the bytes from the default encoding are logged as dash-separated pairs,
            // so "AB" appears as "41-42".
            Log(dataMode == DataMode.Hex ? BitConverter.ToString(System.Text.Encoding.Default.GetBytes(strData)) : strData, LogMsgType.Incoming);
            decoder.DataDecode(strData);
        }

        /// <summary>
        /// Status 0 means incomplete data and 1 means success; any other value is treated as a
        /// failure.
        /// </summary>
        private void decoder_oneDecodeEnd(object sender, int Status, Exception ex, string strType, string strSampleNo, string strDate, List<ItemResult> ItemResults, List<ItemImgResult> ItemImgResults, string strSampleData)
        {
            if (Status == 0)
            {
                Log("数据不完整, 等待后续数据", LogMsgType.Warning);
                return;
            }
            if (Status != 1)
            {
                Log("解码失败: " + (ex == null ? "" : ex.Message), LogMsgType.Error);
                return;
            }
            List<object[]> items = new List<object[]>();
            // Null result lists are treated as empty, so a sample with no items still gets saved.
            foreach (ItemResult ir in ItemResults ?? new List<ItemResult>()) items.Add(new object[] { ir.ItemID, ir.ItemValue });
            List<object[]> imgs = new List<object[]>();
            foreach (ItemImgResult img in ItemImgResults ?? new List<ItemImgResult>()) imgs.Add(new object[] { img.FImgNmae, img.FImg, img.FOrder, img.FImgType });
            ldb.addLocalResult(strType, strSampleNo, strDate, items, imgs, 0);
            int iCount;
            Exception exTrans;
            // A failed transfer is only logged; report generation still runs afterwards.
            if (!sdb.DoTransResult(out iCount, out exTrans))
            {
                Log("传输至服务器失败: " + (exTrans == null ? "" : exTrans.Message), LogMsgType.Error);
            }
            rtr.DoResultAddReport();
            Log("样品号:" + strSampleNo + "  检验时间:" + strDate + "  项目数:" + items.Count, LogMsgType.Outgoing);
        }

        private void Log(string strText, LogMsgType type)
        {
            // Setting the selection colour before appending makes the new text take that colour.
            rtbLog.SelectionColor = type == LogMsgType.Error ? System.Drawing.Color.Red : type == LogMsgType.Warning ? System.Drawing.Color.Orange
                : type == LogMsgType.Incoming ? System.Drawing.Color.Blue : System.Drawing.Color.Black;
            rtbLog.AppendText(DateTime.Now.ToString("HH:mm:ss") + " [" + type + "] " + strText + "\r\n");
        }
    }
}

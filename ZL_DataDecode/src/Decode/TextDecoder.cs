/*
 * Decodes text frames from an instrument: DataDecode passes the raw data to DataDecodeComm with
 * STX and ETX as frame bounds, and InstrDataDecode turns one frame into a sample number, a test
 * time and item results. Status stays -1 with ex set until the whole frame parses, and then
 * becomes 1.
 */
using System;
using System.Collections.Generic;
using ZL_DecodeInterface;

namespace Decode
{
    /// <summary>
    /// 文本仪器的解码: 一帧为 STX 样本号|检验时间|项目代码=结果|... ETX
    /// </summary>
    public class TextDecoder : DecodeBase
    {
        public override void DataDecode(string strComData)
        {
            DataDecodeComm('\x02', '\x03', 0, strComData);
        }

        public override void InstrDataDecode(string strSampleData, out int Status, out string strType, out Exception ex, out string strSampleNo, out string strDate, out List<ItemResult> ItemResults, out List<ItemImgResult> ItemImgResults)
        {
            Status = -1;
            strType = "常规";
            ex = null;
            strSampleNo = "";
            strDate = "";
            ItemResults = new List<ItemResult>();
            ItemImgResults = null;
            string[] fields = strSampleData.Trim('\x02', '\x03', '\r', '\n').Split('|');
            DateTime dtCheck;
            int iSampleNo;
            // At least three fields are required, so a frame needs at least one item; the sample
            // number must parse as an integer and the time as a date.
            if (fields.Length < 3 || !int.TryParse(fields[0], out iSampleNo) || !DateTime.TryParse(fields[1], out dtCheck))
            {
                ex = new Exception("无法解析的数据帧: " + strSampleData);
                return;
            }
            strSampleNo = fields[0];
            // The time is stored in one fixed format, whatever form the instrument sent.
            strDate = dtCheck.ToString("yyyy-MM-dd HH:mm:ss");
            for (int i = 2; i < fields.Length; i++)
            {
                // K=4.1 gives item K with value 4.1; a field with no '=', with more than one, or
                // with a blank code stops decoding, leaving Status at -1 and any items already
                // added in ItemResults.
                string[] pair = fields[i].Split('=');
                if (pair.Length != 2 || pair[0].Trim() == "")
                {
                    ex = new Exception("无法解析的项目结果: " + fields[i]);
                    return;
                }
                ItemResults.Add(new ItemResult { ItemID = pair[0].Trim(), ItemValue = pair[1].Trim() });
            }
            Status = 1;
        }
    }
}

/*
 * Accumulates received text chunks in a buffer and cuts out frames bounded by configurable start
 * and end markers. Each frame goes to a derived class's InstrDataDecode, and the outcome is
 * reported through the oneDecodeEnd event. DataDecodeComm appends the chunk, locates the markers
 * with PointIndexof, narrows or extends the match, then removes the consumed text and recurses on
 * what is left. Events raised here carry status 1 for a decoded frame, 0 when data is incomplete
 * or unrecognized, and -1 on errors. Helpers read a value from an XML settings file and strip
 * non-numeric characters from a string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZL_DecodeInterface
{
    /// <summary>
    /// Signature of the decode-end event; this class raises it with Status 1, 0 or -1, and
    /// strSampleData carries either the decoded frame or the buffer snapshot.
    /// </summary>
    public delegate void DecodeEndHandler(object sender, int Status, Exception ex, string strType, string strSampleNo, string strDate, List<ItemResult> ItemResults, List<ItemImgResult> ItemImgResults, string strSampleData);
    /// <summary>
    /// 解码事件接口类
    /// </summary>
    public interface DecodeObject
    {
        //解码程序接口
        void DataDecode(string strComData);
        //解码完成事件
        event DecodeEndHandler oneDecodeEnd;
    }
    /// <summary>
    /// 解码事件接口类
    /// </summary>
    public abstract class DecodeBase : DecodeObject
    {
        /// <summary>
        /// 解码程序接口
        /// </summary>
        /// <param name="strComData"></param>
        public abstract void DataDecode(string strComData);

        /// <summary>
        /// Snapshot of the whole pending buffer taken at each DataDecodeComm pass; BuffDetaNot
        /// reports it as the sample data, so it includes text not yet consumed.
        /// </summary>
        public string strBufferComData;//用于传递给调用程序 解码值
        /// <summary>
        /// Holds received text across calls until a frame is cut from its front or an error clears
        /// it.
        /// </summary>
        private StringBuilder sbBufferComData = new StringBuilder();//内存缓存值
        /// <summary>
        /// 解码完成事件
        /// </summary>
        private DecodeEndHandler _oneDecodeEnd;
        /// <summary>
        /// Explicit accessors serialise subscription changes on the instance lock; raising goes
        /// through ONoneDecodeEnd.
        /// </summary>
        public event DecodeEndHandler oneDecodeEnd
        {
            add
            {
                lock (this)
                {
                    this._oneDecodeEnd += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this._oneDecodeEnd -= value;
                }
            }
        }
        /// <summary>
        /// 解码程序接口
        /// </summary>
        public abstract void InstrDataDecode(string strSampleData, out int Status, out string strType, out Exception ex, out string strSampleNo, out string strDate, out List<ItemResult> ItemResults, out List<ItemImgResult> ItemImgResults);

        private int PointIndexof(string TxtBody, object objTxt)
        {
            return PointIndexof(TxtBody, objTxt, 0, TxtBody.Length);
        }
        private int PointIndexof(string TxtBody, object objTxt, int StartIndex)
        {
            return PointIndexof(TxtBody, objTxt, StartIndex, TxtBody.Length - StartIndex);
        }
        /// <summary>
        /// Finds objTxt in TxtBody at start positions StartIndex to StartIndex+Count-1, choosing
        /// the search by the runtime type name of objTxt. Returns the match index, -1 when absent,
        /// -2 for any other type (such as int or char[]), and -3 when any step throws, including a
        /// null objTxt or a negative Count.
        /// </summary>
        private int PointIndexof(string TxtBody, object objTxt, int StartIndex, int Count)
        {
            int Result = -1;
            try
            {
                string TxtType = objTxt.GetType().Name;
                switch (TxtType)
                {
                    case "String":
                        string strTxt = Convert.ToString(objTxt);
                        Result = TxtBody.IndexOf(strTxt, StartIndex, Count);
                        break;
                    case "Char":
                        char cTxt = Convert.ToChar(objTxt);
                        Result = TxtBody.IndexOf(cTxt, StartIndex, Count);
                        break;
                    // An object[] is matched element by element as consecutive characters, for
                    // example {'A', null, 'C'} matches both "ABC" and "AXC"; a null entry matches
                    // any character only when a later non-null entry matches, since step is set
                    // only by matched entries.
                    case "Object[]":
                        object[] objTxts = objTxt as object[];
                        int lenth = objTxts.Length;
                        // Only the candidate start positions are limited by Count; the pattern
                        // itself may run past that window up to the end of TxtBody.
                        for (int i = StartIndex; i < StartIndex + Count; i++)
                        {
                            int step = 0;
                            for (int j = 0; j < lenth; j++)
                            {
                                object objj = objTxts[j];
                                if (objj != null)
                                {
                                    // A pattern cut off by the end of the text fails here, so a
                                    // marker split across chunks is found on a later call once the
                                    // rest arrives.
                                    if (i + j >= TxtBody.Length) break;
                                    char cMark = Convert.ToChar(objj);
                                    if (TxtBody[i + j] == cMark)
                                    {
                                        step = j + 1;
                                    }
                                    else break;
                                }
                            }
                            if (lenth == step)
                            {
                                Result = i;
                                break;
                            }
                        }
                        break;
                    default:
                        Result = -2;
                        break;
                }
            }
            catch
            {
                Result = -3;
            }
            return Result;
        }

        /// <summary>
        /// Length in characters of a marker of the kinds PointIndexof accepts; -1 for other types,
        /// and a null marker throws.
        /// </summary>
        private int GetObjLength(object objTxt)
        {
            int Result = -1;
            string TxtType = objTxt.GetType().Name;
            switch (TxtType)
            {
                case "String":
                    string strTxt = Convert.ToString(objTxt);
                    Result = strTxt.Length;
                    break;
                case "Char":
                    Result = 1;
                    break;
                case "Object[]":
                    object[] objTxts = objTxt as object[];
                    Result = objTxts.Length;
                    break;
            }
            return Result;
        }
        /// <summary>
        /// 解码通用方法
        /// </summary>
        /// <param name="objstx">开始符</param>
        /// <param name="objetx">结束符</param>
        /// <param name="etxExLen">后续报文长度</param>
        /// <param name="strComData">输出流</param>
        public void DataDecodeComm(object objstx, object objetx, int etxExLen, string strComData)
        {
            DataDecodeComm(objstx, objetx, etxExLen, strComData, false, 0);
        }
        public void DataDecodeComm(object objstx, object objetx, int etxExLen, string strComData, int iStdLen)
        {
            DataDecodeComm(objstx, objetx, etxExLen, strComData, false, iStdLen);
        }
        /// <summary>
        /// Each call appends strComData (empty means re-examine the buffer only) and cuts at most
        /// one frame before recursing on the remainder. bolStxRepeatable true keeps the first start
        /// marker even when another appears before the end marker; iStdLen above 0 sets a minimum
        /// distance from start to end marker.
        /// </summary>
        public void DataDecodeComm(object objstx, object objetx, int etxExLen, string strComData, bool bolStxRepeatable, int iStdLen)
        {
            int startIndex = -1;
            int end = -1;
            if (strComData != "")
            {
                sbBufferComData.Append(strComData);//流数据 保存缓冲区
            }
            strBufferComData = sbBufferComData.ToString();
            // Nothing buffered and nothing received: no event is raised.
            if (strBufferComData == "")
            {
                return;
            }
            try
            {
                //发送开始结束符进行过滤
                int startcharLen = GetObjLength(objstx);
                // GetObjLength runs outside PointIndexof's own catch, so a null marker lands in
                // the outer catch and clears the buffer.
                int endcharLen = GetObjLength(objetx);

                //获取开始符位置
                startIndex = PointIndexof(strBufferComData, objstx);//开始位置

                if (startIndex > -1)
                {
                    //获取结束符开始位置
                    end = PointIndexof(strBufferComData, objetx, startIndex);//结束符
                    //是否定长 过滤掉过程数据
                    if (iStdLen > 0)
                    {
                        // Example: start at 0, first end marker at 5, iStdLen 20: 5 < 20, so the
                        // search resumes at 6; an end marker at 22 gives 22 >= 20 and stops. When
                        // no further marker exists end becomes -1 and the data waits for more
                        // input.
                        int iStepLen = end - startIndex;
                        while (iStepLen < iStdLen && end != -1) //循环至找到指定的标准长度
                        {
                            int iendc = PointIndexof(strBufferComData, objetx, end + 1);
                            iStepLen = iendc - startIndex;
                            end = iendc;
                        }
                    }
                    if (end > -1 && !bolStxRepeatable)
                    {
                        // Moves startIndex to the last start marker before end, searching
                        // positions startIndex+1 to end-1, so a truncated frame in front of a
                        // complete one falls into the prefix that is removed with the frame.
                        int strs = startIndex;
                        do
                        {
                            strs = PointIndexof(strBufferComData, objstx, startIndex + 1, end - 1 - startIndex);
                            if (strs > -1)  //判断是否存在中间位置的开始符
                            {
                                startIndex = strs;
                            }
                        } while (strs != -1);
                    }
                }
                // Start or end not found: report status 0 with the whole buffer and keep it, so
                // the next chunk can complete the frame.
                if (startIndex == -1 || end == -1)
                {
                    this.BuffDetaNot();//1 查找不到结束符则跳出缓冲区中存在未处理的部分数据 等待下次
                    return;
                }
                // Unsupported marker type is handled like a missing marker; the buffer is kept.
                if (startIndex == -2 || end == -2)
                {
                    this.BuffDetaNot();//2
                    return;
                }
                if (startIndex == -3 || end == -3)
                {
                    Exception ex = new Exception("查找开始结束符期间发生错误");
                    DecodeException(ex, strBufferComData);
                    sbBufferComData.Clear();//出错的数据不留在缓冲区, 否则下次调用又遇到同一错误
                    return;
                }
                // An end found at startIndex falls to the else branch; for instance identical
                // start and end markers give end == startIndex, because the end search begins at
                // startIndex.
                if (startIndex > -1 && end > startIndex)
                {
                    int allLen = strBufferComData.Length;

                    int objStart = startcharLen;
                    // Characters from the end marker onward that belong to the frame: the end
                    // marker itself plus etxExLen trailing characters.
                    int objLength = endcharLen + etxExLen;
                    // Minimum buffer length is startcharLen + 2 * endcharLen + etxExLen; a shorter
                    // buffer raises no event and stays for the next call.
                    if (allLen >= startcharLen + endcharLen + objLength) //验证缓存队列
                    {
                        //缓冲区中仅有一条不完整数据
                        int indexnext = end + objLength - startIndex;//下一个检测位置
                        // Example with start "<", end ">", etxExLen 2 and buffer "ab<DATA>12rest":
                        // startIndex 2, end 7, objLength 3, indexnext 8, so model is "<DATA>12"
                        // and removing 10 characters leaves "rest". If the trailing characters
                        // have not all arrived, indexnext is clipped and a shorter frame is passed
                        // on.
                        if ((indexnext + startIndex) > allLen) indexnext = allLen - startIndex;
                        string model = strBufferComData.Substring(startIndex, indexnext);//完整数据

                        Exception ex; //解码异常
                        //解码开始
                        InstrDataDecode(model, out int Status, out string strType, out ex, out string strSampleNo, out string strDate, out List<ItemResult> ItemResults, out List<ItemImgResult> ItemImgResults);
                        //调用结束
                        if (Status == 1)
                        {
                            // Status 1 sends the frame alone as sample data; 0 reports the whole
                            // buffer snapshot and any other value reports ex.
                            ONoneDecodeEnd(Status, strType, ex, strSampleNo, strDate, ItemResults, ItemImgResults, model);
                        }
                        else if (Status == 0)
                        {
                            this.BuffDetaNot();//1
                        }
                        else
                        {
                            DecodeException(ex, strBufferComData);
                        }
                        // Removal happens whatever the status, so a frame that failed to decode is
                        // not retried.
                        sbBufferComData.Remove(0, startIndex + indexnext);//最外层解码截取出使用的报文 (连同开始符之前的部分) 
                        if (sbBufferComData.Length > 0)//剩余的入队列缓存
                        {
                            // An empty chunk makes the nested call process further frames already
                            // buffered; each level consumes one frame, so depth grows with the
                            // frames held in one buffer.
                            DataDecodeComm(objstx, objetx, etxExLen, "", bolStxRepeatable, iStdLen);
                        }

                    }
                    else
                    {
                        //不符合最短结构长度

                    }

                }
                else
                {
                    // The buffer is cleared because the same markers in the same data would give
                    // this result again.
                    Exception ex = new Exception("开始结束符有误,开始符位置: " + startIndex.ToString() + "结束符位置:" + end.ToString());
                    DecodeException(ex, strBufferComData);
                    sbBufferComData.Clear();
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any other exception, including one thrown by InstrDataDecode or by an event
                // handler, reports -1 and discards the buffer.
                DecodeException(ex, strBufferComData);
                sbBufferComData.Clear();
            }
        }
        /// <summary>
        /// 触发解码结束
        /// </summary>
        public void ONoneDecodeEnd(int Status, string strType, Exception ex, string strSampleNo, string strDate, List<ItemResult> ItemResults, List<ItemImgResult> ItemImgResults, string strSampleData)
        {
            // Handlers run synchronously on the caller's thread; Status, strType and ex are passed
            // in the delegate's order, which differs from this method's.
            if (_oneDecodeEnd != null)
            {
                _oneDecodeEnd(this, Status, ex, strType, strSampleNo, strDate, ItemResults, ItemImgResults, strSampleData);
            }
        }
        /// <summary>
        /// 清空未匹配的数据
        /// </summary>
        public void BuffDetaNot()
        {
            // Status 0 with no results; sample data is the last buffer snapshot, not just the
            // unmatched part.
            ONoneDecodeEnd(0, "", null, "", "", null, null, strBufferComData);
        }
        /// <summary>
        /// 解码发生异常
        /// </summary>
        public void DecodeException(Exception ex, string strBufferComData)
        {

            ONoneDecodeEnd(-1, "", ex, "", "", null, null, strBufferComData);//异常 tcp不会对原始数据进行清楚 当下次调用时接收包不包含数据 更新超时检查时间为当前 如果生成超时 tcp断开 其它如串口 则需解码时候发送超时信号
            // This assigns the parameter, which hides the field of the same name, so neither the
            // strBufferComData field nor the buffer changes here.
            strBufferComData = "";
        }
        /// <summary>
        /// 查找Xml文件节点数据
        /// </summary>
        /// <param name="xmlPath">文件相对路径</param>
        /// <param name="xmlRootName">根节点名称</param>
        /// <param name="xmlnode">节点名称</param>
        /// <returns></returns>
        public string GetXmlNodeValue(string xmlPath, string xmlRootName, string xmlnode)
        {
            string strVal = "";
            try
            {
                // A path not containing the current working directory is joined to it with a
                // backslash; the working directory can differ from the executable's folder.
                string startPath = System.Environment.CurrentDirectory;//返回当前程序的路径 
                if (xmlPath.IndexOf(startPath) < 0)//路径中不含当前程序路径时 拼接为完整路径
                {
                    xmlPath = startPath + @"\" + xmlPath;
                }
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlPath);
                // Only direct children of the root are searched and the first name match wins. A
                // missing file, bad XML or absent root throws into the catch and returns an empty
                // string, as does a missing node.
                System.Xml.XmlNodeList nodeList = xmlDoc.SelectSingleNode(xmlRootName).ChildNodes;
                foreach (System.Xml.XmlNode node in nodeList)
                {
                    if (node.Name == xmlnode) //匹配仪器的通信设置
                    {
                        strVal = node.InnerText;
                        break;
                    }
                }
            }
            catch
            {

            }
            return strVal;
        }
        /// <summary>
        /// 得到字符串中的数值
        /// </summary>
        /// <param name="Allstr"></param>
        /// <returns></returns>
        public string GetNumericByStr(string Allstr)
        {
            //数值型字符格式
            string reg = @"^(-?[0-9]*[.]*[0-9]{0,3})$";
            string outstr = "";
            if (Allstr != "")
            {
                foreach (var item in Allstr)
                {
                    // Each character is tested alone, so the pattern keeps exactly digits, '-' and
                    // '.'; for example "K+ 4.25 mmol/L" yields "4.25" and "2-3" stays "2-3".
                    if (System.Text.RegularExpressions.Regex.IsMatch(item.ToString(), reg))
                    {
                        outstr += item;
                    }
                }
            }
            return outstr;
        }
    }

}

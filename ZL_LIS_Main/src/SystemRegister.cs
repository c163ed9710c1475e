/*
 * Finds the first database client whose host name starts with ZBSERV and reads an IPv4 address
 * from the rest of that name and a port from its program name. It exchanges one TCP message with
 * that endpoint, using the UniReports.dll conversion functions. RegisterInfo always returns
 * status|company|number. Any failure inside the exchange gives status 1, while a missing row keeps
 * status 0 with the default company and number.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;

namespace ZL_LIS_Main
{
    public class SystemRegister
    {
        private ConnSQL CSQL;
        /// <summary>
        /// Both imports load UniReports.dll through the relative path UserAPI/, and each writes its
        /// output through the ref argument.
        /// </summary>
        [DllImport("UserAPI/UniReports.dll", EntryPoint = "UniConvert")]
        private static extern bool UniConvert(string strText, string strMsg, ref string strReturn);
        [DllImport("UserAPI/UniReports.dll", EntryPoint = "UniUnConvert")]
        private static extern bool UniUnConvert(string strText, string strMsg, ref string strReturn);
        #region "构造函数"
        public SystemRegister(ConnSQL connSql)
        {
            this.CSQL = connSql;
        }
        #endregion
        #region "授权函数"
        public string RegisterInfo()
        {
            string strRI = "0";
            string CustRegName = "300service@vendor.example";

            // Convert style 112 gives the server's current date as eight digits (yyyymmdd), which
            // then starts the conversion key, so the key differs from day to day.
            string Sql = "select hostname,program_name,convert(varchar(8),";
            Sql += "getdate(),112) as Date from master..sysprocesses where hostname like ";
            Sql += "'ZBSERV%'";

            string IP;
            string Port;
            string Date;
            string Comp = "示例软件有限公司";
            string Number = "0";
            DataSet ds = CSQL.query(Sql);
            if (ds != null)
            {
                if(ds.Tables[0].Rows.Count>0)
                {
                    IP = ds.Tables[0].Rows[0]["hostname"].ToString();
                    IP = IP.Substring(6).Trim();
                    // The port comes from program_name as text; if it is not numeric, Int32.Parse
                    // throws and the catch returns status 1.
                    Port = ds.Tables[0].Rows[0]["program_name"].ToString();
                    Date = ds.Tables[0].Rows[0]["Date"].ToString();
                    Socket s = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
                    try
                    {
                        IPEndPoint ipep = new IPEndPoint(IPAddress.Parse(IP), Int32.Parse(Port));
                        s.Connect(ipep);
                        string StrUrl = Date + "service@vendor.example.<REGISTRATION_KEY_PART1>";
                        StrUrl += "service@vendor.example.<REGISTRATION_KEY_PART2>service@vendor.example.<REGISTRATION_KEY_PART3>";
                        
                        string Val = "";
                        UniConvert(CustRegName, StrUrl, ref Val);
                        Byte[] sendBytes = System.Text.Encoding.ASCII.GetBytes(CustRegName);
                        s.Send(sendBytes);
                        string  StrReturn = "";
                        Byte[] ptrMsg = new Byte[1024];
                        int i=0;
                        // A single Receive reads at most 1024 bytes, so the reply is only what
                        // arrives in that one read; when the peer closes without data, it is empty
                        // and gives status 1.
                        i = s.Receive(ptrMsg, ptrMsg.Length, SocketFlags.None);
                        StrReturn += System.Text.Encoding.ASCII.GetString(ptrMsg, 0, i);
                        s.Shutdown(SocketShutdown.Both);

                        if (StrReturn != "")
                        {
                            string tmpStr = "";
                            UniUnConvert(StrReturn, StrUrl, ref tmpStr);
                            if (tmpStr.IndexOf("service@vendor.example") > -1)
                            {
                                // Replacing the marker with '|' makes Split yield company at 0,
                                // seat count at 1, a flag at 2 and the verification message at 3;
                                // a reply with fewer than four fields throws and becomes status 1.
                                tmpStr = tmpStr.Replace("service@vendor.example", "|");
                                string[] tmpItem = tmpStr.Split('|');
                                bool blRightServ = false;
                                if (tmpItem[3] == "Verify registration success!")
                                {
                                    blRightServ = true;
                                    Comp = tmpItem[0];
                                    Number = tmpItem[1];
                                }
                                // Flag "1" gives status 2 whether or not the reply verified.
                                // Otherwise a verified reply with a count under 10 gives 3. A
                                // verified reply with count 25 and flag 0 matches no branch and
                                // returns 0 with that company and count.
                                if (tmpItem[2] == "1")
                                {
                                    strRI = "2";
                                }
                                else if (blRightServ && int.Parse(tmpItem[1])<10)
                                {
                                    strRI = "3";
                                }
                                else if (!blRightServ)
                                {
                                    strRI = "1";
                                }
                            }
                            else
                            {
                                strRI = "1";
                            }
                        }
                        else
                        {
                            strRI = "1";
                        }
                    }
                    catch
                    {
                        strRI = "1";
                    }
                }
            }
            // Comp and Number keep their defaults unless the reply verified.
            return strRI + "|" + Comp + "|" + Number;
        }


        #endregion
    }
}

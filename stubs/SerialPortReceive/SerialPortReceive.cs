// 替身: 厂商的串口接收程序 ZL_SerialPortReceive.exe (不可得). 只做一件事: 把给它的文本
// (文件参数, 或标准输入) 追加到本仪器目录加密本地库 InstrDecode.db3 的 ZL_ReceiveData,
// 由同目录的解码程序 ZL_DataDecode.exe 取出解码. 本地库的访问用解码程序自己的 SqliteHelper.
using System;
using System.Data.SQLite;
using System.IO;
using Decode;

namespace ZL_SerialPortReceive
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string strData = args.Length > 0 ? File.ReadAllText(args[0]) : Console.In.ReadToEnd();
            var OpSqlite = new SqliteHelper();
            LocalSchema.Apply(OpSqlite);
            OpSqlite.ExecuteNonQuery(OpSqlite.ConnString, "insert into ZL_ReceiveData (DateReceive, DataReceive) values (@DateReceive, @DataReceive)",
                new SQLiteParameter("@DateReceive", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), new SQLiteParameter("@DataReceive", strData));
            return 0;
        }
    }
}

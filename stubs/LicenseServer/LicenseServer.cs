// 替身: 授权服务器. 像真正的授权服务器一样在 SQL Server 上登记自己 (master..sysprocesses 中
// 主机名为 ZBSERV<IP>, 应用程序名为端口), 在该端口上接受连接, 但拒绝每一个请求: 读取后不作答即关闭.
// 设置见 LicenseServer.exe.config (本机地址、端口、SQL Server 与数据库).
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;

namespace LicenseServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string ip = ConfigurationManager.AppSettings["ListenIP"];
            string port = ConfigurationManager.AppSettings["Port"];
            var listener = new TcpListener(IPAddress.Parse(ip), int.Parse(port));
            listener.Start();
            using (var conn = new SqlConnection("User ID=sa;Password=lis;Pooling=false;Initial Catalog=" + ConfigurationManager.AppSettings["Database"]
                + ";Data Source=" + ConfigurationManager.AppSettings["SqlServer"] + ";Workstation ID=ZBSERV" + ip + ";Application Name=" + port))
            {
                conn.Open();
                Console.WriteLine("licence server stand-in registered as ZBSERV" + ip + ", port " + port + "; refusing every request");
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        client.GetStream().Read(new byte[1024], 0, 1024);
                    }
                }
            }
        }
    }
}

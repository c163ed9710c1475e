/*
 * Starts the decoder: it sets the working directory to the program directory so relative paths
 * resolve there, then runs DecodeFrm as the main window.
 */
using System;
using System.Windows.Forms;

namespace ZL_DataDecode
{
    static class Program
    {
        /// <summary>
        /// 解码程序入口: 设置文件 DecodeSetting.xml 与本地库 InstrDecode.db3 都在程序目录
        /// </summary>
        [STAThread]
        static void Main()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Application.EnableVisualStyles();
            Application.Run(new Decode.DecodeFrm());
        }
    }
}

using System;
using System.Windows.Forms;

namespace ZL_LIS_Main
{
    static class Program
    {
        /// <summary>
        /// 程序入口: LisMain_Frm 的构造方法先登录, 再建立主窗口
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LisMain_Frm());
        }
    }
}

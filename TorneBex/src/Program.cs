/*
 * Declares the single-threaded-apartment entry point that Windows Forms requires for this
 * application.
 */
using System;
using System.Windows.Forms;

namespace TorneBex
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {

        }
    }
}

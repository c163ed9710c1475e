// 替身: FastReport 报表引擎 (商业组件, 无可用的包). 只有本系统调用的成员: 载入报表模板 (文件不存在时
// 像真引擎一样抛出异常), 记下给它的参数和数据; 打印时把内容追加到程序目录 printed/<打印机名>.txt,
// 预览时打开一个显示同样内容的窗口.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace FastReport
{
    public class Report : IDisposable
    {
        private string modelFile;
        private readonly List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
        private readonly List<KeyValuePair<string, DataSet>> data = new List<KeyValuePair<string, DataSet>>();
        private string prepared;

        public bool IsRunning { get { return false; } }

        public void Load(string fileName)
        {
            if (!File.Exists(fileName)) throw new FileNotFoundException("Could not find file \"" + fileName + "\".", fileName);
            modelFile = fileName;
        }

        public void RegisterData(DataSet ds, string name) { data.Add(new KeyValuePair<string, DataSet>(name, ds)); }

        public void SetParameterValue(string name, object value) { parameters.Add(new KeyValuePair<string, object>(name, value)); }

        public bool Prepare()
        {
            var sb = new StringBuilder("报表: " + Path.GetFileName(modelFile) + "\r\n");
            foreach (var p in parameters) sb.Append(p.Key).Append('=').Append(p.Value).Append("\r\n");
            foreach (var d in data)
                foreach (DataTable t in d.Value.Tables)
                    foreach (DataRow r in t.Rows)
                        sb.Append(d.Key).Append(": ").Append(string.Join("\t", r.ItemArray)).Append("\r\n");
            prepared = sb.ToString();
            return true;
        }

        public void PrintPrepared(PrinterSettings settings)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printed");
            Directory.CreateDirectory(dir);
            File.AppendAllText(Path.Combine(dir, settings.PrinterName + ".txt"), prepared + "\r\n");
        }

        public void Show()
        {
            if (prepared == null) Prepare();
            var f = new Form { Text = "预览 - " + Path.GetFileName(modelFile), Width = 600, Height = 500 };
            f.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, Text = prepared });
            f.Show();
        }

        public void Dispose() { }
    }
}

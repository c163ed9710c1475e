/*
 * Lets the user pick a printer and a report template for one instrument and saves the pair in
 * UniEditor.ini under the instrument's ID as "printer|template". The form is laid out in code, and
 * the constructor fills both lists and preselects the saved pair. The OK button checks both
 * choices, writes them back and closes the form.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using GetAndSettIniValue;
using ZL_LIS_Main;

namespace ZL_CheckReport
{
    /// <summary>
    /// 打印机设置: 打印机与报表模板 (ReportModel/ 中的文件), 按仪器保存在 UniEditor.ini [打印机设置] 为 "打印机|模板"
    /// </summary>
    public class PrintSeetingFrm : Form
    {
        /// <summary>
        /// Ini key for this form's entry, so each instrument keeps its own printer and template.
        /// </summary>
        private string strInstrID;
        /// <summary>
        /// Default editable drop-down, so a printer name that is not installed can still be typed
        /// and saved.
        /// </summary>
        private ComboBox cbPrinter = new ComboBox { Name = "cbPrinter", Location = new Point(80, 15), Width = 200 };
        /// <summary>
        /// DropDownList style, so only a template file found when the form opened can be chosen.
        /// </summary>
        private ComboBox cbModel = new ComboBox { Name = "cbModel", Location = new Point(80, 50), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };

        public PrintSeetingFrm(string strInstrID, ConnSQL CSQL)
        {
            this.strInstrID = strInstrID;
            this.Text = "打印机设置";
            this.ClientSize = new Size(300, 125);
            Button btnOK = new Button { Name = "btnOK", Text = "确定", Location = new Point(80, 88) };
            this.Controls.Add(new Label { Text = "打印机：", Location = new Point(15, 18), AutoSize = true });
            this.Controls.Add(new Label { Text = "报表模板：", Location = new Point(15, 53), AutoSize = true });
            this.Controls.AddRange(new Control[] { cbPrinter, cbModel, btnOK });
            foreach (string p in PrinterSettings.InstalledPrinters) cbPrinter.Items.Add(p);
            string strModelDir = AppDomain.CurrentDomain.BaseDirectory + "ReportModel";
            if (Directory.Exists(strModelDir))
            {
                // Only bare file names are listed, and every file in the folder is offered
                // whatever its extension.
                foreach (string f in Directory.GetFiles(strModelDir)) cbModel.Items.Add(Path.GetFileName(f));
            }
            // Split always returns at least one element, so arr[0] exists even for an empty value;
            // the template is preselected only when a '|' was stored.
            string[] arr = new GetAndSettIniValueClass(AppDomain.CurrentDomain.BaseDirectory + "UniEditor.ini").GetIni("打印机设置", strInstrID).Split('|');
            cbPrinter.Text = arr[0];
            if (arr.Length > 1) cbModel.SelectedItem = arr[1];
            btnOK.Click += new EventHandler(btnOK_Click);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Both a printer text and a template selection are required before anything is
            // written; otherwise the form stays open.
            if (cbPrinter.Text.Trim() == "" || cbModel.SelectedItem == null)
            {
                CommMessageBoxShow.ShowErrorMessage("请选择打印机和报表模板！", "提示");
                return;
            }
            new GetAndSettIniValueClass(AppDomain.CurrentDomain.BaseDirectory + "UniEditor.ini").WriteIni("打印机设置", strInstrID, cbPrinter.Text.Trim() + "|" + cbModel.SelectedItem);
            this.Close();
        }
    }
}

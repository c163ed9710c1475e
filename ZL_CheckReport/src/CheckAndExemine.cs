/*
 * Picks a checker and a reviewer from the person list and returns their IDs in strCheck and
 * strExemine. The incoming "checkerID|reviewerID" text is split to preselect both boxes. OK
 * requires both boxes to be chosen, then saves the pair back in the same "a|b" form under the
 * instrument ID in UniEditor.ini before closing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GetAndSettIniValue;
using ZL_LIS_Main;

namespace ZL_CheckReport
{
    /// <summary>
    /// 检验者与审核者: 从 ZL_SYS_Person 选出, 按仪器保存在 UniEditor.ini [检验者审核者]
    /// </summary>
    public class CheckAndExemine : Form
    {
        /// <summary>
        /// The caller reads these after the dialog closes. If it closes without OK they keep the
        /// values parsed from the input.
        /// </summary>
        public string strCheck = "";
        public string strExemine = "";
        private string strInstrID;
        private ComboBox cbCheck = new ComboBox { Name = "cbCheck", Location = new Point(80, 15), Width = 150, DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox cbExemine = new ComboBox { Name = "cbExemine", Location = new Point(80, 50), Width = 150, DropDownStyle = ComboBoxStyle.DropDownList };

        /// <param name="strCheckAndExemine">"检验者ID|审核者ID"</param>
        public CheckAndExemine(string strCheckAndExemine, ConnSQL CSQL, string strInstrID)
        {
            this.strInstrID = strInstrID;
            // A null input becomes "" and gives empty IDs. "12|" gives "12" and "", and text
            // without '|' leaves the reviewer "".
            string[] arr = (strCheckAndExemine ?? "").Split('|');
            strCheck = arr[0];
            strExemine = arr.Length > 1 ? arr[1] : "";
            this.Text = "检验者审核者";
            this.ClientSize = new Size(260, 125);
            Button btnOK = new Button { Name = "btnOK", Text = "确定", Location = new Point(80, 88) };
            this.Controls.Add(new Label { Text = "检验者：", Location = new Point(15, 18), AutoSize = true });
            this.Controls.Add(new Label { Text = "审核者：", Location = new Point(15, 53), AutoSize = true });
            this.Controls.AddRange(new Control[] { cbCheck, cbExemine, btnOK });
            DataTable dt = new OperaterReportData(CSQL, strInstrID).loadPerson().Tables[0];
            foreach (ComboBox cb in new[] { cbCheck, cbExemine })
            {
                cb.DisplayMember = "ZpersonName";
                cb.ValueMember = "ZpersonID";
                // Each box gets its own copy of the table so the two do not share one binding
                // position, where picking a person in one would move the other.
                cb.DataSource = dt.Copy();
            }
            cbCheck.SelectedValue = strCheck;
            cbExemine.SelectedValue = strExemine;
            btnOK.Click += new EventHandler(btnOK_Click);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Both boxes must have a selection before anything is saved.
            if (cbCheck.SelectedValue == null || cbExemine.SelectedValue == null)
            {
                CommMessageBoxShow.ShowErrorMessage("请选择检验者和审核者！", "提示");
                return;
            }
            strCheck = cbCheck.SelectedValue.ToString();
            strExemine = cbExemine.SelectedValue.ToString();
            // GetAndSettIniValueClass creates UniEditor.ini if it is missing, so the first save
            // also creates the file.
            new GetAndSettIniValueClass(AppDomain.CurrentDomain.BaseDirectory + "UniEditor.ini").WriteIni("检验者审核者", strInstrID, strCheck + "|" + strExemine);
            this.Close();
        }
    }
}

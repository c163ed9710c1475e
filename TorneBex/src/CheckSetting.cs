/*
 * Builds a two-tab microplate-reader form. On the first tab the user marks wells of an 8×12 grid
 * with a sample type plus number, loads or saves that layout as a template, reads OD values
 * through the reader dialog, grades every marked well and saves the run as a task with one row per
 * well. On the second tab the user lists saved tasks for a date range, shows the wells of the
 * selected task and sends it on. A read fills dtOD, dtWells and the control strings, and a save
 * consumes them. Saving clears dtWells, so each new save needs a new read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZL_LIS_Main;

namespace TorneBex
{
    /// <summary>
    /// 酶标仪检测: 8×12 板布局(样本类型与样本号、模板), 读板, 判定, 保存, 按日期查询及发送到LIS
    /// </summary>
    public class CheckSetting : Form
    {
        /// <summary>
        /// Supplies the item list, the templates, and the current sample type and number counter
        /// used when wells are marked.
        /// </summary>
        private ruleObjMgrAll cRule;
        private ResultMag cResultMag;
        private ZymaseCalculate cZymaseCalculate = new ZymaseCalculate();
        /// <summary>
        /// Holds the reader's OD table: plate row n is table row n, and plate column n is table
        /// column n, read by position.
        /// </summary>
        private DataTable dtOD;
        /// <summary>
        /// Has one row per marked well that has an OD. Calculate builds it, and btnSave_Click turns
        /// it into saved well rows.
        /// </summary>
        private DataTable dtWells;
        /// <summary>
        /// Hold the NC, PC and BC averages and the cutoff as text. Calculate sets them, and they
        /// are copied into the saved task and each well.
        /// </summary>
        private string strNC, strPC, strBC, strCutoff;
        private ComboBox cboItem = new ComboBox { Name = "cboItem", Location = new Point(45, 8), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "FName" };
        private ComboBox cboSampleSort = new ComboBox { Name = "cboSampleSort", Location = new Point(235, 8), Width = 55, DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox cboTemplate = new ComboBox { Name = "cboTemplate", Location = new Point(335, 8), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "FName" };
        private TextBox txtTemplateName = new TextBox { Name = "txtTemplateName", Location = new Point(640, 8), Width = 100 };
        private DataGridView dgvPlate = new DataGridView { Name = "dgvPlate", Location = new Point(8, 70), Size = new Size(480, 230), ReadOnly = true, AllowUserToAddRows = false, RowHeadersWidth = 40 };
        private DataGridView dgvOD = new DataGridView { Name = "dgvOD", Location = new Point(496, 70), Size = new Size(480, 230), ReadOnly = true, AllowUserToAddRows = false };
        private DataGridView dgvWells = new DataGridView { Name = "dgvWells", Location = new Point(8, 306), Size = new Size(968, 250), ReadOnly = true, AllowUserToAddRows = false };
        private DateTimePicker dtpStart = new DateTimePicker { Name = "dtpStart", Location = new Point(8, 8), Width = 120, Format = DateTimePickerFormat.Short };
        private DateTimePicker dtpEnd = new DateTimePicker { Name = "dtpEnd", Location = new Point(135, 8), Width = 120, Format = DateTimePickerFormat.Short };
        private DataGridView dgvTask = new DataGridView { Name = "dgvTask", Location = new Point(8, 40), Size = new Size(968, 200), ReadOnly = true, AllowUserToAddRows = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        private DataGridView dgvTaskWells = new DataGridView { Name = "dgvTaskWells", Location = new Point(8, 246), Size = new Size(968, 310), ReadOnly = true, AllowUserToAddRows = false };

        /// <param name="param">{ ConnSQL, 仪器ID }</param>
        public CheckSetting(object[] param)
        {
            // param must hold a ConnSQL at index 0 and the instrument ID at index 1. These are
            // stored in static fields before cRule and cResultMag are created.
            ClassConnSQL.CSQL = (ConnSQL)param[0];
            ClassConnSQL.strInstrID = param[1].ToString();
            ZymaseSetting.InstrID = ClassConnSQL.strInstrID;
            ZymaseSetting.InstrControlDll = ZymaseSetting.GetSetting("InstrControlDll");
            ZymaseSetting.wavelengths = ZymaseSetting.GetSetting("wavelengths");
            ZymaseSetting.SendMsg = ZymaseSetting.GetSetting("SendMsg");
            cRule = new ruleObjMgrAll();
            cResultMag = new ResultMag();

            this.Text = "酶标仪";
            this.ClientSize = new Size(1000, 600);
            TabControl tab = new TabControl { Dock = DockStyle.Fill };
            TabPage tpTest = new TabPage("检测");
            TabPage tpResult = new TabPage("结果查询");
            tab.TabPages.AddRange(new[] { tpTest, tpResult });
            this.Controls.Add(tab);
            tpTest.Controls.AddRange(new Control[] { new Label { Text = "项目", Location = new Point(8, 11), AutoSize = true }, cboItem,
                new Label { Text = "样本类型", Location = new Point(175, 11), AutoSize = true }, cboSampleSort,
                new Label { Text = "模板", Location = new Point(300, 11), AutoSize = true }, cboTemplate,
                NewButton("btnLoadTemplate", "载入模板", 465, 6, btnLoadTemplate_Click), NewButton("btnDelTemplate", "删除模板", 545, 6, btnDelTemplate_Click),
                txtTemplateName, NewButton("btnSaveTemplate", "保存模板", 750, 6, btnSaveTemplate_Click), NewButton("btnClear", "清空", 830, 6, btnClear_Click),
                NewButton("btnRead", "读板", 8, 38, btnRead_Click), NewButton("btnSave", "保存结果", 88, 38, btnSave_Click), dgvPlate, dgvOD, dgvWells });
            tpResult.Controls.AddRange(new Control[] { dtpStart, dtpEnd, NewButton("btnQuery", "查询", 265, 6, btnQuery_Click),
                NewButton("btnSend", "发送到LIS", 345, 6, btnSend_Click), dgvTask, dgvTaskWells });

            // Names and titles the columns "1" to "12" and gives the rows headers A to H, so grid
            // cell (2, 4) is well C5.
            for (int col = 1; col <= 12; col++)
            {
                dgvPlate.Columns.Add(col.ToString(), col.ToString());
                dgvPlate.Columns[col - 1].Width = 36;
            }
            dgvPlate.Rows.Add(8);
            for (int row = 0; row < 8; row++)
            {
                dgvPlate.Rows[row].HeaderCell.Value = ((char)('A' + row)).ToString();
            }
            dgvPlate.CellClick += new DataGridViewCellEventHandler(dgvPlate_CellClick);
            cboItem.DataSource = cRule.lstInstrItems;
            // The change handler is attached before SelectedIndex is set to 0, so setting the
            // index already passes "S" to cRule as the current sample type.
            cboSampleSort.Items.AddRange(new object[] { "S", "QC", "NC", "PC", "BC", "CO" });
            cboSampleSort.SelectedIndexChanged += delegate { cRule.SetCurrSampleSort(cboSampleSort.Text); };
            cboSampleSort.SelectedIndex = 0;
            BindTemplates();
            // Each change of the selected task row reloads the well grid below it.
            dgvTask.SelectionChanged += new EventHandler(dgvTask_SelectionChanged);
        }

        /// <summary>
        /// Creates a 75-pixel-wide button at the given position with its click handler attached.
        /// </summary>
        private Button NewButton(string strName, string strText, int x, int y, EventHandler click)
        {
            Button btn = new Button { Name = strName, Text = strText, Location = new Point(x, y), Width = 75 };
            btn.Click += click;
            return btn;
        }

        /// <summary>
        /// Refills the list from cRule.lstobjTemplate after a save or delete. Items holds the
        /// template objects themselves, so SelectedItem casts back to classTemplate.
        /// </summary>
        private void BindTemplates()
        {
            cboTemplate.Items.Clear();
            cboTemplate.Items.AddRange(cRule.lstobjTemplate.ToArray());
        }

        #region==板布局与模板==

        /// <summary>
        /// 空孔取当前样本类型的下一个样本号, 已设孔再点清空
        /// </summary>
        private void dgvPlate_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on a row or column header arrive with index -1 and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            DataGridViewCell cell = dgvPlate.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // An empty cell gets the sort prefix joined to the number, for example "S" and "3"
            // give "S3". A filled cell is cleared instead.
            cell.Value = cell.Value == null ? cRule.GetCurrSample() + cRule.GetCurrSampleNo() : null;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgvPlate.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells) cell.Value = null;
            }
            // After the grid is emptied, cRule reloads its sample numbers so numbering starts over
            // from its stored state.
            cRule.ReLoadSampleNo();
        }

        private void btnLoadTemplate_Click(object sender, EventArgs e)
        {
            classTemplate template = cboTemplate.SelectedItem as classTemplate;
            if (template == null) return;
            // Clears the grid first, so wells missing from the template end up empty.
            btnClear_Click(sender, e);
            Dictionary<string, int> dicHighest = new Dictionary<string, int>();
            foreach (classTemplateDetail detail in cRule.GetChildDetail(template.FBoardID))
            {
                // Template row and column codes are 1-based, so FRowsCode "2" with FColumnCode "5"
                // fills cell [1][4]. A non-numeric code throws FormatException.
                dgvPlate.Rows[int.Parse(detail.FRowsCode) - 1].Cells[int.Parse(detail.FColumnCode) - 1].Value = detail.FSampleCode;
                //样本号接着模板内各类型最大的号累加
                string strSort = SampleSort(detail.FSampleCode);
                int intNo;
                // If the part after the type is not a number, for example "NC", intNo stays 0.
                int.TryParse(detail.FSampleCode.Substring(strSort.Length), out intNo);
                // Only a higher number than one already seen for that type moves the counter. For
                // wells S3, S7 and S5, the counter is set to 3, then 7, and S5 is skipped.
                if (dicHighest.ContainsKey(strSort) && dicHighest[strSort] >= intNo) continue;
                dicHighest[strSort] = intNo;
                cRule.SetCurrSampleSort(strSort);
                cRule.SetCurrSampleNo(intNo.ToString());
            }
            // The loop left cRule on the last template type, so the type chosen in the combo box
            // is restored.
            cRule.SetCurrSampleSort(cboSampleSort.Text);
            txtTemplateName.Text = template.FName;
        }

        private void btnSaveTemplate_Click(object sender, EventArgs e)
        {
            if (txtTemplateName.Text.Trim() == "")
            {
                MessageBox.Show("请输入模板名", "提示");
                return;
            }
            DataTable dtCurr = new DataTable();
            // ZID and ZTemplateID stay null. Only the sample code and the well position are filled
            // from the grid.
            foreach (string strColumn in new[] { "ZID", "ZTemplateID", "ZSampleCode", "ZHole", "ZRow", "ZColumn" }) dtCurr.Columns.Add(strColumn);
            for (int row = 0; row < 8; row++)
            {
                for (int col = 0; col < 12; col++)
                {
                    object value = dgvPlate.Rows[row].Cells[col].Value;
                    // Well numbers count row by row from 1. Row C (index 2), column 5 (index 4)
                    // gives 2*12+4+1 = 29.
                    if (value != null) dtCurr.Rows.Add(null, null, value, row * 12 + col + 1, row + 1, col + 1);
                }
            }
            cRule.AddTemplate(txtTemplateName.Text.Trim(), dtCurr);
            BindTemplates();
            // Selects the last entry of the refreshed list.
            cboTemplate.SelectedIndex = cboTemplate.Items.Count - 1;
        }

        private void btnDelTemplate_Click(object sender, EventArgs e)
        {
            classTemplate template = cboTemplate.SelectedItem as classTemplate;
            if (template == null) return;
            cRule.DelTemplate(template.FBoardID);
            BindTemplates();
        }

        /// <summary>
        /// 样本类型: 孔标记去掉尾部数字, 如 "QC2" 为 "QC"
        /// </summary>
        private static string SampleSort(string strSampleCode)
        {
            // Only trailing digits are removed, so "S12" gives "S", "CO" stays "CO" and a code
            // made only of digits gives "".
            return strSampleCode.TrimEnd("0123456789".ToCharArray());
        }

        #endregion

        #region==读板判定与保存==

        private void btnRead_Click(object sender, EventArgs e)
        {
            classInstrItem item = cboItem.SelectedItem as classInstrItem;
            if (item == null)
            {
                MessageBox.Show("请选择项目", "提示");
                return;
            }
            using (ZymaseImmuneCountrolForm frm = new ZymaseImmuneCountrolForm(item))
            {
                frm.ShowDialog(this);
                // A null table means the dialog closed without a reading. The earlier dtOD and
                // grids are then left as they were.
                if (frm.dtTestODValue == null) return;
                dtOD = frm.dtTestODValue;
            }
            dgvOD.DataSource = dtOD;
            Calculate(item);
        }

        /// <summary>
        /// 以阴性、阳性对照孔OD均值按项目公式判定各孔
        /// </summary>
        private void Calculate(classInstrItem item)
        {
            dtWells = new DataTable();
            foreach (string strColumn in new[] { "孔位", "行", "列", "样本号", "类型", "OD", "结果" }) dtWells.Columns.Add(strColumn);
            Dictionary<string, List<double>> dicControl = new Dictionary<string, List<double>> { { "NC", new List<double>() }, { "PC", new List<double>() }, { "BC", new List<double>() } };
            // Stops at the OD table's row count, so with fewer than 8 rows the lower plate rows
            // are not graded.
            for (int row = 0; row < 8 && row < dtOD.Rows.Count; row++)
            {
                for (int col = 0; col < 12; col++)
                {
                    object value = dgvPlate.Rows[row].Cells[col].Value;
                    // Skips wells with no marker and wells whose OD is DBNull.
                    if (value == null || dtOD.Rows[row].IsNull(col)) continue;
                    string strSort = SampleSort(value.ToString());
                    double dbOD = Convert.ToDouble(dtOD.Rows[row][col]);
                    // Only NC, PC and BC wells feed the averages, but every marked well, controls
                    // included, gets a result row.
                    if (dicControl.ContainsKey(strSort)) dicControl[strSort].Add(dbOD);
                    // The sample number column keeps only the part after the type, so "NC2" is
                    // stored as "2".
                    dtWells.Rows.Add(row * 12 + col + 1, row + 1, col + 1, value.ToString().Substring(strSort.Length), strSort, dbOD.ToString(), "");
                }
            }
            // Average gives "0" when there are no wells of that type, so a plate without NC wells
            // is graded with NC "0".
            strNC = Average(dicControl["NC"]);
            strPC = Average(dicControl["PC"]);
            strBC = Average(dicControl["BC"]);
            // The cutoff stays an empty string when the item has no cutoff formula. Otherwise it
            // comes from the NC and PC averages.
            strCutoff = string.IsNullOrEmpty(item.FCutoffFormula) ? "" : cZymaseCalculate.GetFormulaValue(strNC, strPC, item.FCutoffFormula).ToString();
            foreach (DataRow dr in dtWells.Rows)
            {
                // Each well's grade comes from its own OD together with the NC and PC averages.
                dr["结果"] = cZymaseCalculate.GetResultValue(item, strNC, strPC, Convert.ToDouble(dr["OD"]));
            }
            dgvWells.DataSource = dtWells;
        }

        private static string Average(List<double> lstOD)
        {
            double dbSum = 0;
            foreach (double dbOD in lstOD) dbSum += dbOD;
            // Rounds to three decimals: 0.1, 0.2 and 0.25 give 0.55/3 = 0.18333, shown as "0.183".
            // An empty list gives "0" without dividing.
            return lstOD.Count == 0 ? "0" : Math.Round(dbSum / lstOD.Count, 3).ToString();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            classInstrItem item = cboItem.SelectedItem as classInstrItem;
            // Saving needs a finished read, shown by dtWells being set, and a selected item.
            if (dtWells == null || item == null)
            {
                MessageBox.Show("请先读板", "提示");
                return;
            }
            ClassLis_ZALNORENTask cTask = new ClassLis_ZALNORENTask();
            cTask.FName = item.FName;
            cTask.FItem = item.FID;
            cTask.FBC = strBC;
            cTask.FNC = strNC;
            cTask.FPC = strPC;
            cTask.FCutoff = strCutoff;
            cTask.FDateTime = DateTime.Now;
            // The task is saved first because its ID, returned in strTaskID, is written into every
            // well row. Any result other than 1 stops before any well is written.
            cTask.AddZALNORENTask();
            string strTaskID;
            if (cTask.SaveToDB(out strTaskID) != 1)
            {
                MessageBox.Show("保存失败", "提示");
                return;
            }
            // One object is reused: its fields are overwritten for each row and AddBoreValue is
            // called per row. SaveToDB is called once after the loop.
            ClassLis_ZALNORENBoreValue cBoreValue = new ClassLis_ZALNORENBoreValue();
            foreach (DataRow dr in dtWells.Rows)
            {
                cBoreValue.FTaskID = strTaskID;
                cBoreValue.FBoreCode = dr["孔位"].ToString();
                cBoreValue.FRowsCode = dr["行"].ToString();
                cBoreValue.FColumnCode = dr["列"].ToString();
                cBoreValue.FResult = dr["结果"].ToString();
                cBoreValue.FOD = dr["OD"].ToString();
                cBoreValue.FCutoff = strCutoff;
                cBoreValue.FSampleCode = dr["样本号"].ToString();
                cBoreValue.FType = dr["类型"].ToString();
                cBoreValue.AddBoreValue();
            }
            cBoreValue.SaveToDB();
            // Clearing dtWells makes another click show "请先读板" until a new plate is read.
            dtWells = null;
            MessageBox.Show("保存成功", "提示");
        }

        #endregion

        #region==结果查询==

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // Only the date parts of the two pickers are passed, in yyyy-MM-dd form.
            cResultMag.FillTask(dtpStart.Value.ToString("yyyy-MM-dd"), dtpEnd.Value.ToString("yyyy-MM-dd"));
            dgvTask.DataSource = cResultMag.dsResult.Tables["Lis_ZALNORENBoreTask"];
            // Called directly so the well grid matches whichever task row is current after
            // rebinding.
            dgvTask_SelectionChanged(sender, e);
        }

        private void dgvTask_SelectionChanged(object sender, EventArgs e)
        {
            // With no task rows there is no current row and nothing is loaded.
            if (dgvTask.CurrentRow == null) return;
            cResultMag.FillResult(((DataRowView)dgvTask.CurrentRow.DataBoundItem)["ZMBYResultID"].ToString());
            dgvTaskWells.DataSource = cResultMag.dsResult.Tables["Lis_ZALNORENBoreValue"];
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            if (dgvTask.CurrentRow == null) return;
            // Passes the selected task's underlying DataRow and shows the count of results it
            // reports as sent.
            int iCount = cResultMag.AddResultToInsResult(((DataRowView)dgvTask.CurrentRow.DataBoundItem).Row);
            MessageBox.Show("已发送 " + iCount + " 个结果", "提示");
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using GetAndSettIniValue;
using ZL_LIS_Main;

namespace ZL_SampleCode
{
    /// <summary>
    /// 检验申请: 为病人勾选项目组合并保存, 打印每个组合的条码和回执; 可按条码补打
    /// </summary>
    public class SampleApplyFrm : Form
    {
        private ConnSQL CSQL;
        private DataSet dsPerson;
        private string strHosName;
        private DataSet dsCheckSort, dsSampleType, dsGroup;
        private DataRow drPatient;
        private PrintSampleCode Psc = new PrintSampleCode();
        private string strCodePrinter, strReceiptPrinter;
        private TextBox txtPatientID = new TextBox { Name = "txtPatientID", Location = new Point(80, 12), Width = 150 };
        private Label lblPatient = new Label { Name = "lblPatient", Location = new Point(320, 15), AutoSize = true };
        private CheckedListBox clbGroup = new CheckedListBox { Name = "clbGroup", Location = new Point(12, 45), Size = new Size(400, 300), CheckOnClick = true };

        /// <param name="objs">{ConnSQL, 登录人员, 仪器设置, 标题}</param>
        public SampleApplyFrm(object[] objs)
        {
            CSQL = (ConnSQL)objs[0];
            dsPerson = (DataSet)objs[1];
            strHosName = objs[3].ToString();
            this.Text = "检验申请";
            this.ClientSize = new Size(430, 400);
            Button btnFind = new Button { Name = "btnFind", Text = "查找", Location = new Point(240, 10), AutoSize = true };
            Button btnSave = new Button { Name = "btnSave", Text = "保存并打印", Location = new Point(12, 355), Width = 100, AutoSize = true };
            Button btnRePrint = new Button { Name = "btnRePrint", Text = "补打条码", Location = new Point(130, 355), Width = 100, AutoSize = true };
            this.Controls.Add(new Label { Text = "病人ID：", Location = new Point(12, 15), AutoSize = true });
            this.Controls.AddRange(new Control[] { txtPatientID, btnFind, lblPatient, clbGroup, btnSave, btnRePrint });
            btnFind.Click += new EventHandler(btnFind_Click);
            btnSave.Click += new EventHandler(btnSave_Click);
            btnRePrint.Click += new EventHandler(btnRePrint_Click);

            GetAndSettIniValueClass oi = new GetAndSettIniValueClass(AppDomain.CurrentDomain.BaseDirectory + "UniEditor.ini");
            strCodePrinter = oi.GetIni("打印机设置", "条码打印机");
            strReceiptPrinter = oi.GetIni("打印机设置", "回执打印机");
            dsCheckSort = CSQL.query("select convert(varchar(32),ZID) as ZID,ZName from ZL_Base_Data where ZParentID='11'");
            dsSampleType = CSQL.query("select convert(varchar(32),ZID) as ZID,ZName from ZL_Base_Data where ZParentID='123'");
            dsGroup = CSQL.query("select * from ZL_ItemGroup order by ZGroupID");
            foreach (DataRow dr in dsGroup.Tables[0].Rows)
            {
                clbGroup.Items.Add(dr["ZGroupName"].ToString());
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            DataSet ds = CSQL.query("select * from ZL_Patient where ZPatientID=@ZPatientID", new SqlParameter("@ZPatientID", txtPatientID.Text.Trim()));
            drPatient = ds != null && ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0] : null;
            lblPatient.Text = drPatient == null ? "" : drPatient["ZName"] + "  " + drPatient["ZSex"];
            if (drPatient == null)
            {
                CommMessageBoxShow.ShowErrorMessage("病人不存在！", "提示");
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            btnFind_Click(sender, e);
            if (drPatient == null || clbGroup.CheckedIndices.Count == 0)
            {
                return;
            }
            string strPatientID = drPatient["ZPatientID"].ToString();
            ApplyGroupAndItem apply = new ApplyGroupAndItem(new OperatData(CSQL));
            foreach (int i in clbGroup.CheckedIndices)
            {
                DataRow drGroup = dsGroup.Tables[0].Rows[i];
                string strGroupID = drGroup["ZGroupID"].ToString();
                string strSampleID = drGroup["ZSampleID"].ToString();
                apply.AddGroup(strSampleID, strGroupID, drGroup["ZGroupName"].ToString(), strPatientID, drGroup["ZCheckSort"].ToString());
                DataSet dsItem = CSQL.query("select i.ZItemID,i.ZItemName from ZL_ItemGroupDetail d inner join ZL_ItemInfo i on d.ZItemID=i.ZItemID where d.ZGroupID=@ZGroupID",
                    new SqlParameter("@ZGroupID", strGroupID));
                foreach (DataRow drItem in dsItem.Tables[0].Rows)
                {
                    apply.AddItem(strSampleID, strGroupID, drItem["ZItemID"].ToString(), drItem["ZItemName"].ToString());
                }
            }
            List<string[]> saved = apply.Save(dsPerson.Tables[0].Rows[0]["ZPersnLogin"].ToString());
            string strDate = DateTime.Now.ToString("yyyy-MM-dd");
            DataTable dtReceipt = new DataTable("ReportReceipt");
            dtReceipt.Columns.Add("ZAppGroupID");
            dtReceipt.Columns.Add("ZAppGroupName");
            foreach (string[] s in saved)
            {
                Psc.PrintCode(s[1], s[0], strDate, drPatient["ZName"].ToString(), drPatient["ZSex"].ToString(), "门诊",
                    NameOf(dsCheckSort, s[2]), NameOf(dsSampleType, s[3]), "1", strCodePrinter, 1);
                dtReceipt.Rows.Add(s[0], s[1]);
            }
            DataSet dsReceipt = new DataSet();
            dsReceipt.Tables.Add(dtReceipt);
            new PrintReceipt().printReceipt(strHosName, strDate, drPatient["ZName"].ToString(), strPatientID, dsReceipt, "1", strReceiptPrinter);
            CommMessageBoxShow.ShowCommonMessage("已保存 " + saved.Count + " 个组合", "提示");
        }

        private static string NameOf(DataSet ds, string strID)
        {
            DataRow[] rows = ds.Tables[0].Select("ZID='" + strID.Replace("'", "''") + "'");
            return rows.Length > 0 ? rows[0]["ZName"].ToString() : "";
        }

        private void btnRePrint_Click(object sender, EventArgs e)
        {
            new RePrintSampelCodeFrm(CSQL, Psc, dsCheckSort, dsSampleType, strCodePrinter).ShowDialog();
        }
    }
}

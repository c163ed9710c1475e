/*
 * Builds the laboratory main window after a login dialog: the constructor reads connection,
 * hospital and instrument settings from UniEditor.ini, logs the user in, and only then creates the
 * controls, sets the title and status bar, and removes the main tabs the ini's tabpage section
 * does not enable. Each remaining section is filled from the function table FUNCInfo.dsFunc,
 * either as a tree whose nodes carry their DataRow or as a form loaded at once. GetFormByParameter
 * loads each function form from a plug-in assembly, and FCF_OpenFunc embeds it in a tab page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using System.Reflection;

using GetAndSettIniValue;


namespace ZL_LIS_Main
{
    public partial class LisMain_Frm : Form
    {
        /// <summary>
        /// The one database connection for the session; the login form and every plug-in form
        /// receive this same instance.
        /// </summary>
        private ConnSQL connSQL;
        /// <summary>
        /// A copy of the logged-in user's data set, filled by lgf_loginPerson while the login
        /// dialog is still open. Row 0 of table 0 supplies the name, login, department and
        /// permission shown in the status bar, and the permission also gates the system settings
        /// tab.
        /// </summary>
        private DataSet dsPersonLogin;
        /// <summary>
        /// Holds the function table dsFunc and the instrument table dsInstr; every tree and plug-in
        /// lookup reads from it, so it must be built before FuncManage runs.
        /// </summary>
        private FUNCInfo Funcinfo;
        /// <summary>
        /// The raw ini value for supported instruments, passed unchanged to every plug-in as its
        /// third argument.
        /// </summary>
        private string strInstrInfo;
        private int InstrCountRegister = 0;
        public LisMain_Frm()
        {
            // Any exception during startup, including one from login, ini or plug-in loading,
            // shows the full exception text and ends the process.
            try
            {
                this.Hide();
                string tmpFile = AppDomain.CurrentDomain.BaseDirectory;
                tmpFile += "UniEditor.ini";
                GetAndSettIniValueClass OpIni = new GetAndSettIniValueClass(tmpFile);
                string strIP = OpIni.GetIni("Db_Link", "server");
                String strDataBase = OpIni.GetIni("Db_Link", "database");
                String strUserName = OpIni.GetIni("Db_Link", "user");
                string strPassWord = OpIni.GetIni("Db_Link", "password");
                string strHospital = OpIni.GetIni("医院名称", "HosPatil");
                connSQL = new ConnSQL(strUserName, strPassWord, strDataBase, strIP);
                strInstrInfo = OpIni.GetIni("支持仪器", "Instr");
                // Resets the registered instrument count in the ini to 0 on every start; the int
                // overload of rf_RegisterUser is the only shown code that writes a different
                // value.
                OpIni.WriteIni("支持仪器", "InstrNumber", "0");
                Login_Frm lgf = new Login_Frm(connSQL);
                // The handler must be attached before ShowDialog, because the dialog raises
                // loginPerson while it is open and that is the only place dsPersonLogin gets set.
                lgf.loginPerson += new ZL_LIS_Main.Login_Frm.LoginPersonInfoHandler(lgf_loginPerson);
                lgf.ShowDialog();
                // Controls are created only after the modal login returns, so no control exists
                // while the dialog runs and nothing below may touch them earlier.
                InitializeComponent();
                //加载皮肤
                this.skinEngine1.SkinFile = AppDomain.CurrentDomain.BaseDirectory+"皮肤\\MP10.ssk";
                this.WindowState =FormWindowState.Maximized;
                // Caps the window at the primary screen's working area, which excludes the
                // taskbar, so the maximized window does not cover it.
                this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                if (lgf.DialogResult == DialogResult.Yes)
                {
                    // dsPersonLogin stays null if the login event never fired or if copying the
                    // data set failed, and that case lands in the error branch.
                    if (dsPersonLogin != null && dsPersonLogin.Tables[0].Rows.Count > 0)
                    {
                        // Sets the window title from the hospital name. This must happen before
                        // FuncManage, because GetFormByParameter passes this.Text to every plug-in
                        // it loads, including the check report form loaded at startup.
                        rf_RegisterUser(strHospital, "无限期");
                        //获取功能信息
                        Funcinfo = new FUNCInfo(connSQL, dsPersonLogin);
                        //界面功能管理
                        FuncManage(OpIni);
                        this.tsslPersonInfo.Text = dsPersonLogin.Tables[0].Rows[0]["ZPersonName"].ToString() + "   登录名：" + dsPersonLogin.Tables[0].Rows[0]["ZPersnLogin"].ToString()
                            + "   登录时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        this.tsslDept.Text = "   登录部门：" + dsPersonLogin.Tables[0].Rows[0]["ZPersonDept"].ToString() + "  登录权限：" + dsPersonLogin.Tables[0].Rows[0]["ZPopedom"].ToString();
                        this.Show();
                    }
                    else
                    {
                        CommMessageBoxShow.ShowErrorMessage("加载登录信息失败程序将退出", "程序异常将退出");
                        Environment.Exit(0);
                    }
                }
                else
                {
                    // Any login result other than Yes, such as a cancelled dialog, ends the
                    // process without showing the window.
                    Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                CommMessageBoxShow.ShowErrorMessage(ex.ToString(), "程序异常将退出");
                Environment.Exit(0);
            }
        }

        private void LisMain_Frm_Load(object sender, EventArgs e)
        {
 

        }
        /// <summary>
        /// 功能管理
        /// </summary>
        private void FuncManage(GetAndSettIniValueClass OpIni)
        {
            // A section is kept only when its tabpage key reads exactly "1"; a missing key or any
            // other value removes the tab, and removed tabs are never re-added during the session.
            if (OpIni.GetIni("tabpage", "检验报告") == "1")
            {
                OpenCheckReportFunc();//检验报告
            }
            else
            {
                this.tabFormMain.TabPages.Remove(this.tabPageCheckReport);
                //打开检验申请
                openCheckApply();
            }
            if (OpIni.GetIni("tabpage", "检验申请") != "1")
            {

                this.tabFormMain.TabPages.Remove(this.tabPageCheckApply);
            }
            if (OpIni.GetIni("tabpage", "样品申请信息") != "1")
            {
                this.tabFormMain.TabPages.Remove(this.tabPageSampleReceive);
            }
            if (OpIni.GetIni("tabpage", "质控报告") == "1")
            {
                makeQCFuncTree();
            }
            else
            {
                this.tabFormMain.TabPages.Remove(this.tabPageQC);
            }

            if (OpIni.GetIni("tabpage", "统计报表") == "1")
            {
                makeStatFuncTree();
            }
            else
            {
                this.tabFormMain.TabPages.Remove(this.tabPageStat);
            }

            if (OpIni.GetIni("tabpage", "报告查询") != "1")
            {
                this.tabFormMain.TabPages.Remove(this.tabPageReportSearch);
            }
            // The system settings tab needs both the administrator permission on the logged-in
            // user's row and the ini switch; failing either one removes it.
            if (dsPersonLogin.Tables[0].Rows[0]["Zpopedom"].ToString() == "管理员" && OpIni.GetIni("tabpage", "系统设置") == "1")
                        {
                MakeFuncTree();
                        }
            else
            {
                this.tabFormMain.TabPages.Remove(this.tabPageSysSetting);
            }

            //血库设置
            if (OpIni.GetIni("tabpage", "血库设置") == "1")
            {
                makeBBISFuncTree();
            }
            else
            {
                this.tabFormMain.TabPages.Remove(this.tabPageBBInfo);
            }

            if (OpIni.GetIni("tabpage", "样品接收") != "1")
            {
                this.tabFormMain.TabPages.Remove(this.tabPageReceive);
            }

            if (OpIni.GetIni("tabpage", "血液入库") != "1")
            {
                this.tabFormMain.TabPages.Remove(this.tabPageInBB);
            }
            if (OpIni.GetIni("tabpage", "库存管理") == "1")
            {
                makeBBISBloodOP();
            }
            else
            {
                this.tabFormMain.TabPages.Remove(this.tabPageBlood);
            }

            if (OpIni.GetIni("tabpage", "输血申请") != "1")
            {
                this.tabFormMain.TabPages.Remove(this.tabPageBloodApply);
            }
            if (OpIni.GetIni("tabpage", "交叉配血") != "1")
            {
                this.tabFormMain.TabPages.Remove(this.tabPageCrossBlood);
            }
            if (OpIni.GetIni("tabpage", "发血") != "1")
            {
                this.tabFormMain.TabPages.Remove(this.tabPageBloodExp);
            }
        }

        /// <summary>
        /// 血库数据操作
        /// </summary>
        private void makeBBISBloodOP()
        {
            // Lists the functions whose ZL_FUNC_Parent is '116', ordered by ZL_FUNC_Number, as
            // nodes in the blood operation tree. Each node keeps its DataRow in Tag so the tree's
            // handlers can hand it straight to FCF_OpenFunc. The four builders below follow the
            // same pattern with different parent values and trees.
            DataView dv = new DataView(Funcinfo.dsFunc.Tables[0]);
            string selstr = "ZL_FUNC_Parent='116'";
            dv.RowFilter = selstr;
            dv.Sort = "ZL_FUNC_Number";
            foreach (DataRowView drv in dv)
            {
                System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode();
                tn.Name = drv["ZL_ID"].ToString();
                tn.Text = drv["ZL_FUNC_Name"].ToString();
                tn.Tag = drv.Row;
                this.treeViewBloodOP.Nodes.Add(tn);
            }
        }


        /// <summary>
        /// 血库数据编辑
        /// </summary>
        private void makeBBISFuncTree()
        {
            // Same pattern as makeBBISBloodOP, for parent '115' in the blood bank settings tree.
            DataView dv = new DataView(Funcinfo.dsFunc.Tables[0]);
            string selstr = "ZL_FUNC_Parent='115'";
            dv.RowFilter = selstr;
            dv.Sort = "ZL_FUNC_Number";
            foreach (DataRowView drv in dv)
            {
                System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode();
                tn.Name = drv["ZL_ID"].ToString();
                tn.Text = drv["ZL_FUNC_Name"].ToString();
                tn.Tag = drv.Row;
                this.treeViewBBISFunc.Nodes.Add(tn);
            }

        }

        /// <summary>
        /// 统计功能
        /// </summary>
        private void makeStatFuncTree()
        {
            // Same pattern, for parent '114' in the statistics tree.
            DataView dv = new DataView(Funcinfo.dsFunc.Tables[0]);
            string selstr = "ZL_FUNC_Parent='114'";
            dv.RowFilter = selstr;
            dv.Sort = "ZL_FUNC_Number";
            foreach (DataRowView drv in dv)
            {
                System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode();
                tn.Name = drv["ZL_ID"].ToString();
                tn.Text = drv["ZL_FUNC_Name"].ToString();
                tn.Tag = drv.Row;
                this.treeViewStatFunc.Nodes.Add(tn);
            }

        }

        /// <summary>
        /// QC功能
        /// </summary>
        private void makeQCFuncTree()
        {
            // Same pattern, for parent '113' in the quality control tree.
            DataView dv = new DataView(Funcinfo.dsFunc.Tables[0]);
            string selstr = "ZL_FUNC_Parent='113'";
            dv.RowFilter = selstr;
            dv.Sort = "ZL_FUNC_Number";
            foreach (DataRowView drv in dv)
            {
                System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode();
                tn.Name = drv["ZL_ID"].ToString();
                tn.Text = drv["ZL_FUNC_Name"].ToString();
                tn.Tag = drv.Row;
                this.treeViewQCFunc.Nodes.Add(tn);
            }
        }

        /// <summary>
        /// 检验申请
        /// </summary>
        private void openCheckApply()
        {
            DataView dv = new DataView(Funcinfo.dsFunc.Tables[0], "ZL_FUNC_Name='检验申请'", "ZL_FUNC_Number", DataViewRowState.CurrentRows);
            if (dv.Count > 0)
            {
                FCF_OpenFunc(dv[0].Row, this.tabPageCheckApply, "1");
            }
        }

        /// <summary>
        /// 检验报告
        /// </summary>
        private void OpenCheckReportFunc()
        {
            // Only the first instrument row is used; with no instrument rows an error prompt
            // appears and the check report tab stays empty.
            if (Funcinfo.dsInstr != null && Funcinfo.dsInstr.Tables[0].Rows.Count > 0)
            {
                string strType = Funcinfo.dsInstr.Tables[0].Rows[0]["ZCheckSort"].ToString();

                // An instrument with an empty ZCheckSort loads no form and shows no message.
                if (strType != "")
                {
                    // Takes the first row whose ZL_FUNC_Name is '136' as a template for the
                    // instrument's report function.
                    DataView dv = new DataView(Funcinfo.dsFunc.Tables[0], "ZL_FUNC_Name='136'", "ZL_FUNC_Number", DataViewRowState.CurrentRows);
                    // Builds a new function row from the template's values, then renames it to the
                    // instrument name and sets its remark and id to the instrument id. Adding it
                    // to dsFunc makes later views over that table include the row.
                    DataRow dr = Funcinfo.dsFunc.Tables[0].NewRow();
                    dr.ItemArray = dv[0].Row.ItemArray;
                    dr["ZL_FUNC_Name"] = Funcinfo.dsInstr.Tables[0].Rows[0]["ZName"];
                    dr["ZL_Remark"] = Funcinfo.dsInstr.Tables[0].Rows[0]["ZInstrID"];
                    dr["ZL_ID"] = Funcinfo.dsInstr.Tables[0].Rows[0]["ZInstrID"];
                    Funcinfo.dsFunc.Tables[0].Rows.Add(dr);
                    FCF_OpenFunc(dr, this.tabPageCheckReport, "1");

                }
            }
            else
            {
                CommMessageBoxShow.ShowErrorMessage("未设置仪器,请设置仪器！", "提示");
            }
        }

        /// <summary>
        /// 系统功能树
        /// </summary>
        private void MakeFuncTree()
        {
            // Same pattern as the other tree builders, for parent '112' in the system settings
            // tree.
            DataView dv = new DataView(Funcinfo.dsFunc.Tables[0]);
            string selstr = "ZL_FUNC_Parent='112'";
            dv.RowFilter = selstr;
            dv.Sort = "ZL_FUNC_Number";
            foreach (DataRowView drv in dv)
            {
                System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode();
                tn.Name = drv["ZL_ID"].ToString();
                tn.Text = drv["ZL_FUNC_Name"].ToString();
                tn.Tag = drv.Row;
                this.treeViewFunc.Nodes.Add(tn);
            }

        }

        /// <summary>
        /// 功能打开
        /// </summary>
        /// <param name="dr">功能信息</param>
        /// <param name="TP">父窗口</param>
        /// <param name="strType">类型区分是否替换掉原先的功能窗口 1为不替换2为替换</param>
        private void FCF_OpenFunc(DataRow dr, TabPage TP,string strType)
        {
            // Any exception raised while embedding the form is caught and shown; the page keeps
            // what it held by then.
            try
            {
                Form tmpForm = GetFormByParameter(dr);
                // A null form means GetFormByParameter failed and has already shown its message.
                if (tmpForm != null)
                {
                    // Mode "1" adds the form without clearing the page; the main tabs use it
                    // because they load a function only once. Mode "2" first clears the page, so
                    // the previous plug-in form is replaced and disposed. It then renames the inner tab to the
                    // chosen function.
                    if (strType == "1")
                    {
                        tmpForm.Location = new Point(0, 0);
                        // A form must stop being top-level before it can take a control as Parent,
                        // so this comes before the Parent assignment.
                        tmpForm.TopLevel = false;
                        tmpForm.TopMost = false;
                        tmpForm.ControlBox = false;
                        tmpForm.Dock = DockStyle.Fill;
                        tmpForm.FormBorderStyle = FormBorderStyle.None;
                        tmpForm.StartPosition = FormStartPosition.Manual;
                        tmpForm.Size = TP.ClientSize;
                        tmpForm.Parent = TP;
                        tmpForm.Visible = true;
                    }
                    else
                    {
                        tmpForm.Location = new Point(0, 0);
                        tmpForm.TopLevel = false;
                        tmpForm.TopMost = false;
                        tmpForm.ControlBox = false;
                        tmpForm.Dock = DockStyle.Fill;
                        tmpForm.FormBorderStyle = FormBorderStyle.None;
                        tmpForm.StartPosition = FormStartPosition.Manual;
                        for (int i = TP.Controls.Count - 1; i >= 0; i--) TP.Controls[i].Dispose(); //释放被替换的插件窗体
                        TP.Controls.Clear();
                        tmpForm.Size = TP.ClientSize;
                        tmpForm.Parent = TP;
                        tmpForm.Visible = true;
                        TP.Text = dr["ZL_FUNC_Name"].ToString();
                        System.GC.Collect();
                        System.GC.Collect(1);
                        System.GC.Collect(2);
                        System.GC.Collect(3);
                    }
                }
            }
            catch (Exception ex)
            {
                CommMessageBoxShow.ShowErrorMessage(ex.ToString(), "错误");
            }
        }

        /// <summary>
        /// 登录区分
        /// </summary>
        void lgf_loginPerson(DataSet dsPerson)
        {
            try
            {
                // Keeps a copy and disposes the dialog's data set. If copying throws, the
                // exception is discarded and dsPersonLogin stays null, which sends the constructor
                // into its error path.
                dsPersonLogin = dsPerson.Copy();
                dsPerson.Dispose();
            }
            catch
            { }
        }

        /// <summary>
        /// 反射
        /// </summary>
        private Form GetFormByParameter(DataRow drFunc)
        {
            // ZL_FUNC_Parameter holds the full type name to create, and ZL_FUNC_DLLName holds the
            // assembly file under the Func folder beside the executable.
            string strParameter = drFunc["ZL_FUNC_Parameter"].ToString();
            string strDllPath = Application.StartupPath + "\\Func\\" + drFunc["ZL_FUNC_DLLName"].ToString();
            Form tmpForm = null;
            // Plug-in arguments, in this order: connection, user data set, instrument setting, and
            // the window title. The title is replaced by the fixed hospital string only when it
            // contains "sydalor".
            object[] tmpParameter = { connSQL, dsPersonLogin,strInstrInfo,this.Text.IndexOf("sydalor") == -1 ? this.Text : "XXXX人民医院" };
            try
            {
                Assembly assembly = System.Reflection.Assembly.LoadFrom(strDllPath);   
                Type type = assembly.GetType(strParameter);
                // The argument array is wrapped once more, so the plug-in type needs a constructor
                // that takes a single object[] parameter; a missing type or constructor ends in
                // the catch.
                tmpForm = (Form)Activator.CreateInstance(type, new object[] { tmpParameter });
            }
            catch (Exception e)
            {
                // On any load failure the user sees the exception text and the method returns
                // null.
                MessageBox.Show("加载程序失败请重试\r\n" + e.ToString());
            }
            return tmpForm;
        }

        /// <summary>
        ///关闭请示 
        /// </summary>
        private void LisMain_Frm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close started by the user asks for confirmation; answering No cancels the
            // close, and closes for other reasons go ahead without asking.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                DialogResult ds = CommMessageBoxShow.ShowQuestionMessage("确认退出LIS吗？", "提示");
                if (ds == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }

        }

        private void rf_RegisterUser(string strHospital, string strRegiData)
        {
            // A blank or whitespace hospital name marks the system as unregistered in red and uses
            // a fixed title. Otherwise the hospital name becomes the title and strRegiData appears
            // as the remaining days in blue.
            if (strHospital.Trim() != "")
            {
                this.tsslResInfo.Text = "系统已注册 剩余天数：" + strRegiData;
                this.tsslResInfo.ForeColor = Color.Blue;
                this.Text = strHospital;
            }
            else
            {
                this.Text = "系统未注册";
                this.tsslResInfo.Text = "系统未注册 ";
                this.tsslResInfo.ForeColor = Color.Red;
            }
        }

        private void rf_RegisterUser(int ic, string strHospital)
        {
            // Same rule as the two-string overload, but this one also writes the instrument count
            // ic into the ini under InstrNumber and shows that count in the status bar.
            if (strHospital.Trim() != "")
            {
                string tmpFile = AppDomain.CurrentDomain.BaseDirectory;
                tmpFile += "UniEditor.ini";
                GetAndSettIniValueClass OpIni = new GetAndSettIniValueClass(tmpFile);
                OpIni.WriteIni("支持仪器", "InstrNumber", ic.ToString());
                this.tsslResInfo.Text = "系统已注册 注册仪器数" + ic.ToString();
                this.tsslResInfo.ForeColor = Color.Blue;
                this.Text = strHospital;
            }
            else
            {
                this.Text = "系统未注册";
                this.tsslResInfo.Text = "系统未注册 ";
                this.tsslResInfo.ForeColor = Color.Red;
            }
        }

        private void treeViewFunc_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (treeViewFunc.SelectedNode != null)
            {               
                // The Tag holds the DataRow stored by the tree builder; the selected function's
                // form replaces whatever the system settings inner tab showed before.
                System.Data.DataRow dr = (DataRow)treeViewFunc.SelectedNode.Tag;
                FCF_OpenFunc(dr, this.tabPageFunc, "2");
            }
        }

        private void tabFormMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage tmpTP = this.tabFormMain.SelectedTab;
            // Main tabs are matched by their visible text, so each tab's Text must equal a
            // ZL_FUNC_Name in dsFunc. For example, choosing 报告查询 filters rows with ZL_FUNC_Name
            // '报告查询' and loads the first match.
            switch (tmpTP.Text)
            {
               
                case "检验申请":
                case "报告查询":
                case "血液入库":
                case "输血申请":
                case "交叉配血":
                case "样品接收":
                case "样品申请信息":
                case "发血":
                    // Loads a tab's form only on its first visit: once a form is embedded,
                    // Controls.Count is above 0 and later visits skip loading. If loading failed,
                    // the count stays 0 and the next visit tries again.
                    if (tmpTP.Controls.Count == 0)
                    {
                        DataView dv = new DataView(Funcinfo.dsFunc.Tables[0]);
                                // The tab text goes straight into the filter expression, so a
                                // quote in that text would break the expression.
                                string selstr = "ZL_FUNC_Name='" + tmpTP.Text + "'";
                        dv.RowFilter = selstr;
                        if (dv.Count > 0)
                        {
                            FCF_OpenFunc(dv[0].Row, tmpTP, "1");
                        }
                    }
                    break;
                default:
                    break;
            }
        }





        private void treeViewQCFunc_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (treeViewQCFunc.SelectedNode != null)
            {

                System.Data.DataRow dr = (DataRow)treeViewQCFunc.SelectedNode.Tag;
                FCF_OpenFunc(dr, this.tabPageQCFunc, "2");
            }
        }
        private void treeViewStatFunc_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (treeViewStatFunc.SelectedNode != null)
            {
                System.Data.DataRow dr = (DataRow)treeViewStatFunc.SelectedNode.Tag;
                FCF_OpenFunc(dr, this.tabPageStatFunc, "2");
            }
        }

        private void treeViewBBISFunc_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (treeViewBBISFunc.SelectedNode != null)
            {

                System.Data.DataRow dr = (DataRow)treeViewBBISFunc.SelectedNode.Tag;
                FCF_OpenFunc(dr, this.tabPageBBISfunc, "2");
            }
        }

        /// <summary>
        /// Click reopens the selected node's function, so clicking the node that is already
        /// selected reloads its form, which AfterSelect would not do because the selection does not
        /// change.
        /// </summary>
        private void treeViewBBISFunc_Click(object sender, EventArgs e)
        {
            if (treeViewBBISFunc.SelectedNode != null)
            {

                System.Data.DataRow dr = (DataRow)treeViewBBISFunc.SelectedNode.Tag;
                FCF_OpenFunc(dr, this.tabPageBBISfunc, "2");
            }
        }

        /// <summary>
        /// Same as the blood bank settings Click handler, for the blood operation tree and its
        /// inner tab.
        /// </summary>
        private void treeViewBloodOP_Click(object sender, EventArgs e)
        {
            if (treeViewBloodOP.SelectedNode != null)
            {

                System.Data.DataRow dr = (DataRow)treeViewBloodOP.SelectedNode.Tag;
                FCF_OpenFunc(dr, this.tabPageBloodOP, "2");
            }
        }

        private void treeViewBloodOP_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (treeViewBloodOP.SelectedNode != null)
            {

                System.Data.DataRow dr = (DataRow)treeViewBloodOP.SelectedNode.Tag;
                FCF_OpenFunc(dr, this.tabPageBloodOP, "2");
            }
        }

        private void tabPageCheckReport_Click(object sender, EventArgs e)
        {

        }

        private void LisMain_Frm_Shown(object sender, EventArgs e)
        {
        }

        private void LisMain_Frm_Activated(object sender, EventArgs e)
        {
        }



    }
}

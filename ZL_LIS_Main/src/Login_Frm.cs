using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace ZL_LIS_Main
{
    /// <summary>
    /// 登录窗口: 登录名与密码与 ZL_SYS_Person 的一行相符时引发 loginPerson 并以 Yes 关闭
    /// </summary>
    public class Login_Frm : Form
    {
        public delegate void LoginPersonInfoHandler(DataSet dsPerson);
        public event LoginPersonInfoHandler loginPerson;

        private ConnSQL connSQL;
        private TextBox txtLogin;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        public Login_Frm(ConnSQL connSQL)
        {
            this.connSQL = connSQL;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.txtLogin = new TextBox { Name = "txtLogin", Location = new Point(90, 20), Width = 160 };
            this.txtPassword = new TextBox { Name = "txtPassword", Location = new Point(90, 55), Width = 160, PasswordChar = '*' };
            this.btnOK = new Button { Name = "btnOK", Text = "登录", Location = new Point(90, 95) };
            this.btnCancel = new Button { Name = "btnCancel", Text = "取消", Location = new Point(175, 95), DialogResult = DialogResult.Cancel };
            this.btnOK.Click += new EventHandler(btnOK_Click);
            this.Controls.Add(new Label { Text = "登录名：", Location = new Point(20, 23), AutoSize = true });
            this.Controls.Add(new Label { Text = "密  码：", Location = new Point(20, 58), AutoSize = true });
            this.Controls.AddRange(new Control[] { txtLogin, txtPassword, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(280, 140);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LIS 登录";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtLogin.Text.Trim() == "")
            {
                CommMessageBoxShow.ShowErrorMessage("请输入登录名！", "提示");
                return;
            }
            DataSet ds = connSQL.query("select ZPersonID,ZPersonName,ZPersnLogin,ZPersonDept,ZPersonDeptID,ZPopedom from ZL_SYS_Person where ZPersnLogin=@login and ZPassword=@password",
                new SqlParameter("@login", txtLogin.Text.Trim()), new SqlParameter("@password", txtPassword.Text));
            if (ds == null || ds.Tables[0].Rows.Count == 0)
            {
                CommMessageBoxShow.ShowErrorMessage("登录名或密码错误！", "提示");
                txtPassword.Text = "";
                return;
            }
            loginPerson?.Invoke(ds);
            this.DialogResult = DialogResult.Yes;
        }
    }
}

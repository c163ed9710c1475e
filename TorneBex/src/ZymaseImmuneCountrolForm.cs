/*
 * Runs one enzyme-reader test through a driver loaded at run time and a serial port. The
 * constructor loads the driver type from a DLL, opens the port, and then wires the events. Port
 * data goes to the driver, driver commands go to the port, driver errors appear in red, and test
 * end triggers result parsing and closing. The progress bar counts commands up to the driver's
 * CommandCount. When the form closes, the caller reads the parsed OD values from dtTestODValue and
 * strTestODValue.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using LIS.IO;
using System.Reflection;

namespace TorneBex
{
    public class ZymaseImmuneCountrolForm : Form
    {
        private System.Windows.Forms.Label labelMess;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.ProgressBar progressBar1;
        /// <summary>
        /// Set only when the test ends with OD data; otherwise it stays null after the form closes.
        /// </summary>
        public DataTable dtTestODValue;
        public string strTestODValue;
        private SerialPortControl cSerialPortControl;
        private IZymaseImmune cZymaseImmune;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The minimum and maximum heights set here, 154 and 270, are the two heights the
        /// DoubleClick handler switches between.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelMess = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // labelMess
            // 
            this.labelMess.AutoSize = true;
            this.labelMess.Font = new System.Drawing.Font("宋体", 12F);
            this.labelMess.ForeColor = System.Drawing.Color.Blue;
            this.labelMess.Location = new System.Drawing.Point(8, 14);
            this.labelMess.Name = "labelMess";
            this.labelMess.Size = new System.Drawing.Size(96, 16);
            this.labelMess.TabIndex = 7;
            this.labelMess.Text = "提示消息...";
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(321, 87);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "关闭";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(11, 43);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(385, 25);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 5;
            // 
            // ZymaseImmuneCountrolForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(407, 236);
            this.Controls.Add(this.labelMess);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.progressBar1);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(415, 270);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(415, 154);
            this.Name = "ZymaseImmuneCountrolForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "酶标仪控制";
            this.DoubleClick += new System.EventHandler(this.ZymaseImmuneCountrolForm_DoubleClick);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ZymaseImmuneCountrolForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        /// <summary>
        /// The driver is loaded before the port is opened; if loading fails, the constructor
        /// returns with the port unopened and no events wired.
        /// </summary>
        public ZymaseImmuneCountrolForm(classInstrItem currInstrItem)
        {
            try
            {
                InitializeComponent();
                cSerialPortControl = new SerialPortControl(ClassConnSQL.strInstrID);
                LoadZymaseImmune(currInstrItem);
                if (cZymaseImmune == null) return;
                Exception oException = cSerialPortControl.OpenPort();
                if (oException != null)
                {
                    MessageBox.Show("打开串口错误,请参照以下提示处理." + '\n' + '\n' + '\r' + oException.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ShowMsg(0, "打开串口错误,请关闭后重试.", 1);
                    return;
                }
                // Handlers are attached only after OpenPort succeeds, so a port error leaves the
                // form showing the message and doing nothing more.
                cSerialPortControl.OnReceivedData += new SerialPortControl.dlgtSerialPortReceiveDataEventHandler(SendDataToZymaseImmune);
                cZymaseImmune.onSendcommand += new dlgtDataEventHandler(SendcommandToPort);
                cZymaseImmune.onCommandError += new dlgtDataErrorEventHandler(CommandError);
                cZymaseImmune.onTestEnd += new dlgtTestEndEventHandler(ZymaseImmuneTestEnd);//一次测试完成  
                cZymaseImmune.Start();
                // Maximum is set after Start, and ShowMsg sets the bar to each command index.
                progressBar1.Maximum = cZymaseImmune.CommandCount;
            }
            catch (Exception ex)
            {
                MessageBox.Show("启动酶标仪控制程序时发生错误" + "\r\n" + ex.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void ZymaseImmuneTestEnd(object Sender, string MsgTxt, StringBuilder ODValue)
        {
            ShowMsg(0, MsgTxt, 0);
            if (ODValue != null)
            {
                strTestODValue = ODValue.ToString();
                dtTestODValue = new DataTable();
                // The table always has twelve columns named 1 to 12; these columns hold strings,
                // so each parsed double is stored as its text.
                for (int col = 1; col <= 12; col++)
                {
                    dtTestODValue.Columns.Add(col.ToString());
                }
                // Rows split on line breaks and values on single spaces; "0.1 0.2\n0.3" gives two
                // rows. Text that fails to parse, including empty pieces from double spaces,
                // leaves that cell empty and does not shift the later values.
                string[] rows = strTestODValue.Split('\n');
                int count = rows.Length;
                for (int row = 0; row < count; row++)
                {
                    DataRow dr = dtTestODValue.NewRow();
                    string[] odValue = rows[row].Trim().Split(' ');
                    int vcount = odValue.Length;
                    for (int vrow = 0; vrow < vcount; vrow++)
                    {
                        try
                        {
                            dr[vrow] = Convert.ToDouble(odValue[vrow]);
                        }
                        catch { }
                    }
                    dtTestODValue.Rows.Add(dr);
                }
            }
            // Closing runs whether or not OD data arrived.
            CloseZymaseControl();
        }
        private void LoadZymaseImmune(classInstrItem currInstrItem)
        {
            try
            {
                 object[] param = new object[] { currInstrItem };
                 // The DLL is named by ZymaseSetting.InstrControlDll inside the ZALNOREN folder
                 // under the startup path. The type with the same name in the TorneBex namespace
                 // needs a parameterless constructor and must implement IZymaseImmune.
                 Assembly ass = Assembly.LoadFrom(Application.StartupPath.ToString() + "\\ZALNOREN\\" + ZymaseSetting.InstrControlDll + ".dll");
                 Type t = ass.GetType("TorneBex." + ZymaseSetting.InstrControlDll);
                 object oClass = Activator.CreateInstance(t);
                 IZymaseImmune cIZymaseImmune = (IZymaseImmune)oClass;
                cZymaseImmune = cIZymaseImmune;
            }
            catch (Exception ex)
            {
                MessageBox.Show("装载酶标仪失败,请检查酶标仪dll是否存在" + '\n' + ex.ToString(), "酶标仪");
            }
        }
        private void CommandError(object Sender, string MsgTxt)
        {
            ShowMsg(0, MsgTxt, 1);
        }
        public void SendDataToZymaseImmune(object Sender, string Data)
        {
            string s = "";
            ASCIIEncoding ascEncoding = new ASCIIEncoding();
            byte[] byteArray = ascEncoding.GetBytes(Data);
            foreach (byte b in byteArray)
            {
                s += " " + Convert.ToString(b, 16).PadLeft(2, '0').ToUpper();
            }
            WriteTxtData(Data);
            // Raw text from the port is passed on unchanged to the driver, which decides the next
            // command.
            cZymaseImmune.ReceiveData(Data);
        }
        private void SendcommandToPort(object Sender, int CommandIndex, string CommandTxt, string MsgTxt, int iOnDataReceivedSleepTime)
        {
            ShowMsg(CommandIndex, MsgTxt, 0);
            string ASCII = "";
            ASCIIEncoding ASCIIEncoding = new ASCIIEncoding();
            byte[] byteArray = ASCIIEncoding.GetBytes(CommandTxt);
            foreach (byte b in byteArray)
            {
                ASCII += " " + Convert.ToString(b, 16).PadLeft(2, '0').ToUpper();
            }
            WriteTxtData(ASCII + '\r' + '\n');
            WriteTxtData(CommandTxt + '\r' + '\n');
            // The driver's sleep time value is passed through unchanged to SendDataToPort.
            cSerialPortControl.SendDataToPort(CommandTxt, iOnDataReceivedSleepTime);
        }
        private void ShowMsg(int CommandIndex, string MsgTxt, int MsgType)
        {
            // Calls made from other threads are re-run on the label's UI thread.
            if (labelMess.InvokeRequired)
            {
                labelMess.Invoke(new EventHandler(delegate { ShowMsg(CommandIndex, MsgTxt, MsgType); }));
                return;
            }
            WriteTxtData(CommandIndex.ToString() + "  " + MsgType.ToString() + "  " + MsgTxt);
            try
            {
                labelMess.Text = MsgTxt;
                // Index 0 leaves the progress bar unchanged; MsgType 0 shows black text, 1 shows
                // red, and any other value keeps the current colour.
                if (CommandIndex != 0)
                {
                    progressBar1.Value = CommandIndex;
                }
                switch (MsgType)
                {
                    case 0:
                        labelMess.ForeColor = System.Drawing.Color.Black;
                        break;
                    case 1:
                        labelMess.ForeColor = System.Drawing.Color.Red;
                        break;
                }
            }
            catch
            {
                // If the direct update throws, the same updates are attempted again through
                // Invoke.
                if (CommandIndex != 0)
                {
                    progressBar1.Invoke(new EventHandler(delegate
                    {
                        progressBar1.Value = CommandIndex;
                    }));
                }
                labelMess.Invoke(new EventHandler(delegate
                {
                    labelMess.Text = MsgTxt;
                    switch (MsgType)
                    {
                        case 0:
                            labelMess.ForeColor = System.Drawing.Color.Black;
                            break;
                        case 1:
                            labelMess.ForeColor = System.Drawing.Color.Red;
                            break;
                    }
                }));
            }
        }
        private void ZymaseImmuneCountrolForm_DoubleClick(object sender, EventArgs e)
        {
            // Switches between the full height and the minimum height, which shows or hides the
            // lower part of the form.
            if (this.Height == 270)
            {
                this.Height = 154;
            }
            else
            {
                this.Height = 270;
            }
        }
        /// <summary>
        /// The body is empty, so every call that writes text data has no effect.
        /// </summary>
        private void WriteTxtData(string strBufferData)
        {

        }
        private void ZymaseImmuneCountrolForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseZymaseControl();
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseZymaseControl();
        }
        /// <summary>
        /// Can run more than once: the button calls Close, which raises FormClosed, which calls
        /// this method again.
        /// </summary>
        private void CloseZymaseControl()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { CloseZymaseControl(); }));
                return;
            }
            try
            {
                cZymaseImmune.CloseTestForm();
                cSerialPortControl.ClosePort();
                this.Close();
            }
            catch
            {
                // Reached when, for example, the driver never loaded; the port is still closed if
                // it was created.
                if (cSerialPortControl != null) cSerialPortControl.ClosePort();
                this.Close();
            }
        }
    }
}

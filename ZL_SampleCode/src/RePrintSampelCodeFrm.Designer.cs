namespace ZL_SampleCode
{
    partial class RePrintSampelCodeFrm
    {
        private System.Windows.Forms.TextBox txtCoed;
        private System.Windows.Forms.Label label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtCoed = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // txtCoed
            this.txtCoed.Font = new System.Drawing.Font("宋体", 22F);
            this.txtCoed.Location = new System.Drawing.Point(82, 162);
            this.txtCoed.Name = "txtCoed";
            this.txtCoed.Size = new System.Drawing.Size(421, 41);
            this.txtCoed.TabIndex = 0;
            this.txtCoed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCoed_KeyDown);
            // label1
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 12F);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(79, 256);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(424, 16);
            this.label1.TabIndex = 1;
            this.label1.Tag = "9999";
            this.label1.Text = "扫描样品条形码补打条码，手工输入样品条码请按回车结束";
            // RePrintSampelCodeFrm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(584, 446);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtCoed);
            this.MaximizeBox = false;
            this.Name = "RePrintSampelCodeFrm";
            this.Text = "补打样品条码";
            this.Load += new System.EventHandler(this.RePrintSampelCodeFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace EqualizeImageTool
{
    partial class OpenUrlForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.toolTipProcess = new ToolTip(this.components);
            this.formTitleBarControl1 = new TitleBarControl.FormTitleBarControl();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.checkBoxProcess = new CheckBox();
            this.button1 = new Button();
            this.SuspendLayout();
            this.formTitleBarControl1.Name = "formTitleBarControl1";
            this.label1.Name = "label1";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 40);
            this.textBox1.Name = "textBox1";
            this.textBox1.Location = new Point(12, 64);
            this.textBox1.Size = new Size(560, 24);
            this.checkBoxProcess.Name = "checkBoxProcess";
            this.checkBoxProcess.AutoSize = true;
            this.checkBoxProcess.Location = new Point(12, 100);
            this.button1.Name = "button1";
            this.button1.Location = new Point(442, 96);
            this.button1.Size = new Size(130, 30);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.Name = "OpenUrlForm";
            this.ClientSize = new Size(584, 140);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.AcceptButton = this.button1;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.checkBoxProcess);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.formTitleBarControl1);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public ToolTip toolTipProcess;
        public TitleBarControl.FormTitleBarControl formTitleBarControl1;
        private Label label1;
        private TextBox textBox1;
        private CheckBox checkBoxProcess;
        private Button button1;
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace EqualizeImageTool
{
    partial class SettingsForm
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

        // Width 0 sizes the control to its text.
        private static T Place<T>(Control parent, T c, string name, int x, int y, int width = 0, int height = 26) where T : Control
        {
            c.Name = name;
            c.Location = new Point(x, y);
            c.AutoSize = width == 0;
            if (width > 0)
            {
                c.Size = new Size(width, height);
            }
            parent.Controls.Add(c);
            return c;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolResize = new ToolTip(this.components);
            this.toolTipJpg = new ToolTip(this.components);
            this.toolTipProc = new ToolTip(this.components);
            this.toolTipFormat = new ToolTip(this.components);
            this.SuspendLayout();
            this.Name = "SettingsForm";
            this.ClientSize = new Size(800, 650);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.formTitleBarControl1 = Place(this, new TitleBarControl.FormTitleBarControl(), "formTitleBarControl1", 0, 0, 800, 28);
            this.label1 = Place(this, new Label { MaximumSize = new Size(776, 0) }, "label1", 12, 36);
            this.checkBox1 = Place(this, new CheckBox(), "checkBox1", 24, 60);
            this.checkBox6 = Place(this, new CheckBox(), "checkBox6", 24, 82);
            this.checkBox2 = Place(this, new CheckBox(), "checkBox2", 24, 104);
            this.checkBox16 = Place(this, new CheckBox(), "checkBox16", 24, 126);
            this.checkBox5 = Place(this, new CheckBox(), "checkBox5", 24, 148);
            this.checkBox3 = Place(this, new CheckBox(), "checkBox3", 24, 170);
            this.checkBox4 = Place(this, new CheckBox(), "checkBox4", 24, 192);
            this.checkBox7 = Place(this, new CheckBox(), "checkBox7", 24, 214);
            this.checkBox17 = Place(this, new CheckBox(), "checkBox17", 24, 236);
            this.checkBox8 = Place(this, new CheckBox(), "checkBox8", 24, 258);
            this.checkBox9 = Place(this, new CheckBox(), "checkBox9", 24, 280);
            this.checkBox10 = Place(this, new CheckBox(), "checkBox10", 24, 302);
            this.checkBox12 = Place(this, new CheckBox(), "checkBox12", 24, 324);
            this.checkBox13 = Place(this, new CheckBox(), "checkBox13", 24, 346);
            this.checkBox14 = Place(this, new CheckBox(), "checkBox14", 24, 368);
            this.checkBox15 = Place(this, new CheckBox(), "checkBox15", 24, 390);
            this.checkBox11 = Place(this, new CheckBox(), "checkBox11", 24, 418);
            this.numericUpDown1 = Place(this, new NumericUpDown { Maximum = 100000 }, "numericUpDown1", 160, 416, 80);
            this.label3 = Place(this, new Label(), "label3", 246, 419);
            this.label2 = Place(this, new Label { MaximumSize = new Size(776, 0) }, "label2", 12, 450);
            this.panel1 = Place(this, new Panel(), "panel1", 24, 472, 420);
            this.radioButton1 = Place(this.panel1, new RadioButton(), "radioButton1", 0, 3);
            this.radioButton2 = Place(this.panel1, new RadioButton(), "radioButton2", 140, 3);
            this.radioButton3 = Place(this.panel1, new RadioButton(), "radioButton3", 280, 3);
            this.outputimage = Place(this, new Label(), "outputimage", 12, 508);
            this.panel2 = Place(this, new Panel(), "panel2", 160, 504, 300);
            this.radioButtonJpg = Place(this.panel2, new RadioButton { Text = "jpg" }, "radioButtonJpg", 0, 3);
            this.radioButtonBmp = Place(this.panel2, new RadioButton { Text = "bmp" }, "radioButtonBmp", 100, 3);
            this.radioButtonPng = Place(this.panel2, new RadioButton { Text = "png" }, "radioButtonPng", 200, 3);
            this.labelJpgCompression = Place(this, new Label(), "labelJpgCompression", 12, 540);
            this.numericUpDownJpeg = Place(this, new NumericUpDown(), "numericUpDownJpeg", 300, 537, 60);
            this.checkBoxP = Place(this, new CheckBox(), "checkBoxP", 12, 570);
            this.button1 = Place(this, new Button(), "button1", 12, 606, 150, 30);
            this.button2 = Place(this, new Button(), "button2", 172, 606, 180, 30);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public ToolTip toolResize;
        public ToolTip toolTipJpg;
        public ToolTip toolTipProc;
        public ToolTip toolTipFormat;
        public TitleBarControl.FormTitleBarControl formTitleBarControl1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label labelJpgCompression;
        private Label outputimage;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private CheckBox checkBox4;
        private CheckBox checkBox5;
        private CheckBox checkBox6;
        private CheckBox checkBox7;
        private CheckBox checkBox8;
        private CheckBox checkBox9;
        private CheckBox checkBox10;
        private CheckBox checkBox11;
        private CheckBox checkBox12;
        private CheckBox checkBox13;
        private CheckBox checkBox14;
        private CheckBox checkBox15;
        private CheckBox checkBox16;
        private CheckBox checkBox17;
        private CheckBox checkBoxP;
        private NumericUpDown numericUpDown1;
        private NumericUpDown numericUpDownJpeg;
        private Panel panel1;
        private Panel panel2;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private RadioButton radioButtonJpg;
        private RadioButton radioButtonBmp;
        private RadioButton radioButtonPng;
        private Button button1;
        private Button button2;
    }
}

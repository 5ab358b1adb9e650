namespace EqualizeImageTool
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.OpenFileBtn = new CButtonLib.CButton();
            this.folderbtn = new CButtonLib.CButton();
            this.button6 = new CButtonLib.CButton();
            this.ApplyBtn = new CButtonLib.CButton();
            this.StopBtn = new CButtonLib.CButton();
            this.saveBtn = new CButtonLib.CButton();
            this.ResetBtn = new CButtonLib.CButton();
            this.btnEmpty = new System.Windows.Forms.Button();
            this.button7 = new CButtonLib.CButton();
            this.button5 = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.radioButtonDefault = new System.Windows.Forms.RadioButton();
            this.radioButtonDenoise = new System.Windows.Forms.RadioButton();
            this.radioButtonNature = new System.Windows.Forms.RadioButton();
            this.radioButtonEmpty = new System.Windows.Forms.RadioButton();
            this.radioButtonLight = new System.Windows.Forms.RadioButton();
            this.radioButtonGamma = new System.Windows.Forms.RadioButton();
            this.radioButtonPerson = new System.Windows.Forms.RadioButton();
            this.radioButtonColor = new System.Windows.Forms.RadioButton();
            this.equalizeHDR = new System.Windows.Forms.CheckBox();
            this.numericUpDownShadow = new System.Windows.Forms.NumericUpDown();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioButtonShadowLow = new System.Windows.Forms.RadioButton();
            this.radioButtonShadowMedium = new System.Windows.Forms.RadioButton();
            this.radioButtonShadowHigh = new System.Windows.Forms.RadioButton();
            this.autolevel = new System.Windows.Forms.CheckBox();
            this.numericUpDownAutoLevel = new System.Windows.Forms.NumericUpDown();
            this.panel11 = new System.Windows.Forms.Panel();
            this.radioButtonAutolevels1 = new System.Windows.Forms.RadioButton();
            this.radioButtonAutolevels2 = new System.Windows.Forms.RadioButton();
            this.radioButtonAutolevels3 = new System.Windows.Forms.RadioButton();
            this.radioButtonAutolevels4 = new System.Windows.Forms.RadioButton();
            this.checkBoxHighlight = new System.Windows.Forms.CheckBox();
            this.numericUpDownHighLight = new System.Windows.Forms.NumericUpDown();
            this.panel4 = new System.Windows.Forms.Panel();
            this.radioButtonLightLow = new System.Windows.Forms.RadioButton();
            this.radioButtonLightMedium = new System.Windows.Forms.RadioButton();
            this.radioButtonLightHigh = new System.Windows.Forms.RadioButton();
            this.numericUpDownHighlight2 = new System.Windows.Forms.NumericUpDown();
            this.redeyecheckbox = new System.Windows.Forms.CheckBox();
            this.numericUpDownRedEyes = new System.Windows.Forms.NumericUpDown();
            this.checkBoxDeblur = new System.Windows.Forms.CheckBox();
            this.numericUpDownDeblur = new System.Windows.Forms.NumericUpDown();
            this.panel13 = new System.Windows.Forms.Panel();
            this.radioButtonDeblurLow = new System.Windows.Forms.RadioButton();
            this.radioButtonDeblurMedium = new System.Windows.Forms.RadioButton();
            this.radioButtonDeblurHigh = new System.Windows.Forms.RadioButton();
            this.denoisecheck = new System.Windows.Forms.CheckBox();
            this.sharpchk = new System.Windows.Forms.CheckBox();
            this.panel12 = new System.Windows.Forms.Panel();
            this.radioButtonSharp1 = new System.Windows.Forms.RadioButton();
            this.radioButtonSharp2 = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButtonLow = new System.Windows.Forms.RadioButton();
            this.radioButtonMedium = new System.Windows.Forms.RadioButton();
            this.radioButtonHigh = new System.Windows.Forms.RadioButton();
            this.checkBoxgamma = new System.Windows.Forms.CheckBox();
            this.manualChk = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.huenumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.button1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.satnumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.button2 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.brightnumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.button3 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.contUpDown = new System.Windows.Forms.NumericUpDown();
            this.button4 = new System.Windows.Forms.Button();
            this.radioButtonIta = new System.Windows.Forms.RadioButton();
            this.radioButtonEng = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cButtonCrop = new CButtonLib.CButton();
            this.buttonrotate = new CButtonLib.CButton();
            this.cButton1 = new CButtonLib.CButton();
            this.cButton2 = new CButtonLib.CButton();
            this.pictureBoxMouse = new System.Windows.Forms.PictureBox();
            this.pictureBoxChange = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.toolTipGamma = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipShadow = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipRedEye = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipDenoise = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipSharp = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipSupport = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipHelp = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipLevels = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipHighlight = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipChange = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipDenoiseProfile = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipNatureProfile = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipDefaultProfile = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipCmd = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipEmpty = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipMouse = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipManual = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipDeblur = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipColorProfile = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipGammaProfile = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipHighlightProfile = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipPersonProfile = new System.Windows.Forms.ToolTip(this.components);
            this.openFile = new System.Windows.Forms.OpenFileDialog();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownShadow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAutoLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHighLight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHighlight2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRedEyes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDeblur)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.huenumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.satnumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.brightnumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMouse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxChange)).BeginInit();
            this.SuspendLayout();
            // 
            // OpenFileBtn
            // 
            this.OpenFileBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.OpenFileBtn.Location = new System.Drawing.Point(6, 8);
            this.OpenFileBtn.Name = "OpenFileBtn";
            this.OpenFileBtn.Size = new System.Drawing.Size(92, 30);
            this.OpenFileBtn.TabIndex = 0;
            this.OpenFileBtn.UseVisualStyleBackColor = false;
            this.OpenFileBtn.ClickButtonArea += new CButtonLib.CButton.ClickButtonAreaEventHandler(this.OpenFileBtn_ClickButtonArea);
            this.OpenFileBtn.MouseLeave += new System.EventHandler(this.OpenFileBtn_MouseLeave);
            this.OpenFileBtn.MouseHover += new System.EventHandler(this.OpenFileBtn_MouseHover);
            // 
            // folderbtn
            // 
            this.folderbtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.folderbtn.Location = new System.Drawing.Point(104, 8);
            this.folderbtn.Name = "folderbtn";
            this.folderbtn.Size = new System.Drawing.Size(92, 30);
            this.folderbtn.TabIndex = 1;
            this.folderbtn.UseVisualStyleBackColor = false;
            this.folderbtn.ClickButtonArea += new CButtonLib.CButton.ClickButtonAreaEventHandler(this.folderbtn_ClickButtonArea);
            this.folderbtn.MouseLeave += new System.EventHandler(this.folderbtn_MouseLeave);
            this.folderbtn.MouseHover += new System.EventHandler(this.folderbtn_MouseHover);
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.button6.Location = new System.Drawing.Point(202, 8);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(92, 30);
            this.button6.TabIndex = 2;
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            this.button6.ClickButtonArea += new CButtonLib.CButton.ClickButtonAreaEventHandler(this.button6_ClickButtonArea);
            this.button6.MouseLeave += new System.EventHandler(this.button6_MouseLeave);
            this.button6.MouseHover += new System.EventHandler(this.button6_MouseHover);
            // 
            // ApplyBtn
            // 
            this.ApplyBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.ApplyBtn.Location = new System.Drawing.Point(300, 8);
            this.ApplyBtn.Name = "ApplyBtn";
            this.ApplyBtn.Size = new System.Drawing.Size(92, 30);
            this.ApplyBtn.TabIndex = 3;
            this.ApplyBtn.UseVisualStyleBackColor = false;
            this.ApplyBtn.Click += new System.EventHandler(this.ApplyBtn_Click);
            this.ApplyBtn.ClickButtonArea += new CButtonLib.CButton.ClickButtonAreaEventHandler(this.ApplyBtn_ClickButtonArea);
            this.ApplyBtn.MouseLeave += new System.EventHandler(this.ApplyBtn_MouseLeave);
            this.ApplyBtn.MouseHover += new System.EventHandler(this.ApplyBtn_MouseHover);
            // 
            // StopBtn
            // 
            this.StopBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.StopBtn.Enabled = false;
            this.StopBtn.Location = new System.Drawing.Point(398, 8);
            this.StopBtn.Name = "StopBtn";
            this.StopBtn.Size = new System.Drawing.Size(92, 30);
            this.StopBtn.TabIndex = 4;
            this.StopBtn.UseVisualStyleBackColor = false;
            this.StopBtn.ClickButtonArea += new CButtonLib.CButton.ClickButtonAreaEventHandler(this.StopBtn_ClickButtonArea);
            this.StopBtn.MouseLeave += new System.EventHandler(this.StopBtn_MouseLeave);
            this.StopBtn.MouseHover += new System.EventHandler(this.StopBtn_MouseHover);
            // 
            // saveBtn
            // 
            this.saveBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.saveBtn.Location = new System.Drawing.Point(496, 8);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(92, 30);
            this.saveBtn.TabIndex = 5;
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            this.saveBtn.ClickButtonArea += new CButtonLib.CButton.ClickButtonAreaEventHandler(this.saveBtn_ClickButtonArea);
            this.saveBtn.MouseLeave += new System.EventHandler(this.saveBtn_MouseLeave);
            this.saveBtn.MouseHover += new System.EventHandler(this.saveBtn_MouseHover);
            // 
            // ResetBtn
            // 
            this.ResetBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.ResetBtn.Location = new System.Drawing.Point(594, 8);
            this.ResetBtn.Name = "ResetBtn";
            this.ResetBtn.Size = new System.Drawing.Size(92, 30);
            this.ResetBtn.TabIndex = 6;
            this.ResetBtn.UseVisualStyleBackColor = false;
            this.ResetBtn.Click += new System.EventHandler(this.ResetBtn_Click);
            this.ResetBtn.ClickButtonArea += new CButtonLib.CButton.ClickButtonAreaEventHandler(this.ResetBtn_ClickButtonArea);
            this.ResetBtn.MouseLeave += new System.EventHandler(this.ResetBtn_MouseLeave);
            this.ResetBtn.MouseHover += new System.EventHandler(this.ResetBtn_MouseHover);
            // 
            // btnEmpty
            // 
            this.btnEmpty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.btnEmpty.Location = new System.Drawing.Point(692, 8);
            this.btnEmpty.Name = "btnEmpty";
            this.btnEmpty.Size = new System.Drawing.Size(92, 30);
            this.btnEmpty.TabIndex = 7;
            this.btnEmpty.UseVisualStyleBackColor = false;
            // 
            // button7
            // 
            this.button7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.button7.Location = new System.Drawing.Point(790, 8);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(92, 30);
            this.button7.TabIndex = 8;
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            this.button7.ClickButtonArea += new CButtonLib.CButton.ClickButtonAreaEventHandler(this.button7_ClickButtonArea);
            this.button7.MouseLeave += new System.EventHandler(this.button7_MouseLeave);
            this.button7.MouseHover += new System.EventHandler(this.button7_MouseHover);
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.button5.Location = new System.Drawing.Point(888, 8);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(92, 30);
            this.button5.TabIndex = 9;
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            this.button5.MouseLeave += new System.EventHandler(this.button5_MouseLeave);
            this.button5.MouseHover += new System.EventHandler(this.button5_MouseHover);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.radioButtonDefault);
            this.panel5.Controls.Add(this.radioButtonDenoise);
            this.panel5.Controls.Add(this.radioButtonNature);
            this.panel5.Controls.Add(this.radioButtonEmpty);
            this.panel5.Controls.Add(this.radioButtonLight);
            this.panel5.Controls.Add(this.radioButtonGamma);
            this.panel5.Controls.Add(this.radioButtonPerson);
            this.panel5.Controls.Add(this.radioButtonColor);
            this.panel5.Controls.Add(this.equalizeHDR);
            this.panel5.Controls.Add(this.numericUpDownShadow);
            this.panel5.Controls.Add(this.panel3);
            this.panel5.Controls.Add(this.autolevel);
            this.panel5.Controls.Add(this.numericUpDownAutoLevel);
            this.panel5.Controls.Add(this.panel11);
            this.panel5.Controls.Add(this.checkBoxHighlight);
            this.panel5.Controls.Add(this.numericUpDownHighLight);
            this.panel5.Controls.Add(this.panel4);
            this.panel5.Controls.Add(this.numericUpDownHighlight2);
            this.panel5.Controls.Add(this.redeyecheckbox);
            this.panel5.Controls.Add(this.numericUpDownRedEyes);
            this.panel5.Controls.Add(this.checkBoxDeblur);
            this.panel5.Controls.Add(this.numericUpDownDeblur);
            this.panel5.Controls.Add(this.panel13);
            this.panel5.Controls.Add(this.denoisecheck);
            this.panel5.Controls.Add(this.sharpchk);
            this.panel5.Controls.Add(this.panel12);
            this.panel5.Controls.Add(this.panel2);
            this.panel5.Controls.Add(this.checkBoxgamma);
            this.panel5.Controls.Add(this.manualChk);
            this.panel5.Controls.Add(this.panel1);
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Location = new System.Drawing.Point(6, 46);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(410, 530);
            this.panel5.TabIndex = 10;
            this.panel5.Paint += new System.Windows.Forms.PaintEventHandler(this.panel5_Paint);
            // 
            // radioButtonDefault
            // 
            this.radioButtonDefault.Checked = true;
            this.radioButtonDefault.Location = new System.Drawing.Point(4, 4);
            this.radioButtonDefault.Name = "radioButtonDefault";
            this.radioButtonDefault.Size = new System.Drawing.Size(98, 24);
            this.radioButtonDefault.TabIndex = 0;
            this.radioButtonDefault.UseVisualStyleBackColor = true;
            this.radioButtonDefault.CheckedChanged += new System.EventHandler(this.radioButtonDefault_CheckedChanged);
            // 
            // radioButtonDenoise
            // 
            this.radioButtonDenoise.Location = new System.Drawing.Point(104, 4);
            this.radioButtonDenoise.Name = "radioButtonDenoise";
            this.radioButtonDenoise.Size = new System.Drawing.Size(98, 24);
            this.radioButtonDenoise.TabIndex = 1;
            this.radioButtonDenoise.UseVisualStyleBackColor = true;
            this.radioButtonDenoise.CheckedChanged += new System.EventHandler(this.radioButtonDenoise_CheckedChanged);
            // 
            // radioButtonNature
            // 
            this.radioButtonNature.Location = new System.Drawing.Point(204, 4);
            this.radioButtonNature.Name = "radioButtonNature";
            this.radioButtonNature.Size = new System.Drawing.Size(98, 24);
            this.radioButtonNature.TabIndex = 2;
            this.radioButtonNature.UseVisualStyleBackColor = true;
            this.radioButtonNature.CheckedChanged += new System.EventHandler(this.radioButtonNature_CheckedChanged);
            // 
            // radioButtonEmpty
            // 
            this.radioButtonEmpty.Location = new System.Drawing.Point(304, 4);
            this.radioButtonEmpty.Name = "radioButtonEmpty";
            this.radioButtonEmpty.Size = new System.Drawing.Size(98, 24);
            this.radioButtonEmpty.TabIndex = 3;
            this.radioButtonEmpty.UseVisualStyleBackColor = true;
            this.radioButtonEmpty.CheckedChanged += new System.EventHandler(this.radioButtonEmpty_CheckedChanged);
            // 
            // radioButtonLight
            // 
            this.radioButtonLight.Location = new System.Drawing.Point(4, 30);
            this.radioButtonLight.Name = "radioButtonLight";
            this.radioButtonLight.Size = new System.Drawing.Size(98, 24);
            this.radioButtonLight.TabIndex = 4;
            this.radioButtonLight.UseVisualStyleBackColor = true;
            // 
            // radioButtonGamma
            // 
            this.radioButtonGamma.Location = new System.Drawing.Point(104, 30);
            this.radioButtonGamma.Name = "radioButtonGamma";
            this.radioButtonGamma.Size = new System.Drawing.Size(98, 24);
            this.radioButtonGamma.TabIndex = 5;
            this.radioButtonGamma.UseVisualStyleBackColor = true;
            // 
            // radioButtonPerson
            // 
            this.radioButtonPerson.Location = new System.Drawing.Point(204, 30);
            this.radioButtonPerson.Name = "radioButtonPerson";
            this.radioButtonPerson.Size = new System.Drawing.Size(98, 24);
            this.radioButtonPerson.TabIndex = 6;
            this.radioButtonPerson.UseVisualStyleBackColor = true;
            // 
            // radioButtonColor
            // 
            this.radioButtonColor.Location = new System.Drawing.Point(304, 30);
            this.radioButtonColor.Name = "radioButtonColor";
            this.radioButtonColor.Size = new System.Drawing.Size(98, 24);
            this.radioButtonColor.TabIndex = 7;
            this.radioButtonColor.UseVisualStyleBackColor = true;
            // 
            // equalizeHDR
            // 
            this.equalizeHDR.Checked = true;
            this.equalizeHDR.CheckState = System.Windows.Forms.CheckState.Checked;
            this.equalizeHDR.Location = new System.Drawing.Point(4, 60);
            this.equalizeHDR.Name = "equalizeHDR";
            this.equalizeHDR.Size = new System.Drawing.Size(166, 24);
            this.equalizeHDR.TabIndex = 8;
            this.equalizeHDR.UseVisualStyleBackColor = true;
            this.equalizeHDR.CheckedChanged += new System.EventHandler(this.equalizeHDR_CheckedChanged);
            // 
            // numericUpDownShadow
            // 
            this.numericUpDownShadow.DecimalPlaces = 1;
            this.numericUpDownShadow.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownShadow.Location = new System.Drawing.Point(172, 62);
            this.numericUpDownShadow.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDownShadow.Name = "numericUpDownShadow";
            this.numericUpDownShadow.Size = new System.Drawing.Size(52, 20);
            this.numericUpDownShadow.TabIndex = 9;
            this.numericUpDownShadow.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownShadow.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDownShadow_KeyPress);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioButtonShadowLow);
            this.panel3.Controls.Add(this.radioButtonShadowMedium);
            this.panel3.Controls.Add(this.radioButtonShadowHigh);
            this.panel3.Location = new System.Drawing.Point(226, 60);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(178, 24);
            this.panel3.TabIndex = 10;
            // 
            // radioButtonShadowLow
            // 
            this.radioButtonShadowLow.Checked = true;
            this.radioButtonShadowLow.Location = new System.Drawing.Point(0, 0);
            this.radioButtonShadowLow.Name = "radioButtonShadowLow";
            this.radioButtonShadowLow.Size = new System.Drawing.Size(58, 24);
            this.radioButtonShadowLow.TabIndex = 0;
            this.radioButtonShadowLow.UseVisualStyleBackColor = true;
            this.radioButtonShadowLow.CheckedChanged += new System.EventHandler(this.radioButtonShadowLow_CheckedChanged);
            // 
            // radioButtonShadowMedium
            // 
            this.radioButtonShadowMedium.Location = new System.Drawing.Point(58, 0);
            this.radioButtonShadowMedium.Name = "radioButtonShadowMedium";
            this.radioButtonShadowMedium.Size = new System.Drawing.Size(68, 24);
            this.radioButtonShadowMedium.TabIndex = 1;
            this.radioButtonShadowMedium.UseVisualStyleBackColor = true;
            this.radioButtonShadowMedium.CheckedChanged += new System.EventHandler(this.radioButtonShadowMedium_CheckedChanged);
            // 
            // radioButtonShadowHigh
            // 
            this.radioButtonShadowHigh.Location = new System.Drawing.Point(126, 0);
            this.radioButtonShadowHigh.Name = "radioButtonShadowHigh";
            this.radioButtonShadowHigh.Size = new System.Drawing.Size(52, 24);
            this.radioButtonShadowHigh.TabIndex = 2;
            this.radioButtonShadowHigh.UseVisualStyleBackColor = true;
            this.radioButtonShadowHigh.CheckedChanged += new System.EventHandler(this.radioButtonShadowHigh_CheckedChanged);
            // 
            // autolevel
            // 
            this.autolevel.Checked = true;
            this.autolevel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autolevel.Location = new System.Drawing.Point(4, 90);
            this.autolevel.Name = "autolevel";
            this.autolevel.Size = new System.Drawing.Size(166, 24);
            this.autolevel.TabIndex = 11;
            this.autolevel.UseVisualStyleBackColor = true;
            this.autolevel.CheckedChanged += new System.EventHandler(this.autolevel_CheckedChanged);
            // 
            // numericUpDownAutoLevel
            // 
            this.numericUpDownAutoLevel.DecimalPlaces = 1;
            this.numericUpDownAutoLevel.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownAutoLevel.Location = new System.Drawing.Point(172, 92);
            this.numericUpDownAutoLevel.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDownAutoLevel.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownAutoLevel.Name = "numericUpDownAutoLevel";
            this.numericUpDownAutoLevel.Size = new System.Drawing.Size(52, 20);
            this.numericUpDownAutoLevel.TabIndex = 12;
            this.numericUpDownAutoLevel.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownAutoLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDownAutoLevel_KeyPress);
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.radioButtonAutolevels1);
            this.panel11.Controls.Add(this.radioButtonAutolevels2);
            this.panel11.Controls.Add(this.radioButtonAutolevels3);
            this.panel11.Controls.Add(this.radioButtonAutolevels4);
            this.panel11.Location = new System.Drawing.Point(226, 90);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(178, 24);
            this.panel11.TabIndex = 13;
            // 
            // radioButtonAutolevels1
            // 
            this.radioButtonAutolevels1.Checked = true;
            this.radioButtonAutolevels1.Location = new System.Drawing.Point(0, 0);
            this.radioButtonAutolevels1.Name = "radioButtonAutolevels1";
            this.radioButtonAutolevels1.Size = new System.Drawing.Size(44, 24);
            this.radioButtonAutolevels1.TabIndex = 0;
            this.radioButtonAutolevels1.Text = "v1";
            this.radioButtonAutolevels1.UseVisualStyleBackColor = true;
            // 
            // radioButtonAutolevels2
            // 
            this.radioButtonAutolevels2.Location = new System.Drawing.Point(44, 0);
            this.radioButtonAutolevels2.Name = "radioButtonAutolevels2";
            this.radioButtonAutolevels2.Size = new System.Drawing.Size(44, 24);
            this.radioButtonAutolevels2.TabIndex = 1;
            this.radioButtonAutolevels2.Text = "v2";
            this.radioButtonAutolevels2.UseVisualStyleBackColor = true;
            // 
            // radioButtonAutolevels3
            // 
            this.radioButtonAutolevels3.Location = new System.Drawing.Point(88, 0);
            this.radioButtonAutolevels3.Name = "radioButtonAutolevels3";
            this.radioButtonAutolevels3.Size = new System.Drawing.Size(44, 24);
            this.radioButtonAutolevels3.TabIndex = 2;
            this.radioButtonAutolevels3.Text = "v3";
            this.radioButtonAutolevels3.UseVisualStyleBackColor = true;
            // 
            // radioButtonAutolevels4
            // 
            this.radioButtonAutolevels4.Location = new System.Drawing.Point(132, 0);
            this.radioButtonAutolevels4.Name = "radioButtonAutolevels4";
            this.radioButtonAutolevels4.Size = new System.Drawing.Size(44, 24);
            this.radioButtonAutolevels4.TabIndex = 3;
            this.radioButtonAutolevels4.Text = "v4";
            this.radioButtonAutolevels4.UseVisualStyleBackColor = true;
            // 
            // checkBoxHighlight
            // 
            this.checkBoxHighlight.Location = new System.Drawing.Point(4, 120);
            this.checkBoxHighlight.Name = "checkBoxHighlight";
            this.checkBoxHighlight.Size = new System.Drawing.Size(166, 24);
            this.checkBoxHighlight.TabIndex = 14;
            this.checkBoxHighlight.UseVisualStyleBackColor = true;
            this.checkBoxHighlight.CheckedChanged += new System.EventHandler(this.checkBoxHighlight_CheckedChanged);
            // 
            // numericUpDownHighLight
            // 
            this.numericUpDownHighLight.Enabled = false;
            this.numericUpDownHighLight.Location = new System.Drawing.Point(172, 122);
            this.numericUpDownHighLight.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDownHighLight.Name = "numericUpDownHighLight";
            this.numericUpDownHighLight.Size = new System.Drawing.Size(52, 20);
            this.numericUpDownHighLight.TabIndex = 15;
            this.numericUpDownHighLight.Value = new decimal(new int[] {
            75,
            0,
            0,
            0});
            this.numericUpDownHighLight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDownHighLight_KeyPress);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.radioButtonLightLow);
            this.panel4.Controls.Add(this.radioButtonLightMedium);
            this.panel4.Controls.Add(this.radioButtonLightHigh);
            this.panel4.Enabled = false;
            this.panel4.Location = new System.Drawing.Point(226, 120);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(178, 24);
            this.panel4.TabIndex = 16;
            // 
            // radioButtonLightLow
            // 
            this.radioButtonLightLow.Checked = true;
            this.radioButtonLightLow.Location = new System.Drawing.Point(0, 0);
            this.radioButtonLightLow.Name = "radioButtonLightLow";
            this.radioButtonLightLow.Size = new System.Drawing.Size(58, 24);
            this.radioButtonLightLow.TabIndex = 0;
            this.radioButtonLightLow.UseVisualStyleBackColor = true;
            this.radioButtonLightLow.CheckedChanged += new System.EventHandler(this.radioButtonLightLow_CheckedChanged);
            // 
            // radioButtonLightMedium
            // 
            this.radioButtonLightMedium.Location = new System.Drawing.Point(58, 0);
            this.radioButtonLightMedium.Name = "radioButtonLightMedium";
            this.radioButtonLightMedium.Size = new System.Drawing.Size(68, 24);
            this.radioButtonLightMedium.TabIndex = 1;
            this.radioButtonLightMedium.UseVisualStyleBackColor = true;
            this.radioButtonLightMedium.CheckedChanged += new System.EventHandler(this.radioButtonLightMedium_CheckedChanged);
            // 
            // radioButtonLightHigh
            // 
            this.radioButtonLightHigh.Location = new System.Drawing.Point(126, 0);
            this.radioButtonLightHigh.Name = "radioButtonLightHigh";
            this.radioButtonLightHigh.Size = new System.Drawing.Size(52, 24);
            this.radioButtonLightHigh.TabIndex = 2;
            this.radioButtonLightHigh.UseVisualStyleBackColor = true;
            this.radioButtonLightHigh.CheckedChanged += new System.EventHandler(this.radioButtonLightHigh_CheckedChanged);
            // 
            // numericUpDownHighlight2
            // 
            this.numericUpDownHighlight2.Enabled = false;
            this.numericUpDownHighlight2.Location = new System.Drawing.Point(172, 148);
            this.numericUpDownHighlight2.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericUpDownHighlight2.Name = "numericUpDownHighlight2";
            this.numericUpDownHighlight2.Size = new System.Drawing.Size(52, 20);
            this.numericUpDownHighlight2.TabIndex = 17;
            this.numericUpDownHighlight2.Value = new decimal(new int[] {
            265,
            0,
            0,
            0});
            this.numericUpDownHighlight2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDownHighlight2_KeyPress);
            // 
            // redeyecheckbox
            // 
            this.redeyecheckbox.Location = new System.Drawing.Point(4, 176);
            this.redeyecheckbox.Name = "redeyecheckbox";
            this.redeyecheckbox.Size = new System.Drawing.Size(166, 24);
            this.redeyecheckbox.TabIndex = 18;
            this.redeyecheckbox.UseVisualStyleBackColor = true;
            this.redeyecheckbox.CheckedChanged += new System.EventHandler(this.redeyecheckbox_CheckedChanged);
            // 
            // numericUpDownRedEyes
            // 
            this.numericUpDownRedEyes.DecimalPlaces = 1;
            this.numericUpDownRedEyes.Enabled = false;
            this.numericUpDownRedEyes.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownRedEyes.Location = new System.Drawing.Point(172, 178);
            this.numericUpDownRedEyes.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDownRedEyes.Minimum = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            this.numericUpDownRedEyes.Name = "numericUpDownRedEyes";
            this.numericUpDownRedEyes.Size = new System.Drawing.Size(52, 20);
            this.numericUpDownRedEyes.TabIndex = 19;
            this.numericUpDownRedEyes.Value = new decimal(new int[] {
            19,
            0,
            0,
            65536});
            this.numericUpDownRedEyes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDownRedEyes_KeyPress);
            // 
            // checkBoxDeblur
            // 
            this.checkBoxDeblur.Location = new System.Drawing.Point(4, 206);
            this.checkBoxDeblur.Name = "checkBoxDeblur";
            this.checkBoxDeblur.Size = new System.Drawing.Size(166, 24);
            this.checkBoxDeblur.TabIndex = 20;
            this.checkBoxDeblur.UseVisualStyleBackColor = true;
            // 
            // numericUpDownDeblur
            // 
            this.numericUpDownDeblur.Location = new System.Drawing.Point(172, 208);
            this.numericUpDownDeblur.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownDeblur.Name = "numericUpDownDeblur";
            this.numericUpDownDeblur.Size = new System.Drawing.Size(52, 20);
            this.numericUpDownDeblur.TabIndex = 21;
            this.numericUpDownDeblur.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.radioButtonDeblurLow);
            this.panel13.Controls.Add(this.radioButtonDeblurMedium);
            this.panel13.Controls.Add(this.radioButtonDeblurHigh);
            this.panel13.Enabled = false;
            this.panel13.Location = new System.Drawing.Point(226, 206);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(178, 24);
            this.panel13.TabIndex = 22;
            // 
            // radioButtonDeblurLow
            // 
            this.radioButtonDeblurLow.Location = new System.Drawing.Point(0, 0);
            this.radioButtonDeblurLow.Name = "radioButtonDeblurLow";
            this.radioButtonDeblurLow.Size = new System.Drawing.Size(58, 24);
            this.radioButtonDeblurLow.TabIndex = 0;
            this.radioButtonDeblurLow.UseVisualStyleBackColor = true;
            // 
            // radioButtonDeblurMedium
            // 
            this.radioButtonDeblurMedium.Checked = true;
            this.radioButtonDeblurMedium.Location = new System.Drawing.Point(58, 0);
            this.radioButtonDeblurMedium.Name = "radioButtonDeblurMedium";
            this.radioButtonDeblurMedium.Size = new System.Drawing.Size(68, 24);
            this.radioButtonDeblurMedium.TabIndex = 1;
            this.radioButtonDeblurMedium.UseVisualStyleBackColor = true;
            // 
            // radioButtonDeblurHigh
            // 
            this.radioButtonDeblurHigh.Location = new System.Drawing.Point(126, 0);
            this.radioButtonDeblurHigh.Name = "radioButtonDeblurHigh";
            this.radioButtonDeblurHigh.Size = new System.Drawing.Size(52, 24);
            this.radioButtonDeblurHigh.TabIndex = 2;
            this.radioButtonDeblurHigh.UseVisualStyleBackColor = true;
            // 
            // denoisecheck
            // 
            this.denoisecheck.Checked = true;
            this.denoisecheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.denoisecheck.Location = new System.Drawing.Point(4, 236);
            this.denoisecheck.Name = "denoisecheck";
            this.denoisecheck.Size = new System.Drawing.Size(226, 24);
            this.denoisecheck.TabIndex = 23;
            this.denoisecheck.UseVisualStyleBackColor = true;
            this.denoisecheck.CheckedChanged += new System.EventHandler(this.denoisecheck_CheckedChanged);
            // 
            // sharpchk
            // 
            this.sharpchk.Checked = true;
            this.sharpchk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.sharpchk.Location = new System.Drawing.Point(4, 266);
            this.sharpchk.Name = "sharpchk";
            this.sharpchk.Size = new System.Drawing.Size(164, 24);
            this.sharpchk.TabIndex = 24;
            this.sharpchk.UseVisualStyleBackColor = true;
            this.sharpchk.CheckedChanged += new System.EventHandler(this.sharpchk_CheckedChanged);
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.radioButtonSharp1);
            this.panel12.Controls.Add(this.radioButtonSharp2);
            this.panel12.Location = new System.Drawing.Point(170, 266);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(54, 24);
            this.panel12.TabIndex = 25;
            // 
            // radioButtonSharp1
            // 
            this.radioButtonSharp1.Location = new System.Drawing.Point(0, 0);
            this.radioButtonSharp1.Name = "radioButtonSharp1";
            this.radioButtonSharp1.Size = new System.Drawing.Size(27, 24);
            this.radioButtonSharp1.TabIndex = 0;
            this.radioButtonSharp1.Text = "1";
            this.radioButtonSharp1.UseVisualStyleBackColor = true;
            // 
            // radioButtonSharp2
            // 
            this.radioButtonSharp2.Checked = true;
            this.radioButtonSharp2.Location = new System.Drawing.Point(27, 0);
            this.radioButtonSharp2.Name = "radioButtonSharp2";
            this.radioButtonSharp2.Size = new System.Drawing.Size(27, 24);
            this.radioButtonSharp2.TabIndex = 1;
            this.radioButtonSharp2.Text = "2";
            this.radioButtonSharp2.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButtonLow);
            this.panel2.Controls.Add(this.radioButtonMedium);
            this.panel2.Controls.Add(this.radioButtonHigh);
            this.panel2.Location = new System.Drawing.Point(226, 266);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(178, 24);
            this.panel2.TabIndex = 26;
            // 
            // radioButtonLow
            // 
            this.radioButtonLow.Checked = true;
            this.radioButtonLow.Location = new System.Drawing.Point(0, 0);
            this.radioButtonLow.Name = "radioButtonLow";
            this.radioButtonLow.Size = new System.Drawing.Size(58, 24);
            this.radioButtonLow.TabIndex = 0;
            this.radioButtonLow.UseVisualStyleBackColor = true;
            this.radioButtonLow.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButtonMedium
            // 
            this.radioButtonMedium.Location = new System.Drawing.Point(58, 0);
            this.radioButtonMedium.Name = "radioButtonMedium";
            this.radioButtonMedium.Size = new System.Drawing.Size(68, 24);
            this.radioButtonMedium.TabIndex = 1;
            this.radioButtonMedium.UseVisualStyleBackColor = true;
            // 
            // radioButtonHigh
            // 
            this.radioButtonHigh.Location = new System.Drawing.Point(126, 0);
            this.radioButtonHigh.Name = "radioButtonHigh";
            this.radioButtonHigh.Size = new System.Drawing.Size(52, 24);
            this.radioButtonHigh.TabIndex = 2;
            this.radioButtonHigh.UseVisualStyleBackColor = true;
            // 
            // checkBoxgamma
            // 
            this.checkBoxgamma.Location = new System.Drawing.Point(4, 296);
            this.checkBoxgamma.Name = "checkBoxgamma";
            this.checkBoxgamma.Size = new System.Drawing.Size(398, 24);
            this.checkBoxgamma.TabIndex = 27;
            this.checkBoxgamma.UseVisualStyleBackColor = true;
            // 
            // manualChk
            // 
            this.manualChk.Checked = true;
            this.manualChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.manualChk.Location = new System.Drawing.Point(4, 326);
            this.manualChk.Name = "manualChk";
            this.manualChk.Size = new System.Drawing.Size(398, 24);
            this.manualChk.TabIndex = 28;
            this.manualChk.Text = "Regolazioni / Adjustments";
            this.manualChk.UseVisualStyleBackColor = true;
            this.manualChk.CheckedChanged += new System.EventHandler(this.manualChk_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.huenumericUpDown);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.satnumericUpDown);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.brightnumericUpDown);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.contUpDown);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Location = new System.Drawing.Point(4, 354);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 116);
            this.panel1.TabIndex = 29;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(226, 18);
            this.label1.TabIndex = 0;
            // 
            // huenumericUpDown
            // 
            this.huenumericUpDown.DecimalPlaces = 1;
            this.huenumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.huenumericUpDown.Location = new System.Drawing.Point(230, 3);
            this.huenumericUpDown.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.huenumericUpDown.Minimum = new decimal(new int[] {
            180,
            0,
            0,
            -2147483648});
            this.huenumericUpDown.Name = "huenumericUpDown";
            this.huenumericUpDown.Size = new System.Drawing.Size(70, 20);
            this.huenumericUpDown.TabIndex = 1;
            this.huenumericUpDown.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            this.huenumericUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.huenumericUpDown_KeyPress);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.button1.Location = new System.Drawing.Point(308, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(88, 26);
            this.button1.TabIndex = 2;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.MouseLeave += new System.EventHandler(this.button1_MouseLeave);
            this.button1.MouseHover += new System.EventHandler(this.button1_MouseHover);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(226, 18);
            this.label2.TabIndex = 3;
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // satnumericUpDown
            // 
            this.satnumericUpDown.DecimalPlaces = 2;
            this.satnumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.satnumericUpDown.Location = new System.Drawing.Point(230, 31);
            this.satnumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.satnumericUpDown.Name = "satnumericUpDown";
            this.satnumericUpDown.Size = new System.Drawing.Size(70, 20);
            this.satnumericUpDown.TabIndex = 4;
            this.satnumericUpDown.Value = new decimal(new int[] {
            98,
            0,
            0,
            131072});
            this.satnumericUpDown.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged_1);
            this.satnumericUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.satnumericUpDown_KeyPress);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.button2.Location = new System.Drawing.Point(308, 28);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(88, 26);
            this.button2.TabIndex = 5;
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button2.MouseLeave += new System.EventHandler(this.button2_MouseLeave);
            this.button2.MouseHover += new System.EventHandler(this.button2_MouseHover);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(226, 18);
            this.label3.TabIndex = 6;
            // 
            // brightnumericUpDown
            // 
            this.brightnumericUpDown.DecimalPlaces = 1;
            this.brightnumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.brightnumericUpDown.Location = new System.Drawing.Point(230, 59);
            this.brightnumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.brightnumericUpDown.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.brightnumericUpDown.Name = "brightnumericUpDown";
            this.brightnumericUpDown.Size = new System.Drawing.Size(70, 20);
            this.brightnumericUpDown.TabIndex = 7;
            this.brightnumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            -2147483648});
            this.brightnumericUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.brightnumericUpDown_KeyPress);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.button3.Location = new System.Drawing.Point(308, 56);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(88, 26);
            this.button3.TabIndex = 8;
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.button3.MouseLeave += new System.EventHandler(this.button3_MouseLeave);
            this.button3.MouseHover += new System.EventHandler(this.button3_MouseHover);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 90);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(226, 18);
            this.label4.TabIndex = 9;
            // 
            // contUpDown
            // 
            this.contUpDown.DecimalPlaces = 2;
            this.contUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.contUpDown.Location = new System.Drawing.Point(230, 87);
            this.contUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.contUpDown.Name = "contUpDown";
            this.contUpDown.Size = new System.Drawing.Size(70, 20);
            this.contUpDown.TabIndex = 10;
            this.contUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.contUpDown.ValueChanged += new System.EventHandler(this.contUpDown_ValueChanged);
            this.contUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.contUpDown_KeyPress);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.button4.Location = new System.Drawing.Point(308, 84);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(88, 26);
            this.button4.TabIndex = 11;
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            this.button4.MouseLeave += new System.EventHandler(this.button4_MouseLeave);
            this.button4.MouseHover += new System.EventHandler(this.button4_MouseHover);
            // 
            // radioButtonIta
            // 
            this.radioButtonIta.Location = new System.Drawing.Point(10, 586);
            this.radioButtonIta.Name = "radioButtonIta";
            this.radioButtonIta.Size = new System.Drawing.Size(100, 24);
            this.radioButtonIta.TabIndex = 11;
            this.radioButtonIta.Text = "Italiano";
            this.radioButtonIta.UseVisualStyleBackColor = true;
            this.radioButtonIta.CheckedChanged += new System.EventHandler(this.radioButtonIta_CheckedChanged);
            // 
            // radioButtonEng
            // 
            this.radioButtonEng.Location = new System.Drawing.Point(116, 586);
            this.radioButtonEng.Name = "radioButtonEng";
            this.radioButtonEng.Size = new System.Drawing.Size(100, 24);
            this.radioButtonEng.TabIndex = 12;
            this.radioButtonEng.Text = "English";
            this.radioButtonEng.UseVisualStyleBackColor = true;
            this.radioButtonEng.CheckedChanged += new System.EventHandler(this.radioButtonEng_CheckedChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(232, 590);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(180, 18);
            this.label7.TabIndex = 13;
            this.label7.Text = "Torvavik 6.2.0";
            this.label7.Click += new System.EventHandler(this.label7_Click);
            // 
            // pictureBox6
            // 
            this.pictureBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox6.Location = new System.Drawing.Point(10, 620);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(36, 36);
            this.pictureBox6.Click += new System.EventHandler(this.pictureBox6_Click);
            // 
            // pictureBox5
            // 
            this.pictureBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox5.Location = new System.Drawing.Point(54, 620);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(36, 36);
            this.pictureBox5.Click += new System.EventHandler(this.pictureBox5_Click_1);
            // 
            // pictureBox7
            // 
            this.pictureBox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox7.Location = new System.Drawing.Point(98, 620);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(36, 36);
            this.pictureBox7.Click += new System.EventHandler(this.pictureBox7_Click);
            // 
            // pictureBox4
            // 
            this.pictureBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox4.Location = new System.Drawing.Point(142, 620);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(36, 36);
            this.pictureBox4.Click += new System.EventHandler(this.pictureBox4_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Gainsboro;
            this.pictureBox1.Location = new System.Drawing.Point(424, 46);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(570, 530);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // cButtonCrop
            // 
            this.cButtonCrop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.cButtonCrop.Location = new System.Drawing.Point(424, 584);
            this.cButtonCrop.Name = "cButtonCrop";
            this.cButtonCrop.Size = new System.Drawing.Size(88, 30);
            this.cButtonCrop.TabIndex = 14;
            this.cButtonCrop.UseVisualStyleBackColor = false;
            this.cButtonCrop.Click += new System.EventHandler(this.cButtonCrop_Click);
            // 
            // buttonrotate
            // 
            this.buttonrotate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.buttonrotate.Location = new System.Drawing.Point(518, 584);
            this.buttonrotate.Name = "buttonrotate";
            this.buttonrotate.Size = new System.Drawing.Size(88, 30);
            this.buttonrotate.TabIndex = 15;
            this.buttonrotate.UseVisualStyleBackColor = false;
            this.buttonrotate.Click += new System.EventHandler(this.buttonrotate_Click);
            this.buttonrotate.ClickButtonArea += new CButtonLib.CButton.ClickButtonAreaEventHandler(this.buttonrotate_ClickButtonArea);
            this.buttonrotate.MouseLeave += new System.EventHandler(this.buttonrotate_MouseLeave);
            this.buttonrotate.MouseHover += new System.EventHandler(this.buttonrotate_MouseHover);
            // 
            // cButton1
            // 
            this.cButton1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.cButton1.Location = new System.Drawing.Point(612, 584);
            this.cButton1.Name = "cButton1";
            this.cButton1.Size = new System.Drawing.Size(88, 30);
            this.cButton1.TabIndex = 16;
            this.cButton1.Text = "Flip V";
            this.cButton1.UseVisualStyleBackColor = false;
            this.cButton1.Click += new System.EventHandler(this.cButton1_Click);
            this.cButton1.ClickButtonArea += new CButtonLib.CButton.ClickButtonAreaEventHandler(this.cButton1_ClickButtonArea);
            // 
            // cButton2
            // 
            this.cButton2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.cButton2.Location = new System.Drawing.Point(706, 584);
            this.cButton2.Name = "cButton2";
            this.cButton2.Size = new System.Drawing.Size(88, 30);
            this.cButton2.TabIndex = 17;
            this.cButton2.Text = "Flip H";
            this.cButton2.UseVisualStyleBackColor = false;
            this.cButton2.Click += new System.EventHandler(this.cButton2_Click);
            this.cButton2.ClickButtonArea += new CButtonLib.CButton.ClickButtonAreaEventHandler(this.cButton2_ClickButtonArea);
            // 
            // pictureBoxMouse
            // 
            this.pictureBoxMouse.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxMouse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxMouse.Location = new System.Drawing.Point(808, 582);
            this.pictureBoxMouse.Name = "pictureBoxMouse";
            this.pictureBoxMouse.Size = new System.Drawing.Size(34, 34);
            this.pictureBoxMouse.Visible = false;
            this.pictureBoxMouse.Click += new System.EventHandler(this.pictureBoxMouse_Click);
            // 
            // pictureBoxChange
            // 
            this.pictureBoxChange.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxChange.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxChange.Location = new System.Drawing.Point(850, 582);
            this.pictureBoxChange.Name = "pictureBoxChange";
            this.pictureBoxChange.Size = new System.Drawing.Size(34, 34);
            this.pictureBoxChange.Visible = false;
            this.pictureBoxChange.Click += new System.EventHandler(this.pictureBoxChange_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(424, 620);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(570, 32);
            this.label8.TabIndex = 18;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(424, 656);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(570, 40);
            this.label5.TabIndex = 19;
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // toolTipGamma
            // 
            this.toolTipGamma.AutoPopDelay = 30000;
            this.toolTipGamma.InitialDelay = 500;
            this.toolTipGamma.OwnerDraw = true;
            this.toolTipGamma.ReshowDelay = 100;
            this.toolTipGamma.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipGamma_Draw);
            // 
            // toolTipShadow
            // 
            this.toolTipShadow.AutoPopDelay = 30000;
            this.toolTipShadow.InitialDelay = 500;
            this.toolTipShadow.OwnerDraw = true;
            this.toolTipShadow.ReshowDelay = 100;
            this.toolTipShadow.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipShadow_Draw);
            this.toolTipShadow.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTipShadow_Popup);
            // 
            // toolTipRedEye
            // 
            this.toolTipRedEye.AutoPopDelay = 30000;
            this.toolTipRedEye.InitialDelay = 500;
            this.toolTipRedEye.OwnerDraw = true;
            this.toolTipRedEye.ReshowDelay = 100;
            this.toolTipRedEye.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipRedEye_Draw);
            // 
            // toolTipDenoise
            // 
            this.toolTipDenoise.AutoPopDelay = 30000;
            this.toolTipDenoise.InitialDelay = 500;
            this.toolTipDenoise.OwnerDraw = true;
            this.toolTipDenoise.ReshowDelay = 100;
            this.toolTipDenoise.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipDenoise_Draw);
            // 
            // toolTipSharp
            // 
            this.toolTipSharp.AutoPopDelay = 30000;
            this.toolTipSharp.InitialDelay = 500;
            this.toolTipSharp.OwnerDraw = true;
            this.toolTipSharp.ReshowDelay = 100;
            this.toolTipSharp.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipSharp_Draw);
            // 
            // toolTipSupport
            // 
            this.toolTipSupport.AutoPopDelay = 30000;
            this.toolTipSupport.InitialDelay = 500;
            this.toolTipSupport.OwnerDraw = true;
            this.toolTipSupport.ReshowDelay = 100;
            this.toolTipSupport.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipSupport_Draw);
            // 
            // toolTipHelp
            // 
            this.toolTipHelp.AutoPopDelay = 30000;
            this.toolTipHelp.InitialDelay = 500;
            this.toolTipHelp.OwnerDraw = true;
            this.toolTipHelp.ReshowDelay = 100;
            this.toolTipHelp.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipHelp_Draw);
            // 
            // toolTipLevels
            // 
            this.toolTipLevels.AutoPopDelay = 30000;
            this.toolTipLevels.InitialDelay = 500;
            this.toolTipLevels.OwnerDraw = true;
            this.toolTipLevels.ReshowDelay = 100;
            this.toolTipLevels.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipLevels_Draw);
            // 
            // toolTipHighlight
            // 
            this.toolTipHighlight.AutoPopDelay = 30000;
            this.toolTipHighlight.InitialDelay = 500;
            this.toolTipHighlight.OwnerDraw = true;
            this.toolTipHighlight.ReshowDelay = 100;
            this.toolTipHighlight.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipHighlight_Draw);
            // 
            // toolTipChange
            // 
            this.toolTipChange.AutoPopDelay = 30000;
            this.toolTipChange.InitialDelay = 500;
            this.toolTipChange.OwnerDraw = true;
            this.toolTipChange.ReshowDelay = 100;
            this.toolTipChange.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipChange_Draw);
            // 
            // toolTipDenoiseProfile
            // 
            this.toolTipDenoiseProfile.AutoPopDelay = 30000;
            this.toolTipDenoiseProfile.InitialDelay = 500;
            this.toolTipDenoiseProfile.OwnerDraw = true;
            this.toolTipDenoiseProfile.ReshowDelay = 100;
            this.toolTipDenoiseProfile.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipDenoiseProfile_Draw);
            // 
            // toolTipNatureProfile
            // 
            this.toolTipNatureProfile.AutoPopDelay = 30000;
            this.toolTipNatureProfile.InitialDelay = 500;
            this.toolTipNatureProfile.OwnerDraw = true;
            this.toolTipNatureProfile.ReshowDelay = 100;
            this.toolTipNatureProfile.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipNatureProfile_Draw);
            // 
            // toolTipDefaultProfile
            // 
            this.toolTipDefaultProfile.AutoPopDelay = 30000;
            this.toolTipDefaultProfile.InitialDelay = 500;
            this.toolTipDefaultProfile.OwnerDraw = true;
            this.toolTipDefaultProfile.ReshowDelay = 100;
            this.toolTipDefaultProfile.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipDefaultProfile_Draw);
            // 
            // toolTipCmd
            // 
            this.toolTipCmd.AutoPopDelay = 30000;
            this.toolTipCmd.InitialDelay = 500;
            this.toolTipCmd.OwnerDraw = true;
            this.toolTipCmd.ReshowDelay = 100;
            this.toolTipCmd.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipCmd_Draw);
            // 
            // toolTipEmpty
            // 
            this.toolTipEmpty.AutoPopDelay = 30000;
            this.toolTipEmpty.InitialDelay = 500;
            this.toolTipEmpty.OwnerDraw = true;
            this.toolTipEmpty.ReshowDelay = 100;
            this.toolTipEmpty.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipEmpty_Draw);
            // 
            // toolTipMouse
            // 
            this.toolTipMouse.AutoPopDelay = 30000;
            this.toolTipMouse.InitialDelay = 500;
            this.toolTipMouse.OwnerDraw = true;
            this.toolTipMouse.ReshowDelay = 100;
            this.toolTipMouse.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipMouse_Draw);
            // 
            // toolTipManual
            // 
            this.toolTipManual.AutoPopDelay = 30000;
            this.toolTipManual.InitialDelay = 500;
            this.toolTipManual.OwnerDraw = true;
            this.toolTipManual.ReshowDelay = 100;
            this.toolTipManual.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTipManual_Draw);
            // 
            // toolTipDeblur
            // 
            this.toolTipDeblur.AutoPopDelay = 30000;
            this.toolTipDeblur.InitialDelay = 500;
            this.toolTipDeblur.ReshowDelay = 100;
            // 
            // toolTipColorProfile
            // 
            this.toolTipColorProfile.AutoPopDelay = 30000;
            this.toolTipColorProfile.InitialDelay = 500;
            this.toolTipColorProfile.ReshowDelay = 100;
            // 
            // toolTipGammaProfile
            // 
            this.toolTipGammaProfile.AutoPopDelay = 30000;
            this.toolTipGammaProfile.InitialDelay = 500;
            this.toolTipGammaProfile.ReshowDelay = 100;
            // 
            // toolTipHighlightProfile
            // 
            this.toolTipHighlightProfile.AutoPopDelay = 30000;
            this.toolTipHighlightProfile.InitialDelay = 500;
            this.toolTipHighlightProfile.ReshowDelay = 100;
            // 
            // toolTipPersonProfile
            // 
            this.toolTipPersonProfile.AutoPopDelay = 30000;
            this.toolTipPersonProfile.InitialDelay = 500;
            this.toolTipPersonProfile.ReshowDelay = 100;
            // 
            // Form1
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.pictureBoxChange);
            this.Controls.Add(this.pictureBoxMouse);
            this.Controls.Add(this.cButton2);
            this.Controls.Add(this.cButton1);
            this.Controls.Add(this.buttonrotate);
            this.Controls.Add(this.cButtonCrop);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox7);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.pictureBox6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.radioButtonEng);
            this.Controls.Add(this.radioButtonIta);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.btnEmpty);
            this.Controls.Add(this.ResetBtn);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.StopBtn);
            this.Controls.Add(this.ApplyBtn);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.folderbtn);
            this.Controls.Add(this.OpenFileBtn);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Torvavik";
            this.Click += new System.EventHandler(this.Form1_Click);
            this.DoubleClick += new System.EventHandler(this.Form1_DoubleClick);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResizeBegin += new System.EventHandler(this.Form1_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.Form1_ResizeEnd);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form1_DragEnter);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
            this.Move += new System.EventHandler(this.Form1_Move);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownShadow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAutoLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHighLight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHighlight2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRedEyes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDeblur)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.huenumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.satnumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.brightnumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMouse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxChange)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CButtonLib.CButton OpenFileBtn;
        private CButtonLib.CButton folderbtn;
        private CButtonLib.CButton button6;
        private CButtonLib.CButton ApplyBtn;
        private CButtonLib.CButton StopBtn;
        private CButtonLib.CButton saveBtn;
        private CButtonLib.CButton ResetBtn;
        private System.Windows.Forms.Button btnEmpty;
        private CButtonLib.CButton button7;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton radioButtonDefault;
        private System.Windows.Forms.RadioButton radioButtonDenoise;
        private System.Windows.Forms.RadioButton radioButtonNature;
        private System.Windows.Forms.RadioButton radioButtonEmpty;
        private System.Windows.Forms.RadioButton radioButtonLight;
        private System.Windows.Forms.RadioButton radioButtonGamma;
        private System.Windows.Forms.RadioButton radioButtonPerson;
        private System.Windows.Forms.RadioButton radioButtonColor;
        private System.Windows.Forms.CheckBox equalizeHDR;
        private System.Windows.Forms.NumericUpDown numericUpDownShadow;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton radioButtonShadowLow;
        private System.Windows.Forms.RadioButton radioButtonShadowMedium;
        private System.Windows.Forms.RadioButton radioButtonShadowHigh;
        private System.Windows.Forms.CheckBox autolevel;
        private System.Windows.Forms.NumericUpDown numericUpDownAutoLevel;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.RadioButton radioButtonAutolevels1;
        private System.Windows.Forms.RadioButton radioButtonAutolevels2;
        private System.Windows.Forms.RadioButton radioButtonAutolevels3;
        private System.Windows.Forms.RadioButton radioButtonAutolevels4;
        private System.Windows.Forms.CheckBox checkBoxHighlight;
        private System.Windows.Forms.NumericUpDown numericUpDownHighLight;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton radioButtonLightLow;
        private System.Windows.Forms.RadioButton radioButtonLightMedium;
        private System.Windows.Forms.RadioButton radioButtonLightHigh;
        private System.Windows.Forms.NumericUpDown numericUpDownHighlight2;
        private System.Windows.Forms.CheckBox redeyecheckbox;
        private System.Windows.Forms.NumericUpDown numericUpDownRedEyes;
        private System.Windows.Forms.CheckBox checkBoxDeblur;
        private System.Windows.Forms.NumericUpDown numericUpDownDeblur;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.RadioButton radioButtonDeblurLow;
        private System.Windows.Forms.RadioButton radioButtonDeblurMedium;
        private System.Windows.Forms.RadioButton radioButtonDeblurHigh;
        private System.Windows.Forms.CheckBox denoisecheck;
        private System.Windows.Forms.CheckBox sharpchk;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.RadioButton radioButtonSharp1;
        private System.Windows.Forms.RadioButton radioButtonSharp2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioButtonLow;
        private System.Windows.Forms.RadioButton radioButtonMedium;
        private System.Windows.Forms.RadioButton radioButtonHigh;
        private System.Windows.Forms.CheckBox checkBoxgamma;
        private System.Windows.Forms.CheckBox manualChk;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown huenumericUpDown;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown satnumericUpDown;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown brightnumericUpDown;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown contUpDown;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.RadioButton radioButtonIta;
        private System.Windows.Forms.RadioButton radioButtonEng;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox1;
        private CButtonLib.CButton cButtonCrop;
        private CButtonLib.CButton buttonrotate;
        private CButtonLib.CButton cButton1;
        private CButtonLib.CButton cButton2;
        private System.Windows.Forms.PictureBox pictureBoxMouse;
        private System.Windows.Forms.PictureBox pictureBoxChange;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolTip toolTipGamma;
        private System.Windows.Forms.ToolTip toolTipShadow;
        private System.Windows.Forms.ToolTip toolTipRedEye;
        private System.Windows.Forms.ToolTip toolTipDenoise;
        private System.Windows.Forms.ToolTip toolTipSharp;
        private System.Windows.Forms.ToolTip toolTipSupport;
        private System.Windows.Forms.ToolTip toolTipHelp;
        private System.Windows.Forms.ToolTip toolTipLevels;
        private System.Windows.Forms.ToolTip toolTipHighlight;
        private System.Windows.Forms.ToolTip toolTipChange;
        private System.Windows.Forms.ToolTip toolTipDenoiseProfile;
        private System.Windows.Forms.ToolTip toolTipNatureProfile;
        private System.Windows.Forms.ToolTip toolTipDefaultProfile;
        private System.Windows.Forms.ToolTip toolTipCmd;
        private System.Windows.Forms.ToolTip toolTipEmpty;
        private System.Windows.Forms.ToolTip toolTipMouse;
        private System.Windows.Forms.ToolTip toolTipManual;
        private System.Windows.Forms.ToolTip toolTipDeblur;
        private System.Windows.Forms.ToolTip toolTipColorProfile;
        private System.Windows.Forms.ToolTip toolTipGammaProfile;
        private System.Windows.Forms.ToolTip toolTipHighlightProfile;
        private System.Windows.Forms.ToolTip toolTipPersonProfile;
        private System.Windows.Forms.OpenFileDialog openFile;
    }
}
